/*
 * Hosts an hour/minute/second picker whose minute and second choices are limited to times that
 * fall on a multiple of the model's LogInterval. Choosing an hour rebuilds the minute list and the
 * second list from the model. Choosing a minute rebuilds only the second list. Each rebuild, and
 * any second change, ends by raising the bubbling SelectionChanged routed event. The bound
 * UDTPickerModel holds all of the picker's state, so it must be set before any handler or the
 * TotalSec wrapper runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// UDTPiker.xaml 的交互逻辑
    /// </summary>
    public partial class UDTPicker : UserControl
    {
        /// <summary>
        /// Registered under the name "SelectionChanged" with bubbling routing, so parent elements
        /// can also handle it.
        /// </summary>
        public static readonly RoutedEvent ComboxChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UDTPicker));

        /// <summary>
        /// 当记录总秒数发生改变时
        /// </summary>
        public static readonly DependencyProperty TotalSecProperty = DependencyProperty.Register("TotalSec", typeof(int), typeof(UDTPicker));
        /// <summary>
        /// UDTPicker
        /// </summary>
        public static readonly DependencyProperty UDTPickerModelProperty = DependencyProperty.Register("UDTPickerModel", typeof(UDTPickerModel), typeof(UDTPicker));
        /// <summary>
        /// 时间选择改变
        /// </summary>
        public event RoutedEventHandler SelectionChanged
        {
            add
            {
                this.AddHandler(UDTPicker.ComboxChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(UDTPicker.ComboxChangedEvent, value);
            }
        }
        public UDTPicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised after every hour, minute or second change once the lists below have been rebuilt.
        /// </summary>
        private void RaiseTapEvent()
        {
            RoutedEventArgs args = new RoutedEventArgs(UDTPicker.ComboxChangedEvent);
            this.RaiseEvent(args);
        }
        /// <summary>
        /// 总秒数用于计算
        /// </summary>
        public int TotalSec
        {
            // Stores the value in the model first, then mirrors the model's value into the
            // dependency property. Bindings that set TotalSecProperty directly skip this wrapper
            // and leave the model untouched.
            set
            {
                UDTPickerModel.TotalSec=value;
                this.SetValue(TotalSecProperty, UDTPickerModel.TotalSec);
            }
            get
            {
                // Reading copies the dependency property back into the model, so the model matches
                // the stored value after each read.
                UDTPickerModel.TotalSec = (int)this.GetValue(TotalSecProperty);

                return UDTPickerModel.TotalSec;
            }
        }

        public UDTPickerModel UDTPickerModel
        {
            set
            {
                this.SetValue(UDTPickerModelProperty, value);
            }
            get
            {
                return (UDTPickerModel)this.GetValue(UDTPickerModelProperty);
            }
        }

        /// <summary>
        /// Re-entrancy guard shared by the hour and minute handlers. While a rebuild is running, a
        /// nested call to either handler does nothing, even if the model updates below lead back
        /// into them.
        /// </summary>
        bool changing = false;

        private void CobH_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!changing)
            {
                changing = true;
                // Clamps the model before any division: an interval of at least 10 s avoids
                // dividing by zero, and MaxSec is capped at one day.
                if (UDTPickerModel.LogInterval < 10) UDTPickerModel.LogInterval = 10;
                if (UDTPickerModel.MaxSec > 24 * 3600) UDTPickerModel.MaxSec = 24 * 3600;
                int SelHData = UDTPickerModel.HSelectedValue;
                Dictionary<int, int> Ms = new Dictionary<int, int>();
                Dictionary<int, int> Ss = new Dictionary<int, int>();
                // Sets the minute limit: 60 when MaxSec covers at least an hour, otherwise
                // MaxSec's whole minutes. For example, MaxSec 1800 allows minutes 0 to 29 only.
                int max60 = UDTPickerModel.MaxSec / 3600 > 0 ? 60 : UDTPickerModel.MaxSec / 60;

                int firstMinValueS = -1;
                //能整除 整除的分钟
                for (int MaxSec = SelHData * 3600 / UDTPickerModel.LogInterval; MaxSec <= (SelHData + 1) * 3600 / UDTPickerModel.LogInterval; MaxSec++)
                {
                    if (MaxSec * UDTPickerModel.LogInterval < SelHData * 3600)
                        continue;
                    if (MaxSec * UDTPickerModel.LogInterval >= (SelHData + 1) * 3600)
                        continue;
                    if (MaxSec * UDTPickerModel.LogInterval < SelHData * 3600)
                        continue;
                    int TimeHSec = MaxSec * UDTPickerModel.LogInterval;
                    if (max60 > TimeHSec % (60 * 60) / 60) Ms[TimeHSec % (60 * 60) / 60] = TimeHSec % (60 * 60) / 60;


                    if (firstMinValueS < 0) firstMinValueS = TimeHSec % (60 * 60) / 60;
                    if (firstMinValueS == TimeHSec % (60 * 60) / 60) Ss[TimeHSec % (60) ] = TimeHSec % (60);
                }
                List<int> MList = Ms.Select(d => d.Key).OrderBy(d => d).ToList();
                // With a two-hour maximum, hour 0 and an interval of at least a minute, the first
                // minute (0) is dropped from the list.
                if (UDTPickerModel.MaxSec == 2 * 60 * 60 && SelHData == 0 && UDTPickerModel.LogInterval >= 60)
                {
                    MList.RemoveAt(0);
                }
                // An empty minute list falls back to a single 0, so index 0 below is always valid.
                if (MList.Count == 0) MList = new List<int> { 0 };
                ObservableCollection<int> Observableds = new ObservableCollection<int>();
                MList.ForEach(P => { Observableds.Add(P); });
                UDTPickerModel.MItemsSource = Observableds;
                if (UDTPickerModel.LogInterval >= 3600) UDTPickerModel.MIsEnabled = false; else UDTPickerModel.MIsEnabled = true;
                UDTPickerModel.MSelectedIndex = 0;

                List<int> SList = Ss.Select(d => d.Key).OrderBy(d => d).ToList();
                if (SList.Count == 0) SList = new List<int> { 0 };
                ObservableCollection<int> Observabledss = new ObservableCollection<int>();
                SList.ForEach(P => { Observabledss.Add(P); });
                // At 0:00 with a 10 s interval, second 0 is removed, so the first offered time is
                // 0:00:10.
                if (SelHData == 0 && MList[0] == 0 && UDTPickerModel.LogInterval == 10)
                {
                    Observabledss.Remove(0);
                }
                UDTPickerModel.SItemsSource = Observabledss;
                UDTPickerModel.SSelectedIndex = 0;


                // Intervals of a minute or more disable the second box and leave its first entry
                // selected.
                if (UDTPickerModel.LogInterval >= 60) UDTPickerModel.SIsEnabled = false; else UDTPickerModel.SIsEnabled = true;
                UDTPickerModel.MSelectedIndex = 0;


                // At hour 24, or at the final hour of a 2 h or 10 h maximum, both the minute and
                // second boxes are disabled.
                if (SelHData == 24)
                {
                    UDTPickerModel.SIsEnabled = false;
                    UDTPickerModel.MIsEnabled = false;
                }
                if (SelHData == 2 && UDTPickerModel.MaxSec == 2 * 3600)
                {
                    UDTPickerModel.SIsEnabled = false;
                    UDTPickerModel.MIsEnabled = false;
                }
                if (SelHData == 10 && UDTPickerModel.MaxSec == 10 * 3600)
                {
                    UDTPickerModel.SIsEnabled = false;
                    UDTPickerModel.MIsEnabled = false;
                }
                RaiseTapEvent();
                changing = false;
            }
        }

        private void CobM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!changing)
            {
                changing = true;
                if (UDTPickerModel.LogInterval < 10) UDTPickerModel.LogInterval = 10;
                if (UDTPickerModel.MaxSec > 24 * 3600) UDTPickerModel.MaxSec = 24 * 3600;
                int SelHData = UDTPickerModel.HSelectedValue;
                int SelMData = UDTPickerModel.MSelectedValue;

                Dictionary<int, int> Ss = new Dictionary<int, int>();
                //不能整除 不 整除的分钟
                for (int MaxSec = (SelHData * 3600 + SelMData * 60) / UDTPickerModel.LogInterval; MaxSec <= (SelHData * 3600 + SelMData * 60 + 60) / UDTPickerModel.LogInterval; MaxSec++)
                {
                    if (MaxSec * UDTPickerModel.LogInterval < SelHData * 3600 + SelMData * 60)
                        continue;
                    if (MaxSec * UDTPickerModel.LogInterval >= SelHData * 3600 + SelMData * 60 + 60)
                        continue;
                    if (MaxSec * UDTPickerModel.LogInterval < SelMData * 60)
                        continue;
                    int TimeMSec = MaxSec * UDTPickerModel.LogInterval;
                    Ss[TimeMSec % 60] = TimeMSec % 60;

                }

                ObservableCollection<int> Observabledss = new ObservableCollection<int>();
                Ss.Select(d => d.Key).OrderBy(d => d).ToList().ForEach(P => { Observabledss.Add(P); });
                // Repeats the hour handler's rule that 0:00:00 is not offered when the interval is
                // 10 s.
                if (SelHData == 0 && SelMData == 0 && UDTPickerModel.LogInterval == 10)
                {
                    Observabledss.Remove(0);
                }
                UDTPickerModel.SItemsSource = Observabledss;
                UDTPickerModel.SSelectedIndex = 0;


                if (UDTPickerModel.LogInterval >= 60) UDTPickerModel.SIsEnabled = false; else UDTPickerModel.SIsEnabled = true;

                RaiseTapEvent();
                changing = false;
            }
        }

        /// <summary>
        /// No list depends on the second box, so this handler only notifies listeners and skips the
        /// changing guard.
        /// </summary>
        private void CobS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RaiseTapEvent();
        }




    }
}
