namespace ElroTia
{
    /// <summary>
    /// Names under which alarm settings are stored in the database (AlarmConfig.Sensor and AlarmLevel take
    /// the ToString() of these) and the alarm modes of each channel. In high/low mode the low limit is kept
    /// as level A1 and the high limit as level A6; in multiple mode the levels are L3 and A1 to A5.
    /// </summary>
    public enum CH1AlarmSetting
    {
        CH1,
        A1,
        A2,
        A3,
        A4,
        A5,
        A6,
        L3
    }

    /// <summary>Channel 2 (humidity): only high/low, the low limit as A1 and the high limit as A6.</summary>
    public enum CH2AlarmSetting
    {
        CH2,
        A1,
        A6
    }

    /// <summary>Channel 1 alarm mode (the value of ISuperDevice.CH1AlarmMode).</summary>
    public enum CH1AlarmSettingMode
    {
        NoAlarmMode = 0,
        LowHighAlarmMode = 1,
        ExtendedAlarmMode = 2
    }

    /// <summary>Channel 2 alarm mode (the value of ISuperDevice.CH2AlarmMode).</summary>
    public enum CH2AlarmSettingMode
    {
        NoAlarmMode = 0,
        LowHighAlarmMode = 1
    }
}
