namespace ElroTia
{
    /// <summary>
    /// Alarm mode of a channel (ISuperDevice.CH1AlarmMode, CH2AlarmMode): none, one high and one low limit,
    /// or multiple levels (A1 to A5, L3).
    /// </summary>
    public enum AlarmModeEnum
    {
        None = 0,
        HighLow = 1,
        Multiple = 2
    }
}
