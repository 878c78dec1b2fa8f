/*
 * Serializable record of twenty-one values, each property passing straight to its private field
 * with no validation. Fourteen are strings kept exactly as assigned, such as the interval, delay
 * and temperature limits. Seven are nullable ints, where null means unassigned as opposed to 0. No
 * property reads or updates another, so callers must keep related values, such as the two
 * temperature limits, consistent themselves.
 */
using System;

namespace TempCentre.Model
{
    /// <summary>
    /// [Serializable] means the private field names and types below are the serialized shape, so
    /// renaming or retyping one changes what earlier serialized data maps to.
    /// </summary>
    [Serializable]
    public class LogConfig
    {
        private string _logconfigid;        
        private string _sn;        
        private string _tn;        
        private string _productname;        
        private string _startmode;        
        /// <summary>
        /// Interval, cycle and delay are strings, so "10" and "10s" are both accepted; units and
        /// parsing are left to whoever reads them.
        /// </summary>
        private string _loginterval;        
        private string _logcycle;        
        private string _startdelay;        
        private string _loggingmode;        
        /// <summary>
        /// A stored string; nothing in this class updates it on its own.
        /// </summary>
        private string _currentstate;        
        /// <summary>
        /// Nullable int: null means unassigned, which is different from 0.
        /// </summary>
        private int? _repeatstartflag;        
        /// <summary>
        /// An int code and not a culture name; this class gives no mapping from numbers to
        /// languages.
        /// </summary>
        private int? _language;        
        private string _pdfreporttitle;        
        /// <summary>
        /// An int, while the two limits below are strings, so comparing this value with them
        /// requires converting one side.
        /// </summary>
        private int? _startconditiontemp;        
        /// <summary>
        /// No ordering between UnderTemperature and OverTemperature is enforced; for example "30"
        /// and "10" can be stored together.
        /// </summary>
        private string _undertemperature;        
        private string _overtemperature;        
        /// <summary>
        /// A nullable int rather than a bool, so any integer is accepted; this class does not
        /// define which values mean what.
        /// </summary>
        private int? _stopbutton;        
        private string _remark;        
        private int? _msgstatus;
        /// <summary>
        /// The two access-key values behave like the other pass-throughs and neither checks the
        /// other, so AccessKeyLevel can be set while AccessKeyOn is null or 0.
        /// </summary>
        private int? _accessKeyOn;
        private int? _accessKeyLevel;
        /// <summary>
        /// LogConfigID
        /// </summary>		
        public string LogConfigID
        {
            get{ return _logconfigid; }
            set{ _logconfigid = value; }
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
        /// ProductName
        /// </summary>		
        public string ProductName
        {
            get{ return _productname; }
            set{ _productname = value; }
        }        
        /// <summary>
        /// StartMode
        /// </summary>		
        public string StartMode
        {
            get{ return _startmode; }
            set{ _startmode = value; }
        }        
        /// <summary>
        /// LogInterval
        /// </summary>		
        public string LogInterval
        {
            get{ return _loginterval; }
            set{ _loginterval = value; }
        }        
        /// <summary>
        /// LogCycle
        /// </summary>		
        public string LogCycle
        {
            get{ return _logcycle; }
            set{ _logcycle = value; }
        }        
        /// <summary>
        /// StartDelay
        /// </summary>		
        public string StartDelay
        {
            get{ return _startdelay; }
            set{ _startdelay = value; }
        }        
        /// <summary>
        /// LoggingMode
        /// </summary>		
        public string LoggingMode
        {
            get{ return _loggingmode; }
            set{ _loggingmode = value; }
        }        
        /// <summary>
        /// CurrentState
        /// </summary>		
        public string CurrentState
        {
            get{ return _currentstate; }
            set{ _currentstate = value; }
        }        
        /// <summary>
        /// RepeatStartFlag
        /// </summary>		
        public int? RepeatStartFlag
        {
            get{ return _repeatstartflag; }
            set{ _repeatstartflag = value; }
        }        
        /// <summary>
        /// Language
        /// </summary>		
        public int? Language
        {
            get{ return _language; }
            set{ _language = value; }
        }        
        /// <summary>
        /// PDFReportTitle
        /// </summary>		
        public string PDFReportTitle
        {
            get{ return _pdfreporttitle; }
            set{ _pdfreporttitle = value; }
        }        
        /// <summary>
        /// StartConditionTemp
        /// </summary>		
        public int? StartConditionTemp
        {
            get{ return _startconditiontemp; }
            set{ _startconditiontemp = value; }
        }        
        /// <summary>
        /// UnderTemperature
        /// </summary>		
        public string UnderTemperature
        {
            get{ return _undertemperature; }
            set{ _undertemperature = value; }
        }        
        /// <summary>
        /// OverTemperature
        /// </summary>		
        public string OverTemperature
        {
            get{ return _overtemperature; }
            set{ _overtemperature = value; }
        }        
        /// <summary>
        /// StopButton
        /// </summary>		
        public int? StopButton
        {
            get{ return _stopbutton; }
            set{ _stopbutton = value; }
        }        
        /// <summary>
        /// Remark
        /// </summary>		
        public string Remark
        {
            get{ return _remark; }
            set{ _remark = value; }
        }        
        /// <summary>
        /// MsgStatus
        /// </summary>		
        public int? MsgStatus
        {
            get{ return _msgstatus; }
            set{ _msgstatus = value; }
        }

        public int? AccessKeyOn
        {
            get
            {
                return _accessKeyOn;
            }
            set
            {
                _accessKeyOn = value;
            }
        }

        public int? AccessKeyLevel
        {
            get
            {
                return _accessKeyLevel;
            }
            set
            {
                _accessKeyLevel = value;
            }
        }
    }
}
