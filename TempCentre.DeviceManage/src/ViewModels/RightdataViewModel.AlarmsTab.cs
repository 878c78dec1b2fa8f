/*
 * Builds the rows of the alarms tab from a device's alarm settings and recorded results, and picks
 * the summary text shown with them. SetAlarmsTabValue clears AlarmsTabCollection and sets
 * AlarmInformation from the channel 1 and channel 2 alarm modes. It then adds one AlarmsModel per
 * shown limit: the high/low pair or the multi-zone set for channel 1, followed by the humidity
 * high/low pair for channel 2. Each limit row goes through GtLtSymbolFun before it is added. The
 * events, total time and status columns stay blank when the matching reading list is empty, while
 * the first-triggered column depends only on its own timestamp string.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.ReportService;
using ElroTia;
using DordaRelCommon;
using Localization = DordaRelCommon.Localization;

namespace TempCentre.DeviceManage.ViewModels
{
    public partial class RightdataViewModel : GraphViewModels
    {
        /// <summary>
        /// View-model level auto-property; SetAlarmsTabValue neither reads nor writes it, and the
        /// per-row status is set on each AlarmsModel's own DataAlarmStatus instead.
        /// </summary>
        public string DataAlarmStatus
        {
            get;
            set;
        }
        #region ----Initial Method----
        /// <summary>
        /// Rebuilds the alarms tab for one device. Channel 1 picks between no alarm, high/low and
        /// multiple zones, and channel 2 adds humidity rows only in high/low mode on a humidity
        /// device. Rows are appended in a fixed order, so the tab lists temperature rows first and
        /// humidity rows after them.
        /// </summary>
        public void SetAlarmsTabValue(ISuperDevice Device)
        {          
            // Clearing first means each call replaces the previous device's rows. With a null
            // device the collection stays empty, and AlarmInformation keeps whatever value it had
            // before the call.
            AlarmsTabCollection.Clear();
            if (Device != null)
            {
                #region Temperature
                // When channel 1 has no alarm mode, no temperature rows are built and only the
                // summary text is chosen, based on channel 2.
                if (Device.CH1AlarmMode == (uint)AlarmModeEnum.None)
                {
                    // Only when both channels are None does the summary say there is no alarm
                    // setting.
                    if (Device.CH2AlarmMode == (uint)AlarmModeEnum.None)
                    {
                        AlarmInformation = (string)Localization.ThemResExt.GetThemeRes("Summary", "StrNoAlarmSetting");
                    }
                    else
                    {
                        // Any channel 2 mode other than None, not just HighLow, gives the high/low
                        // summary here.
                        AlarmInformation = (string)Localization.ThemResExt.GetThemeRes("Summary", "StrHighLowAlarm");
                    }
                }
                else if (Device.CH1AlarmMode == (uint)AlarmModeEnum.HighLow)
                {
                    // On a humidity device the temperature rows use the "THigh"/"TLow" labels to
                    // set them apart from the humidity rows added later; otherwise the plain
                    // "High"/"Low" labels are used.
                    if (Device.IsHumidity)
                    {
                        // A row is built only when the limit string is non-empty, so a device with
                        // just one limit shows just one row.
                        if (!string.IsNullOrEmpty(Device.AlarmHighTemperatureLimit))
                        {
                            // Zone text is the localized label followed by the limit (passed
                            // through SetSymbol with false, as for all temperature values) plus
                            // "°" and the unit, for example label, SetSymbol("8"), then "°C" when
                            // TempUnit is "C". The delay is shown as stored, with the alarm type
                            // text in brackets. FirstTriggered is blank only for exactly ""; any
                            // other string is parsed by Convert.ToDateTime, so text it cannot
                            // parse raises FormatException, and a parsed value is moved to local
                            // time and formatted with the profile's formatter.
                            AlarmsModel THigh = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "THigh") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(Device.HighTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmTotalTimeAbove),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighTemperatureStatus))
                            };
                            // Applied to the finished row before Add, the same as for every other
                            // limit row in this method.
                            GtLtSymbolFun(THigh, Device);
                            AlarmsTabCollection.Add(THigh);
                        }
                        // Low limit row; it mirrors the high row, using the below-limit total time
                        // and the low temperature status.
                        if (!string.IsNullOrEmpty(Device.AlarmLowTemperatureLimit))
                        {
                            AlarmsModel TLow = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "TLow") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(Device.LowTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmTotalTimeBelow),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowTemperatureStatus))
                            };
                            GtLtSymbolFun(TLow, Device);
                            AlarmsTabCollection.Add(TLow);
                        }
                    }
                    else
                    {
                        // Non-humidity device: the same two rows as above but with the plain
                        // "High"/"Low" labels.
                        if (!string.IsNullOrEmpty(Device.AlarmHighTemperatureLimit))
                        {
                            // Same fields as the THigh row. As in all high/low rows, the delay
                            // value is inserted as is, unlike the multi-zone rows, which pass it
                            // through ConvertSencondToFormmatedTime.
                            AlarmsModel High = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "High") + " {0}°{1}",
                                DordaRelHelper.SetSymbol(Device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(Device.HighTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmTotalTimeAbove),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighTemperatureStatus))
                            };
                            GtLtSymbolFun(High, Device);
                            AlarmsTabCollection.Add(High);
                        }
                        // Low row for a non-humidity device, added after the high row so high
                        // always comes first.
                        if (!string.IsNullOrEmpty(Device.AlarmLowTemperatureLimit))
                        {
                            AlarmsModel Low = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "Low") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(Device.LowTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmTotalTimeBelow),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowTemperatureStatus))
                            };
                            GtLtSymbolFun(Low, Device);
                            AlarmsTabCollection.Add(Low);
                        }
                    }
                    // Set after the rows and for both humidity and non-humidity devices, so the
                    // high/low summary shows even if neither limit string was set and no row was
                    // added.
                    AlarmInformation = (string)Localization.ThemResExt.GetThemeRes("Summary", "StrHighLowAlarm");
                }
                else if (Device.CH1AlarmMode == (uint)AlarmModeEnum.Multiple)
                {
                    // Multiple-zone mode: the rows are A1, A2, A3, the A4 range row, A5, A6 and
                    // L3, in that order.
                    AlarmInformation = (string)Localization.ThemResExt.GetThemeRes("Summary", "StrMultipleAlarms");
                    // A1 is optional and is skipped when its limit string is null or empty.
                    if (!string.IsNullOrEmpty(Device.A1))
                    {
                        // Unlike the high/low rows, the delay is turned into a string and
                        // formatted by ConvertSencondToFormmatedTime. The alarm count comes from
                        // AlarmNumA1 rather than an events property.
                        AlarmsModel A1 = new AlarmsModel()
                        {
                            DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "A1") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A1, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA1)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA1.ToString()),
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA1),
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA1First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA1First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA1Status))
                        };

                        GtLtSymbolFun(A1, Device);
                        AlarmsTabCollection.Add(A1);
                    }

                    // A2 is optional in the same way as A1.
                    if (!string.IsNullOrEmpty(Device.A2))
                    {
                        AlarmsModel A2 = new AlarmsModel()
                        {
                            DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "A2") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A2, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA2)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA2.ToString()),
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA2),
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA2First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA2First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA2Status))
                        };
                        GtLtSymbolFun(A2, Device);
                        AlarmsTabCollection.Add(A2);
                    }
                    // A3 is always added, with no check on Device.A3, because its value is also
                    // the upper bound of the A4 range row below.
                    AlarmsModel A3 = new AlarmsModel()
                    {
                        DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "A3") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA3)),
                        DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA3.ToString()),
                        DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA3),
                        DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA3First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                        DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA3Status))
                    };
                    GtLtSymbolFun(A3, Device);
                    AlarmsTabCollection.Add(A3);

                    // Range row between the two middle limits. The format places A4 in {0}, A3 in
                    // {1} and the unit in {2} for both: with A4 "2", A3 "8" and unit "C" it reads
                    // "A4: <SetSymbol(2)>°C  to  <SetSymbol(8)>°C". The "A4:" prefix is fixed text
                    // rather than a localized label.
                    AlarmsModel A4 = new AlarmsModel()
                    {
                        DataAlarmZones = string.Format("A4: {0}°{2}" + "  to  " + "{1}°{2}",
                                   DordaRelHelper.SetSymbol(Device.A4, false, GlobalCommon.GlobalProfile.symbol),
                            DordaRelHelper.SetSymbol(Device.A3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}", (string)Localization.ThemResExt.GetThemeRes("Summary", "IdealRange")),
                        DataViolationEvents = "",
                        DataTotalTime = "",
                        DataAlarmFirstTriggered = "",
                        DataAlarmStatus = ""
                    };
                    AlarmsTabCollection.Add(A4);

                    // The labels shift by one from here on. The row labelled "A5" shows
                    // Device.A4's limit, delay, type, count, total time, first trigger and status,
                    // just as the "A6" row below shows Device.A5's. It is always added, like A3.
                    AlarmsModel A5 = new AlarmsModel()
                    {
                        DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "A5") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A4, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA4)),
                        DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA4.ToString()),
                        DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA4),
                        DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA4First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA4First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                        DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA4Status))
                    };
                    GtLtSymbolFun(A5, Device);
                    AlarmsTabCollection.Add(A5);

                    // The "A6" row depends on Device.A5 being set, matching the shifted labels.
                    if (!string.IsNullOrEmpty(Device.A5))
                    {
                        // All data for this row comes from the A5 members of the device.
                        AlarmsModel A6 = new AlarmsModel()
                        {
                            DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "A6") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.A5, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA5)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA5.ToString()),
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA5),
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA5First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA5First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA5Status))
                        };
                        GtLtSymbolFun(A6, Device);
                        AlarmsTabCollection.Add(A6);
                    }

                    // L3 is optional and, when present, is the last channel 1 row.
                    if (!string.IsNullOrEmpty(Device.L3))
                    {
                        // Built the same way as the other zone rows, but from the L3 members:
                        // limit, delay, type, count, total time, first trigger and status.
                        AlarmsModel L3 = new AlarmsModel()
                        {
                            DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "L3") + " {0}°{1}", DordaRelHelper.SetSymbol(Device.L3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayL3.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeL3)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumL3.ToString()),
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeL3),
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmL3First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmL3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmL3Status))
                        };
                        GtLtSymbolFun(L3, Device);
                        AlarmsTabCollection.Add(L3);
                    }
                }
                #endregion

                #region Humidity
                // The humidity section runs after, and separately from, the channel 1 branch, so
                // it can add rows even when channel 1 is None or Multiple.
                if (Device.CH2AlarmMode == (uint)AlarmModeEnum.HighLow)
                {
                    // Humidity rows also need IsHumidity, so a channel 2 HighLow mode on a device
                    // without it adds no rows, though it still affects the summary when channel 1
                    // is None.
                    if (Device.IsHumidity)
                    {
                        // As with temperature, a humidity row is added only when its limit string
                        // is non-empty.
                        if (!string.IsNullOrEmpty(Device.AlarmHighHumidityLimit))
                        {
                            // Zone text uses SetSymbol with true and a fixed "%" suffix instead of
                            // a degree sign and unit. The result columns go blank based on RHList
                            // instead of tempList, so humidity rows can show results while
                            // temperature rows are blank, or the other way round.
                            AlarmsModel HHigh = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "HHigh") + " {0}%", DordaRelHelper.SetSymbol(Device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol)),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighHumidityDelay, ReportDataGenerator.strAlarmType(Device.HighHumidityAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmTotalTimeAbove),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighHumidityAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighHumidityStatus))
                            };
                            GtLtSymbolFun(HHigh, Device);
                            AlarmsTabCollection.Add(HHigh);
                        }
                        // Low humidity row, added after the high one; it is the last row the
                        // method can add.
                        if (!string.IsNullOrEmpty(Device.AlarmLowHumidityLimit))
                        {
                            // Mirrors the HHigh row, using the below-limit total time and the low
                            // humidity status.
                            AlarmsModel HLow = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format((string)Localization.ThemResExt.GetThemeRes("Summary", "HLow") + " {0}%", DordaRelHelper.SetSymbol(Device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol)),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowHumidityDelay, ReportDataGenerator.strAlarmType(Device.LowHumidityAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmTotalTimeBelow),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowHumidityAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowHumidityStatus))
                            };
                            GtLtSymbolFun(HLow, Device);
                            AlarmsTabCollection.Add(HLow);
                        }
                    }
                }
                #endregion
            }
        }

        #endregion
    }
}
