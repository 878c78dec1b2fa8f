using System;
using System.Drawing;
using ElroTia;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Static helpers that turn the values of one record into the texts shown in its report (PDF,
    /// Excel, text and the summary views). ReportDataGeneratorCompare is the counterpart for a list
    /// of records. Every method returns display text, never null, except Translate.
    /// </summary>
    public class ReportDataGenerator
    {
        #region Record values
        /// <summary>
        /// Display text of an alarm type as the record stores it: "Single" gives the single-event
        /// text and "Cumulative" the cumulative text, the same texts the alarm settings offer. A
        /// limit that is not set (null or "") gives "", and any other value is shown as it is.
        /// </summary>
        public static string strAlarmType(string alarmType)
        {
            return StoredValueText(alarmType, "Config", "Single", "SingleEvent", "Cumulative", "CumulativeAlarm");
        }

        /// <summary>
        /// Display text of one limit's alarm status: "OK" and "Alarm" (in any case) give the
        /// summary's texts for them. A status that was never evaluated (null or "") gives "", and
        /// any other value is shown as it is.
        /// </summary>
        public static string GetAlarmStatus(string alarmStatus)
        {
            return StoredValueText(alarmStatus, "Summary", "Alarm", "Alarm", "OK", "OK");
        }

        /// <summary>
        /// The icon a record's title gets, from its overall AlarmStatus: Alarm when any limit of
        /// an enabled channel is in alarm, OK when none is, and None when the record has no alarm
        /// set (AlarmStatus "") or there is no record.
        /// </summary>
        public static ReportTitleIconStatus GetIconStatus(ISuperDevice device)
        {
            if (device == null) return ReportTitleIconStatus.None;
            string status = device.AlarmStatus;
            if (string.Equals(status, "Alarm", StringComparison.OrdinalIgnoreCase))
                return ReportTitleIconStatus.Alarm;
            if (string.Equals(status, "OK", StringComparison.OrdinalIgnoreCase))
                return ReportTitleIconStatus.OK;
            return ReportTitleIconStatus.None;
        }

        /// <summary>
        /// Display text of the record's start mode ("Manual Start", "Auto Start" or "Temperature
        /// Start"), with the repeat-start note appended, without a separator, when the logger
        /// starts again by itself. A start mode outside the three is shown as it is.
        /// </summary>
        public static string GetStartModel(ISuperDevice device)
        {
            if (device == null) return "";
            string startModel = device.StartModel ?? "";
            string text;
            switch (startModel)
            {
                case "Manual Start":
                    text = ThemeText("ShowDevice", "ManualStart", startModel);
                    break;
                case "Auto Start":
                    text = ThemeText("ShowDevice", "AutoStart", startModel);
                    break;
                case "Temperature Start":
                    text = ThemeText("ShowDevice", "TemperatureStart", startModel);
                    break;
                default:
                    text = startModel;
                    break;
            }
            if (device.RepeatStartFlag != 0)
                text += device.RepeatStartReason;
            return text;
        }
        #endregion

        #region Page texts
        /// <summary>
        /// The computer's current offset from UTC, the zone every report time is shown in (they
        /// are converted with ToLocalTime), for example "GMT +08:00", "GMT -03:30" or "GMT +00:00".
        /// The offset is taken now, so it includes daylight saving time when that is in force.
        /// </summary>
        public static string GetLocalTimeZoneString()
        {
            TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
            string sign = offset < TimeSpan.Zero ? "-" : "+";
            offset = offset.Duration();
            return string.Format("GMT {0}{1:00}:{2:00}", sign, offset.Hours, offset.Minutes);
        }

        /// <summary>
        /// Width in whole pixels, rounded up, that text takes when drawn with font on graphics;
        /// null text measures as "". The graphics is not disposed: it stays the caller's.
        /// </summary>
        public static int GetFontWidth(Graphics graphics, Font font, string text)
        {
            return (int)Math.Ceiling(graphics.MeasureString(text ?? "", font).Width);
        }
        #endregion

        /// <summary>
        /// Looks up a label under the "Report" resource group. Returns null when the key has no
        /// text, which is why the report code writes "Translate(key) ?? """.
        /// </summary>
        public static string Translate(string key)
        {
            return DordaRelCommon.Localization.ThemResExt.GetThemeRes("Report", key) as string;
        }

        /// <summary>
        /// Display text of a value the record stores as one of two words (compared without case):
        /// the text of (group, firstKey) or (group, secondKey), or the value itself when that text
        /// is missing or the value is neither word. Null or "" gives "".
        /// </summary>
        private static string StoredValueText(string value, string group, string firstValue, string firstKey, string secondValue, string secondKey)
        {
            if (string.IsNullOrEmpty(value)) return "";
            if (string.Equals(value, firstValue, StringComparison.OrdinalIgnoreCase))
                return ThemeText(group, firstKey, value);
            if (string.Equals(value, secondValue, StringComparison.OrdinalIgnoreCase))
                return ThemeText(group, secondKey, value);
            return value;
        }

        /// <summary>
        /// The display text of (group, key), or fallback when that pair has no text.
        /// </summary>
        internal static string ThemeText(string group, string key, string fallback)
        {
            return DordaRelCommon.Localization.ThemResExt.GetThemeRes(group, key) as string ?? fallback;
        }
    }
}
