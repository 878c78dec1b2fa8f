/*
 * Holds an alarm configuration as a plain serializable record. Each alarm group (A1, A2, A4, A5,
 * A6, High, L3, Low) has an alarm type string, an integer time and a Temp string. A3 carries only
 * a Temp string. Separate bool flags mark which groups and which alarm mode are selected. Every
 * public property reads or writes its own backing field with no checks, conversion or side
 * effects, so whatever a caller stores comes back unchanged. Members are not linked to one another
 * and need no particular call order, so any reader must apply its own meaning to the combination
 * of values.
 */
namespace ElroTia
{
    using System;

    /// <summary>
    /// Formatter-based serializers write the private fields below by name, not the public
    /// properties. Renaming, retyping or removing a field therefore changes the stored shape and
    /// can stop older saved data from loading, even if the property keeps its name.
    /// </summary>
    [Serializable]
    public class ConfigurationAlarm
    {
        /// <summary>
        /// Until a setter runs, string fields are null, int fields are 0 and bool fields are false.
        /// Code reading a fresh instance must be ready for null type and Temp strings.
        /// </summary>
        private string _a1AlarmType;
        /// <summary>
        /// The exact spellings of these fields, including their mixed casing, are what formatter
        /// serialization records, so keep them unchanged when editing.
        /// </summary>
        private int _A1Times;
        private string _a1Temp;
        private string _a2AlarmType;
        private int _A2Times;
        private string _a2Temp;
        /// <summary>
        /// _a3Temp is the only A3 field; unlike the other numbered groups, it has no matching alarm
        /// type or time field.
        /// </summary>
        private string _a3Temp;
        private string _a4AlarmType;
        private int _A4Times;
        private string _a4Temp;
        private string _a5AlarmType;
        private int _A5Times;
        private string _a5Temp;
        private string _a6AlarmType;
        private int _A6Times;
        private string _a6Temp;
        private string _alarmType;
        private string _highAlarmType;
        private int _highTimes;
        private string _highTemp;
        /// <summary>
        /// Flags exist for A1, A5, A6, High, L3 and Low, but this class has none for A2, A3 or A4.
        /// </summary>
        private bool _isA1;
        private bool _isA5;
        private bool _isA6;
        private bool _isHighLimit;
        private bool _isL3;
        private bool _isLowLimit;
        /// <summary>
        /// IsMultiAlarm, IsNoAlarm and IsSingleAlarm are independent bools. Nothing here keeps
        /// exactly one of them true, so all, none or any mix of them can be stored together.
        /// </summary>
        private bool _isMultiAlarm;
        private bool _isNoAlarm;
        private bool _isSingleAlarm;
        private string _L3AlarmType;
        private int _L3Times;
        private string _L3Temp;
        private string _lowAlarmType;
        private int _lowTimes;
        private string _lowTemp;

        public string A1AlarmType
        {
            get
            {
                return this._a1AlarmType;
            }
            set
            {
                this._a1AlarmType = value;
            }
        }

        /// <summary>
        /// The setter stores any int, including zero and negatives, with no range check or unit
        /// conversion despite the Sec suffix. The same holds for every other TimesSec property.
        /// </summary>
        public int A1TimesSec
        {
            get
            {
                return this._A1Times;
            }
            set
            {
                this._A1Times = value;
            }
        }

        /// <summary>
        /// The value is kept as a string and the setter does no parsing, so non-numeric text or
        /// null is stored and returned as is. Callers that compare limits must parse it themselves
        /// and handle the failure case. The same holds for every other Temp property.
        /// </summary>
        public string A1Temp
        {
            get
            {
                return this._a1Temp;
            }
            set
            {
                this._a1Temp = value;
            }
        }

        public string A2AlarmType
        {
            get
            {
                return this._a2AlarmType;
            }
            set
            {
                this._a2AlarmType = value;
            }
        }

        public int A2TimesSec
        {
            get
            {
                return this._A2Times;
            }
            set
            {
                this._A2Times = value;
            }
        }

        public string A2Temp
        {
            get
            {
                return this._a2Temp;
            }
            set
            {
                this._a2Temp = value;
            }
        }

        public string A3Temp
        {
            get
            {
                return this._a3Temp;
            }
            set
            {
                this._a3Temp = value;
            }
        }

        public string A4AlarmType
        {
            get
            {
                return this._a4AlarmType;
            }
            set
            {
                this._a4AlarmType = value;
            }
        }

        public int A4TimesSec
        {
            get
            {
                return this._A4Times;
            }
            set
            {
                this._A4Times = value;
            }
        }

        public string A4Temp
        {
            get
            {
                return this._a4Temp;
            }
            set
            {
                this._a4Temp = value;
            }
        }

        public string A5AlarmType
        {
            get
            {
                return this._a5AlarmType;
            }
            set
            {
                this._a5AlarmType = value;
            }
        }

        public int A5TimesSec
        {
            get
            {
                return this._A5Times;
            }
            set
            {
                this._A5Times = value;
            }
        }

        public string A5Temp
        {
            get
            {
                return this._a5Temp;
            }
            set
            {
                this._a5Temp = value;
            }
        }

        public string A6AlarmType
        {
            get
            {
                return this._a6AlarmType;
            }
            set
            {
                this._a6AlarmType = value;
            }
        }

        public int A6TimesSec
        {
            get
            {
                return this._A6Times;
            }
            set
            {
                this._A6Times = value;
            }
        }

        public string A6Temp
        {
            get
            {
                return this._a6Temp;
            }
            set
            {
                this._a6Temp = value;
            }
        }

        /// <summary>
        /// This overall type string is separate from the per-group type strings. No member sets it
        /// from, or checks it against, the group types or the mode flags, so they can disagree.
        /// </summary>
        public string AlarmType
        {
            get
            {
                return this._alarmType;
            }
            set
            {
                this._alarmType = value;
            }
        }

        public string HighAlarmType
        {
            get
            {
                return this._highAlarmType;
            }
            set
            {
                this._highAlarmType = value;
            }
        }

        public int HighTimesSec
        {
            get
            {
                return this._highTimes;
            }
            set
            {
                this._highTimes = value;
            }
        }

        public string HighTemp
        {
            get
            {
                return this._highTemp;
            }
            set
            {
                this._highTemp = value;
            }
        }

        /// <summary>
        /// Setting this flag changes nothing else: the A1 type, time and Temp values keep their
        /// contents whether the flag is true or false.
        /// </summary>
        public bool IsA1
        {
            get
            {
                return this._isA1;
            }
            set
            {
                this._isA1 = value;
            }
        }

        public bool IsA5
        {
            get
            {
                return this._isA5;
            }
            set
            {
                this._isA5 = value;
            }
        }

        public bool IsA6
        {
            get
            {
                return this._isA6;
            }
            set
            {
                this._isA6 = value;
            }
        }

        /// <summary>
        /// This flag is independent of IsLowLimit, so both may be true at once. HighTemp is never
        /// compared with LowTemp in this class.
        /// </summary>
        public bool IsHighLimit
        {
            get
            {
                return this._isHighLimit;
            }
            set
            {
                this._isHighLimit = value;
            }
        }

        public bool IsL3
        {
            get
            {
                return this._isL3;
            }
            set
            {
                this._isL3 = value;
            }
        }

        public bool IsLowLimit
        {
            get
            {
                return this._isLowLimit;
            }
            set
            {
                this._isLowLimit = value;
            }
        }

        public bool IsMultiAlarm
        {
            get
            {
                return this._isMultiAlarm;
            }
            set
            {
                this._isMultiAlarm = value;
            }
        }

        public bool IsNoAlarm
        {
            get
            {
                return this._isNoAlarm;
            }
            set
            {
                this._isNoAlarm = value;
            }
        }

        public bool IsSingleAlarm
        {
            get
            {
                return this._isSingleAlarm;
            }
            set
            {
                this._isSingleAlarm = value;
            }
        }

        /// <summary>
        /// The L3 group's fields start with a capital letter after the underscore; those spellings
        /// are the serialized names.
        /// </summary>
        public string L3AlarmType
        {
            get
            {
                return this._L3AlarmType;
            }
            set
            {
                this._L3AlarmType = value;
            }
        }

        public int L3TimesSec
        {
            get
            {
                return this._L3Times;
            }
            set
            {
                this._L3Times = value;
            }
        }

        public string L3Temp
        {
            get
            {
                return this._L3Temp;
            }
            set
            {
                this._L3Temp = value;
            }
        }

        public string LowAlarmType
        {
            get
            {
                return this._lowAlarmType;
            }
            set
            {
                this._lowAlarmType = value;
            }
        }

        public int LowTimesSec
        {
            get
            {
                return this._lowTimes;
            }
            set
            {
                this._lowTimes = value;
            }
        }

        /// <summary>
        /// Like HighTemp, this is an unparsed string, so a Low value above the High value, or an
        /// empty one, is accepted without complaint.
        /// </summary>
        public string LowTemp
        {
            get
            {
                return this._lowTemp;
            }
            set
            {
                this._lowTemp = value;
            }
        }
    }
}
