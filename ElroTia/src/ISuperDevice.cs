using System;
using System.Collections.Generic;

namespace ElroTia
{
    /// <summary>
    /// 设备记录: one logger record, read from the logger plugged in (Connect), from the database, from a
    /// logger's PDF (SetModeVale) or from a .tps file. Records are binary serialised into .tps files, so every
    /// implementation must be [Serializable].
    /// Times are UTC. Temperatures and limits are in TempUnit ("C"/"F"); limits and statistics are text, as
    /// the database keeps them. Durations (delays, total times, trip length) are the text of
    /// DordaRelHelper.ConvertSencondToFormmatedTime, except the multiple-level delays AlarmDelay{x}, which are
    /// seconds. Alarm types are "Single" or "Cumulative", alarm statuses "OK" or "Alarm", and a first-trigger
    /// time is "" when the limit never triggered.
    /// </summary>
    public interface ISuperDevice
    {
        #region 方法
        /// <summary>
        /// Reads the whole record from the logger plugged in (deviceType: the type the record was made for,
        /// (int)ConnectedInfo.deviceType). False when no logger of that type answers.
        /// </summary>
        bool Connect(int deviceType);

        /// <summary>
        /// A deep copy of this record. With convertUnit true the temperatures (readings, limits, statistics)
        /// are converted to the other unit: °F to °C, °C to °F.
        /// </summary>
        ISuperDevice Clone(bool convertUnit);

        /// <summary>Fills the record from the data a logger embeds in its PDF report.</summary>
        void SetModeVale(PDFDataMode mode);

        /// <summary>The logger's random challenge for the password check.</summary>
        string RequestRandomNum();

        /// <summary>Checks the 6-character device password against the challenge; true when the logger accepts it.</summary>
        bool RequestCheckKey(string pwd6, string random);

        /// <summary>
        /// Writes the record's settings and alarm limits to the logger plugged in (the configure job). False when no
        /// logger answers, or when a limit lies outside the model's measuring range (then nothing is written).
        /// </summary>
        bool SendSetting();
        #endregion

        #region 设备身份
        string SerialNumber { get; set; }
        string TripNumber { get; set; }
        /// <summary>The trip number before a trim or an alarm change gave the record a new one.</summary>
        string OldTripNumber { get; set; }
        string RecordName { get; set; }
        /// <summary>Model id (a DeviceType value).</summary>
        int DeviceID { get; set; }
        string DeviceName { get; set; }
        string ProductName { get; set; }
        string Model { get; set; }
        string FirmwareVersion { get; set; }
        string Description { get; set; }
        /// <summary>Battery level (percent) as text.</summary>
        string Battery { get; set; }
        /// <summary>Who read the record and when: "account@UTC time".</summary>
        string LoggerRead { get; set; }
        /// <summary>Access key; "FFFFFFFFFFFFFFFF" means none.</summary>
        string Ciphertext { get; set; }
        /// <summary>PDF language, "00" or "01".</summary>
        string Language { get; set; }
        string PDFReportTitle { get; set; }
        /// <summary>-1 loaded from the database, 0 new, 1 changed.</summary>
        int IsSave { get; set; }
        #endregion

        #region 型号能力
        /// <summary>The logger uses the new run status table.</summary>
        bool IsNewDevice { get; }
        /// <summary>The model records humidity (channel 2).</summary>
        bool IsHumidity { get; }
        /// <summary>The model offers multiple alarm levels.</summary>
        bool MutiAlarmEnable { get; }
        /// <summary>Readings the logger's memory holds.</summary>
        int PIMemory { get; }
        /// <summary>Longest alarm delay, in seconds.</summary>
        int MaxAlarmDelay { get; }
        int PITemperatureMaxMeasurement { get; }
        int PITemperatureMinMeasurement { get; }
        int PIHumidityMaxMeasurement { get; }
        int PIHumidityMinMeasurement { get; }
        #endregion

        #region 状态
        /// <summary>Run status code (see DeviceStatus).</summary>
        int RunStatus { get; set; }
        /// <summary>Text of RunStatus ("ShowDevice" texts).</summary>
        string CurrentStatus { get; }
        int StopReason { get; set; }
        /// <summary>Text of StopReason; "" when there is none.</summary>
        string StopReasonString { get; }
        /// <summary>"Alarm" when a limit is in alarm, "OK" when none is, "" when no alarm is set.</summary>
        string AlarmStatus { get; }
        /// <summary>"" when there is no error.</summary>
        string ErrorCodes { get; set; }
        /// <summary>When the logger was last configured (UTC).</summary>
        DateTime ConfigureTime { get; set; }
        #endregion

        #region 设置
        /// <summary>Log interval in whole seconds, as text.</summary>
        string LogInterval { get; set; }
        /// <summary>How long the memory lasts at this interval (duration text).</summary>
        string LogCycle { get; set; }
        /// <summary>"Manual Start", "Auto Start" or "Temperature Start".</summary>
        string StartModel { get; set; }
        /// <summary>Start delay (duration text); null for "Auto Start", which uses StartConditionTime.</summary>
        string LogStartDelay { get; set; }
        /// <summary>When an auto-start logger starts (UTC).</summary>
        DateTime StartConditionTime { get; set; }
        /// <summary>Temperature start condition: "Over", "Under" or "Between" ("" none).</summary>
        string StartConditionTemp { get; set; }
        string OverTemperature { get; set; }
        string UnderTemperature { get; set; }
        /// <summary>1 stop when the memory is full, 2 loop (overwrite).</summary>
        int RunMode { get; set; }
        /// <summary>Text of RunMode.</summary>
        string strRunMode { get; }
        int RepeatStart { get; set; }
        /// <summary>Non-zero when the logger starts again by itself after a stop.</summary>
        int RepeatStartFlag { get; set; }
        /// <summary>Text appended to the start mode when RepeatStartFlag is set.</summary>
        string RepeatStartReason { get; }
        /// <summary>0: the stop button works; otherwise it is disabled.</summary>
        int DisableButtonStop { get; set; }
        /// <summary>"C" or "F".</summary>
        string TempUnit { get; set; }
        #endregion

        #region CH1 报警
        /// <summary>0 off, 1 high/low, 2 multiple levels.</summary>
        int CH1AlarmMode { get; set; }

        string AlarmHighTemperatureLimit { get; set; }
        string AlarmLowTemperatureLimit { get; set; }
        string AlarmHighTemperatureDelay { get; set; }
        string AlarmLowTemperatureDelay { get; set; }
        string HighTemperatureAlarmType { get; set; }
        string LowTemperatureAlarmType { get; set; }
        string AlarmHighTemperatureStatus { get; set; }
        string AlarmLowTemperatureStatus { get; set; }
        int HighTemperatureAlarmEvents { get; set; }
        int LowTemperatureAlarmEvents { get; set; }
        string HighTemperatureAlarmTotalTimeAbove { get; set; }
        string LowTemperatureAlarmTotalTimeBelow { get; set; }
        string HighTemperatureAlarmFirstTrigged { get; set; }
        string LowTemperatureAlarmFirstTrigged { get; set; }

        /// <summary>Upper levels A1 to A3, lower levels A4, A5 and L3.</summary>
        string A1 { get; set; }
        string A2 { get; set; }
        string A3 { get; set; }
        string A4 { get; set; }
        string A5 { get; set; }
        string L3 { get; set; }
        string AlarmTypeA1 { get; set; }
        string AlarmTypeA2 { get; set; }
        string AlarmTypeA3 { get; set; }
        string AlarmTypeA4 { get; set; }
        string AlarmTypeA5 { get; set; }
        string AlarmTypeL3 { get; set; }
        /// <summary>Delays of the levels, in seconds.</summary>
        int AlarmDelayA1 { get; set; }
        int AlarmDelayA2 { get; set; }
        int AlarmDelayA3 { get; set; }
        int AlarmDelayA4 { get; set; }
        int AlarmDelayA5 { get; set; }
        int AlarmDelayL3 { get; set; }
        string AlarmA1Status { get; set; }
        string AlarmA2Status { get; set; }
        string AlarmA3Status { get; set; }
        string AlarmA4Status { get; set; }
        string AlarmA5Status { get; set; }
        string AlarmL3Status { get; set; }
        int AlarmNumA1 { get; set; }
        int AlarmNumA2 { get; set; }
        int AlarmNumA3 { get; set; }
        int AlarmNumA4 { get; set; }
        int AlarmNumA5 { get; set; }
        int AlarmNumL3 { get; set; }
        string AlarmTotalTimeA1 { get; set; }
        string AlarmTotalTimeA2 { get; set; }
        string AlarmTotalTimeA3 { get; set; }
        string AlarmTotalTimeA4 { get; set; }
        string AlarmTotalTimeA5 { get; set; }
        string AlarmTotalTimeL3 { get; set; }
        string AlarmA1First { get; set; }
        string AlarmA2First { get; set; }
        string AlarmA3First { get; set; }
        string AlarmA4First { get; set; }
        string AlarmA5First { get; set; }
        string AlarmL3First { get; set; }
        #endregion

        #region CH2 报警 (湿度)
        /// <summary>0 off, 1 high/low.</summary>
        int CH2AlarmMode { get; set; }
        string AlarmHighHumidityLimit { get; set; }
        string AlarmLowHumidityLimit { get; set; }
        string AlarmHighHumidityDelay { get; set; }
        string AlarmLowHumidityDelay { get; set; }
        string HighHumidityAlarmType { get; set; }
        string LowHumidityAlarmType { get; set; }
        string AlarmHighHumidityStatus { get; set; }
        string AlarmLowHumidityStatus { get; set; }
        int HighHumidityAlarmEvents { get; set; }
        int LowHumidityAlarmEvents { get; set; }
        string HighHumidityAlarmTotalTimeAbove { get; set; }
        string LowHumidityAlarmTotalTimeBelow { get; set; }
        string HighHumidityAlarmFirstTrigged { get; set; }
        string LowHumidityAlarmFirstTrigged { get; set; }
        #endregion

        #region 数据
        /// <summary>Temperature readings and marks, by time (a mark's PointTemp holds its offset in seconds).</summary>
        List<PointKeyValue> tempList { get; set; }
        /// <summary>Humidity readings and marks, by time.</summary>
        List<PointRHKeyValue> RHList { get; set; }
        /// <summary>The readings as the database stores them.</summary>
        PointInfo points { get; set; }
        int CH1DataPoints { get; set; }
        int CH2DataPoints { get; set; }
        /// <summary>How often the memory wrapped round in loop mode.</summary>
        int Loop { get; set; }
        /// <summary>First and last reading (UTC).</summary>
        DateTime LoggingStart { get; set; }
        DateTime LoggingEnd { get; set; }
        /// <summary>"12.3°C@time" (time in DordaRelHelper.GetDefaultDateTimeFormat()); "" without readings.</summary>
        string HighestC { get; set; }
        string LowestC { get; set; }
        /// <summary>"45.6% @time"; "" without readings.</summary>
        string HighestH { get; set; }
        string LowestH { get; set; }
        string AverageC { get; set; }
        string AverageH { get; set; }
        /// <summary>Mean kinetic temperature (Common.CalcMKT).</summary>
        string MKT { get; set; }
        /// <summary>From the first to the last reading (duration text).</summary>
        string TripLength { get; set; }
        #endregion
    }
}
