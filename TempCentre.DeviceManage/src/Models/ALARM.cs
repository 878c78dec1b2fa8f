namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// The state of a violation event (ViolationEventsModel.AlarmState): whether it lasted long
    /// enough to raise its alarm.
    /// </summary>
    public enum ALARM
    {
        /// <summary>Shorter than the alarm delay: no alarm.</summary>
        SUCCEED = 0,
        /// <summary>As long as the alarm delay or longer: the alarm was raised.</summary>
        FAIL = 1,
    }
}
