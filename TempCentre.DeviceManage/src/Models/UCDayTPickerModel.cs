using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.ViewModel;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// 天时分选择: the days, hours and minutes of a duration (an alarm delay of the models that count it in
    /// minutes) in the UCDayTPicker, up to the longest delay and in whole minutes of the log interval.
    /// </summary>
    public class UCDayTPickerModel : NotificationObject
    {
        private ObservableCollection<int> _DItemsSource = new ObservableCollection<int>();
        private int _DSelectedValue;
        private ObservableCollection<int> _HItemsSource = new ObservableCollection<int>();
        private int _HSelectedValue;
        private ObservableCollection<int> _MItemsSource = new ObservableCollection<int>();
        private int _MSelectedValue;

        /// <summary>
        /// Fills the lists for a longest duration of maxSec seconds: days 0 to maxSec / 86400, hours 0 to 23 and
        /// minutes 0 to 59 in steps of the log interval (seconds) when it is a minute or more; starts at 0.
        /// </summary>
        public void Init(int maxSec, int logInterval)
        {
            ObservableCollection<int> days = new ObservableCollection<int>();
            for (int d = 0; d <= maxSec / 86400; d++)
                days.Add(d);
            DItemsSource = days;

            ObservableCollection<int> hours = new ObservableCollection<int>();
            for (int h = 0; h < 24; h++)
                hours.Add(h);
            HItemsSource = hours;

            ObservableCollection<int> minutes = new ObservableCollection<int>();
            for (int m = 0; m < 60; m += logInterval >= 60 ? logInterval / 60 : 1)
                minutes.Add(m);
            MItemsSource = minutes;

            TotalMinute = 0;
        }

        /// <summary>The duration in whole minutes: days, hours and minutes chosen.</summary>
        public int TotalMinute
        {
            get { return DSelectedValue * 1440 + HSelectedValue * 60 + MSelectedValue; }
            set
            {
                DSelectedValue = value / 1440;
                HSelectedValue = value % 1440 / 60;
                MSelectedValue = value % 60;
                RaisePropertyChanged("TotalMinute");
            }
        }

        public ObservableCollection<int> DItemsSource
        {
            get { return _DItemsSource; }
            set { _DItemsSource = value; RaisePropertyChanged("DItemsSource"); }
        }

        public int DSelectedValue
        {
            get { return _DSelectedValue; }
            set { _DSelectedValue = value; RaisePropertyChanged("DSelectedValue"); }
        }

        public ObservableCollection<int> HItemsSource
        {
            get { return _HItemsSource; }
            set { _HItemsSource = value; RaisePropertyChanged("HItemsSource"); }
        }

        public int HSelectedValue
        {
            get { return _HSelectedValue; }
            set { _HSelectedValue = value; RaisePropertyChanged("HSelectedValue"); }
        }

        public ObservableCollection<int> MItemsSource
        {
            get { return _MItemsSource; }
            set { _MItemsSource = value; RaisePropertyChanged("MItemsSource"); }
        }

        public int MSelectedValue
        {
            get { return _MSelectedValue; }
            set { _MSelectedValue = value; RaisePropertyChanged("MSelectedValue"); }
        }
    }
}
