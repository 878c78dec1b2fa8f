using System;

namespace TempCentre.DeviceManage.GraphHelper
{
    /// <summary>
    /// The time span a graph shows: from the earliest to the latest reading drawn.
    /// </summary>
    public class XYRange
    {
        public DateTime MinTime { get; set; }
        public DateTime MaxTime { get; set; }
    }
}
