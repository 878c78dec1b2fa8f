using System;
using System.Drawing;

namespace ElroTia
{
    /// <summary>
    /// 连接信息: what ObjectManage.GetConnectedInfoFromDevice learns about the logger plugged in. The identity
    /// and state come from the driver; the rest (name, picture, handler type, memory, limits and which
    /// settings the model offers) from the per-model table for the logger's model code (QModel).
    /// A model code the table does not list leaves those at their defaults.
    /// </summary>
    public class ConnectedInfo
    {
        #region 设备身份 (from the driver)
        /// <summary>Model code the logger reports, e.g. "0205".</summary>
        public string QModel { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>Recorded readings; forced to 0 for a new logger in status 1 or 9.</summary>
        public int DataPoints { get; set; }
        public int Battery { get; set; }
        /// <summary>Run status code (see DeviceStatus for the two tables).</summary>
        public int RunStatus { get; set; }
        /// <summary>Firmware version as shown (CommTools.GetFirmVerString of the raw value).</summary>
        public string FirmwareVersion { get; set; }
        public DateTime CalibrationDate { get; set; }
        /// <summary>Days the calibration stays valid.</summary>
        public int CalibrationValidPeriod { get; set; }
        public bool IsOpenCalibration { get; set; }
        public bool IsOriginalCalibration { get; set; }
        /// <summary>Status text ("ShowDevice" texts), "Bootload" for the bootloader.</summary>
        public string CurrentStatus { get; set; }
        /// <summary>The device password the user typed, shown again in the advanced settings.</summary>
        public string DevicePassword { get; set; }
        /// <summary>Whether the device password was accepted (set by the password dialog).</summary>
        public bool IsPasswordRight { get; set; }
        #endregion

        #region 型号 (from the per-model table)
        /// <summary>Model id (a DeviceType value); not always the same as deviceType.</summary>
        public int DeviceID { get; set; }
        /// <summary>Which handler ObjectManage.GetDeviceInstance builds for this logger.</summary>
        public DeviceType deviceType { get; set; }
        public string ProductName { get; set; }
        public string ProdPic { get; set; }
        /// <summary>Picture of the model (a blank placeholder; null where GDI+ is missing).</summary>
        public Bitmap PIProdPic { get; set; }
        /// <summary>PDF languages the model offers ("00", "01"); null for models without a choice.</summary>
        public string[] PdfLanguages { get; set; }
        /// <summary>Readings the memory holds.</summary>
        public int PIMemory { get; set; }
        /// <summary>Longest alarm delay the model takes, in seconds.</summary>
        public int MaxAlarmDelay { get; set; }
        /// <summary>Longest start delay the model takes, in seconds.</summary>
        public int MaxStartDelay { get; set; }
        /// <summary>Alarm interval the model uses; -1 for the newer models.</summary>
        public int PiAlarmInterval { get; set; }
        /// <summary>Longest log interval, in seconds.</summary>
        public int PiMaxInterval { get; set; }
        /// <summary>Shortest log interval, in seconds.</summary>
        public int PiMixInterval { get; set; }
        /// <summary>How the model names itself (0, 1, 2).</summary>
        public int DeviceNameType { get; set; }
        public int PITemperatureMaxMeasurement { get; set; }
        public int PITemperatureMinMeasurement { get; set; }
        public int PIHumidityMaxMeasurement { get; set; }
        public int PIHumidityMinMeasurement { get; set; }

        /// <summary>The logger uses the new run status table.</summary>
        public bool isNewDeviceStatus { get; set; }
        public bool BatteryEnable { get; set; }
        public bool PiPdfEnalbe { get; set; }
        public bool IsHumidity { get; set; }
        public bool IsSetLanguage { get; set; }
        public bool IsSetPDFReportTitle { get; set; }
        /// <summary>The model offers multiple alarm levels.</summary>
        public bool MutiAlarmEnable { get; set; }
        /// <summary>The model offers the L3 level (no model in the table sets it).</summary>
        public bool L3AlarmFeature { get; set; }
        public bool IsRepeatStart { get; set; }
        public bool IsRunMode { get; set; }
        public bool IsStartConditionTemp { get; set; }
        public bool IsCalibration { get; set; }
        public bool IsDisableButtonStop { get; set; }
        public bool IsShowAccessKey { get; set; }
        public bool IsShowDatalstIndPdf { get; set; }
        public bool IsShowDateFormat { get; set; }
        #endregion
    }
}
