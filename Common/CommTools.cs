using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DordaRelCommon
{
    /// <summary>
    /// 设备通讯工具: the logger's firmware version.
    /// </summary>
    public class CommTools
    {
        /// <summary>An optional letter prefix ("V", "Ver", "FW"), then the version number.</summary>
        private static readonly Regex Version = new Regex(@"^[^\d]*(?<number>\d+(?:\.\d+)?)\s*$");

        /// <summary>
        /// 固件版本字符串: the version the logger reports ("V1.6", "v1.6", "1.6", or "16" for 1.6) as the program
        /// shows and stores it, "V" and then major.minor: "V1.6". The callers drop the first character and
        /// read the rest with the invariant culture. Empty gives ""; text with no version number is returned
        /// trimmed.
        /// </summary>
        public static string GetFirmVerString(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
                return string.Empty;
            string text = raw.Trim();
            Match m = Version.Match(text);
            if (!m.Success)
                return text;
            string number = m.Groups["number"].Value;
            if (number.IndexOf('.') < 0)
            {
                // Digits only: the last digit is the minor version ("16" is 1.6, "0013" is 1.3).
                long digits = long.Parse(number, CultureInfo.InvariantCulture);
                number = (digits / 10).ToString(CultureInfo.InvariantCulture) + "." + (digits % 10).ToString(CultureInfo.InvariantCulture);
            }
            return "V" + number;
        }

        /// <summary>
        /// 固件版本号: the version as a number ("V1.6" and the other forms GetFirmVerString reads give 1.6);
        /// 0 when there is none.
        /// </summary>
        public static double GetFirmVer(string firmwareVersion)
        {
            string text = GetFirmVerString(firmwareVersion);
            double version;
            if (text.Length > 1 && double.TryParse(text.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture, out version))
                return version;
            return 0;
        }
    }
}

namespace TempSenCommon
{
    /// <summary>
    /// The same helpers under the TempSenCommon name.
    /// </summary>
    public class CommTools : DordaRelCommon.CommTools
    {
    }
}
