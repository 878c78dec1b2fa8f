namespace ElroTia
{
    /// <summary>
    /// Run status values in which a just-read record cannot be operated on, exported or saved
    /// (RightdataViewModel.SetISuperDevice). NotStart and StartDelay (0 and 1) lock old and new loggers;
    /// the other three lock new loggers only. The codes follow the save and export tests elsewhere.
    /// </summary>
    public enum DeviceRunStatus
    {
        NotStart = 0,
        StartDelay = 1,
        Recording = 2,
        Paused = 3,
        RecordEnd = 9
    }
}
