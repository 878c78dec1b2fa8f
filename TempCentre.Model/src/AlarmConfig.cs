/*
 * Serializable record of one alarm setting set, in which every property reads and writes its
 * private field directly, with no validation, conversion or defaults beyond the CLR's. Of its
 * eighteen values, fifteen are strings kept exactly as assigned, including temperatures, delays
 * and times, so any parsing or unit handling happens wherever they are read. AlarmNumbers and
 * MsgStatus are nullable ints, and AlarmEnable is a plain bool.
 */
using System;

namespace TempCentre.Model
{
    /// <summary>
    /// [Serializable] makes the runtime serializer write the private fields below, so renaming or
    /// retyping one changes the serialized form and can stop data serialized before the change from
    /// being read back.
    /// </summary>
    [Serializable]
    public class AlarmConfig
    {
        private string _alarmconfigid;        
        private string _sn;        
        private string _tn;        
        private string _tnen;        
        private string _productname;        
        private string _alarmmode;        
        private string _alarmlevel;        
        /// <summary>
        /// Held as text, so "-20.5" stays the string "-20.5" and a non-number such as "abc" is
        /// accepted just the same; no numeric check is made here.
        /// </summary>
        private string _alarmtemp;        
        private string _alarmtype;        
        private string _alarmdelay;        
        private string _alarmtotaltime;        
        /// <summary>
        /// Nullable so that an unassigned count (null) can be told apart from a count of 0; readers
        /// must handle null.
        /// </summary>
        private int? _alarmnumbers;        
        private string _alarmfirsttriggered;        
        private string _sensor;        
        /// <summary>
        /// Held as a string, unlike the bool AlarmEnable below; this class keeps no mapping between
        /// the two.
        /// </summary>
        private string _isalarm;        
        /// <summary>
        /// A plain bool that defaults to false, so a new AlarmConfig reports AlarmEnable as false
        /// until it is set.
        /// </summary>
        private bool _alarmenable;        
        /// <summary>
        /// Nullable like AlarmNumbers; null means no value has been assigned.
        /// </summary>
        private int? _msgstatus;        
        private string _remark;        

        /// <summary>
        /// AlarmConfigID
        /// </summary>		
        public string AlarmConfigID
        {
            get{ return _alarmconfigid; }
            set{ _alarmconfigid = value; }
        }        
        /// <summary>
        /// SN
        /// </summary>		
        public string SN
        {
            get{ return _sn; }
            set{ _sn = value; }
        }        
        /// <summary>
        /// TN
        /// </summary>		
        public string TN
        {
            get{ return _tn; }
            set{ _tn = value; }
        }
		/// <summary>
		/// Stored in its own field and not derived from TN, so setting one leaves the other
		/// unchanged.
		/// </summary>
		public string TNEN
		{
			get { return _tnen; }
			set { _tnen = value; }
		}
        /// <summary>
        /// ProductName
        /// </summary>		
        public string ProductName
        {
            get{ return _productname; }
            set{ _productname = value; }
        }        
        /// <summary>
        /// AlarmMode
        /// </summary>		
        public string AlarmMode
        {
            get{ return _alarmmode; }
            set{ _alarmmode = value; }
        }        
        /// <summary>
        /// AlarmLevel
        /// </summary>		
        public string AlarmLevel
        {
            get{ return _alarmlevel; }
            set{ _alarmlevel = value; }
        }        
        /// <summary>
        /// AlarmTemp
        /// </summary>		
        public string AlarmTemp
        {
            get{ return _alarmtemp; }
            set{ _alarmtemp = value; }
        }        
        /// <summary>
        /// AlarmType
        /// </summary>		
        public string AlarmType
        {
            get{ return _alarmtype; }
            set{ _alarmtype = value; }
        }        
        /// <summary>
        /// AlarmDelay
        /// </summary>		
        public string AlarmDelay
        {
            get{ return _alarmdelay; }
            set{ _alarmdelay = value; }
        }        
        /// <summary>
        /// AlarmTotalTime
        /// </summary>		
        public string AlarmTotalTime
        {
            get{ return _alarmtotaltime; }
            set{ _alarmtotaltime = value; }
        }        
        /// <summary>
        /// AlarmNumbers
        /// </summary>		
        public int? AlarmNumbers
        {
            get{ return _alarmnumbers; }
            set{ _alarmnumbers = value; }
        }        
        /// <summary>
        /// AlarmFirstTriggered
        /// </summary>		
        public string AlarmFirstTriggered
        {
            get{ return _alarmfirsttriggered; }
            set{ _alarmfirsttriggered = value; }
        }        
        /// <summary>
        /// Sensor
        /// </summary>		
        public string Sensor
        {
            get{ return _sensor; }
            set{ _sensor = value; }
        }        
        /// <summary>
        /// IsAlarm
        /// </summary>		
        public string IsAlarm
        {
            get{ return _isalarm; }
            set{ _isalarm = value; }
        }        
        /// <summary>
        /// AlarmEnable
        /// </summary>		
        public bool AlarmEnable
        {
            get{ return _alarmenable; }
            set{ _alarmenable = value; }
        }        
        /// <summary>
        /// MsgStatus
        /// </summary>		
        public int? MsgStatus
        {
            get{ return _msgstatus; }
            set{ _msgstatus = value; }
        }        
        /// <summary>
        /// Remark
        /// </summary>		
        public string Remark
        {
            get{ return _remark; }
            set{ _remark = value; }
        }        
    }
}
