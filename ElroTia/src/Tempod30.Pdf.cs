using System;
using System.Globalization;
using System.Text;
using DordaRelCommon;

namespace ElroTia
{
    /// <summary>
    /// Tempod30: the record a logger embeds in its PDF report (PDFDataMode, each field the hex text of the
    /// bytes between its tags; MainWindowViewModel.ReadFromPDFGenerate reads them).
    /// Field forms: numbers are unsigned big-endian integers (model code, interval, delays, modes, status,
    /// battery, language, loop); texts (SN, FW, TrpNo, Desc, RptTitle, TempUnit) are UTF-8 bytes, zero padded;
    /// times are 4-byte Unix seconds (UTC); temperatures and humidities are 2-byte signed tenths. An alarm
    /// field holds one entry per level — high/low mode: High, Low; multiple mode: A1 to A5, L3 — with a
    /// 1-byte type (0 single, 1 cumulative), a 2-byte limit and a 4-byte delay (seconds). C1Data and C2Data
    /// hold the readings as 4-byte records (PointKeyValue and PointRHKeyValue formats).
    /// The statistics and alarm results are computed from the readings, as for a logger read over USB.
    /// </summary>
    public partial class Tempod30
    {
        private static readonly string[] HighLowLevels = { "High", "Low" };
        private static readonly string[] MultipleLevels = { "A1", "A2", "A3", "A4", "A5", "L3" };

        public void SetModeVale(PDFDataMode mode)
        {
            if (mode == null)
                return;

            // Model code, e.g. 03 05 for model 305 (the class already names the model).
            byte[] model = Bytes(mode.DvsMdl);
            if (model.Length == 2)
                DeviceID = model[0] * 100 + model[1];

            SerialNumber = Text(mode.SN);
            string firmware = Text(mode.FW);
            FirmwareVersion = firmware == "" ? "" : CommTools.GetFirmVerString(firmware);
            TripNumber = Text(mode.TrpNo);
            OldTripNumber = null;
            RecordName = SerialNumber + "_" + TripNumber;
            Description = Text(mode.Desc);
            PDFReportTitle = Text(mode.RptTitle);
            Battery = Number(mode.Bat).ToString(CultureInfo.InvariantCulture);
            Language = Number(mode.Lang).ToString("00", CultureInfo.InvariantCulture);
            Ciphertext = "FFFFFFFFFFFFFFFF";
            IsSave = 0;
            ErrorCodes = Number(mode.Err) == 0 ? "" : mode.Err;
            RunStatus = (int)Number(mode.RunStat);
            StopReason = (int)Number(mode.StpTyp);

            // Settings
            int interval = (int)Number(mode.LogInt);
            LogInterval = interval.ToString(CultureInfo.InvariantCulture);
            LogCycle = Duration((long)interval * PIMemory);
            SetStartMode((int)Number(mode.StrMod), (int)Number(mode.StrDly), Time(Bytes(mode.AutoStrTm)));
            RunMode = Number(mode.LogMod) == 2 ? 2 : 1;
            RepeatStart = RepeatStartFlag = 0;
            DisableButtonStop = (int)Number(mode.ButStop);
            TempUnit = Text(mode.TempUnit).ToUpperInvariant().StartsWith("F") ? "F" : "C";
            StartConditionTemp = "";
            OverTemperature = UnderTemperature = "";
            if (StartModel == "Temperature Start")
            {
                long condition = Number(mode.ConditionTemp);
                StartConditionTemp = condition == 0 ? "Over" : condition == 1 ? "Under" : "Between";
                OverTemperature = Tenths(Bytes(mode.OverT), 0, "0.0");
                UnderTemperature = Tenths(Bytes(mode.UnderT), 0, "0.0");
            }

            // Alarm limits
            ClearAlarms();
            CH1AlarmMode = (int)Number(mode.C1AlmMod);
            ReadAlarmLevels(CH1AlarmMode == Enums.AlarmMode.Multiple ? MultipleLevels : HighLowLevels, mode.C1AlmTyp, mode.C1AlmLmt, mode.C1AlmDly, false);
            CH2AlarmMode = IsHumidity ? (int)Number(mode.C2AlmMod) : Enums.AlarmMode.Off;
            if (IsHumidity)
                ReadAlarmLevels(HighLowLevels, mode.C2AlmTyp, mode.C2AlmLmt, mode.C2AlmDly, true);

            // Readings
            DateTime start = Time(Bytes(mode.StrTm));
            Loop = (int)Number(mode.Loop);
            PointInfo p = new PointInfo();
            p.StartTime = start;
            p.FirstPoint = start;
            p.PIMemory = PIMemory;
            p.LoopNume = Loop;
            p.Ps = Bytes(mode.C1Data);
            p.CH1DataPoints = p.Ps.Length / 4;
            if (IsHumidity)
            {
                p.Points = Bytes(mode.C2Data);
                p.CH2DataPoints = p.Points.Length / 4;
            }
            points = p;

            ComputeRecord();
        }

        /// <summary>Sets the limits of one channel from its type, limit and delay fields.</summary>
        private void ReadAlarmLevels(string[] levels, string typesHex, string limitsHex, string delaysHex, bool humidity)
        {
            byte[] types = Bytes(typesHex);
            byte[] limits = Bytes(limitsHex);
            byte[] delays = Bytes(delaysHex);
            for (int i = 0; i < levels.Length && (i + 1) * 2 <= limits.Length; i++)
            {
                double limit = (short)((limits[i * 2] << 8) | limits[i * 2 + 1]) / 10.0;
                int delay = (i + 1) * 4 <= delays.Length ? (int)BigEndian(delays, i * 4, 4) : 0;
                int type = i < types.Length ? types[i] : 0;
                SetAlarmLevel(levels[i], limit, delay, type, humidity);
            }
        }

        /// <summary>The bytes of a hex field; none when it is missing or not hex.</summary>
        private static byte[] Bytes(string hex)
        {
            if (string.IsNullOrEmpty(hex) || hex.Length % 2 != 0)
                return new byte[0];
            try
            {
                return Convert.FromHexString(hex);
            }
            catch (FormatException)
            {
                return new byte[0];
            }
        }

        private static string Text(string hex)
        {
            return Encoding.UTF8.GetString(Bytes(hex)).TrimEnd('\0').Trim();
        }

        private static long Number(string hex)
        {
            byte[] b = Bytes(hex);
            return BigEndian(b, 0, Math.Min(b.Length, 8));
        }

        private static long BigEndian(byte[] b, int index, int count)
        {
            long value = 0;
            for (int i = index; i < index + count && i < b.Length; i++)
                value = (value << 8) | b[i];
            return value;
        }

        private static DateTime Time(byte[] b)
        {
            return b.Length < 4 ? default(DateTime) : DateTimeOffset.FromUnixTimeSeconds(BigEndian(b, 0, 4)).UtcDateTime;
        }

        /// <summary>A 2-byte signed tenths value as text; "" when there is none.</summary>
        private static string Tenths(byte[] b, int index, string format)
        {
            if (b.Length < index + 2)
                return "";
            return ((short)((b[index] << 8) | b[index + 1]) / 10.0).ToString(format);
        }
    }
}
