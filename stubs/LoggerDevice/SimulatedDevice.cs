// Stand-in for the logger's USB HID driver (DordarelLibHid): the simulated logger every driver class shares.
// There is no USB here: the logger is the JSON file LoggerMemory.FilePath; no file means no logger plugged in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace DordarelLibHid
{
    /// <summary>
    /// A simulated logger behind the IDevice driver interface. Its memory is read from and written back to
    /// LoggerMemory.FilePath; every driver class (one per model) is this class under another name.
    /// </summary>
    public class SimulatedDevice : IDevice
    {
        private string challenge;
        /// <summary>The last firmware image given (UpdateFirmware, or SetFirmwareValue on Tempod30Device).</summary>
        protected byte[] firmware;

        /// <summary>Loads the logger file into Memory and encodes its readings into Data; false when the file is missing or unreadable.</summary>
        public bool connectDevice(bool readAll)
        {
            LoggerMemory m = LoggerFile.Load();
            if (m == null) return false;
            Memory = m;
            Data = EncodeReadings(m.Readings);
            return true;
        }

        /// <summary>Clears Data (Memory is kept); always true.</summary>
        public bool disconnectDevice()
        {
            Data = null;
            return true;
        }

        public byte[] Data { get; private set; }
        public double Schedule { get; private set; }
        public bool isUpdateFirmwareCompleted { get; private set; }

        /// <summary>
        /// Keeps the image and, in the background, moves Schedule from 0 to 100 in five steps of 50 ms, then sets
        /// isUpdateFirmwareCompleted. FirmwareVersion is left as it is (the image does not say it). Data is kept non-null.
        /// </summary>
        public void UpdateFirmware(byte[] bins)
        {
            firmware = bins;
            if (Data == null) Data = new byte[0];
            isUpdateFirmwareCompleted = false;
            Schedule = 0;
            Task.Run(async () =>
            {
                for (int step = 1; step <= 5; step++)
                {
                    await Task.Delay(50);
                    Schedule = step * 20;
                }
                isUpdateFirmwareCompleted = true;
            });
        }

        public string QModel => Memory?.QModel;
        public string SerialNumber => Memory?.SerialNumber;
        /// <summary>Number of recorded temperature readings.</summary>
        public int DataPoints => Memory?.Readings?.Count ?? 0;
        public int Battery => Memory?.Battery ?? 0;
        public int RunStatus => Memory?.RunStatus ?? 0;
        /// <summary>The raw firmware text from the file (e.g. "V1.6").</summary>
        public string FirmwareVersion => Memory?.FirmwareVersion;
        public DateTime CalibrationDate => Memory?.CalibrationDate ?? DateTime.MinValue;
        public int CalibrationValidPeriod => Memory?.CalibrationValidPeriod ?? 0;
        public bool IsOpenCalibration => Memory?.IsOpenCalibration ?? false;
        public bool IsOriginalCalibration => Memory?.IsOriginalCalibration ?? false;

        /// <summary>The memory read at connect, or as last written by this driver; null before.</summary>
        public LoggerMemory Memory { get; private set; }

        /// <summary>
        /// Copies the settings and alarm fields of <paramref name="settings"/> into the logger file, sets ConfigureTime to
        /// UTC now, RunStatus to 2 (Configured), StopReason to 0 and clears the readings, as a logger does when configured.
        /// False when there is no logger file.
        /// </summary>
        public bool WriteSettings(LoggerMemory settings)
        {
            LoggerMemory m = LoggerFile.Load();
            if (m == null) return false;
            m.TripNumber = settings.TripNumber;
            m.Description = settings.Description;
            m.LogInterval = settings.LogInterval;
            m.StartDelay = settings.StartDelay;
            m.StartMode = settings.StartMode;
            m.RunMode = settings.RunMode;
            m.RepeatStart = settings.RepeatStart;
            m.DisableButtonStop = settings.DisableButtonStop;
            m.TempUnit = settings.TempUnit;
            m.Language = settings.Language;
            m.PDFReportTitle = settings.PDFReportTitle;
            m.Ciphertext = settings.Ciphertext;
            m.CH1AlarmMode = settings.CH1AlarmMode;
            m.Alarms = CopyAlarms(settings.Alarms);
            m.CH2AlarmMode = settings.CH2AlarmMode;
            m.HumidityAlarms = CopyAlarms(settings.HumidityAlarms);
            m.ConfigureTime = DateTime.UtcNow;
            m.RunStatus = 2;
            m.StopReason = 0;
            m.Readings = new List<double>();
            m.HumidityReadings = new List<double>();
            LoggerFile.Save(m);
            Memory = m;
            if (Data != null) Data = EncodeReadings(m.Readings);
            return true;
        }

        /// <summary>Returns a new random challenge of 8 upper-case hex digits and remembers it for CheckKey.</summary>
        public string GetRandomNum()
        {
            challenge = Convert.ToHexString(RandomNumberGenerator.GetBytes(4));
            return challenge;
        }

        /// <summary>
        /// True when the logger has no access key (Ciphertext empty or "FFFFFFFFFFFFFFFF", as the program reads it) or when
        /// <paramref name="key"/> equals the lower-case hex MD5 of the UTF-8 bytes of Ciphertext + the challenge last
        /// returned by GetRandomNum. The challenge is forgotten either way. False when there is no logger file.
        /// </summary>
        public bool CheckKey(string key)
        {
            string c = challenge;
            challenge = null;
            LoggerMemory m = LoggerFile.Load();
            if (m == null) return false;
            if (string.IsNullOrWhiteSpace(m.Ciphertext) || m.Ciphertext.Contains("FFFFFFFFFFFFFFFF")) return true;
            if (c == null) return false;
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(m.Ciphertext + c));
            return key == Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>Writes CalibrationDate and CalibrationValidPeriod (days) into the logger file; false when there is none.</summary>
        public bool SetCalibrationDate(DateTime calibrationDate, int validDays)
        {
            return Change(m => { m.CalibrationDate = calibrationDate; m.CalibrationValidPeriod = validDays; });
        }

        /// <summary>Writes IsOpenCalibration into the logger file; false when there is none.</summary>
        public bool SetCalibration(bool open)
        {
            return Change(m => m.IsOpenCalibration = open);
        }

        private bool Change(Action<LoggerMemory> change)
        {
            LoggerMemory m = LoggerFile.Load();
            if (m == null) return false;
            change(m);
            LoggerFile.Save(m);
            Memory = m;
            return true;
        }

        private static List<AlarmLevel> CopyAlarms(List<AlarmLevel> alarms)
        {
            return (alarms ?? new List<AlarmLevel>())
                .Select(a => new AlarmLevel { Level = a.Level, Limit = a.Limit, Delay = a.Delay, Type = a.Type }).ToList();
        }

        /// <summary>
        /// Readings as 4-byte records, the format of ElroTia.PointKeyValue.ToBinary: bytes 0-1 the integer part
        /// (truncated toward zero) as BitConverter Int16 bytes, byte 2 the tenths digit with bit 7 set for a negative
        /// value, byte 3 the mark flag (always 0 here). Same arithmetic as ToBinary.
        /// </summary>
        public static byte[] EncodeReadings(IList<double> readings)
        {
            readings = readings ?? new List<double>();
            byte[] data = new byte[readings.Count * 4];
            for (int i = 0; i < readings.Count; i++)
            {
                double v = readings[i];
                byte[] intBs = BitConverter.GetBytes((short)v);
                byte tenths = (byte)((int)(Math.Abs(v) * 10) % 10);
                if (v < 0) tenths |= 0x80;
                data[i * 4] = intBs[0];
                data[i * 4 + 1] = intBs[1];
                data[i * 4 + 2] = tenths;
                data[i * 4 + 3] = 0;
            }
            return data;
        }
    }

    /// <summary>Reads and writes the simulated logger's file (LoggerMemory.FilePath).</summary>
    internal static class LoggerFile
    {
        /// <summary>The logger's memory, or null when the file is missing or unreadable.</summary>
        public static LoggerMemory Load()
        {
            try
            {
                if (!File.Exists(LoggerMemory.FilePath)) return null;
                return JsonConvert.DeserializeObject<LoggerMemory>(File.ReadAllText(LoggerMemory.FilePath));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void Save(LoggerMemory m)
        {
            File.WriteAllText(LoggerMemory.FilePath, JsonConvert.SerializeObject(m, Formatting.Indented));
        }
    }
}
