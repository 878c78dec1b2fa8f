using System;
using System.Collections.Generic;
using System.Drawing;
using DordaRelCommon.Localization;

namespace ElroTia
{
    /// <summary>
    /// Tempod 30, and the base of every logger model: one logger record (ISuperDevice) with its settings, alarm
    /// limits, readings and statistics, and the calibration settings (IShowDevice).
    /// A model class derives from it and sets its name, id, picture, ranges and capabilities in its
    /// constructor; everything else is shared.
    /// Records are binary serialised into .tps files, so the fields are the saved form: keep them, and mark
    /// what cannot be serialised (the picture) [NonSerialized].
    /// This file holds the record's fields; Tempod30.Connect.cs reads it from the logger, Tempod30.Record.cs
    /// computes the statistics and copies it, Tempod30.Pdf.cs reads it from a logger's PDF.
    /// </summary>
    [Serializable]
    public partial class Tempod30 : ISuperDevice, IShowDevice
    {
        /// <summary>Alarm type texts (as stored and compared by the program).</summary>
        private const string SingleAlarm = "Single";
        private const string CumulativeAlarm = "Cumulative";
        /// <summary>Alarm status texts.</summary>
        private const string StatusOK = "OK";
        private const string StatusAlarm = "Alarm";

        [NonSerialized]
        private Bitmap _piProdPic;

        public Tempod30()
        {
            DeviceName = Model = "Tempod 30";
            ProductName = this.DeviceName;
            DeviceID = 215;
            this.PIProdPic = Properties.Resources.Tempod_30;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            // Capabilities of the Tempod family (ObjectManage's table, models 0205 to 0218); model classes
            // of other families change what differs.
            IsNewDevice = true;
            IsHumidity = false;
            MutiAlarmEnable = true;
            PIMemory = 28800;
            MaxAlarmDelay = 86400;
        }

        #region 型号
        public string DeviceName { get; set; }
        public string ProductName { get; set; }
        public string Model { get; set; }
        public int DeviceID { get; set; }

        /// <summary>Picture of the model (not saved with the record; null where GDI+ is missing).</summary>
        public Bitmap PIProdPic
        {
            get { return _piProdPic; }
            set { _piProdPic = value; }
        }

        /// <summary>Measuring range as shown, e.g. "-30°C to +70°C"; keep it in step with the max and min.</summary>
        public string PITemperatureMeasurementRange { get; set; }
        public int PITemperatureMaxMeasurement { get; set; }
        public int PITemperatureMinMeasurement { get; set; }
        public int PIHumidityMaxMeasurement { get; set; }
        public int PIHumidityMinMeasurement { get; set; }

        public bool IsNewDevice { get; set; }
        public bool IsHumidity { get; set; }
        public bool MutiAlarmEnable { get; set; }
        public int PIMemory { get; set; }
        public int MaxAlarmDelay { get; set; }
        #endregion

        #region 设备身份
        public string SerialNumber { get; set; }
        public string TripNumber { get; set; }
        public string OldTripNumber { get; set; }
        public string RecordName { get; set; }
        public string FirmwareVersion { get; set; }
        public string Description { get; set; } = "";
        public string Battery { get; set; }
        public string LoggerRead { get; set; }
        public string Ciphertext { get; set; } = "FFFFFFFFFFFFFFFF";
        public string Language { get; set; } = "00";
        public string PDFReportTitle { get; set; } = "";
        public int IsSave { get; set; }
        #endregion

        #region 状态
        public int RunStatus { get; set; }
        public int StopReason { get; set; }
        public string ErrorCodes { get; set; } = "";
        public DateTime ConfigureTime { get; set; }

        /// <summary>
        /// Text of RunStatus, the "ShowDevice" texts ObjectManage.GetConnectedInfoFromDevice shows for the same
        /// code; "" for a code outside the table.
        /// </summary>
        public string CurrentStatus
        {
            get
            {
                string key;
                if (IsNewDevice)
                {
                    string[] keys = { "Uninitialized", "Initialized", "Configured", "Standby", "Recording",
                                      "Stopped", "PowerOff", "Standby", "PowerOff", "Error" };
                    key = RunStatus >= 0 && RunStatus < keys.Length ? keys[RunStatus] : null;
                }
                else
                {
                    string[] keys = { "Unconfigured", "Standby", "Recording" };
                    key = RunStatus >= 0 && RunStatus < keys.Length ? keys[RunStatus] : "Stopped";
                }
                return key == null ? "" : ThemResExt.GetThemeRes("ShowDevice", key).ToString();
            }
        }

        /// <summary>
        /// Why recording stopped: 1 the stop button, 2 stopped by the software, 3 the memory was full,
        /// 4 the battery was low; "" for 0 (not stopped) or an unknown code.
        /// </summary>
        public string StopReasonString
        {
            get
            {
                switch (StopReason)
                {
                    case 1: return "Button";
                    case 2: return "Software";
                    case 3: return "Memory Full";
                    case 4: return "Low Battery";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// "Alarm" when a limit of an enabled channel is in alarm, "OK" when none is, "" when no channel has
        /// an alarm set.
        /// </summary>
        public string AlarmStatus
        {
            get
            {
                List<string> statuses = new List<string>();
                if (CH1AlarmMode == Enums.AlarmMode.HighLow)
                    statuses.AddRange(new[] { AlarmHighTemperatureStatus, AlarmLowTemperatureStatus });
                else if (CH1AlarmMode == Enums.AlarmMode.Multiple)
                    statuses.AddRange(new[] { AlarmA1Status, AlarmA2Status, AlarmA3Status, AlarmA4Status, AlarmA5Status, AlarmL3Status });
                if (IsHumidity && CH2AlarmMode == Enums.AlarmMode.HighLow)
                    statuses.AddRange(new[] { AlarmHighHumidityStatus, AlarmLowHumidityStatus });
                if (statuses.Count == 0)
                    return "";
                return statuses.Contains(StatusAlarm) ? StatusAlarm : StatusOK;
            }
        }
        #endregion

        #region 设置
        public string LogInterval { get; set; }
        public string LogCycle { get; set; }
        public string StartModel { get; set; }
        public string LogStartDelay { get; set; }
        public DateTime StartConditionTime { get; set; }
        public string StartConditionTemp { get; set; } = "";
        public string OverTemperature { get; set; } = "";
        public string UnderTemperature { get; set; } = "";
        public int RunMode { get; set; } = 1;
        public int RepeatStart { get; set; }
        public int RepeatStartFlag { get; set; }
        public int DisableButtonStop { get; set; }
        public string TempUnit { get; set; } = "C";

        /// <summary>Text of RunMode: 1 "Stop When Full", 2 "Loop"; "" otherwise.</summary>
        public string strRunMode
        {
            get
            {
                if (RunMode == 1) return "Stop When Full";
                if (RunMode == 2) return "Loop";
                return "";
            }
        }

        /// <summary>Appended to the start mode text when the logger starts again by itself after a stop.</summary>
        public string RepeatStartReason
        {
            get { return RepeatStartFlag != 0 ? " (Repeat Start)" : ""; }
        }
        #endregion

        #region CH1 报警
        public int CH1AlarmMode { get; set; }

        public string AlarmHighTemperatureLimit { get; set; }
        public string AlarmLowTemperatureLimit { get; set; }
        public string AlarmHighTemperatureDelay { get; set; }
        public string AlarmLowTemperatureDelay { get; set; }
        public string HighTemperatureAlarmType { get; set; }
        public string LowTemperatureAlarmType { get; set; }
        public string AlarmHighTemperatureStatus { get; set; }
        public string AlarmLowTemperatureStatus { get; set; }
        public int HighTemperatureAlarmEvents { get; set; }
        public int LowTemperatureAlarmEvents { get; set; }
        public string HighTemperatureAlarmTotalTimeAbove { get; set; }
        public string LowTemperatureAlarmTotalTimeBelow { get; set; }
        public string HighTemperatureAlarmFirstTrigged { get; set; } = "";
        public string LowTemperatureAlarmFirstTrigged { get; set; } = "";

        public string A1 { get; set; }
        public string A2 { get; set; }
        public string A3 { get; set; }
        public string A4 { get; set; }
        public string A5 { get; set; }
        public string L3 { get; set; }
        public string AlarmTypeA1 { get; set; }
        public string AlarmTypeA2 { get; set; }
        public string AlarmTypeA3 { get; set; }
        public string AlarmTypeA4 { get; set; }
        public string AlarmTypeA5 { get; set; }
        public string AlarmTypeL3 { get; set; }
        public int AlarmDelayA1 { get; set; }
        public int AlarmDelayA2 { get; set; }
        public int AlarmDelayA3 { get; set; }
        public int AlarmDelayA4 { get; set; }
        public int AlarmDelayA5 { get; set; }
        public int AlarmDelayL3 { get; set; }
        public string AlarmA1Status { get; set; }
        public string AlarmA2Status { get; set; }
        public string AlarmA3Status { get; set; }
        public string AlarmA4Status { get; set; }
        public string AlarmA5Status { get; set; }
        public string AlarmL3Status { get; set; }
        public int AlarmNumA1 { get; set; }
        public int AlarmNumA2 { get; set; }
        public int AlarmNumA3 { get; set; }
        public int AlarmNumA4 { get; set; }
        public int AlarmNumA5 { get; set; }
        public int AlarmNumL3 { get; set; }
        public string AlarmTotalTimeA1 { get; set; }
        public string AlarmTotalTimeA2 { get; set; }
        public string AlarmTotalTimeA3 { get; set; }
        public string AlarmTotalTimeA4 { get; set; }
        public string AlarmTotalTimeA5 { get; set; }
        public string AlarmTotalTimeL3 { get; set; }
        public string AlarmA1First { get; set; } = "";
        public string AlarmA2First { get; set; } = "";
        public string AlarmA3First { get; set; } = "";
        public string AlarmA4First { get; set; } = "";
        public string AlarmA5First { get; set; } = "";
        public string AlarmL3First { get; set; } = "";
        #endregion

        #region CH2 报警 (湿度)
        public int CH2AlarmMode { get; set; }
        public string AlarmHighHumidityLimit { get; set; }
        public string AlarmLowHumidityLimit { get; set; }
        public string AlarmHighHumidityDelay { get; set; }
        public string AlarmLowHumidityDelay { get; set; }
        public string HighHumidityAlarmType { get; set; }
        public string LowHumidityAlarmType { get; set; }
        public string AlarmHighHumidityStatus { get; set; }
        public string AlarmLowHumidityStatus { get; set; }
        public int HighHumidityAlarmEvents { get; set; }
        public int LowHumidityAlarmEvents { get; set; }
        public string HighHumidityAlarmTotalTimeAbove { get; set; }
        public string LowHumidityAlarmTotalTimeBelow { get; set; }
        public string HighHumidityAlarmFirstTrigged { get; set; } = "";
        public string LowHumidityAlarmFirstTrigged { get; set; } = "";
        #endregion

        #region 数据
        public List<PointKeyValue> tempList { get; set; } = new List<PointKeyValue>();
        public List<PointRHKeyValue> RHList { get; set; } = new List<PointRHKeyValue>();
        public PointInfo points { get; set; } = new PointInfo();
        public int CH1DataPoints { get; set; }
        public int CH2DataPoints { get; set; }
        public int Loop { get; set; }
        public DateTime LoggingStart { get; set; }
        public DateTime LoggingEnd { get; set; }
        public string HighestC { get; set; } = "";
        public string LowestC { get; set; } = "";
        public string HighestH { get; set; } = "";
        public string LowestH { get; set; } = "";
        public string AverageC { get; set; } = "";
        public string AverageH { get; set; } = "";
        public string MKT { get; set; } = "";
        public string TripLength { get; set; } = "";
        #endregion
    }
}
