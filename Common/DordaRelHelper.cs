using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace DordaRelCommon
{
    /// <summary>
    /// 显示格式帮助类: how readings, times and durations are written for the screens and the reports.
    /// Stored texts keep '.' numbers or the current culture's, times in GetDefaultDateTimeFormat() (UTC) and
    /// durations as ConvertSencondToFormmatedTime text; these methods turn them into what the user sees.
    /// Several are extension methods because the callers also write them as value.SetSymbol(...).
    /// </summary>
    public static class DordaRelHelper
    {
        private const string DefaultDateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>"12.3" then the rest of the text ("°C", "% ", ...).</summary>
        private static readonly Regex LeadingNumber = new Regex(@"^(\s*)([-+]?\d+(?:[.,]\d+)?)(.*)$", RegexOptions.Singleline);

        /// <summary>"1d 2h 3m 4s"; every part optional, at least one present.</summary>
        private static readonly Regex DurationText = new Regex(
            @"^(?<sign>-)?\s*(?:(?<d>\d+)\s*d)?\s*(?:(?<h>\d+)\s*h)?\s*(?:(?<m>\d+)\s*m)?\s*(?:(?<s>\d+)\s*s)?$",
            RegexOptions.IgnoreCase);

        #region 温度 / 湿度
        /// <summary>
        /// 设置小数点符号: a limit or statistic text (e.g. "25.5", or "25,5" from a culture with a decimal
        /// comma) with one decimal and the user's decimal symbol ("." or ","). isHumidity tells a humidity
        /// (true) from a temperature (false); both are written alike, one decimal, and the value is not
        /// limited, since some callers pass temperature limits with true and humidity averages with false.
        /// Empty text gives ""; text that is not a number is returned as it is.
        /// </summary>
        public static string SetSymbol(this string value, bool isHumidity, string symbol)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;
            double number;
            if (!TryParseNumber(value.Trim(), out number))
                return value;
            return GetFormattedTemperature(number, symbol);
        }

        /// <summary>
        /// 设置小数点符号: a reading with one decimal and the user's decimal symbol.
        /// </summary>
        public static string SetSymbol(double value, string symbol)
        {
            return GetFormattedTemperature(value, symbol);
        }

        /// <summary>
        /// 格式化温度: one decimal, written with the decimal symbol the user chose ("." when none), e.g.
        /// (-5.25, ",") gives "-5,3".
        /// </summary>
        public static string GetFormattedTemperature(double value, string symbol)
        {
            string text = Math.Round(value, 1, MidpointRounding.AwayFromZero).ToString("0.0", CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(symbol) || symbol == ".")
                return text;
            return text.Replace(".", symbol);
        }

        /// <summary>
        /// 温度单位转换: value is a temperature in unit ("C" or "F", "°C"/"°F" too); the result is the same
        /// temperature in the other unit, to one decimal, as text of the current culture (the callers
        /// Convert.ToDouble/ToDecimal it). A unit that is neither, or a value that is not a number, gives the
        /// value back unchanged.
        /// </summary>
        public static string TransferTemp(string unit, string value)
        {
            double number;
            if (string.IsNullOrWhiteSpace(value) || !TryParseNumber(value.Trim(), out number))
                return value;
            string u = (unit ?? string.Empty).Trim().TrimStart('°').ToUpperInvariant();
            double result;
            if (u == "C")
                result = number * 9 / 5 + 32;
            else if (u == "F")
                result = (number - 32) * 5 / 9;
            else
                return value;
            return Math.Round(result, 1, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 温度十六进制转换 (Tempod loggers): a 16-bit word of 4 hex digits, two's complement, in tenths of a
        /// degree: "00FA" is 25, "FF9C" is -10. The logger's error marker "FFFF" reads as -0.1. The text is the
        /// value as double.ToString() writes it, so it can be compared with PointKeyValue.PointTemp.ToString().
        /// </summary>
        public static string HexToTempValue(string hex)
        {
            short raw = unchecked((short)ParseHexWord(hex));
            return (raw / 10.0).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 温度十六进制转换 (Alpha TUX, -200 to +250 °C): a 16-bit unsigned word of 4 hex digits, in tenths of
        /// a degree above -200 °C: "07D0" is 0, "0000" is -200. The error marker "FFFF" reads as 6353.5, a
        /// value no reading can have. Text as double.ToString() writes it.
        /// </summary>
        public static string TUXHexToTempValue(string hex)
        {
            int raw = ParseHexWord(hex);
            return ((raw - 2000) / 10.0).ToString(CultureInfo.CurrentCulture);
        }

        private static int ParseHexWord(string hex)
        {
            if (hex == null)
                throw new ArgumentNullException("hex");
            string digits = hex.Trim();
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                digits = digits.Substring(2);
            return Convert.ToUInt16(digits, 16);
        }
        #endregion

        #region 时间
        /// <summary>
        /// 默认时间格式: the invariant format the records keep their times in ("yyyy-MM-dd HH:mm:ss"); used
        /// with CultureInfo.InvariantCulture both ways.
        /// </summary>
        public static string GetDefaultDateTimeFormat()
        {
            return DefaultDateTimeFormat;
        }

        /// <summary>
        /// 格式化时间 in the default format. DateTime.MinValue (a time never set) gives "".
        /// </summary>
        public static string GetFormattedDateTime(DateTime dateTime)
        {
            return GetFormattedDateTime(dateTime, DefaultDateTimeFormat);
        }

        /// <summary>
        /// 格式化时间 in the user's format (UserProfile.DateTimeFormator; the default format when empty), with
        /// the invariant culture. The time is written as given: the callers convert it to local time first.
        /// DateTime.MinValue (a time never set, also after ToLocalTime) gives "".
        /// </summary>
        public static string GetFormattedDateTime(this DateTime dateTime, string format)
        {
            if (dateTime < DateTime.MinValue.AddDays(1))
                return string.Empty;
            return dateTime.ToString(string.IsNullOrEmpty(format) ? DefaultDateTimeFormat : format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 设置"账号@时间"格式: "account@UTC time" (LoggerRead) with the time in local time and the user's
        /// format; the '@' stays ("@time" when no account was recorded).
        /// </summary>
        public static string SetTempTimeFormat(this string text, string format)
        {
            return FormatValueAt(text, format, null, false, null);
        }

        /// <summary>
        /// 设置"数值@时间"格式: "12.3°C@UTC time" (HighestC, LowestC, HighestH, ...) with the value in one
        /// decimal and the user's decimal symbol, and the time in local time and the user's format; the unit
        /// and the '@' stay, e.g. "12,3°C@31/12/2024 08:00". Text without '@' (AverageC, MKT) is just the value.
        /// </summary>
        public static string SetTempTimeFormat(this string text, string format, string symbol)
        {
            return FormatValueAt(text, format, null, true, symbol);
        }

        /// <summary>
        /// 设置"数值@时间"格式 as SetTempTimeFormat(text, format, symbol), with the time in the chosen time zone
        /// (a UTC offset such as "08:00:00" or "-05:00:00", see DateTimeEx.ToSelectedTime) instead of local time.
        /// </summary>
        public static string SetTempTimeFormat(this string text, string format, string timeZone, string symbol)
        {
            return FormatValueAt(text, format, timeZone ?? string.Empty, true, symbol);
        }

        /// <summary>
        /// timeZone null: local time; otherwise DateTimeEx.ToSelectedTime (which falls back to local time).
        /// </summary>
        private static string FormatValueAt(string text, string format, string timeZone, bool formatValue, string symbol)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            int at = text.LastIndexOf('@');
            string head = at < 0 ? text : text.Substring(0, at);
            string time = at < 0 ? null : text.Substring(at + 1);

            if (formatValue)
            {
                Match m = LeadingNumber.Match(head);
                double number;
                if (m.Success && TryParseNumber(m.Groups[2].Value, out number))
                    head = m.Groups[1].Value + GetFormattedTemperature(number, symbol) + m.Groups[3].Value;
            }
            if (time == null)
                return head;

            DateTime utc;
            if (TryParseStoredTime(time, out utc))
            {
                DateTime shown = timeZone == null ? utc.ToLocalTime() : DateTimeEx.ToSelectedTime(utc, timeZone);
                time = GetFormattedDateTime(shown, format);
            }
            return head + "@" + time;
        }

        /// <summary>A stored time (UTC) in the default format, or failing that any invariant form.</summary>
        private static bool TryParseStoredTime(string text, out DateTime utc)
        {
            string t = text.Trim();
            if (DateTime.TryParseExact(t, DefaultDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out utc)
                || DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out utc))
                return true;
            utc = default(DateTime);
            return false;
        }

        /// <summary>
        /// 时区编码 for the logger's PDF settings: the offset in quarter hours as one signed byte, two
        /// upper-case hex digits: +08:00 is "20", -05:00 is "EC", +05:45 is "17", UTC is "00".
        /// </summary>
        public static string Offset2TimezoneHex(TimeSpan offset)
        {
            int quarters = (int)Math.Round(offset.TotalMinutes / 15.0, MidpointRounding.AwayFromZero);
            return unchecked((byte)(sbyte)quarters).ToString("X2", CultureInfo.InvariantCulture);
        }
        #endregion

        #region 时长
        /// <summary>
        /// 秒数转时长: seconds (e.g. "93784") as the duration text the program shows and stores,
        /// "1d 2h 3m 4s": days, hours, minutes and seconds, the parts that are 0 left out, "0s" for none.
        /// Text that already is a duration is written again the same way, so the result round-trips with
        /// GetSecondsFromFormatString. Empty gives ""; other text is returned as it is.
        /// </summary>
        public static string ConvertSencondToFormmatedTime(string seconds)
        {
            if (string.IsNullOrWhiteSpace(seconds))
                return string.Empty;
            long total;
            if (!TryParseDuration(seconds, out total))
                return seconds;
            if (total == 0)
                return "0s";

            long rest = Math.Abs(total);
            StringBuilder sb = new StringBuilder(total < 0 ? "-" : string.Empty);
            AppendPart(sb, rest / 86400, "d");
            AppendPart(sb, rest % 86400 / 3600, "h");
            AppendPart(sb, rest % 3600 / 60, "m");
            AppendPart(sb, rest % 60, "s");
            return sb.ToString();
        }

        private static void AppendPart(StringBuilder sb, long value, string unit)
        {
            if (value == 0)
                return;
            if (sb.Length > 0 && sb[sb.Length - 1] != '-')
                sb.Append(' ');
            sb.Append(value.ToString(CultureInfo.InvariantCulture)).Append(unit);
        }

        /// <summary>
        /// 时长转秒数: the seconds of a duration text ("1d 2h 3m 4s", any parts) or of plain seconds ("300").
        /// Empty text gives 0; other text throws FormatException.
        /// </summary>
        public static int GetSecondsFromFormatString(this string duration)
        {
            if (string.IsNullOrWhiteSpace(duration))
                return 0;
            long total;
            if (!TryParseDuration(duration, out total))
                throw new FormatException(string.Format("\"{0}\" is not a duration.", duration));
            return checked((int)total);
        }

        private static bool TryParseDuration(string text, out long seconds)
        {
            string t = text.Trim();
            if (long.TryParse(t, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out seconds))
                return true;
            Match m = DurationText.Match(t);
            if (!m.Success || !(m.Groups["d"].Success || m.Groups["h"].Success || m.Groups["m"].Success || m.Groups["s"].Success))
            {
                seconds = 0;
                return false;
            }
            seconds = Part(m, "d") * 86400 + Part(m, "h") * 3600 + Part(m, "m") * 60 + Part(m, "s");
            if (m.Groups["sign"].Success)
                seconds = -seconds;
            return true;
        }

        private static long Part(Match m, string name)
        {
            return m.Groups[name].Success ? long.Parse(m.Groups[name].Value, CultureInfo.InvariantCulture) : 0;
        }
        #endregion

        #region 其它
        /// <summary>
        /// 删除临时文件 in dataPath\temp: fileOrExtension is either one file (a path, e.g. the PDF just
        /// attached to an e-mail) or an extension without dot ("print": every *.print file). The temp folder is
        /// made when missing, since the callers write their next temp file there. A file still in use stays.
        /// </summary>
        public static void DeleteTempFiles(string dataPath, string fileOrExtension)
        {
            if (string.IsNullOrEmpty(dataPath) || string.IsNullOrEmpty(fileOrExtension))
                return;
            string tempFolder = Path.Combine(dataPath, "temp");
            Directory.CreateDirectory(tempFolder);

            bool isFile = fileOrExtension.IndexOfAny(new[] { '.', '\\', '/' }) >= 0;
            string[] files = isFile
                ? new[] { fileOrExtension }
                : Directory.GetFiles(tempFolder, "*." + fileOrExtension);
            foreach (string file in files)
            {
                try
                {
                    if (File.Exists(file))
                        File.Delete(file);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>
        /// 测量文本宽度: the width in points of text written in Arial 12 pt (the logger's PDF report title),
        /// without the padding GDI+ adds. Empty text is 0. Windows only (System.Drawing).
        /// </summary>
        public static double Measure(string text)
        {
            if (string.IsNullOrEmpty(text))
                return 0;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point))
            {
                graphics.PageUnit = GraphicsUnit.Point;
                return graphics.MeasureString(text, font, int.MaxValue, StringFormat.GenericTypographic).Width;
            }
        }
        #endregion

        /// <summary>
        /// A number written with '.' or ',' as decimal mark: the current culture first, then the invariant
        /// one, then with ',' read as the decimal mark.
        /// </summary>
        private static bool TryParseNumber(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}

namespace TempSenCommon
{
    /// <summary>
    /// The same helpers under the TempSenCommon name (an extension-method class can't be inherited, so each
    /// member hands on to DordaRelCommon.DordaRelHelper).
    /// </summary>
    public static class TempSenHelper
    {
        public static string SetSymbol(this string value, bool isHumidity, string symbol)
        {
            return DordaRelCommon.DordaRelHelper.SetSymbol(value, isHumidity, symbol);
        }

        public static string SetSymbol(double value, string symbol)
        {
            return DordaRelCommon.DordaRelHelper.SetSymbol(value, symbol);
        }

        public static string TransferTemp(string unit, string value)
        {
            return DordaRelCommon.DordaRelHelper.TransferTemp(unit, value);
        }

        public static string HexToTempValue(string hex)
        {
            return DordaRelCommon.DordaRelHelper.HexToTempValue(hex);
        }

        public static string TUXHexToTempValue(string hex)
        {
            return DordaRelCommon.DordaRelHelper.TUXHexToTempValue(hex);
        }

        public static string GetDefaultDateTimeFormat()
        {
            return DordaRelCommon.DordaRelHelper.GetDefaultDateTimeFormat();
        }

        public static string GetFormattedDateTime(this DateTime dateTime, string format)
        {
            return DordaRelCommon.DordaRelHelper.GetFormattedDateTime(dateTime, format);
        }

        public static string SetTempTimeFormat(this string text, string format)
        {
            return DordaRelCommon.DordaRelHelper.SetTempTimeFormat(text, format);
        }

        public static string SetTempTimeFormat(this string text, string format, string symbol)
        {
            return DordaRelCommon.DordaRelHelper.SetTempTimeFormat(text, format, symbol);
        }

        public static string ConvertSencondToFormmatedTime(string seconds)
        {
            return DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(seconds);
        }

        public static int GetSecondsFromFormatString(this string duration)
        {
            return DordaRelCommon.DordaRelHelper.GetSecondsFromFormatString(duration);
        }
    }
}
