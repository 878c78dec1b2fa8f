using System;
using System.Globalization;

namespace DordaRelCommon
{
    /// <summary>
    /// 时间扩展: times in a time zone the user chose for a report.
    /// </summary>
    public class DateTimeEx
    {
        /// <summary>
        /// 转换到所选时区: a UTC time (Unspecified is taken as UTC, Local is converted first) shifted by the
        /// UTC offset timeZone, written as a TimeSpan ("08:00:00", "+05:30", "-05:00:00"). Without a readable
        /// offset the time is converted to the computer's local time.
        /// </summary>
        public static DateTime ToSelectedTime(DateTime time, string timeZone)
        {
            DateTime utc = time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : DateTime.SpecifyKind(time, DateTimeKind.Utc);
            TimeSpan offset;
            string zone = (timeZone ?? string.Empty).Trim().TrimStart('+');
            if (zone.Length == 0 || !TimeSpan.TryParse(zone, CultureInfo.InvariantCulture, out offset))
                return utc.ToLocalTime();
            return DateTime.SpecifyKind(utc.Add(offset), DateTimeKind.Unspecified);
        }
    }
}
