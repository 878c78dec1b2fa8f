/*
 * Plain container for one alarm's details, with each value, including zones, delay, times and
 * status, held as a display string.
 */
using TempCentre.DeviceManage.Parts;

namespace TempCentre.DeviceManage.Models
{
    public class AlarmsModel
    {
        public string DataAlarmZones { get; set; }
        public string DataAlarmDelay { get; set; }
        public string DataViolationEvents { get; set; }
        public string DataTotalTime { get; set; }
        public string DataAlarmFirstTriggered { get; set; }
        public string DataAlarmStatus { get; set; }
    }
}
