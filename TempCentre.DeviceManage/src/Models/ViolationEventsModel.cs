using System;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// One violation: a run of consecutive readings beyond one alarm limit.
    /// </summary>
    public class ViolationEventsModel
    {
        public int Index { get; set; }
        public string ChannelName { get; set; }
        /// <summary>The limit crossed; -1 when not set.</summary>
        public double Alarm { get; set; }
        /// <summary>The limit as shown, e.g. "&gt; 8.0 °C".</summary>
        public string AlarmZone { get; set; }
        /// <summary>Whether the violation lasted long enough to raise the alarm (passed or failed).</summary>
        public int AlarmState { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StopTime { get; set; }
        /// <summary>Length in seconds.</summary>
        public int ViolationTimeLength { get; set; }
        /// <summary>Number of readings in the run.</summary>
        public int DataPoints { get; set; }
    }
}
