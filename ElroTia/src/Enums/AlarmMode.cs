namespace ElroTia.Enums
{
    /// <summary>
    /// Alarm mode values as int constants, for callers that compare them with the int CH1AlarmMode.
    /// </summary>
    public static class AlarmMode
    {
        /// <summary>No alarm.</summary>
        public const int Off = 0;
        /// <summary>One high and one low limit.</summary>
        public const int HighLow = 1;
        /// <summary>Multiple levels (A1 to A5, L3).</summary>
        public const int Multiple = 2;
    }
}
