namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// The icon beside a report's title: none, the OK tick or the alarm cross.
    /// </summary>
    public enum ReportTitleIconStatus
    {
        None,
        OK,
        Alarm
    }
}
