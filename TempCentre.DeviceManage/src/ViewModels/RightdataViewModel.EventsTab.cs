/*
 * Builds two tables for the view model: the alarm rows for a device and a sorted list of its
 * logging events. GetAlarmsValue reads the device's channel alarm modes and limits, fills a new
 * AlarmsModel collection and, as a side effect, sets AlarmInformation; GtLtSymbolFun then rewrites
 * comparison symbols in each row's zone text. SetEvnetsTabValue empties EventsTabCollection and
 * the "infoInTabs" panel, and gathers configuration, start, mark, alarm first-trigger,
 * current-status and last-read events. It then sorts them by time, renumbers them and adds
 * record-ID and error-code lines to the panel. It depends on class state filled elsewhere
 * (AlarmsTabCollection, MarkListCollection, ErrorCodes), and alarm times are parsed back from
 * strings that GetAlarmsValue formatted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TempCentre.DeviceManage.Models;
using TempCentre.Model;
using DordaRelCommon;
using DordaRelCommon.Localization;
using ElroTia;
using C1.WPF.FlexGrid;
using TempCentre.DeviceManage.ReportService;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using OxyPlot.Wpf;
using System.Windows.Controls;
using ZedGraph;
using System.Windows;

namespace TempCentre.DeviceManage.ViewModels
{
    public partial class RightdataViewModel : GraphViewModels
    {
        #region UserControl
        /// <summary>
        /// 获取数据报警项
        /// </summary>
        /// <param name="Device"></param>
        /// <returns></returns>
        public ObservableCollection<AlarmsModel> GetAlarmsValue(ISuperDevice Device)
        {
            // A new collection is built on every call; a null Device returns it empty and leaves
            // AlarmInformation as it was.
            ObservableCollection<AlarmsModel> AlarmsTabCollection = new ObservableCollection<AlarmsModel>();
            if (Device != null)
            {
                #region
                // The channel 1 mode decides which temperature rows are built and which summary
                // text is set. When it is Off, no temperature rows are added, and the summary
                // reads "no alarm setting" only if channel 2 is also Off; any other channel 2 mode
                // gives the high/low summary.
                if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Off)
                {
                    if (Device.CH2AlarmMode == ElroTia.Enums.AlarmMode.Off)
                        AlarmInformation = ThemResExt.GetThemeRes("Summary", "StrNoAlarmSetting").ToString();
                    else
                        AlarmInformation = ThemResExt.GetThemeRes("Summary", "StrHighLowAlarm").ToString();
                }
                else if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {
                    // IsHumidity only switches the resource keys used for the zone label
                    // (THigh/TLow here, High/Low in the else branch); every other column is built
                    // the same way in both branches.
                    if (Device.IsHumidity)///判断是否为五代设备
                    {
                        // A row exists only when its limit string is non-empty. Events, total time
                        // and status are blanked when tempList is empty. First-triggered is
                        // blanked only when its string is exactly "", otherwise it is parsed,
                        // shifted to local time and formatted with the profile format, so it can
                        // be filled even with no samples.
                        if (!string.IsNullOrEmpty(Device.AlarmHighTemperatureLimit))///判断数据是否传到app
                        {
                            AlarmsModel alarmsmodel = new AlarmsModel
                            {
                                DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "THigh").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(Device.HighTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmEvents.ToString()),//报警事件                                                                                                                              
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmTotalTimeAbove),//总计
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighTemperatureStatus))//报警状态
                            };
                            // Symbol replacement runs on the finished row before it is added, so
                            // the zone text stored in the collection (and later copied into alarm
                            // events) already carries the replaced symbols.
                            GtLtSymbolFun(alarmsmodel, Device);
                            AlarmsTabCollection.Add(alarmsmodel);
                        }
                        // Same construction as the high row, using the low limit, low delay, low
                        // event count and the time below the limit.
                        if (!string.IsNullOrEmpty(Device.AlarmLowTemperatureLimit))//判断数据是否传到app
                        {
                            AlarmsModel alarmsmodel = new AlarmsModel
                            {

                                DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "TLow").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(Device.LowTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmEvents.ToString()),//报警事件                                                                                                                              
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmTotalTimeBelow),//总计
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowTemperatureStatus))//报警状态

                            };
                            GtLtSymbolFun(alarmsmodel, Device);
                            AlarmsTabCollection.Add(alarmsmodel);
                        }
                    }
                    else//不是五代设备
                    {
                        // Same row layout as the humidity-capable branch, only labelled with the
                        // plain High resource key.
                        if (!string.IsNullOrEmpty(Device.AlarmHighTemperatureLimit))//判断数据是否传到app
                        {
                            AlarmsModel alarmsmodel = new AlarmsModel
                            {

                                DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "High").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(Device.HighTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmEvents.ToString()),//报警事件                                                                                                                              
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmTotalTimeAbove),//总计
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighTemperatureStatus))//报警状态

                            };
                            GtLtSymbolFun(alarmsmodel, Device);
                            AlarmsTabCollection.Add(alarmsmodel);
                        }
                        // Low row for devices without IsHumidity, labelled with the plain Low
                        // resource key.
                        if (!string.IsNullOrEmpty(Device.AlarmLowTemperatureLimit))//判断数据是否传到app
                        {
                            AlarmsModel alarmsmodel = new AlarmsModel
                            {
                                DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "Low").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(Device.LowTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmEvents.ToString()),//报警事件                                                                                                                              
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmTotalTimeBelow),//总计
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowTemperatureStatus))//报警状态
                            };
                            GtLtSymbolFun(alarmsmodel, Device);
                            AlarmsTabCollection.Add(alarmsmodel);
                        }
                    }
                    // The high/low summary is set after the branch, whether or not any limit row
                    // was actually added.
                    AlarmInformation = ThemResExt.GetThemeRes("Summary", "StrHighLowAlarm").ToString();
                }
                else if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                {
                    // In Multiple mode the A1, A2 and A5 rows are optional, while the A3 row, the
                    // ideal-range row and the A4-based row are added every time. Unlike the
                    // HighLow path, delays here are passed through ConvertSencondToFormmatedTime
                    // instead of being shown as stored.
                    AlarmInformation = ThemResExt.GetThemeRes("Summary", "StrMultipleAlarms").ToString();
                    // A1 row, added only when the A1 limit string is present; the delay is
                    // converted from seconds before the alarm type is appended in brackets.
                    if (!string.IsNullOrEmpty(Device.A1))
                    {
                        AlarmsModel alarmsmodel = new AlarmsModel
                        {

                            DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "A1").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A1, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA1)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA1.ToString()),//报警事件                                                                                                                              
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA1),//总计
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA1First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA1First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA1Status))//报警状态
                        };
                        GtLtSymbolFun(alarmsmodel, Device);
                        AlarmsTabCollection.Add(alarmsmodel);
                    }

                    // A2 row, added only when the A2 limit string is present.
                    if (!string.IsNullOrEmpty(Device.A2))
                    {
                        AlarmsModel alarmsmodel = new AlarmsModel
                        {

                            DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "A2").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A2, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA2)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA2.ToString()),//报警事件                                                                                                                              
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA2),//总计
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA2First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA2First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA2Status))//报警状态
                        };
                        GtLtSymbolFun(alarmsmodel, Device);
                        AlarmsTabCollection.Add(alarmsmodel);
                    }

                    // The A3 row is added without checking whether A3 is empty.
                    AlarmsModel alarmsmodel1 = new AlarmsModel
                    {

                        DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "A3").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA3)),
                        DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA3.ToString()),//报警事件                                                                                                                              
                        DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA3),//总计
                        DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA3First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                        DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA3Status))//报警状态
                    };
                    GtLtSymbolFun(alarmsmodel1, Device);
                    AlarmsTabCollection.Add(alarmsmodel1);


                    // Ideal-range row shown between the A3 row and the A4-based row. Its zone text
                    // puts A4 first and A3 second, e.g. A4 "2", A3 "8" and unit "C" give "A4: 2°C
                    // to  8°C" if SetSymbol returns them unchanged. The delay column holds the
                    // IdealRange label, the other columns are empty, and it skips GtLtSymbolFun.
                    AlarmsModel alarmsmodel3 = new AlarmsModel
                    {
                        DataAlarmZones = string.Format("A4: {0}°{2}  to  {1}°{2}", DordaRelHelper.SetSymbol(Device.A4, false, GlobalCommon.GlobalProfile.symbol), DordaRelHelper.SetSymbol(Device.A3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}", ThemResExt.GetThemeRes("Summary", "IdealRange").ToString()),
                        DataViolationEvents = "",//报警事件                                                                                                                              
                        DataTotalTime = "",//总计
                        DataAlarmFirstTriggered = "",//报警首次触发时间，当没有采集数据时。不使用平台时间
                        DataAlarmStatus = ""//报警状态
                    };
                    // Because DataAlarmFirstTriggered is empty, SetEvnetsTabValue never turns this
                    // row into an alarm event.
                    AlarmsTabCollection.Add(alarmsmodel3);

                    // From here the labels are one step ahead of the device fields: the A5
                    // resource key shows the A4 limit, delay, type, count, total time, first
                    // trigger and status.
                    AlarmsModel alarmsmodel2 = new AlarmsModel
                    {

                        DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "A5").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A4, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA4)),
                        DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA4.ToString()),//报警事件                                                                                                                              
                        DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA4),//总计
                        DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA4First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA4First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                        DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA4Status))//报警状态
                    };
                    GtLtSymbolFun(alarmsmodel2, Device);
                    AlarmsTabCollection.Add(alarmsmodel2);

                    // Optional last row: the A6 resource key shows the device's A5 fields, added
                    // only when A5 is non-empty.
                    if (!string.IsNullOrEmpty(Device.A5))
                    {
                        AlarmsModel alarmsmodel = new AlarmsModel
                        {

                            DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "A6").ToString() + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A5, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA5)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA5.ToString()),//报警事件                                                                                                                              
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA5),//总计
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA5First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA5First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA5Status))//报警状态

                        };
                        GtLtSymbolFun(alarmsmodel, Device);
                        AlarmsTabCollection.Add(alarmsmodel);
                    }
                }
                // The humidity rows are checked independently of the channel 1 branch and are
                // built only when IsHumidity is set. The zone text ends in "%" and SetSymbol gets
                // true, and the blanking uses RHList instead of tempList. This block does not
                // change AlarmInformation.
                if (Device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)//湿度
                {
                    if (Device.IsHumidity)
                    {
                        // High humidity row, present only when its limit string is non-empty.
                        if (!string.IsNullOrEmpty(Device.AlarmHighHumidityLimit))
                        {
                            AlarmsModel alarmsmodel = new AlarmsModel
                            {

                                DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "HHigh").ToString() + " {0}%", DordaRelHelper.SetSymbol(Device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol)),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighHumidityDelay, ReportDataGenerator.strAlarmType(Device.HighHumidityAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmEvents.ToString()),//报警事件                                                                                                                              
                                DataTotalTime = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmTotalTimeAbove),//总计
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighHumidityAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                                DataAlarmStatus = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighHumidityStatus))//报警状态

                            };
                            GtLtSymbolFun(alarmsmodel, Device);
                            AlarmsTabCollection.Add(alarmsmodel);
                        }

                        // Low humidity row, built like the high one from the low limit, delay,
                        // type, events, time below and status.
                        if (!string.IsNullOrEmpty(Device.AlarmLowHumidityLimit))
                        {
                            AlarmsModel alarmsmodel = new AlarmsModel
                            {

                                DataAlarmZones = string.Format(ThemResExt.GetThemeRes("Summary", "HLow").ToString() + " {0}%", DordaRelHelper.SetSymbol(Device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol)),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowHumidityDelay, ReportDataGenerator.strAlarmType(Device.LowHumidityAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmEvents.ToString()),//报警事件                                                                                                                              
                                DataTotalTime = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmTotalTimeBelow),//总计
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowHumidityAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),//报警首次触发时间，当没有采集数据时。不使用平台时间
                                DataAlarmStatus = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowHumidityStatus))//报警状态
                            };
                            GtLtSymbolFun(alarmsmodel, Device);
                            AlarmsTabCollection.Add(alarmsmodel);
                        }
                    }

                }
                #endregion

            }
            // Row order follows construction order: channel 1 rows first, then humidity rows.
            return AlarmsTabCollection;
        }
        /// <summary>
        /// 将报表中的 ">=" 替换成 ">",将报表中的 "<=" 替换成 "<"
        /// </summary>
        /// <param name="m"></param>
        /// <param name="_device"></param>
        private void GtLtSymbolFun(AlarmsModel m, ISuperDevice _device)
        {

            // Whether to replace is decided per device by ifReplaceGtSymbol. Both the ASCII
            // two-character forms and the full-width ≧/≦ signs collapse to a bare > or <, e.g.
            // "High >=30.0°C" becomes "High >30.0°C". Only DataAlarmZones is touched.
            if (GlobalCommon.ifReplaceGtSymbol(_device))//判断是否要作符号替换
            {
                m.DataAlarmZones = m.DataAlarmZones.Replace(">=", ">");
                m.DataAlarmZones = m.DataAlarmZones.Replace("≧", ">");
                m.DataAlarmZones = m.DataAlarmZones.Replace("<=", "<");
                m.DataAlarmZones = m.DataAlarmZones.Replace("≦", "<");
            }
        }
        /// <summary>
        /// The setter raises PropertyChanged only when the whole collection is replaced; the Clear
        /// and Add calls in SetEvnetsTabValue notify through the ObservableCollection itself. The
        /// backing field must already hold a collection, because SetEvnetsTabValue calls Clear on
        /// it first.
        /// </summary>
        public ObservableCollection<EventsModel> EventsTabCollection
        {
            get
            {
                return _eventsTabCollection;
            }
            set
            {
                _eventsTabCollection = value;
                RaisePropertyChanged("EventsTabCollection");
            }
        }
        /// <summary>
        /// Rebuilds the events tab from the device and the class's current alarm and mark
        /// collections. With isNeedAlarmRefresh true, the alarm rows are refreshed first, so the
        /// alarm events reflect the latest data.
        /// </summary>
        public void SetEvnetsTabValue(ISuperDevice Device, bool isNeedAlarmRefresh = false)
        {
            // Both the list and the panel are cleared before the null check, so a null device
            // leaves an empty tab.
            EventsTabCollection.Clear();
            // The panel is looked up by name in uc and its children are rebuilt on each call.
            StackPanel ParentSp = uc.FindName("infoInTabs") as StackPanel;
            ParentSp.Children.Clear();
            if (Device != null)
            {
                // Only ShortDatePattern is set, to the profile's date-time format. This is used to
                // parse alarm first-trigger strings back into DateTime values so they can be
                // sorted with the other events.
                System.Globalization.DateTimeFormatInfo obj = new System.Globalization.DateTimeFormatInfo();
                obj.ShortDatePattern = GlobalCommon.GlobalProfile.DateTimeFormator;
                List<EventsModel> modelList = new List<EventsModel>();
                // An unset configure time equals the parsed year-1 midnight value
                // (DateTime.MinValue) and produces no event.
                if (Device.ConfigureTime > DateTime.Parse("0001/1/1 00:00:00"))
                {
                    EventsModel cfgModel = new EventsModel
                    {
                        Index = 1,
                        EventDesc = ThemResExt.GetThemeRes("Event", "ConfigDevice").ToString(),
                        StampTime = Device.ConfigureTime.ToLocalTime(),
                        StampTimeStr = DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.ConfigureTime.ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                       
                };
                    modelList.Add(cfgModel);
                }
                //开始记录
                EventsModel startModel = new EventsModel
                {
                    Index = 1,
                    EventDesc = GetStartRecordDesc(Device),
                    StampTime = Device.LoggingStart.ToLocalTime(),
                    StampTimeStr = Device.LoggingStart.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture),
                };
                // The start event is built every time but added only when LoggingStart is set. Its
                // text uses the invariant culture with the profile format, instead of
                // GetFormattedDateTime as the other events do.
                if (Device.LoggingStart > DateTime.Parse("0001/1/1 00:00:00"))
                {
                    modelList.Add(startModel);
                }
                //多次记录
                GetMarkList(Device);

                // GetMarkList is called just before this loop and fills MarkListCollection. Each
                // MarkTime string is converted to DateTime and shifted to local time, and the
                // mark's name becomes the event text.
                EventsModel markmodel = null;
                for (int i = 0; i < this.MarkListCollection.Count; i++)
                {
                    markmodel = new EventsModel
                   {
                       Index = 1,
                       StampTime = Convert.ToDateTime(this.MarkListCollection[i].MarkTime).ToLocalTime(),
                       EventDesc = this.MarkListCollection[i].MarkName,
                   };
                    // The display string is derived from the already-localised StampTime, so it
                    // matches the value used for sorting.
                    markmodel.StampTimeStr = DordaRelHelper.GetFormattedDateTime(markmodel.StampTime, GlobalCommon.GlobalProfile.DateTimeFormator);
                    modelList.Add(markmodel);
                }

                //报警
                if (isNeedAlarmRefresh)
                    SetAlarmsTabValue(Device);
                // Template for alarm events: the localised AlarmEvent label followed by the row's
                // zone text in square brackets.
                string alarmEvent = ThemResExt.GetThemeRes("Event", "AlarmEvent").ToString() + " [{0}]";
                // Reads the class-level AlarmsTabCollection, not the return value of
                // GetAlarmsValue. Without a refresh request it uses whatever rows were set before
                // this call.
                for (int i = 0; i < AlarmsTabCollection.Count; i++)
                {
                    EventsModel alarmModel = new EventsModel
                    {
                        Index = 1,
                        EventDesc = string.Format(alarmEvent, AlarmsTabCollection[i].DataAlarmZones)
                    };
                    // Rows with a blank first-trigger text are skipped, which covers alarms that
                    // never fired and the ideal-range row.
                    if (!string.IsNullOrWhiteSpace(AlarmsTabCollection[i].DataAlarmFirstTriggered))
                    {
                        alarmModel.StampTimeStr = AlarmsTabCollection[i].DataAlarmFirstTriggered;
                        // Round trip: the text came from GetFormattedDateTime with the profile
                        // format and is parsed here with the same pattern. If it cannot be parsed,
                        // Convert.ToDateTime throws FormatException and the rest of the tab is not
                        // built.
                        alarmModel.StampTime = Convert.ToDateTime(AlarmsTabCollection[i].DataAlarmFirstTriggered, obj);
                        modelList.Add(alarmModel);
                    }
                }

                //当前状态
                string curStatus = GetCurrentStatus(Device);

                // A current-status event is added only when GetCurrentStatus returns text, and it
                // is stamped at LoggingEnd in local time.
                if (!string.IsNullOrEmpty(curStatus))
                {
                    EventsModel currentStatModel = new EventsModel
                    {
                        Index = 1,
                        EventDesc = curStatus,
                        StampTimeStr = Device.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture),
                        StampTime = Device.LoggingEnd.ToLocalTime()
                    };
                    modelList.Add(currentStatModel);
                }

                //最近一次读取
                int index = Device.LoggerRead.IndexOf("@");
                // The last-read time is whatever follows the first "@" in LoggerRead, e.g.
                // "name@time" yields "time". With no "@", IndexOf gives -1 and Substring(0) parses
                // the whole string.
                EventsModel lastReadModel = new EventsModel
                {
                    Index = 1,
                    EventDesc = ThemResExt.GetThemeRes("Event", "ReadDevice").ToString(),
                    StampTime = Convert.ToDateTime(Device.LoggerRead.Substring(index + 1)).ToLocalTime()
                };
                lastReadModel.StampTimeStr = DordaRelHelper.GetFormattedDateTime(lastReadModel.StampTime, GlobalCommon.GlobalProfile.DateTimeFormator);

                // This event is added unconditionally, unlike the configuration and start events.
                modelList.Add(lastReadModel);

                //排序
                modelList = modelList.OrderBy(p => p.StampTime).ToList();

                //赋于序号
                int i1 = 1;
                // OrderBy is stable, so events with equal times keep their insertion order:
                // configuration, start, marks, alarms, status, then read. Every Index = 1 set
                // above is a placeholder; copies numbered 1, 2, 3… in sorted order are what reach
                // the collection.
                foreach (EventsModel model in modelList)
                {
                    EventsTabCollection.Add(new EventsModel
                    {
                        Index = i1,
                        EventDesc = model.EventDesc,
                        StampTime = model.StampTime,
                        StampTimeStr = model.StampTimeStr
                    });
                    i1++;
                }
                // The record ID line has the form "- label: serial_trip" and is always added when
                // a device is given.
                TextBlock deviceID = new TextBlock();
                deviceID.Text = string.Format("- {0}: {1}_{2}", ThemResExt.GetThemeRes("Event", "RecordID").ToString(), Device.SerialNumber, Device.TripNumber);
                deviceID.Margin = new System.Windows.Thickness(10, 20, 10, 10);
                TextBlock errorCodeTxt = new TextBlock();
                // The error-code text is built every time but shown only when ErrorCodes holds
                // non-blank text.
                errorCodeTxt.Text = string.Format("- {0}: {1}", ThemResExt.GetThemeRes("Event", "ErrorCode").ToString(), ErrorCodes);
                errorCodeTxt.Margin = new System.Windows.Thickness(10);
                ParentSp.Children.Add(deviceID);
                if (!string.IsNullOrWhiteSpace(ErrorCodes))
                {
                    ParentSp.Children.Add(errorCodeTxt);
                }
            }
        }

        #endregion
    }
}
