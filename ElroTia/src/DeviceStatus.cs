namespace ElroTia
{
    /// <summary>
    /// Run status values (ISuperDevice.RunStatus, ConnectedInfo.RunStatus) the program tests for. They are
    /// constants rather than an enum because callers compare them with the int status directly.
    /// New loggers (IsNewDevice) use the table 0 Uninitialized, 1 Initialized, 2 Configured, 3 Standby,
    /// 4 Recording, 5 Stopped, 6 Power off, 7 Standby, 8 Power off, 9 Error; older loggers use
    /// 0 Unconfigured, 1 Standby, 2 Recording, 3 Stopped.
    /// </summary>
    public static class DeviceStatus
    {
        /// <summary>New table: recording stopped.</summary>
        public const int Stopped = 5;
        /// <summary>Old table: recording stopped.</summary>
        public const int USBStop = 3;
        /// <summary>New table: the logger sleeps (powered off); it holds no record to show.</summary>
        public const int DS_Sleep = 6;
        /// <summary>New table: a power-off command is pending; the logger must not be configured.</summary>
        public const int DS_PowerOffPending = 8;
    }
}
