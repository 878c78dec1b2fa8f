namespace GlobalCommon
{
    /// <summary>
    /// The signed-in user's profile settings under the name the report and graph helpers use
    /// (GlobalProfile.DateTimeFormator after "using GlobalCommon;", GlobalCommon.GlobalProfile.X): read
    /// from the program's profile, TempCentre.DeviceManage.GlobalCommon.GlobalProfile.
    /// </summary>
    public static class GlobalProfile
    {
        /// <summary>The user's date and time format.</summary>
        public static string DateTimeFormator
        {
            get { return global::TempCentre.DeviceManage.GlobalCommon.GlobalProfile.DateTimeFormator; }
        }

        /// <summary>The user's decimal symbol, "." or ",".</summary>
        public static string symbol
        {
            get { return global::TempCentre.DeviceManage.GlobalCommon.GlobalProfile.symbol; }
        }

        /// <summary>Colour of the first sensor's alarm lines, e.g. "#FFFF0000".</summary>
        public static string Sensor1AlarmLineRGB
        {
            get { return global::TempCentre.DeviceManage.GlobalCommon.GlobalProfile.Sensor1AlarmLineRGB; }
        }
    }
}
