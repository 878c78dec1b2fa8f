namespace ElroTia
{
    /// <summary>
    /// Channel 1 alarm mode as the violation list tests it (value compared with CH1AlarmMode):
    /// High = high/low limits, ABCDE = multiple levels.
    /// </summary>
    public enum CHMode
    {
        None = 0,
        High = 1,
        ABCDE = 2
    }
}
