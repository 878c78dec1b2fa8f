/*
 * Serializable record describing one stored recording, together with a selection flag. Values pass
 * straight through, except LogStartTime, whose getter converts the stored time to local time on
 * every read. isSelected is an auto-property, and it is serialized with the rest.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class HistoryRecordData
    {
        private string _recordnameid;        
        private string _serialnum;        
        private string _tripnum;        
        private string _recordname;        
        private string _descs;        
        /// <summary>
        /// Stored exactly as assigned; only the property getter applies ToLocalTime.
        /// </summary>
        private DateTime? _logstarttime;        
        private DateTime _createtime;        
        /// <summary>
        /// A long, so the count can go beyond int range; it defaults to 0.
        /// </summary>
        private long _signaturetimes;
        private string _alarmstatus;
        /// <summary>
        /// RecordNameID
        /// </summary>		
        public string RecordNameID
        {
            get{ return _recordnameid; }
            set{ _recordnameid = value; }
        }        
        /// <summary>
        /// SerialNum
        /// </summary>		
        public string SerialNum
        {
            get{ return _serialnum; }
            set{ _serialnum = value; }
        }        
        /// <summary>
        /// TripNum
        /// </summary>		
        public string TripNum
        {
            get{ return _tripnum; }
            set{ _tripnum = value; }
        }        
        /// <summary>
        /// RecordName
        /// </summary>		
        public string RecordName
        {
            get{ return _recordname; }
            set{ _recordname = value; }
        }        
        /// <summary>
        /// DESCS
        /// </summary>		
        public string DESCS
        {
            get{ return _descs; }
            set{ _descs = value; }
        }        
        /// <summary>
        /// LogStartTime
        /// </summary>		
        public DateTime? LogStartTime
        {
            // Null stays null. ToLocalTime converts values of Kind Utc and also Unspecified,
            // treating both as UTC, while a Local value comes back unchanged. So an Unspecified
            // 08:00 read on a UTC+8 machine becomes 16:00.
            get { return _logstarttime.HasValue ? _logstarttime.Value.ToLocalTime() : (DateTime?)null; }
            set{ _logstarttime = value; }
        }        
        /// <summary>
        /// CreateTime
        /// </summary>		
        public DateTime CreateTime
        {
            get{ return _createtime; }
            set{ _createtime = value; }
        }        
        /// <summary>
        /// SignatureTimes
        /// </summary>		
        public long SignatureTimes
        {
            get{ return _signaturetimes; }
            set{ _signaturetimes = value; }
        }

        public string AlarmStatus
        {
            get
            {
                return _alarmstatus;
            }
            set
            {
                _alarmstatus = value;
            }
        }
        /// <summary>
        /// Lower-case name, unlike the other properties; a plain flag that defaults to false.
        /// </summary>
        public bool isSelected
        {
            get;
            set;
        }
    }
}
