namespace DordaRelCommon
{
    /// <summary>
    /// 下拉框数据源: one item of a combo box, the text shown (Key) and the value kept (Value), e.g. a time
    /// zone's display name and its Offset2TimezoneHex code, or a PDF language and its code ("00", "01", ...).
    /// </summary>
    public class TimeZoneComBoxSource
    {
        public TimeZoneComBoxSource()
        {
        }

        public TimeZoneComBoxSource(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>The text shown.</summary>
        public string Key { get; set; }

        /// <summary>The value kept.</summary>
        public string Value { get; set; }

        /// <summary>The text shown, for a combo box without a display member.</summary>
        public override string ToString()
        {
            return Key;
        }
    }
}
