namespace ElroTia
{
    /// <summary>
    /// Run status values a record of a new logger is not saved in (RightdataViewModel.beforeSave): the same
    /// codes as the literal test "none of 0, 1, 2, 3, 9, or 7" used where records are saved and exported.
    /// </summary>
    public enum RunStatus
    {
        IsWaitToStart = 0,
        IsRunning = 1,
        IsPaused = 2,
        IsPulledOut = 3,
        IsForceStop = 7,
        IsMissionComplete = 9
    }
}
