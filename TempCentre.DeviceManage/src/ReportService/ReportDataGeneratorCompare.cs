/*
 * Builds the strings shown in a device comparison report from a list of devices: alarm counts,
 * humidity data-point totals, summed trip and violation durations, extreme readings and the
 * earliest alarm trigger time. Every member is static and keeps no state, so callers may use the
 * methods in any order. Durations go through DordaRelHelper to seconds, are summed as int and
 * formatted back, while dates and readings use GlobalProfile's date format and symbol. In the
 * violation methods a selector picks the alarm groups: 0 for all, 1 for temperature plus A1 to A5,
 * and 2 for humidity only.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using TempCentre.BLL;
using TempCentre.Model;
using System.Collections.Generic;
using GlobalCommon;
using DordaRelCommon;
using System.Linq;
using ElroTia;

namespace TempCentre.DeviceManage.ReportService
{
    public class ReportDataGeneratorCompare
    {
        #region Report header
        /// <summary>
        /// Counts devices whose AlarmStatus is exactly "Alarm". Types 0 and 1 give the same count
        /// over every device, type 2 counts only humidity devices, and any other type returns an
        /// empty string rather than "0".
        /// </summary>
        public static string AlarmCount(List<ISuperDevice> tempdevicelist, int type)
        {
            string returnString = "";

            if (type == 0 || type == 1)
            {
                returnString = tempdevicelist.Count(P => P.AlarmStatus == "Alarm").ToString();
            }
            else if (type == 2)
            {
                // A device counts here only when it is both in alarm and a humidity device.
                returnString = tempdevicelist.Count(P => P.AlarmStatus == "Alarm" && P.IsHumidity).ToString();
            }
            return returnString;
        }

        /// <summary>
        /// Sums the CH1DataPoints of humidity devices only and skips null entries. An empty list,
        /// or one with no humidity devices, gives "0".
        /// </summary>
        public static string GetHumidityDataPoints(List<ISuperDevice> tempdevicelist)
        {
            string returnString = "";
            int datapoints = 0;

            foreach (var item in tempdevicelist)
            {
                if (item != null && item.IsHumidity == true)
                    datapoints += item.CH1DataPoints;
            }

            returnString = datapoints.ToString();
            return returnString;
        }

        /// <summary>
        /// Adds up each device's TripLength as seconds and formats the total back into a duration
        /// string. Unlike the violation methods, a TotalType of 1 means humidity devices only, and
        /// any other value takes every device.
        /// </summary>
        public static string GetTotalTime(List<ISuperDevice> tempdevicelist, int TotalType)
        {
            int totalsec = 0;
            string returnstring = "";

            foreach (var item in tempdevicelist)
            {
                if (TotalType == 1 && !item.IsHumidity) continue;

                // TripLength is parsed by the helper. The result must fit in an int, or
                // Convert.ToInt32 throws, and an empty list still yields a formatted zero
                // duration.
                totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.TripLength));
            }
            returnstring = DordaRelHelper.ConvertSencondToFormmatedTime(totalsec.ToString());

            return returnstring;
        }

        /// <summary>
        /// Finds the lowest or highest temperature or humidity reading across devices and returns
        /// that device's formatted reading text. Each reading string carries the number before a
        /// unit sign and an "@" separator, and the first piece after splitting is parsed with
        /// Convert.ToDecimal, so a non-numeric first piece throws FormatException.
        /// </summary>
        public static string MaxMinData(List<ISuperDevice> tempdevicelist, bool isMax, bool isHumidity)
        {
            string returnString = "";
            decimal data = new decimal();
            // Counts the devices already compared. While it is 0, the current reading seeds the
            // running extreme. Null entries and, in the humidity branches, non-humidity devices
            // skip the increment, so the first device actually used does the seeding.
            int InitialFlag = 0;

            foreach (var item in tempdevicelist)
            {
                if (item == null) continue;
                if (isMax == false && isHumidity == false)
                {

                    // For a reading such as "12.5°C@time", splitting on "°" and "@" with empty
                    // entries removed leaves "12.5" as the first piece. The temperature branches
                    // do not check IsHumidity, so every non-null device takes part.
                    List<string> tempList = item.LowestC.Split(new string[] { "°", "@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    if (InitialFlag == 0)
                    {
                        data = Convert.ToDecimal(tempList.First());
                        returnString = DordaRelHelper.SetTempTimeFormat(item.LowestC, GlobalProfile.DateTimeFormator, GlobalProfile.symbol);
                    }

                    // On the seeding pass this test is always true because data was just set from
                    // the same value, so returnString is overwritten with the correct reading
                    // text. Because the test is >=, a later device wins a tie. For example, minima
                    // -3, -5, -5 end on the third device.
                    if (data >= Convert.ToDecimal(tempList.First()))
                    {
                        data = Convert.ToDecimal(tempList.First());
                        returnString = DordaRelHelper.SetTempTimeFormat(item.LowestC, GlobalProfile.DateTimeFormator, GlobalProfile.symbol);
                    }
                }

                else if (isMax == false & isHumidity == true)
                {
                    // Humidity extremes look only at humidity devices. If none exist, the result
                    // stays an empty string.
                    if (item.IsHumidity == false) continue;

                    List<string> tempList = item.LowestH.Split(new string[] { "%", "@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    if (InitialFlag == 0)
                    {
                        data = Convert.ToDecimal(tempList.First());
                        returnString = DordaRelHelper.SetTempTimeFormat(item.LowestC, GlobalProfile.DateTimeFormator, GlobalProfile.symbol);
                    }


                    if (data >= Convert.ToDecimal(tempList.First()))
                    {
                        data = Convert.ToDecimal(tempList.First());
                        returnString = DordaRelHelper.SetTempTimeFormat(item.LowestH, GlobalProfile.DateTimeFormator, GlobalProfile.symbol);
                    }
                }

                else if (isMax == true & isHumidity == true)
                {
                    if (item.IsHumidity == false) continue;

                    List<string> tempList = item.HighestH.Split(new string[] { "%", "@" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                    if (InitialFlag == 0)
                    {
                        data = Convert.ToDecimal(tempList.First());
                        returnString = DordaRelHelper.SetTempTimeFormat(item.LowestC, GlobalProfile.DateTimeFormator, GlobalProfile.symbol);
                    }

                    // For maxima the comparison is <=, so a later device with an equal high
                    // reading replaces the earlier one.
                    if (data <= Convert.ToDecimal(tempList.First()))
                    {
                        data = Convert.ToDecimal(tempList.First());
                        returnString = DordaRelHelper.SetTempTimeFormat(item.HighestH, GlobalProfile.DateTimeFormator, GlobalProfile.symbol);
                    }
                }

                else if (isMax == true && isHumidity == false)
                {
                    List<string> tempList = item.HighestC.Split(new string[] { "°", "@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    if (InitialFlag == 0)
                    {
                        data = Convert.ToDecimal(tempList.First());
                        returnString = DordaRelHelper.SetTempTimeFormat(item.LowestC, GlobalProfile.DateTimeFormator, GlobalProfile.symbol);
                    }

                    if (data <= Convert.ToDecimal(tempList.First()))
                    {
                        data = Convert.ToDecimal(tempList.First());
                        returnString = DordaRelHelper.SetTempTimeFormat(item.HighestC, GlobalProfile.DateTimeFormator, GlobalProfile.symbol);
                    }
                }

                // The count grows only for devices that reach this point after passing the null
                // and humidity checks.
                InitialFlag++;
            }



            return returnString;
        }
        #endregion

        #region Violation Summary
        /// <summary>
        /// Returns the earliest first-trigger time over the chosen alarm groups across all devices,
        /// in GlobalProfile's date format. Each field is folded into the running value through
        /// GetDate, so the order of the calls does not change the result, only which formatting
        /// wins on ties. Any other dataType, or no trigger times at all, gives an empty string.
        /// </summary>
        public static string GetFirstTriggered(List<ISuperDevice> tempdevicelist, int dataType)
        {
            string returnString = "";


            foreach (var item in tempdevicelist)
            {
                if (dataType == 0)
                {
                    returnString = GetDate(returnString, item.HighTemperatureAlarmFirstTrigged);
                    returnString = GetDate(returnString, item.LowTemperatureAlarmFirstTrigged);
                    returnString = GetDate(returnString, item.AlarmA1First);
                    returnString = GetDate(returnString, item.AlarmA2First);
                    returnString = GetDate(returnString, item.AlarmA3First);
                    returnString = GetDate(returnString, item.AlarmA4First);
                    returnString = GetDate(returnString, item.AlarmA5First);
                    returnString = GetDate(returnString, item.HighHumidityAlarmFirstTrigged);
                    returnString = GetDate(returnString, item.LowHumidityAlarmFirstTrigged);
                }
                else if (dataType == 1)
                {
                    returnString = GetDate(returnString, item.HighTemperatureAlarmFirstTrigged);
                    returnString = GetDate(returnString, item.LowTemperatureAlarmFirstTrigged);
                    returnString = GetDate(returnString, item.AlarmA1First);
                    returnString = GetDate(returnString, item.AlarmA2First);
                    returnString = GetDate(returnString, item.AlarmA3First);
                    returnString = GetDate(returnString, item.AlarmA4First);
                    returnString = GetDate(returnString, item.AlarmA5First);


                }
                else if (dataType == 2)
                {
                    returnString = GetDate(returnString, item.HighHumidityAlarmFirstTrigged);
                    returnString = GetDate(returnString, item.LowHumidityAlarmFirstTrigged);
                }


            }

            // An empty result means no device had a trigger time in the chosen groups, so nothing
            // is left to parse.
            if (returnString == "") return "";

            // The folded value is a helper-formatted string. It is parsed again here and
            // re-rendered, so the helper's output must be readable by Convert.ToDateTime.
            returnString = Convert.ToDateTime(returnString).ToString(GlobalProfile.DateTimeFormator);
            return returnString;

        }

        /// <summary>
        /// Folds one more time into a running earliest time. str1 is the running value, where ""
        /// means none yet, and str2 is a raw device field. For example, with str1 empty and str2
        /// set, the result is str2 converted to local time and formatted. With both set, the
        /// earlier time wins. With str2 null or empty, str1 comes back unchanged.
        /// </summary>
        private static string GetDate(string str1, string str2)
        {
            string returnString = "";

            if (str1 == "")
            {
                if (!string.IsNullOrEmpty(str2))
                {
                    // The raw field is parsed, shifted to local time, and only then formatted, so
                    // every compared value is a local time in the helper's format.
                    returnString = DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(str2).ToLocalTime());
                    if (returnString == string.Empty)
                        returnString = "";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(str2))
                {
                    returnString = DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(str2).ToLocalTime());

                    if (returnString == string.Empty)
                        returnString = "";

                    // If the helper gives an empty string for str2, the running value is kept, so
                    // a bad conversion never erases an earlier result.
                    if (returnString == "")
                    {
                        returnString = str1;
                    }
                    else
                    {
                        // When both exist, str1 is kept only if it is strictly earlier. Otherwise
                        // the newly converted str2 is returned, so equal times take str2's
                        // formatting.
                        if (Convert.ToDateTime(str1) < Convert.ToDateTime(returnString))
                        {
                            returnString = str1;
                        }
                    }
                }
                else
                {
                    returnString = str1;
                }
            }


            return returnString;
        }

        /// <summary>
        /// Sums the time spent in violation across devices for the chosen alarm groups and returns
        /// it as a formatted duration. Each field is parsed to seconds by the helper, and the total
        /// must fit in an int.
        /// </summary>
        public static string ViolationTime(List<ISuperDevice> tempdevicelist, int dataType)
        {
            string returnstring = "";
            int totalsec = 0;


            foreach (var item in tempdevicelist)
            {
                if (dataType == 0)
                {
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.HighTemperatureAlarmTotalTimeAbove));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.LowTemperatureAlarmTotalTimeBelow));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA1));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA2));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA3));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA4));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA5));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.HighHumidityAlarmTotalTimeAbove));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.LowHumidityAlarmTotalTimeBelow));
                }
                else if (dataType == 1)
                {
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.HighTemperatureAlarmTotalTimeAbove));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.LowTemperatureAlarmTotalTimeBelow));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA1));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA2));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA3));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA4));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.AlarmTotalTimeA5));


                }
                // This humidity case is a separate if rather than an else, but the selector values
                // do not overlap, so only one group is added per device. Unlike GetFirstTriggered,
                // non-humidity devices are skipped here.
                if (dataType == 2 && item.IsHumidity == true)
                {
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.HighHumidityAlarmTotalTimeAbove));
                    totalsec += Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(item.LowHumidityAlarmTotalTimeBelow));
                }


            }
            returnstring = DordaRelHelper.ConvertSencondToFormmatedTime(totalsec.ToString());

            return returnstring;

        }


        /// <summary>
        /// Totals the alarm event counters for the chosen groups, using the same selector as
        /// ViolationTime. Any other dataType, or an empty list, gives "0".
        /// </summary>
        public static string ViaolationEvents(List<ISuperDevice> tempdevicelist, int dataType)
        {
            string returnstring = "";
            int totalevents = 0;

            foreach (var item in tempdevicelist)
            {
                if (dataType == 0)
                {
                    totalevents += item.HighTemperatureAlarmEvents;
                    totalevents += item.LowTemperatureAlarmEvents;
                    totalevents += item.AlarmNumA1;
                    totalevents += item.AlarmNumA2;
                    totalevents += item.AlarmNumA3;
                    totalevents += item.AlarmNumA4;
                    totalevents += item.AlarmNumA5;
                    totalevents += item.HighHumidityAlarmEvents;
                    totalevents += item.LowHumidityAlarmEvents;
                }
                else if (dataType == 1)
                {
                    totalevents += item.HighTemperatureAlarmEvents;
                    totalevents += item.LowTemperatureAlarmEvents;
                    totalevents += item.AlarmNumA1;
                    totalevents += item.AlarmNumA2;
                    totalevents += item.AlarmNumA3;
                    totalevents += item.AlarmNumA4;
                    totalevents += item.AlarmNumA5;
                }
                // Humidity events are counted only for humidity devices, so stray counters on
                // temperature-only devices are ignored.
                if (dataType == 2 && item.IsHumidity == true)
                {
                    totalevents += item.HighHumidityAlarmEvents;
                    totalevents += item.LowHumidityAlarmEvents;
                }

            }

            returnstring = totalevents.ToString();

            return returnstring;
        }
        #endregion

        /// <summary>
        /// Looks up a localized text for the key in the "Comparison" resource group and returns it
        /// as a string.
        /// </summary>
        public static string Translate(string key)
        {
            return DordaRelCommon.Localization.ThemResExt.GetThemeRes("Comparison", key).ToString();
        }
    }
}
