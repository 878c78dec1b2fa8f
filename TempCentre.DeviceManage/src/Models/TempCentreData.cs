using System;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// One row of a record's readings as the reports, the data table and the alarm count read it: the
    /// reading's number (none for a mark), its time, temperature and humidity (none without humidity).
    /// </summary>
    public class TempCentreData
    {
        /// <summary>Number of the reading, 1-based and counting readings only; null for a mark.</summary>
        public int? DataNamu { get; set; }
        /// <summary>Seconds from the first reading (number minus one, times the log interval).</summary>
        public double TimeInterval { get; set; }
        public DateTime PointTime { get; set; }
        public double PointTemp { get; set; }
        /// <summary>Humidity; null when the record has none.</summary>
        public double? PointRH { get; set; }
        /// <summary>True for a mark (a point the user set on the logger), not a reading.</summary>
        public bool IsMark { get; set; }
        public string SerialNumber { get; set; }
        public string TripNumber { get; set; }
    }
}
