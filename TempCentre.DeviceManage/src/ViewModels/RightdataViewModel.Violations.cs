/*
 * Builds the violation-event table for one device. Its logged readings are filtered against each
 * configured alarm limit, and the matching records go to GetViolationlist, whose events are
 * collected. Each event then gets a duration, a pass or fail alarm state and a row number before
 * it is shown in ViolationEventsGrid. SetViolationEvents drives the whole flow. The list overload
 * of GtLtSymbolFun selects out-of-limit readings by a numeric channel code, while the string
 * overload adjusts the label under the same GlobalCommon.ifReplaceGtSymbol flag.
 * CalculateViolationFun computes durations, and GetAlarmState compares them with the delay chosen
 * by the channel name SetViolationEvents assigned.
 */
namespace TempCentre.DeviceManage.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using TempCentre.DeviceManage.Models;
    using TempCentre.DeviceManage.Parts;
    using TempCentre.Model;
    using TempSenCommon;
    using TempSenCommon.Localization;
    using ElroTia;

    public partial class RightdataViewModel : GraphViewModels
    {
        /// <summary>
        /// 事件违规
        /// </summary>
        private void SetViolationEvents(ISuperDevice _Device)
        {
            // The source is cleared before the early returns, so a null device or a null data list
            // leaves an empty table rather than the events of the previously shown device.
            ViolationEventsSource.Clear();

            if (_Device == null)
                return;

            List<TempCentreData> list = this.dtList.GetDataList(_Device, false);
            if (list == null)
                return;

            List<ViolationEventsModel> Violations = new List<ViolationEventsModel>();

            // AlarmLowerLimit, Items and Channel are reused by every block below. Each block sets
            // them to the limit, label and unit of one channel just before passing them to
            // GetViolationlist, whether that limit is a high or a low one.
            double AlarmLowerLimit = 0; //报警下限
            string Items = string.Empty;
            string Channel = string.Empty;

            // On humidity devices, CH2AlarmMode gates the two humidity limits and CH1AlarmMode
            // gates the two temperature limits, independently. A limit left as an empty string
            // produces no events for that side. Append order does not decide display order,
            // because Violations is sorted by StartTime further down.
            if (_Device.IsHumidity)
            {
                if (_Device.CH2AlarmMode != ElroTia.Enums.AlarmMode.Off)
                {
                    if (!string.IsNullOrEmpty(_Device.AlarmHighHumidityLimit))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 1);

                        AlarmLowerLimit = Convert.ToDouble(_Device.AlarmHighHumidityLimit);
                        Items = ThemResExt.GetThemeRes("Violation", "HHigh").ToString();
                        // The label is adjusted under the same flag that chose the comparison in
                        // the filter call above, so the shown symbol matches the test that was
                        // applied.
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "%";
                        // The name "HHigh" is more than a display key: GetAlarmState switches on
                        // it to pick the high-humidity delay and alarm type for these events.
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "HHigh", ViolationLists));
                    }
                    if (!string.IsNullOrEmpty(_Device.AlarmLowHumidityLimit))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 2);

                        AlarmLowerLimit = Convert.ToDouble(_Device.AlarmLowHumidityLimit);
                        Items = ThemResExt.GetThemeRes("Violation", "HLow").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "%";
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "HLow", ViolationLists));
                    }
                }

                // These temperature checks use codes 3 and 4, the same codes as the non-humidity
                // High mode. The same readings, limits and channel names therefore apply there.
                if (_Device.CH1AlarmMode != ElroTia.Enums.AlarmMode.Off)
                {
                    if (!string.IsNullOrEmpty(_Device.AlarmHighTemperatureLimit))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 3);

                        AlarmLowerLimit = Convert.ToDouble(_Device.AlarmHighTemperatureLimit);
                        Items = ThemResExt.GetThemeRes("Violation", "THigh").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        // Temperature events carry a degree sign followed by the device's
                        // TempUnit, while humidity events use "%".
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "THigh", ViolationLists));
                    }
                    if (!string.IsNullOrEmpty(_Device.AlarmLowTemperatureLimit))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 4);

                        AlarmLowerLimit = Convert.ToDouble(_Device.AlarmLowTemperatureLimit);
                        Items = ThemResExt.GetThemeRes("Violation", "TLow").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "TLow", ViolationLists));
                    }
                }
            }
            else
            {
                // CH1AlarmMode is compared with the integer value of CHMode.High. The labels come
                // from the "High" and "Low" resources, but the channel names stay "THigh" and
                // "TLow", so GetAlarmState reads the temperature delay and alarm type settings for
                // them.
                if (_Device.CH1AlarmMode == CHMode.High.GetHashCode())
                {
                    if (!string.IsNullOrEmpty(_Device.AlarmHighTemperatureLimit))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 3);

                        AlarmLowerLimit = Convert.ToDouble(_Device.AlarmHighTemperatureLimit);
                        Items = ThemResExt.GetThemeRes("Violation", "High").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "THigh", ViolationLists));
                    }
                    if (!string.IsNullOrEmpty(_Device.AlarmLowTemperatureLimit))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 4);

                        AlarmLowerLimit = Convert.ToDouble(_Device.AlarmLowTemperatureLimit);
                        Items = ThemResExt.GetThemeRes("Violation", "Low").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "TLow", ViolationLists));
                    }
                }
                else if (_Device.CH1AlarmMode == CHMode.ABCDE.GetHashCode())
                {
                    if (!string.IsNullOrEmpty(_Device.A1))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 5);

                        AlarmLowerLimit = Convert.ToDouble(_Device.A1);
                        Items = ThemResExt.GetThemeRes("Violation", "A1").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "A1", ViolationLists));
                    }
                    if (!string.IsNullOrEmpty(_Device.A3))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 7);

                        AlarmLowerLimit = Convert.ToDouble(_Device.A3);
                        Items = ThemResExt.GetThemeRes("Violation", "A3").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "A3", ViolationLists));
                    }
                    if (!string.IsNullOrEmpty(_Device.A5))
                    {
                        // Field A5 is filtered with code 9, but its label and channel name are
                        // "A6". GetAlarmState maps "A6" back to AlarmDelayA5 and AlarmTypeA5.
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 9);

                        AlarmLowerLimit = Convert.ToDouble(_Device.A5);
                        Items = ThemResExt.GetThemeRes("Violation", "A6").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "A6", ViolationLists));
                    }
                    if (!string.IsNullOrEmpty(_Device.A2))
                    {
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 6);

                        AlarmLowerLimit = Convert.ToDouble(_Device.A2);
                        Items = ThemResExt.GetThemeRes("Violation", "A2").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "A2", ViolationLists));
                    }
                    if (!string.IsNullOrEmpty(_Device.A4))
                    {
                        // Field A4 is filtered with code 8 and named "A5". GetAlarmState maps "A5"
                        // to AlarmDelayA4 and AlarmTypeA4.
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 8);

                        AlarmLowerLimit = Convert.ToDouble(_Device.A4);
                        Items = ThemResExt.GetThemeRes("Violation", "A5").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "A5", ViolationLists));
                    }
                    // GetAlarmState has no "L3" case. Its alarm type therefore stays empty, and L3
                    // events always keep the SUCCEED state.
                    if (!string.IsNullOrEmpty(_Device.L3))
                    {
                        // Code 10 is handled in both branches of GtLtSymbolFun.
                        List<TempCentreData> ViolationLists = GtLtSymbolFun(list, _Device, 10);

                        AlarmLowerLimit = Convert.ToDouble(_Device.L3);
                        Items = ThemResExt.GetThemeRes("Violation", "L3").ToString();
                        GtLtSymbolFun(ref Items, _Device);
                        Channel = "°" + _Device.TempUnit;
                        ListCopyTo(Violations, GetViolationlist(AlarmLowerLimit, Items, Channel, "L3", ViolationLists));
                    }
                }
            }

            /**************另外的算法********************/
            int logInterval = Convert.ToInt32(_Device.LogInterval);
            // Violations is ordered by StartTime using a Reverser comparer in Forward direction.
            // Three things below depend on this order: the running Cumulative sums in
            // GetAlarmState, the grouping of events that share a start time, and the final
            // numbering.
            ViolationEventsModel m = new ViolationEventsModel();
            Reverser<ViolationEventsModel> rtct = new Reverser<ViolationEventsModel>(m.GetType(), "StartTime", ReverserInfo.Direction.Forward);
            Violations.Sort(rtct);

            int strIndex = 1;
            List<ViolationEventsModel> list2 = new List<ViolationEventsModel>();
            foreach (ViolationEventsModel Violation in Violations)
            {
                if (Violation.DataPoints == 1)
                    Violation.ViolationTimeLength = logInterval;
                else
                    Violation.ViolationTimeLength = logInterval * (Violation.DataPoints - 1);

                // CalculateViolationFun supplies the duration the event keeps. It must run before
                // GetAlarmState, which compares this duration with the delay and, for Cumulative
                // types, sums it with earlier events of the channel.
                Violation.ViolationTimeLength = CalculateViolationFun(Violation, _Device);

                Violation.AlarmState = GetAlarmState(Violation, _Device, Violations);

                // Only in ABCDE mode can several levels produce events with the same StartTime. In
                // that mode the loop may place an event before the last one instead of simply
                // appending it.
                if (_Device.CH1AlarmMode == CHMode.ABCDE.GetHashCode())
                {
                    List<ViolationEventsModel> Violation_temp = Violations.Where(P => P.StartTime == Violation.StartTime).ToList();

                    // An event whose start time no other event shares is appended in sort order.
                    if (Violation_temp.Count == 1)
                    {
                        Violation.Index = strIndex;
                        list2.Add(Violation);
                    }
                    else
                    {
                        // A1, A2 and A3 are the greater-than levels in GtLtSymbolFun, while "A5",
                        // "A6" and "L3" are the less-than ones. Both branches then place the event
                        // by the same rule on Alarm.
                        if (Violation.ChannelName == "A1" || Violation.ChannelName == "A2" || Violation.ChannelName == "A3")
                        {
                            Reverser<ViolationEventsModel> rtct2 = new Reverser<ViolationEventsModel>(m.GetType(), "Alarm", ReverserInfo.Direction.Forward);
                            Violation_temp.Sort(rtct2);

                            // Because Violations is sorted by StartTime and processed in that
                            // order, any list2 entries with this start time sit at the end of
                            // list2. When the count is non-zero, the last entry is one of them.
                            int lis_temp_count = list2.Where(P => P.StartTime == Violation.StartTime).ToList().Count;
                            if (lis_temp_count == 0)
                            {
                                list2.Add(Violation);
                            }
                            else
                            {
                                // Only the last entry is compared. For example, if list2 ends with
                                // an A1 event with Alarm 30 and an A2 event with Alarm 25 and the
                                // same start arrives, 30 > 25, so A2 is inserted before A1. An
                                // Alarm of 35 would be appended after it instead.
                                if (list2[list2.Count - 1].Alarm > Violation.Alarm)
                                {
                                    list2.Insert(list2.Count - 1, Violation);
                                }
                                else
                                {
                                    list2.Add(Violation);
                                }
                            }
                        }
                        else
                        {
                            // This branch applies the same insertion rule for the less-than
                            // levels, comparing Alarm with the last list2 entry that shares the
                            // start time.
                            Reverser<ViolationEventsModel> rtct2 = new Reverser<ViolationEventsModel>(m.GetType(), "Alarm", ReverserInfo.Direction.Backward);
                            Violation_temp.Sort(rtct2);

                            int lis_temp_count = list2.Where(P => P.StartTime == Violation.StartTime).ToList().Count;
                            if (lis_temp_count == 0)
                            {
                                list2.Add(Violation);
                            }
                            else
                            {
                                if (list2[list2.Count - 1].Alarm > Violation.Alarm)
                                {
                                    list2.Insert(list2.Count - 1, Violation);
                                }
                                else
                                {
                                    list2.Add(Violation);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outside ABCDE mode, every event is appended in StartTime order.
                    Violation.Index = strIndex;
                    list2.Add(Violation);
                }

                strIndex++;
            }

            // Index values are reassigned from 1 in final list2 order. Numbers set inside the loop
            // are overwritten, and events that were inserted before another get consecutive
            // numbers in their new place.
            strIndex = 1;
            foreach (var k in list2)
            {
                k.Index = strIndex;
                ViolationEventsSource.Add(k);
                strIndex++;
            }

            // The loop treats grid row i as showing ViolationEventsSource[i]. It relies on the
            // grid being bound to the source in the same order and row count.
            var ViolationEventsGrid = uc.FindName("ViolationEventsGrid") as C1.WPF.FlexGrid.C1FlexGrid; //Violation 数据
            for (var i = 0; i < ViolationEventsGrid.Rows.Count; i++)
            {
                // FAIL rows are shown in bold red. Every other row is explicitly set to normal
                // black, so no row keeps styling left from an earlier call.
                if (ViolationEventsSource[i].AlarmState == (int)ALARM.FAIL)
                {
                    ViolationEventsGrid.Rows[i].Foreground = new SolidColorBrush(Colors.Red);
                    ViolationEventsGrid.Rows[i].FontWeight = System.Windows.FontWeights.Bold;
                }
                else
                {
                    ViolationEventsGrid.Rows[i].Foreground = new SolidColorBrush(Colors.Black);
                    ViolationEventsGrid.Rows[i].FontWeight = System.Windows.FontWeights.Normal;
                }
            }
        }

        /// <summary>
        /// 计算Violation
        /// </summary>
        /// <param name="Violation"></param>
        /// <param name="_device"></param>
        /// <returns></returns>
        private int CalculateViolationFun(ViolationEventsModel Violation, ISuperDevice _device)
        {
            // The duration is the device's log interval multiplied by a count of intervals. The
            // rule that picks the count depends on the device and its firmware. With one data
            // point, every branch returns exactly one logInterval.
            int logInterval = Convert.ToInt32(_device.LogInterval);

            int violTimeLength = 0;
            // Under the new rule every data point counts as a full interval. For example,
            // logInterval 60 and 5 data points give 300.
            if (GlobalCommon.ifNewCalculateViolationFun(_device)) //新算法
            {
                violTimeLength = (int)(logInterval * Violation.DataPoints);
            }
            else
            {
                // Device IDs 105, 106 and 107 choose a rule by firmware version from
                // CommTools.GetFirmVer. All other devices use the interval-count rule below.
                if ((_device.DeviceID == 106 ||
                _device.DeviceID == 107 || _device.DeviceID == 105))
                {
                    double firmVer = CommTools.GetFirmVer(_device.FirmwareVersion);
                    if (firmVer >= 1.3)
                    {
                        // Firmware from 8 to 9 inclusive counts the gaps between points. Other
                        // versions at or above 1.3 count whole points, so 5 points at 60 give 300.
                        if (firmVer >= 8 && firmVer <= 9)
                        {
                            if (Violation.DataPoints == 1)
                                violTimeLength = logInterval;
                            else
                                violTimeLength = logInterval * (Violation.DataPoints - 1);
                        }
                        else
                        {
                            violTimeLength = logInterval * Violation.DataPoints;
                        }
                    }
                    else
                    {
                        // Firmware below 1.3 counts the gaps between points, so 5 points at 60
                        // give 60 × 4 = 240, while a single point still gives one full interval.
                        if (Violation.DataPoints == 1)
                            violTimeLength = logInterval;
                        else
                            violTimeLength = logInterval * (Violation.DataPoints - 1);
                    }
                }
                else
                {
                    // This is the same gap-count rule, used for every device ID other than 105,
                    // 106 and 107.
                    if (Violation.DataPoints == 1)
                        violTimeLength = logInterval;
                    else
                        violTimeLength = logInterval * (Violation.DataPoints - 1);
                }
            }

            return violTimeLength;
        }

        /// <summary>
        /// 带 >= <= GtLtSymbolFun  替换成 > <
        /// </summary>
        /// <param name="m"></param>
        /// <param name="_device"></param>
        private void GtLtSymbolFun(ref string m, ISuperDevice _device)
        {
            // The label is edited in place through ref. ">=" is replaced before "<=", and a label
            // without these symbols is left unchanged.
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                m = m.Replace(">=", ">");
                m = m.Replace("<=", "<");
            }
        }

        /// <summary>
        /// 带 >= <= GtLtSymbolFun  替换成 > <
        /// </summary>
        /// <param name="list"></param>
        /// <param name="_Device"></param>
        /// <param name="para"></param>
        private List<TempCentreData> GtLtSymbolFun(List<TempCentreData> list, ISuperDevice _Device, int para)
        {
            // With the flag set, every comparison is strict. A reading exactly equal to its limit
            // is not a violation: with a high limit of 8.0, a reading of 8.0 is dropped.
            if (GlobalCommon.ifReplaceGtSymbol(_Device))
            {
                switch (para)
                {
                    case 1:
                        // PointRH.Value is read for every record, so each record must have a
                        // humidity value, or Nullable.Value throws. The limit string is parsed
                        // again for each record.
                        return list.Where(P => P.PointRH.Value > Convert.ToDouble(_Device.AlarmHighHumidityLimit)).ToList();
                    case 2:
                        return list.Where(P => P.PointRH.Value < Convert.ToDouble(_Device.AlarmLowHumidityLimit)).ToList();
                    case 3:
                        return list.Where(P => P.PointTemp > Convert.ToDouble(_Device.AlarmHighTemperatureLimit)).ToList();
                    case 4:
                        return list.Where(P => P.PointTemp < Convert.ToDouble(_Device.AlarmLowTemperatureLimit)).ToList();
                    case 5:
                        return list.Where(P => P.PointTemp > Convert.ToDouble(_Device.A1)).ToList();
                    case 6:
                        return list.Where(P => P.PointTemp > Convert.ToDouble(_Device.A2)).ToList();
                    case 7:
                        return list.Where(P => P.PointTemp > Convert.ToDouble(_Device.A3)).ToList();
                    case 8:
                        return list.Where(P => P.PointTemp < Convert.ToDouble(_Device.A4)).ToList();
                    case 9:
                        return list.Where(P => P.PointTemp < Convert.ToDouble(_Device.A5)).ToList();
                    case 10:
                        return list.Where(P => P.PointTemp < Convert.ToDouble(_Device.L3)).ToList();
                    // Codes outside 1 to 10 return null. SetViolationEvents passes only codes 1 to
                    // 10.
                    default:
                        return null;
                }
            }
            else
            {
                // Without the flag, every comparison includes the limit. With a high limit of 8.0,
                // a reading of 8.0 counts as a violation.
                switch (para)
                {
                    case 1:
                        return list.Where(P => P.PointRH.Value >= Convert.ToDouble(_Device.AlarmHighHumidityLimit)).ToList();
                    case 2:
                        return list.Where(P => P.PointRH.Value <= Convert.ToDouble(_Device.AlarmLowHumidityLimit)).ToList();
                    case 3:
                        return list.Where(P => P.PointTemp >= Convert.ToDouble(_Device.AlarmHighTemperatureLimit)).ToList();
                    case 4:
                        return list.Where(P => P.PointTemp <= Convert.ToDouble(_Device.AlarmLowTemperatureLimit)).ToList();
                    case 5:
                        return list.Where(P => P.PointTemp >= Convert.ToDouble(_Device.A1)).ToList();
                    case 6:
                        return list.Where(P => P.PointTemp >= Convert.ToDouble(_Device.A2)).ToList();
                    case 7:
                        return list.Where(P => P.PointTemp >= Convert.ToDouble(_Device.A3)).ToList();
                    case 8:
                        return list.Where(P => P.PointTemp <= Convert.ToDouble(_Device.A4)).ToList();
                    case 9:
                        return list.Where(P => P.PointTemp <= Convert.ToDouble(_Device.A5)).ToList();
                    case 10:
                        return list.Where(P => P.PointTemp <= Convert.ToDouble(_Device.L3)).ToList();
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// GetAlarmState
        /// </summary>
        /// <param name="Model"></param>
        /// <returns></returns>
        private int GetAlarmState(ViolationEventsModel Model, ISuperDevice _Device, List<ViolationEventsModel> Violations)
        {
            // Any event whose channel type is neither Single nor Cumulative, including channels
            // with no case in the switch, is reported as SUCCEED.
            int state = (int)ALARM.SUCCEED;

            int delayTime = 0;
            string alarmType = ""; ;
            // The channel name set in SetViolationEvents selects which delay and alarm type the
            // event is judged against.
            switch (Model.ChannelName)
            {
                case "HHigh":
                    // Humidity and temperature delays are stored as formatted strings and are
                    // converted to seconds through TempSenHelper before being cast to int.
                    delayTime = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_Device.AlarmHighHumidityDelay));
                    alarmType = _Device.HighHumidityAlarmType;
                    break;
                case "THigh":
                    delayTime = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_Device.AlarmHighTemperatureDelay));
                    alarmType = _Device.HighTemperatureAlarmType;
                    break;
                case "TLow":
                    delayTime = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_Device.AlarmLowTemperatureDelay));
                    alarmType = _Device.LowTemperatureAlarmType;
                    break;
                case "HLow":
                    delayTime = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_Device.AlarmLowHumidityDelay));
                    alarmType = _Device.LowHumidityAlarmType;
                    break;
                case "A1":
                    // ABCDE delays are read directly from the device's integer properties, with no
                    // string conversion.
                    delayTime = _Device.AlarmDelayA1;
                    alarmType = _Device.AlarmTypeA1;
                    break;
                case "A2":
                    delayTime = _Device.AlarmDelayA2;
                    alarmType = _Device.AlarmTypeA2;
                    break;
                case "A3":
                    delayTime = _Device.AlarmDelayA3;
                    alarmType = _Device.AlarmTypeA3;
                    break;
                // "A5" and "A6" use the A4 and A5 settings, matching the names SetViolationEvents
                // gave to fields A4 and A5.
                case "A5":
                    delayTime = _Device.AlarmDelayA4;
                    alarmType = _Device.AlarmTypeA4;
                    break;
                case "A6":
                    delayTime = _Device.AlarmDelayA5;
                    alarmType = _Device.AlarmTypeA5;
                    break;
            }

            // Single and Cumulative are matched case-insensitively. Single fails when one event's
            // duration reaches the delay; Cumulative when the durations of the channel's events up to
            // this one (earlier ones are measured already, in start order) reach it. Equal fails.
            if (alarmType.ToUpper() == "Single".ToUpper())
            {
                if (Model.ViolationTimeLength >= delayTime)
                {
                    state = (int)ALARM.FAIL;
                }
            }
            else if (alarmType.ToUpper() == "Cumulative".ToUpper())
            {
                // For example, with a delay of 600 and earlier THigh durations of 300 and 200, a
                // third THigh event of 150 brings the total to 650, so this event is FAIL. The
                // first two, at 300 and 500, stay SUCCEED.
                if (Violations.Where(P => P.ChannelName == Model.ChannelName && P.StartTime <= Model.StartTime).Sum(P => P.ViolationTimeLength) >= delayTime)
                {
                    state = (int)ALARM.FAIL;
                }
            }

            return state;
        }

        /// <summary>
        /// ListCopyTo appends every item of list2 to the end of list1 in order, leaving list2
        /// unchanged. list2 must not be null, because foreach over null throws.
        /// </summary>
        private void ListCopyTo(List<ViolationEventsModel> list1, List<ViolationEventsModel> list2)
        {
            foreach (ViolationEventsModel model in list2)
            {
                list1.Add(model);
            }
        }
    }
}
