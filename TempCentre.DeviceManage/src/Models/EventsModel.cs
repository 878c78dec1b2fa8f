using System;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// One row of a record's events tab (configured, started, marks, alarms, stopped, read), also written
    /// into the PDF, Excel and text reports.
    /// </summary>
    public class EventsModel
    {
        public int Index { get; set; }
        public string EventDesc { get; set; }
        public DateTime StampTime { get; set; }
        /// <summary>StampTime as shown, in the user's date format.</summary>
        public string StampTimeStr { get; set; }
    }
}
