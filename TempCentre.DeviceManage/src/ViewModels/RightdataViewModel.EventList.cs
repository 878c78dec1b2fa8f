/*
 * Builds the time-ordered event list shown for one device, covering configuration, logging start,
 * user marks, first-triggered alarms, a recording-stop entry and the last read-out. Each entry
 * becomes an EventsModel with a local StampTime, used for sorting, and a display string,
 * StampTimeStr. GetStartRecordDesc and GetCurrentStatus supply the localized text for the start
 * and stop entries. Mark entries are read from MarkListCollection right after GetMarkList(Device)
 * runs, and alarm entries come from GetAlarmsValue. The entries are gathered in a temporary list,
 * sorted by StampTime, then copied into a new ObservableCollection with indexes renumbered from 1.
 */
namespace TempCentre.DeviceManage.ViewModels
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;

    using ZedGraph;

    using TempCentre.BLL;
    using DordaRelCommon;
    using DordaRelCommon.Localization;
    using ElroTia;
    using System.Windows.Forms;
    using TempCentre.DeviceManage.Models;
    using Services.Common;
    #endregion
    #region  事件代理
    public partial class RightdataViewModel : GraphViewModels
    {
        /// <summary>
        /// 事件代理-加载百分比通知
        /// </summary>
        /// <param name="percent"></param>
        public delegate void LoadingPercentNotic(int percent);
        /// <summary>
        /// 事件代理-自动加载百分比通知
        /// </summary>
        /// <param name="percent"></param>
        public delegate void AutomaticLoadingPercentNotic(int percent, bool Automatic);
        /// <summary>
        /// 获取列表显示Events值
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<EventsModel> GetEventsValue(ISuperDevice Device)
        {
            // A null Device yields this empty collection rather than an exception.
            ObservableCollection<EventsModel> Collection = new ObservableCollection<EventsModel>();
            if (Device != null)
            {
                // This format object is used only to parse the alarm first-triggered strings
                // below, which arrive as text already written in the profile's date format.
                System.Globalization.DateTimeFormatInfo time = new System.Globalization.DateTimeFormatInfo();
                time.ShortDatePattern = GlobalCommon.GlobalProfile.DateTimeFormator;
                List<EventsModel> CollectionTemp = new List<EventsModel>();
                // DateTime.Parse of this literal gives DateTime.MinValue, so an unset
                // ConfigureTime produces no configuration entry.
                if (Device.ConfigureTime > DateTime.Parse("0001/1/1 00:00:00"))
                {
                    EventsModel ConfigureTime = new EventsModel();
                    ConfigureTime.Index = 1;
                    ConfigureTime.EventDesc = ThemResExt.GetThemeRes("Event", "ConfigDevice").ToString();
                    ConfigureTime.StampTime = Device.ConfigureTime.ToLocalTime();
                    ConfigureTime.StampTimeStr = DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(ConfigureTime.StampTime), GlobalCommon.GlobalProfile.DateTimeFormator);
                    CollectionTemp.Add(ConfigureTime);
                }
                EventsModel StartTime = new EventsModel();
                // Every temporary entry gets Index 1; the real sequence numbers are assigned only
                // after sorting.
                StartTime.Index = 1;
                StartTime.EventDesc = GetStartRecordDesc(Device);
                StartTime.StampTime = Device.LoggingStart.ToLocalTime();
                // The start string is built with the profile format and the invariant culture,
                // whereas the configuration, mark and read entries go through
                // DordaRelHelper.GetFormattedDateTime.
                StartTime.StampTimeStr = Device.LoggingStart.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture);
                // The start entry is always built but added only when LoggingStart is later than
                // DateTime.MinValue.
                if (Device.LoggingStart > DateTime.Parse("0001/1/1 00:00:00"))
                {
                    CollectionTemp.Add(StartTime);
                }
                GetMarkList(Device);
                EventsModel Marktime = null;
                for (int Mark = 0; Mark < MarkListCollection.Count; Mark++)
                {
                    Marktime = new EventsModel();
                    Marktime.Index = 1;
                    // MarkTime is converted with Convert.ToDateTime and then shifted to local
                    // time, the same as the other device timestamps.
                    Marktime.StampTime = Convert.ToDateTime(MarkListCollection[Mark].MarkTime).ToLocalTime();
                    Marktime.StampTimeStr = DordaRelHelper.GetFormattedDateTime(Marktime.StampTime, GlobalCommon.GlobalProfile.DateTimeFormator);
                    Marktime.EventDesc = MarkListCollection[Mark].MarkName;
                    CollectionTemp.Add(Marktime);
                }
                ObservableCollection<AlarmsModel> AlarmsCollection = GetAlarmsValue(Device);
                // The alarm zone text replaces {0}, giving "<AlarmEvent text> [<zones>]".
                string AlarmsDescStr = ThemResExt.GetThemeRes("Event", "AlarmEvent").ToString() + " [{0}]";
                for (int i = 0; i < AlarmsCollection.Count; i++)
                {
                    EventsModel Alarms = new EventsModel();
                    Alarms.Index = 1;
                    Alarms.EventDesc = string.Format(AlarmsDescStr, AlarmsCollection[i].DataAlarmZones);
                    // Alarms without a first-triggered string are left out. The string is shown as
                    // is and parsed with the profile pattern only to get a sortable StampTime.
                    if (!string.IsNullOrWhiteSpace(AlarmsCollection[i].DataAlarmFirstTriggered))
                    {
                        Alarms.StampTimeStr = AlarmsCollection[i].DataAlarmFirstTriggered;
                        Alarms.StampTime = Convert.ToDateTime(AlarmsCollection[i].DataAlarmFirstTriggered, time);
                        CollectionTemp.Add(Alarms);
                    }
                }
                // GetCurrentStatus returns an empty string unless the device is in its stopped
                // state, and in that case no stop entry is added.
                string strlastreadout = GetCurrentStatus(Device);
                if (!string.IsNullOrEmpty(strlastreadout))
                {
                    EventsModel CurrentTime = new EventsModel
                    {
                        Index = 1,
                        EventDesc = strlastreadout,
                        StampTimeStr = Device.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture),
                        StampTime = Device.LoggingEnd.ToLocalTime(),
                    };
                    CollectionTemp.Add(CurrentTime);
                }
                // The read time is the text after the first '@' in LoggerRead. With no '@',
                // IndexOf gives -1 and Substring(0) parses the whole string. A null or unparsable
                // value throws here, and this entry is added unconditionally.
                int s = Device.LoggerRead.IndexOf("@");
                EventsModel LastTime = new EventsModel();
                LastTime.Index = 1;
                LastTime.EventDesc = ThemResExt.GetThemeRes("Event", "ReadDevice").ToString();
                LastTime.StampTime = Convert.ToDateTime(Device.LoggerRead.Substring(s + 1)).ToLocalTime();
                LastTime.StampTimeStr = DordaRelHelper.GetFormattedDateTime(LastTime.StampTime, GlobalCommon.GlobalProfile.DateTimeFormator);
                CollectionTemp.Add(LastTime);

                // 按时间排序
                CollectionTemp = CollectionTemp.OrderBy(p => p.StampTime).ToList();
                // Fresh copies are numbered 1, 2, 3… in sorted order. For example, three sorted
                // entries get Index 1, 2 and 3.
                int Aindex = 1;
                foreach (var tempModel in CollectionTemp)
                {
                    Collection.Add(new EventsModel() { Index = Aindex, EventDesc = tempModel.EventDesc, StampTime = tempModel.StampTime, StampTimeStr = tempModel.StampTimeStr });
                    Aindex += 1;
                }
            }
            return Collection;
        }
        /// <summary>
        /// 获取设备当前状态(停止记录的描述)
        /// </summary>
        /// <param name="Device"></param>
        /// <returns></returns>
        private string GetCurrentStatus(ISuperDevice Device)
        {
            // Stays empty, meaning no stop entry, unless the device-type branch below finds the
            // matching stopped status.
            string _strCurretStatus = "";
            // New devices count as stopped on DeviceStatus.Stopped, other devices only on
            // DeviceStatus.USBStop.
            if (Device.IsNewDevice)
            {
                if (Device.RunStatus == DeviceStatus.Stopped)
                {
                    // With a stop reason the text reads "RecordStop, StopMode (reason)"; otherwise
                    // the device's own CurrentStatus text is used.
                    if (Device.StopReasonString != "")
                        _strCurretStatus = string.Format("{0}, {1} ({2})", ThemResExt.GetThemeRes("Event", "RecordStop").ToString(), ThemResExt.GetThemeRes("Event", "StopMode").ToString(), Device.StopReasonString);
                    else
                    {
                        _strCurretStatus = Device.CurrentStatus;
                    }
                }
            }
            else
            {
                if (Device.RunStatus == DeviceStatus.USBStop)
                {
                    // Same composition as above, but this format has no space after the comma or
                    // before the parenthesis.
                    if (Device.StopReasonString != "")
                        _strCurretStatus = string.Format("{0},{1}({2})", ThemResExt.GetThemeRes("Event", "RecordStop").ToString(), ThemResExt.GetThemeRes("Event", "StopMode").ToString(), Device.StopReasonString);
                    else
                        _strCurretStatus = Device.CurrentStatus;
                }
            }
            return _strCurretStatus;
        }
        /// <summary>
        /// 获取开始记录的描述
        /// </summary>
        /// <param name="Device"></param>
        /// <returns></returns>
        private string GetStartRecordDesc(ISuperDevice Device)
        {
            string _RecordDesc = ThemResExt.GetThemeRes("Event", "StartRecord").ToString();
            string _StartModelStr = ThemResExt.GetThemeRes("Event", "StartMode").ToString();
            string StartModel = "";
            // StartModel is matched against three exact English strings. Any other value leaves
            // the mode empty, giving "StartRecord, StartMode ()".
            if (Device.StartModel == "Manual Start")
            {
                StartModel = ThemResExt.GetThemeRes("ShowDevice", "ManualStart").ToString();
            }
            else if (Device.StartModel == "Auto Start")
            {
                StartModel = ThemResExt.GetThemeRes("ShowDevice", "AutoStart").ToString(); ;
            }
            else if (Device.StartModel == "Temperature Start")
            {
                StartModel = ThemResExt.GetThemeRes("ShowDevice", "TemperatureStart").ToString(); ;
            }
            // A nonzero RepeatStartFlag appends RepeatStartReason directly to the mode text, with
            // no separator.
            if (Device.RepeatStartFlag != 0)
                StartModel += Device.RepeatStartReason;
            // Produces "<StartRecord>, <StartMode> (<mode>)", using localized resource texts for
            // the first two parts.
            return string.Format("{0}, {1} ({2})", _RecordDesc, _StartModelStr, StartModel);
        }
        private static ITracing _itracing = TracingManager.GetTracing(typeof(RightdataViewModel));
    }
    #endregion
}
