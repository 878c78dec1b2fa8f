using System;
using System.Collections.Generic;
using System.Globalization;
using DordaRelCommon;
using DordarelLibHid;
using UsbLibrary;

namespace ElroTia
{
    /// <summary>
    /// Tempod30: the link to the logger plugged in — reading the record (Connect), the password exchange and
    /// the calibration settings. The driver is ObjectManage.DeviceNew: reused while it holds the logger's data,
    /// otherwise chosen and opened by ObjectManage.GetConnectedInfoFromDevice for the logger USB reports.
    /// The driver stays open afterwards, as after GetConnectedInfoFromDevice(false).
    /// </summary>
    public partial class Tempod30
    {
        /// <summary>
        /// Reads the record from the logger plugged in: identity, settings and alarm limits from its memory,
        /// readings from its data, then the statistics and alarm results (ComputeRecord). False when no logger
        /// answers, or when the logger answering is not of <paramref name="deviceType"/> (the type this record
        /// was made for, (int)ConnectedInfo.deviceType).
        /// </summary>
        public bool Connect(int deviceType)
        {
            try
            {
                ConnectedInfo info;
                IDevice device = OpenLogger(out info);
                if (device == null || device.Memory == null)
                    return false;
                if ((int)info.deviceType != deviceType)
                    return false;
                ReadMemory(device, info);
                ComputeRecord();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The logger's random challenge (hex text); "" when no logger answers.</summary>
        public string RequestRandomNum()
        {
            try
            {
                ConnectedInfo info;
                IDevice device = OpenLogger(out info);
                return device == null ? "" : device.GetRandomNum();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Sends the key for the 6-character device password and the challenge from RequestRandomNum: the
        /// lower-case hex MD5 of the UTF-8 bytes of password + challenge. True when the logger accepts it
        /// (a logger without a password accepts any key); false when it refuses or no logger answers.
        /// </summary>
        public bool RequestCheckKey(string pwd6, string random)
        {
            try
            {
                ConnectedInfo info;
                IDevice device = OpenLogger(out info);
                if (device == null)
                    return false;
                string key = Utils.UserMd5((pwd6 ?? "") + (random ?? ""));
                return device.CheckKey(key);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the record's settings and alarm limits to the logger plugged in: the trip number, description,
        /// log interval, start mode with its delay (an auto start: the seconds from now to StartConditionTime), run
        /// mode, repeat start, stop button, unit, PDF language and title, access key and the limits of the alarm
        /// modes set. A limit outside the model's measuring range is refused as ConfigAlarmsModels refuses it (a
        /// °F limit is taken to °C first): false, and nothing is written. False too when no logger answers.
        /// </summary>
        public bool SendSetting()
        {
            try
            {
                LoggerMemory settings = new LoggerMemory();
                settings.TripNumber = TripNumber;
                settings.Description = Description ?? "";
                settings.LogInterval = ToInt(LogInterval);
                settings.StartMode = StartModel == "Auto Start" ? 1 : (StartModel == "Temperature Start" ? 2 : 0);
                settings.StartDelay = settings.StartMode == 1
                    ? Math.Max(0, (int)(StartConditionTime - DateTime.UtcNow).TotalSeconds)
                    : Seconds(LogStartDelay);
                settings.RunMode = RunMode;
                settings.RepeatStart = RepeatStart;
                settings.DisableButtonStop = DisableButtonStop;
                settings.TempUnit = TempUnit;
                settings.Language = Language;
                settings.PDFReportTitle = PDFReportTitle ?? "";
                settings.Ciphertext = Ciphertext;

                bool inRange = true;
                settings.CH1AlarmMode = CH1AlarmMode;
                if (CH1AlarmMode == Enums.AlarmMode.HighLow)
                {
                    inRange &= AddAlarmLevel(settings.Alarms, "High", AlarmHighTemperatureLimit, Seconds(AlarmHighTemperatureDelay), HighTemperatureAlarmType, false);
                    inRange &= AddAlarmLevel(settings.Alarms, "Low", AlarmLowTemperatureLimit, Seconds(AlarmLowTemperatureDelay), LowTemperatureAlarmType, false);
                }
                else if (CH1AlarmMode == Enums.AlarmMode.Multiple)
                {
                    inRange &= AddAlarmLevel(settings.Alarms, "A1", A1, AlarmDelayA1, AlarmTypeA1, false);
                    inRange &= AddAlarmLevel(settings.Alarms, "A2", A2, AlarmDelayA2, AlarmTypeA2, false);
                    inRange &= AddAlarmLevel(settings.Alarms, "A3", A3, AlarmDelayA3, AlarmTypeA3, false);
                    inRange &= AddAlarmLevel(settings.Alarms, "A4", A4, AlarmDelayA4, AlarmTypeA4, false);
                    inRange &= AddAlarmLevel(settings.Alarms, "A5", A5, AlarmDelayA5, AlarmTypeA5, false);
                    inRange &= AddAlarmLevel(settings.Alarms, "L3", L3, AlarmDelayL3, AlarmTypeL3, false);
                }
                settings.CH2AlarmMode = IsHumidity ? CH2AlarmMode : Enums.AlarmMode.Off;
                if (settings.CH2AlarmMode == Enums.AlarmMode.HighLow)
                {
                    inRange &= AddAlarmLevel(settings.HumidityAlarms, "High", AlarmHighHumidityLimit, Seconds(AlarmHighHumidityDelay), HighHumidityAlarmType, true);
                    inRange &= AddAlarmLevel(settings.HumidityAlarms, "Low", AlarmLowHumidityLimit, Seconds(AlarmLowHumidityDelay), LowHumidityAlarmType, true);
                }
                if (!inRange)
                    return false;

                ConnectedInfo info;
                IDevice device = OpenLogger(out info);
                return device != null && device.WriteSettings(settings);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one limit to the levels to write; a limit that is not set (empty or not a number) is left out.
        /// False when the limit lies outside the measuring range (ConfigAlarmsModels.IsRange / IsHumidityRange).
        /// </summary>
        private bool AddAlarmLevel(List<AlarmLevel> levels, string level, string limitText, int delay, string alarmType, bool humidity)
        {
            double limit;
            if (string.IsNullOrWhiteSpace(limitText) || !double.TryParse(limitText, NumberStyles.Float, CultureInfo.CurrentCulture, out limit))
                return true;
            double value = limit;
            if (!humidity && TempUnit == "F")
                value = Convert.ToDouble(DordaRelHelper.TransferTemp("F", limit.ToString()));
            int max = humidity ? PIHumidityMaxMeasurement : PITemperatureMaxMeasurement;
            int min = humidity ? PIHumidityMinMeasurement : PITemperatureMinMeasurement;
            if (value > max || value < min)
                return false;
            levels.Add(new AlarmLevel { Level = level, Limit = limit, Delay = delay, Type = alarmType == CumulativeAlarm ? 1 : 0 });
            return true;
        }

        #region IShowDevice 校准
        public bool CalibrationReminder(DateTime calDate, int validDays)
        {
            try
            {
                ConnectedInfo info;
                IDevice device = OpenLogger(out info);
                return device != null && device.SetCalibrationDate(calDate, validDays);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool OpenCalibration()
        {
            return SetCalibration(true);
        }

        public bool CloseCalibration()
        {
            return SetCalibration(false);
        }

        private static bool SetCalibration(bool open)
        {
            try
            {
                ConnectedInfo info;
                IDevice device = OpenLogger(out info);
                return device != null && device.SetCalibration(open);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// The driver of the logger plugged in, connected, with what ObjectManage's model table says about it;
        /// null when no logger answers. A driver that holds data already is reused; otherwise the logger is
        /// looked up once (no waiting) and its driver opened by ObjectManage for its VID and PID.
        /// </summary>
        private static IDevice OpenLogger(out ConnectedInfo info)
        {
            info = null;
            string vid = ObjectManage.VID;
            string pid = ObjectManage.PID;
            IDevice current = ObjectManage.DeviceNew;
            if (current == null || current.Data == null)
            {
                SpecifiedDevice found = SpecifiedDevice.FindSpecifiedDevice();
                if (found == null)
                    return null;
                vid = found.DeviceVID;
                pid = found.DevicePID;
                found.Dispose();
                ObjectManage.VID = vid;
                ObjectManage.PID = pid;
            }
            info = ObjectManage.GetConnectedInfoFromDevice(vid, pid, false);
            IDevice device = ObjectManage.DeviceNew;
            if (info == null || device == null || device.Data == null)
                return null;
            return device;
        }

        /// <summary>
        /// Copies the logger's identity, settings, alarm limits and raw readings into the record. The model's
        /// capabilities come from ObjectManage's table (info); the statistics are left to ComputeRecord.
        /// </summary>
        private void ReadMemory(IDevice device, ConnectedInfo info)
        {
            LoggerMemory m = device.Memory;

            // Model: the table knows the exact model (e.g. ITAG3 behind the ITAGPDF handler).
            if (info.DeviceID != 0)
                DeviceID = info.DeviceID;
            if (!string.IsNullOrEmpty(info.ProductName))
                DeviceName = Model = ProductName = info.ProductName;
            IsNewDevice = info.isNewDeviceStatus;
            IsHumidity = info.IsHumidity;
            MutiAlarmEnable = info.MutiAlarmEnable;
            if (info.PIMemory > 0) PIMemory = info.PIMemory;
            if (info.MaxAlarmDelay > 0) MaxAlarmDelay = info.MaxAlarmDelay;
            if (info.PITemperatureMaxMeasurement != info.PITemperatureMinMeasurement)
            {
                PITemperatureMaxMeasurement = info.PITemperatureMaxMeasurement;
                PITemperatureMinMeasurement = info.PITemperatureMinMeasurement;
            }
            if (info.PIHumidityMaxMeasurement != info.PIHumidityMinMeasurement)
            {
                PIHumidityMaxMeasurement = info.PIHumidityMaxMeasurement;
                PIHumidityMinMeasurement = info.PIHumidityMinMeasurement;
            }

            // Identity and state
            SerialNumber = info.SerialNumber ?? m.SerialNumber;
            FirmwareVersion = info.FirmwareVersion;
            Battery = m.Battery.ToString(CultureInfo.InvariantCulture);
            TripNumber = m.TripNumber;
            OldTripNumber = null;
            RecordName = SerialNumber + "_" + TripNumber;
            Description = m.Description ?? "";
            Ciphertext = m.Ciphertext;
            Language = m.Language;
            PDFReportTitle = m.PDFReportTitle ?? "";
            IsSave = 0;
            ErrorCodes = "";
            RunStatus = m.RunStatus;
            StopReason = m.StopReason;
            ConfigureTime = m.ConfigureTime;

            // Settings
            LogInterval = m.LogInterval.ToString(CultureInfo.InvariantCulture);
            LogCycle = Duration((long)m.LogInterval * PIMemory);
            SetStartMode(m.StartMode, m.StartDelay, m.ConfigureTime.AddSeconds(m.StartDelay));
            RunMode = m.RunMode;
            RepeatStart = m.RepeatStart;
            RepeatStartFlag = m.RepeatStart;
            DisableButtonStop = m.DisableButtonStop;
            TempUnit = string.IsNullOrEmpty(m.TempUnit) ? "C" : m.TempUnit;

            // Alarm limits
            ClearAlarms();
            CH1AlarmMode = m.CH1AlarmMode;
            foreach (AlarmLevel level in m.Alarms ?? new List<AlarmLevel>())
                SetAlarmLevel(level.Level, level.Limit, level.Delay, level.Type, false);
            CH2AlarmMode = IsHumidity ? m.CH2AlarmMode : Enums.AlarmMode.Off;
            if (IsHumidity)
                foreach (AlarmLevel level in m.HumidityAlarms ?? new List<AlarmLevel>())
                    SetAlarmLevel(level.Level, level.Limit, level.Delay, level.Type, true);

            // Readings: the temperatures as the driver delivers them (PointKeyValue records); the humidities
            // encoded into PointRHKeyValue records, one per log interval from the first reading.
            Loop = 0;
            PointInfo p = new PointInfo();
            p.StartTime = m.LoggingStart;
            p.FirstPoint = m.LoggingStart;
            p.PIMemory = PIMemory;
            p.LoopNume = Loop;
            p.Ps = (byte[])device.Data.Clone();
            p.CH1DataPoints = p.Ps.Length / 4;
            if (IsHumidity)
            {
                List<PointRHKeyValue> rh = new List<PointRHKeyValue>();
                List<double> values = m.HumidityReadings ?? new List<double>();
                for (int i = 0; i < values.Count; i++)
                    rh.Add(new PointRHKeyValue { PointRH = values[i], PointTime = m.LoggingStart.AddSeconds((double)m.LogInterval * i) });
                p.Points = PointRHKeyValue.SerializePointKeyValue(rh);
                p.CH2DataPoints = rh.Count;
            }
            points = p;
        }

        /// <summary>
        /// Sets StartModel from the logger's start mode (0 manual, 1 auto, 2 temperature) with its start delay
        /// (seconds) or, for an auto start, its start time.
        /// </summary>
        private void SetStartMode(int startMode, int startDelay, DateTime startTime)
        {
            switch (startMode)
            {
                case 1:
                    StartModel = "Auto Start";
                    break;
                case 2:
                    StartModel = "Temperature Start";
                    break;
                default:
                    StartModel = "Manual Start";
                    break;
            }
            if (startMode == 1)
            {
                // The database keeps the start time in place of the delay (LogConfig.StartDelay).
                LogStartDelay = null;
                StartConditionTime = startTime;
            }
            else
            {
                LogStartDelay = Duration(startDelay);
                StartConditionTime = default(DateTime);
            }
        }
    }
}
