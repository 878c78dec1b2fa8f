using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.ViewModel;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// 时分秒选择: the hours, minutes and seconds of a duration (an alarm delay) in the UDTPicker, up to MaxSec
    /// and in steps of the log interval. The picker (Parts/UDTPicker.xaml.cs) rebuilds the minute and second
    /// lists when the hour or minute changes; Init builds them for hour 0.
    /// </summary>
    public class UDTPickerModel : NotificationObject
    {
        private ObservableCollection<int> _HItemsSource = new ObservableCollection<int>();
        private int _HSelectedValue;
        private ObservableCollection<int> _MItemsSource = new ObservableCollection<int>();
        private int _MSelectedIndex;
        private int _MSelectedValue;
        private bool _MIsEnabled = true;
        private ObservableCollection<int> _SItemsSource = new ObservableCollection<int>();
        private int _SSelectedIndex;
        private bool _SIsEnabled = true;

        /// <summary>Log interval in seconds: the step of the duration.</summary>
        public int LogInterval { get; set; }

        /// <summary>Longest duration in seconds.</summary>
        public int MaxSec { get; set; }

        /// <summary>
        /// Sets the longest duration (seconds) and the step (the log interval, seconds), and fills the hour list
        /// (0 to MaxSec / 3600, at most 24) and the minute and second lists of hour 0. keepSelection false starts
        /// at 0; true keeps the duration chosen before.
        /// </summary>
        public void Init(int maxSec, int logInterval, bool keepSelection)
        {
            int total = keepSelection ? TotalSec : 0;
            MaxSec = maxSec > 24 * 3600 ? 24 * 3600 : maxSec;
            LogInterval = logInterval < 10 ? 10 : logInterval;

            ObservableCollection<int> hours = new ObservableCollection<int>();
            for (int h = 0; h <= MaxSec / 3600; h++)
                hours.Add(h);
            HItemsSource = hours;

            ObservableCollection<int> minutes = new ObservableCollection<int>();
            int maxMinute = MaxSec >= 3600 ? 60 : MaxSec / 60;
            for (int m = 0; m < maxMinute; m += LogInterval >= 60 ? LogInterval / 60 : 1)
                minutes.Add(m);
            if (minutes.Count == 0) minutes.Add(0);
            MItemsSource = minutes;
            MIsEnabled = LogInterval < 3600;

            ObservableCollection<int> seconds = new ObservableCollection<int>();
            for (int s = 0; s < 60; s += LogInterval < 60 ? LogInterval : 60)
                seconds.Add(s);
            SItemsSource = seconds;
            SIsEnabled = LogInterval < 60;

            TotalSec = total;
        }

        /// <summary>
        /// The duration in seconds: hours, minutes and the second chosen. Setting it selects the hour, then the
        /// minute and the second (a value not in the lists leaves that part unselected).
        /// </summary>
        public int TotalSec
        {
            get
            {
                int second = SSelectedIndex >= 0 && SSelectedIndex < SItemsSource.Count ? SItemsSource[SSelectedIndex] : 0;
                return HSelectedValue * 3600 + MSelectedValue * 60 + second;
            }
            set
            {
                HSelectedValue = value / 3600;
                MSelectedValue = value % 3600 / 60;
                MSelectedIndex = MItemsSource.IndexOf(MSelectedValue);
                SSelectedIndex = SItemsSource.IndexOf(value % 60);
                RaisePropertyChanged("TotalSec");
            }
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

        public int MSelectedIndex
        {
            get { return _MSelectedIndex; }
            set
            {
                _MSelectedIndex = value;
                if (value >= 0 && value < MItemsSource.Count) _MSelectedValue = MItemsSource[value];
                RaisePropertyChanged("MSelectedIndex");
                RaisePropertyChanged("MSelectedValue");
            }
        }

        public int MSelectedValue
        {
            get { return _MSelectedValue; }
            set { _MSelectedValue = value; RaisePropertyChanged("MSelectedValue"); }
        }

        public bool MIsEnabled
        {
            get { return _MIsEnabled; }
            set { _MIsEnabled = value; RaisePropertyChanged("MIsEnabled"); }
        }

        public ObservableCollection<int> SItemsSource
        {
            get { return _SItemsSource; }
            set { _SItemsSource = value; RaisePropertyChanged("SItemsSource"); }
        }

        public int SSelectedIndex
        {
            get { return _SSelectedIndex; }
            set { _SSelectedIndex = value; RaisePropertyChanged("SSelectedIndex"); }
        }

        public bool SIsEnabled
        {
            get { return _SIsEnabled; }
            set { _SIsEnabled = value; RaisePropertyChanged("SIsEnabled"); }
        }
    }
}
