/*
 * Turns the settings and alarm state read from an ISuperDevice into TempCentre model objects: one
 * LogConfig record and a list of AlarmConfig rows keyed by the device's serial number and trip
 * number. GenerateAlarmConfig loads the alarm rows already stored for that SN and TN. It merges
 * freshly built rows into them, reusing a stored AlarmConfigID whenever the same Sensor and
 * AlarmLevel pair is rebuilt. GenerateImportAlarmConfig builds the same kind of rows from scratch
 * with new IDs and reads nothing from storage. In both, the channel's alarm mode picks which
 * levels exist: CH1 for the first channel, and CH2 for humidity when the device reports it.
 * EscapeSql and GetStartConditionTemp are small helpers for the query filter and for turning the
 * start-condition text into a number.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TempCentre.BLL;
using ElroTia;
using TempCentre.Model;
using DordaRelCommon;
using System.Drawing.Printing;
using System.Globalization;
using AlarmConfig = TempCentre.Model.AlarmConfig;
using LogConfig = TempCentre.Model.LogConfig;
namespace TempCentre.DeviceManage.ViewModels
{
    public partial class RightdataViewModel : GraphViewModels
    {
        /// <summary>
        /// Builds a new LogConfig for an imported device by copying its logging settings field by
        /// field. It does not look at any stored record, so each call yields an object with its own
        /// fresh ID.
        /// </summary>
        private static LogConfig GenerateImportLogConfigObject(ISuperDevice Tag)
        {
            LogConfig ent = new LogConfig();
            // The "N" Guid format gives 32 hex digits with no hyphens or braces, the same ID style
            // used for every alarm row built in this file.
            ent.LogConfigID = Guid.NewGuid().ToString("N");
            ent.LogInterval = Tag.LogInterval;
            ent.ProductName = Tag.ProductName;
            ent.SN = Tag.SerialNumber;
            ent.TN = Tag.TripNumber;
            ent.StartMode = Tag.StartModel;
            // A start delay reported by the device takes priority. Only when LogStartDelay is null
            // is the start-condition time used instead.
            if (Tag.LogStartDelay != null)
            {
                ent.StartDelay = Tag.LogStartDelay;
            }
            else
            {
                // The time is formatted with the shared default pattern and the invariant culture,
                // so the stored text does not change with the machine's regional settings.
                ent.StartDelay = Tag.StartConditionTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            }
            ent.LogCycle = Tag.LogCycle;
            // Run status and, below, run mode are stored as the text their ToString produces, not
            // as numbers.
            ent.CurrentState = Tag.RunStatus.ToString();
            // Convert.ToInt32 turns the device's Language value into the integer the model field
            // holds.
            ent.Language = Convert.ToInt32(Tag.Language);
            ent.LoggingMode = Tag.RunMode.ToString();
            // MsgStatus starts at 0 on every object this file builds, both the LogConfig and each
            // AlarmConfig row.
            ent.MsgStatus = 0;
            ent.OverTemperature = Tag.OverTemperature;
            ent.PDFReportTitle = Tag.PDFReportTitle;
            // ProductName was already set from Tag.ProductName above. This later assignment
            // replaces it, so the returned object carries the device name in ProductName.
            ent.ProductName = Tag.DeviceName;
            // The start-condition word becomes a number through GetStartConditionTemp, for example
            // "Under" gives 1, and any unrecognised text gives -1.
            ent.StartConditionTemp = GetStartConditionTemp(Tag.StartConditionTemp);
            ent.UnderTemperature = Tag.UnderTemperature;
            ent.RepeatStartFlag = Tag.RepeatStartFlag;
            ent.StopButton = Tag.DisableButtonStop;
            // Remark records the UTC moment the object was built, in the same invariant format as
            // StartDelay.
            ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            return ent;
        }

        /// <summary>
        /// Prepares a value for placement inside a single-quoted literal of a raw filter string.
        /// Null becomes an empty string, and every single quote is doubled.
        /// </summary>
        private static string EscapeSql(object value)
        {
            // For example, the text a'b comes back as a''b, and a null serial number yields an
            // empty string, so the filter compares against ''.
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Builds the alarm rows for a device and merges them into the rows already stored for its
        /// SN and TN. The result is a single list that holds both the updated rows and the stored
        /// rows that were not rebuilt.
        /// </summary>
        private static List<AlarmConfig> GenerateAlarmConfig(ISuperDevice Tag)
        {
            var alarmc = new TempCentre.BLL.AlarmConfig();
            // The filter is raw condition text. Both values pass through EscapeSql first, so for
            // SN ABC and TN 7 the condition reads " SN='ABC' and Tn='7'".
            List<AlarmConfig> alarm_config = alarmc.GetModelList(string.Format(" SN='{0}' and Tn='{1}'", EscapeSql(Tag.SerialNumber), EscapeSql(Tag.TripNumber)));
            // The count is taken once, before any row is added, so it still reflects only the
            // stored rows when later branches test it.
            int configCount = alarm_config.Count;
            // Only the CH1 alarm mode chooses CH1 rows. HighLow gives up to two rows (A1 low, A6
            // high), Multiple gives up to six (L3, A5, A4, A3, A2, A1), and any other mode adds no
            // CH1 row.
            switch (Tag.CH1AlarmMode)
            {
                case ElroTia.Enums.AlarmMode.HighLow:
                    AlarmConfig ent = new AlarmConfig();
                    // The ID is assigned before the limit check. If the low limit is empty, this
                    // object is simply dropped when ent is replaced below.
                    ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                    // A level produces a row only when its limit has text. With a null or empty
                    // limit, nothing is added, and any stored row for that level stays in the list
                    // exactly as loaded.
                    if (!string.IsNullOrEmpty(Tag.AlarmLowTemperatureLimit))
                    {
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        // AlarmMode and AlarmType both receive the same alarm-type value from the
                        // device.
                        ent.AlarmMode = Tag.LowTemperatureAlarmType;
                        // In HighLow mode, A1 labels the low limit and A6 the high limit. Multiple
                        // mode also uses A1 for its last level, so both modes map onto the same
                        // stored CH1 A1 row.
                        ent.AlarmLevel = "A1";
                        ent.AlarmTemp = Tag.AlarmLowTemperatureLimit;
                        ent.AlarmType = Tag.LowTemperatureAlarmType;
                        ent.AlarmDelay = Tag.AlarmLowTemperatureDelay;
                        ent.IsAlarm = Tag.AlarmLowTemperatureStatus;
                        ent.AlarmTotalTime = Tag.LowTemperatureAlarmTotalTimeBelow;
                        ent.AlarmNumbers = Tag.LowTemperatureAlarmEvents;
                        ent.AlarmFirstTriggered = Tag.LowTemperatureAlarmFirstTrigged;
                        // Every row built here is marked enabled, whatever the device reports in
                        // its alarm status field.
                        ent.AlarmEnable = true;
                        // Remark holds the UTC build time in the invariant default format,
                        // matching the LogConfig remark.
                        ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        // With no stored rows, the new row is appended as is. Otherwise it
                        // replaces the stored row with the same Sensor and AlarmLevel and takes
                        // over that row's ID, so a rebuilt level keeps its identity in storage.
                        if (configCount == 0) alarm_config.Add(ent);
                        else
                        {
                            // Find returns the first row matching CH1 and A1, or null when there
                            // is none.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH1") && (T.AlarmLevel == "A1")));
                            // Reusing the stored ID lets the rebuilt row stand for the same
                            // record. Without a match, the row keeps the fresh ID given above.
                            if (DBitem != null) ent.AlarmConfigID = DBitem.AlarmConfigID;
                            // When nothing matched, DBitem is null and nothing is taken out, so
                            // the new row is simply appended.
                            alarm_config.Remove(DBitem);
                            // Removing and then adding moves the rebuilt row to the end. For
                            // example, stored [A1 id X, A6 id Y] becomes [A6 Y, A1 X] after this
                            // step, then [A1 X, A6 Y] once A6 is rebuilt, with both IDs kept.
                            alarm_config.Add(ent);
                        }

                    }
                    // A new object is needed for the high limit, because the low-limit object may
                    // already be in the list.
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.AlarmHighTemperatureLimit))
                    {
                        // Unlike the low-limit block, the ID here is only assigned once the limit
                        // is known to be present.
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.HighTemperatureAlarmType;
                        ent.AlarmLevel = "A6";
                        ent.AlarmTemp = Tag.AlarmHighTemperatureLimit;
                        ent.AlarmType = Tag.HighTemperatureAlarmType;
                        ent.AlarmDelay = Tag.AlarmHighTemperatureDelay;
                        ent.IsAlarm = Tag.AlarmHighTemperatureStatus;
                        ent.AlarmTotalTime = Tag.HighTemperatureAlarmTotalTimeAbove;
                        ent.AlarmNumbers = Tag.HighTemperatureAlarmEvents;
                        ent.AlarmFirstTriggered = Tag.HighTemperatureAlarmFirstTrigged;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        if (configCount == 0) alarm_config.Add(ent);
                        else
                        {
                            // Same merge as for the low limit, keyed on CH1 and A6.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH1") && (T.AlarmLevel == "A6")));
                            if (DBitem != null) ent.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent);
                        }

                    }
                    break;
                // Multiple mode walks six levels from L3 down to A1, each built and merged the
                // same way and keyed by its own level label.
                case ElroTia.Enums.AlarmMode.Multiple:
                    // Each level gets a new object so that rows already added to the list are
                    // never overwritten.
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.L3))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeL3;
                        // The level label doubles as the merge key, so L3 here matches only a
                        // stored CH1 row labelled L3.
                        ent.AlarmLevel = "L3";
                        ent.AlarmTemp = Tag.L3;
                        ent.AlarmType = Tag.AlarmTypeL3;
                        // The delay for the levels in this mode is converted with ToString, while
                        // the HighLow branch assigns its delay value directly.
                        ent.AlarmDelay = Tag.AlarmDelayL3.ToString();
                        ent.IsAlarm = Tag.AlarmL3Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeL3;
                        ent.AlarmNumbers = Tag.AlarmNumL3;
                        ent.AlarmFirstTriggered = Tag.AlarmL3First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        if (configCount == 0) alarm_config.Add(ent);
                        else
                        {
                            // Finds the stored CH1 L3 row, if any, so that its ID carries over.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH1") && (T.AlarmLevel == "L3")));
                            if (DBitem != null) ent.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent);
                        }

                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A5))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA5;
                        ent.AlarmLevel = "A5";
                        ent.AlarmTemp = Tag.A5;
                        ent.AlarmType = Tag.AlarmTypeA5;
                        ent.AlarmDelay = Tag.AlarmDelayA5.ToString();
                        ent.IsAlarm = Tag.AlarmA5Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA5;
                        ent.AlarmNumbers = Tag.AlarmNumA5;
                        ent.AlarmFirstTriggered = Tag.AlarmA5First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        if (configCount == 0) alarm_config.Add(ent);
                        else
                        {
                            // Finds the stored CH1 A5 row, if any, so that its ID carries over.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH1") && (T.AlarmLevel == "A5")));
                            if (DBitem != null) ent.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent);
                        }

                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A4))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA4;
                        ent.AlarmLevel = "A4";
                        ent.AlarmTemp = Tag.A4;
                        ent.AlarmType = Tag.AlarmTypeA4;
                        ent.AlarmDelay = Tag.AlarmDelayA4.ToString();
                        ent.IsAlarm = Tag.AlarmA4Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA4;
                        ent.AlarmNumbers = Tag.AlarmNumA4;
                        ent.AlarmFirstTriggered = Tag.AlarmA4First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        if (configCount == 0) alarm_config.Add(ent);
                        else
                        {
                            // Finds the stored CH1 A4 row, if any, so that its ID carries over.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH1") && (T.AlarmLevel == "A4")));
                            if (DBitem != null) ent.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent);
                        }

                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A3))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA3;
                        ent.AlarmLevel = "A3";
                        ent.AlarmTemp = Tag.A3;
                        ent.AlarmType = Tag.AlarmTypeA3;
                        ent.AlarmDelay = Tag.AlarmDelayA3.ToString();
                        ent.IsAlarm = Tag.AlarmA3Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA3;
                        ent.AlarmNumbers = Tag.AlarmNumA3;
                        ent.AlarmFirstTriggered = Tag.AlarmA3First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        if (configCount == 0) alarm_config.Add(ent);
                        else
                        {
                            // Finds the stored CH1 A3 row, if any, so that its ID carries over.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH1") && (T.AlarmLevel == "A3")));
                            if (DBitem != null) ent.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent);
                        }

                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A2))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA2;
                        ent.AlarmLevel = "A2";
                        ent.AlarmTemp = Tag.A2;
                        ent.AlarmType = Tag.AlarmTypeA2;
                        ent.AlarmDelay = Tag.AlarmDelayA2.ToString();
                        ent.IsAlarm = Tag.AlarmA2Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA2;
                        ent.AlarmNumbers = Tag.AlarmNumA2;
                        ent.AlarmFirstTriggered = Tag.AlarmA2First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        if (configCount == 0) alarm_config.Add(ent);
                        else
                        {
                            // Finds the stored CH1 A2 row, if any, so that its ID carries over.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH1") && (T.AlarmLevel == "A2")));
                            if (DBitem != null) ent.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent);
                        }

                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A1))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA1;
                        // This A1 uses the same label as the HighLow low limit, so switching modes
                        // updates that same stored row instead of adding a second one.
                        ent.AlarmLevel = "A1";
                        ent.AlarmTemp = Tag.A1;
                        ent.AlarmType = Tag.AlarmTypeA1;

                        ent.AlarmDelay = Tag.AlarmDelayA1.ToString();
                        ent.IsAlarm = Tag.AlarmA1Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA1;
                        ent.AlarmNumbers = Tag.AlarmNumA1;
                        ent.AlarmFirstTriggered = Tag.AlarmA1First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        if (configCount == 0) alarm_config.Add(ent);
                        else
                        {
                            // The match looks only at Sensor and AlarmLevel, so a stored CH1 A1
                            // row is reused whichever mode wrote it.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH1") && (T.AlarmLevel == "A1")));
                            if (DBitem != null) ent.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent);
                        }

                    }
                    break;
                // Any other CH1 mode adds nothing, and the stored rows pass through unchanged.
                default:
                    break;
            }
            // Humidity rows are built only when the device reports humidity and its CH2 mode is
            // HighLow. A CH2 in any other mode adds no row.
            if (Tag.IsHumidity)
            {
                if (Tag.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {
                    // As in the CH1 low-limit block, the ID is set before the limit check, and the
                    // object is discarded if the limit is empty.
                    var ent1 = new AlarmConfig();
                    ent1.AlarmConfigID = Guid.NewGuid().ToString("N");
                    if (!string.IsNullOrEmpty(Tag.AlarmLowHumidityLimit))
                    {
                        ent1.SN = Tag.SerialNumber;
                        ent1.TN = Tag.TripNumber;
                        ent1.ProductName = Tag.ProductName;
                        ent1.AlarmMode = Tag.LowHumidityAlarmType;
                        // CH2 reuses the A1 and A6 labels. The Sensor value CH2 is what keeps
                        // these rows apart from the CH1 rows with the same levels.
                        ent1.AlarmLevel = "A1";
                        // The humidity limit is stored in the AlarmTemp field, the same column
                        // that holds temperature limits for CH1.
                        ent1.AlarmTemp = Tag.AlarmLowHumidityLimit;
                        ent1.AlarmType = Tag.LowHumidityAlarmType;
                        ent1.AlarmDelay = Tag.AlarmLowHumidityDelay;
                        ent1.IsAlarm = Tag.AlarmLowHumidityStatus;
                        ent1.AlarmTotalTime = Tag.LowHumidityAlarmTotalTimeBelow;
                        ent1.AlarmNumbers = Tag.LowHumidityAlarmEvents;
                        ent1.AlarmFirstTriggered = Tag.LowHumidityAlarmFirstTrigged;
                        ent1.AlarmEnable = true;

                        ent1.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent1.MsgStatus = 0;
                        ent1.Sensor = "CH2";
                        // configCount still holds the number of stored rows, not the CH1 rows just
                        // added. So with nothing stored, every CH2 row is appended directly as
                        // well.
                        if (configCount == 0) alarm_config.Add(ent1);
                        else
                        {
                            // Only a stored CH2 A1 row can match here. The CH1 A1 row built above
                            // has a different Sensor.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH2") && (T.AlarmLevel == "A1")));
                            if (DBitem != null) ent1.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent1);
                        }
                    }
                    // A separate object keeps the high-humidity row apart from the low one.
                    var ent2 = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.AlarmHighHumidityLimit))
                    {
                        ent2.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent2.SN = Tag.SerialNumber;
                        ent2.TN = Tag.TripNumber;
                        ent2.ProductName = Tag.ProductName;
                        ent2.AlarmMode = Tag.HighHumidityAlarmType;
                        ent2.AlarmLevel = "A6";
                        ent2.AlarmTemp = Tag.AlarmHighHumidityLimit;
                        ent2.AlarmType = Tag.HighHumidityAlarmType;
                        ent2.AlarmDelay = Tag.AlarmHighHumidityDelay;
                        ent2.IsAlarm = Tag.AlarmHighHumidityStatus;
                        ent2.AlarmTotalTime = Tag.HighHumidityAlarmTotalTimeAbove;
                        ent2.AlarmNumbers = Tag.HighHumidityAlarmEvents;
                        ent2.AlarmFirstTriggered = Tag.HighHumidityAlarmFirstTrigged;
                        ent2.AlarmEnable = true;

                        ent2.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                        ent2.MsgStatus = 0;
                        ent2.Sensor = "CH2";
                        if (configCount == 0) alarm_config.Add(ent2);
                        else
                        {
                            // Same merge for the high humidity limit, keyed on CH2 and A6.
                            AlarmConfig DBitem = alarm_config.Find(T => ((T.Sensor == "CH2") && (T.AlarmLevel == "A6")));
                            if (DBitem != null) ent2.AlarmConfigID = DBitem.AlarmConfigID;
                            alarm_config.Remove(DBitem);
                            alarm_config.Add(ent2);
                        }
                    }
                }
            }
            // The list holds any stored rows whose Sensor and level were not rebuilt, followed by
            // the rebuilt rows in build order. Stored levels from a mode the device no longer uses
            // therefore remain in it.
            return alarm_config;
        }
        /// <summary>
        /// Builds alarm rows for a device from its own readings alone, each with a new ID. No
        /// stored rows are read or merged, so two calls for the same device yield rows with
        /// different IDs.
        /// </summary>
        private static List<AlarmConfig> GenerateImportAlarmConfig(ISuperDevice Tag)
        {
            // The list starts empty, which is why the additions below need no lookup or
            // replacement.
            List<AlarmConfig> alarm_config = new List<AlarmConfig>();

            // HighLow gives up to two CH1 rows (A1 low, A6 high). Other modes besides Multiple
            // give none.
            switch (Tag.CH1AlarmMode)
            {
                case ElroTia.Enums.AlarmMode.HighLow:
                    AlarmConfig ent = new AlarmConfig();
                    // As in GenerateAlarmConfig, the ID is set before the limit check, and the
                    // object is dropped if the low limit is empty.
                    ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                    if (!string.IsNullOrEmpty(Tag.AlarmLowTemperatureLimit))
                    {
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.LowTemperatureAlarmType;
                        ent.AlarmLevel = "A1";
                        ent.AlarmTemp = Tag.AlarmLowTemperatureLimit;
                        ent.AlarmType = Tag.LowTemperatureAlarmType;
                        ent.AlarmDelay = Tag.AlarmLowTemperatureDelay;
                        ent.IsAlarm = Tag.AlarmLowTemperatureStatus;
                        ent.AlarmTotalTime = Tag.LowTemperatureAlarmTotalTimeBelow;
                        ent.AlarmNumbers = Tag.LowTemperatureAlarmEvents;
                        ent.AlarmFirstTriggered = Tag.LowTemperatureAlarmFirstTrigged;
                        ent.AlarmEnable = true;
                        // Remark here uses DateTime's parameterless ToString, so its text follows
                        // the current culture's format, not the fixed invariant format
                        // GenerateAlarmConfig uses.
                        ent.Remark = DateTime.UtcNow.ToString();
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        // The row is appended without any matching, because there is nothing
                        // stored to match against.
                        alarm_config.Add(ent);
                    }
                    // A fresh object for the high limit leaves the added low-limit row untouched.
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.AlarmHighTemperatureLimit))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.HighTemperatureAlarmType;
                        ent.AlarmLevel = "A6";
                        ent.AlarmTemp = Tag.AlarmHighTemperatureLimit;
                        ent.AlarmType = Tag.HighTemperatureAlarmType;
                        ent.AlarmDelay = Tag.AlarmHighTemperatureDelay;
                        ent.IsAlarm = Tag.AlarmHighTemperatureStatus;
                        ent.AlarmTotalTime = Tag.HighTemperatureAlarmTotalTimeAbove;
                        ent.AlarmNumbers = Tag.HighTemperatureAlarmEvents;
                        ent.AlarmFirstTriggered = Tag.HighTemperatureAlarmFirstTrigged;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString();
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        alarm_config.Add(ent);
                    }
                    break;
                // In this method, Multiple mode covers A5 down to A1. The L3 level is not read
                // here, so no L3 row is produced.
                case ElroTia.Enums.AlarmMode.Multiple:
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A5))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA5;
                        ent.AlarmLevel = "A5";
                        ent.AlarmTemp = Tag.A5;
                        ent.AlarmType = Tag.AlarmTypeA5;
                        // The delay is converted with ToString, as in the merge method's Multiple
                        // branch.
                        ent.AlarmDelay = Tag.AlarmDelayA5.ToString();
                        ent.IsAlarm = Tag.AlarmA5Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA5;
                        ent.AlarmNumbers = Tag.AlarmNumA5;
                        ent.AlarmFirstTriggered = Tag.AlarmA5First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString();
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        alarm_config.Add(ent);
                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A4))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA4;
                        ent.AlarmLevel = "A4";
                        ent.AlarmTemp = Tag.A4;
                        ent.AlarmType = Tag.AlarmTypeA4;
                        ent.AlarmDelay = Tag.AlarmDelayA4.ToString();
                        ent.IsAlarm = Tag.AlarmA4Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA4;
                        ent.AlarmNumbers = Tag.AlarmNumA4;
                        ent.AlarmFirstTriggered = Tag.AlarmA4First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString();
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        alarm_config.Add(ent);
                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A3))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA3;
                        ent.AlarmLevel = "A3";
                        ent.AlarmTemp = Tag.A3;
                        ent.AlarmType = Tag.AlarmTypeA3;
                        ent.AlarmDelay = Tag.AlarmDelayA3.ToString();
                        ent.IsAlarm = Tag.AlarmA3Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA3;
                        ent.AlarmNumbers = Tag.AlarmNumA3;
                        ent.AlarmFirstTriggered = Tag.AlarmA3First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString();
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        alarm_config.Add(ent);
                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A2))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA2;
                        ent.AlarmLevel = "A2";
                        ent.AlarmTemp = Tag.A2;
                        ent.AlarmType = Tag.AlarmTypeA2;
                        ent.AlarmDelay = Tag.AlarmDelayA2.ToString();
                        ent.IsAlarm = Tag.AlarmA2Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA2;
                        ent.AlarmNumbers = Tag.AlarmNumA2;
                        ent.AlarmFirstTriggered = Tag.AlarmA2First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString();
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        alarm_config.Add(ent);
                    }
                    ent = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.A1))
                    {
                        ent.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent.SN = Tag.SerialNumber;
                        ent.TN = Tag.TripNumber;
                        ent.ProductName = Tag.ProductName;
                        ent.AlarmMode = Tag.AlarmTypeA1;
                        // As in the merge method, the lowest Multiple level shares the A1 label
                        // with the HighLow low limit.
                        ent.AlarmLevel = "A1";
                        ent.AlarmTemp = Tag.A1;
                        ent.AlarmType = Tag.AlarmTypeA1;

                        ent.AlarmDelay = Tag.AlarmDelayA1.ToString();
                        ent.IsAlarm = Tag.AlarmA1Status;
                        ent.AlarmTotalTime = Tag.AlarmTotalTimeA1;
                        ent.AlarmNumbers = Tag.AlarmNumA1;
                        ent.AlarmFirstTriggered = Tag.AlarmA1First;
                        ent.AlarmEnable = true;
                        ent.Remark = DateTime.UtcNow.ToString();
                        ent.MsgStatus = 0;
                        ent.Sensor = "CH1";
                        alarm_config.Add(ent);
                    }
                    break;
                // Other CH1 modes contribute no rows.
                default:
                    break;
            }
            // Humidity rows follow the same rule as in GenerateAlarmConfig: the device must report
            // humidity, and CH2 must be in HighLow mode.
            if (Tag.IsHumidity)
            {
                if (Tag.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {
                    // The ID is set before the check, and the object is dropped if the low
                    // humidity limit is empty.
                    var ent1 = new AlarmConfig();
                    ent1.AlarmConfigID = Guid.NewGuid().ToString("N");
                    if (!string.IsNullOrEmpty(Tag.AlarmLowHumidityLimit))
                    {
                        ent1.SN = Tag.SerialNumber;
                        ent1.TN = Tag.TripNumber;
                        ent1.ProductName = Tag.ProductName;
                        ent1.AlarmMode = Tag.LowHumidityAlarmType;
                        ent1.AlarmLevel = "A1";
                        ent1.AlarmTemp = Tag.AlarmLowHumidityLimit;
                        ent1.AlarmType = Tag.LowHumidityAlarmType;
                        ent1.AlarmDelay = Tag.AlarmLowHumidityDelay;
                        ent1.IsAlarm = Tag.AlarmLowHumidityStatus;
                        ent1.AlarmTotalTime = Tag.LowHumidityAlarmTotalTimeBelow;
                        ent1.AlarmNumbers = Tag.LowHumidityAlarmEvents;
                        ent1.AlarmFirstTriggered = Tag.LowHumidityAlarmFirstTrigged;
                        ent1.AlarmEnable = true;
                        ent1.Remark = DateTime.UtcNow.ToString();
                        ent1.MsgStatus = 0;
                        // Sensor CH2 separates these rows from the CH1 rows that share the A1 and
                        // A6 labels.
                        ent1.Sensor = "CH2";
                        alarm_config.Add(ent1);
                    }
                    var ent2 = new AlarmConfig();
                    if (!string.IsNullOrEmpty(Tag.AlarmHighHumidityLimit))
                    {
                        ent2.AlarmConfigID = Guid.NewGuid().ToString("N");
                        ent2.SN = Tag.SerialNumber;
                        ent2.TN = Tag.TripNumber;
                        ent2.ProductName = Tag.ProductName;
                        ent2.AlarmMode = Tag.HighHumidityAlarmType;
                        // A6 marks the high humidity limit, mirroring the CH1 high-temperature
                        // label.
                        ent2.AlarmLevel = "A6";
                        ent2.AlarmTemp = Tag.AlarmHighHumidityLimit;
                        ent2.AlarmType = Tag.HighHumidityAlarmType;
                        ent2.AlarmDelay = Tag.AlarmHighHumidityDelay;
                        ent2.IsAlarm = Tag.AlarmHighHumidityStatus;
                        ent2.AlarmTotalTime = Tag.HighHumidityAlarmTotalTimeAbove;
                        ent2.AlarmNumbers = Tag.HighHumidityAlarmEvents;
                        ent2.AlarmFirstTriggered = Tag.HighHumidityAlarmFirstTrigged;
                        ent2.AlarmEnable = true;
                        ent2.Remark = DateTime.UtcNow.ToString();
                        ent2.MsgStatus = 0;
                        ent2.Sensor = "CH2";
                        alarm_config.Add(ent2);
                    }
                }
            }
            // The result holds only newly built rows: at most six for CH1 (two in HighLow, five in
            // Multiple) and two for CH2, or none at all if every limit is empty.
            return alarm_config;
        }
        /// <summary>
        /// Maps the start-condition word to the number stored in LogConfig.StartConditionTemp:
        /// "Over" is 0, "Under" is 1, "Between" is 2, and anything else is -1.
        /// </summary>
        private static int GetStartConditionTemp(string StartConditionTemp)
        {
            // The comparisons are exact and case-sensitive, so "over", " Over" or null all fall
            // through to -1.
            if (StartConditionTemp == "Over")
                return 0;
            else if (StartConditionTemp == "Under")
                return 1;
            else if (StartConditionTemp == "Between")
                return 2;
            // -1 is the result for every value not named above, including null and the empty
            // string.
            return -1;
        }
    }
}
