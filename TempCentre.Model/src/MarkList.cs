/*
 * Serializable record of one mark: its ID, the strings SN and TN, a number and name, one
 * temperature per sensor, a time, a unit and a nullable message status. All are kept exactly as
 * assigned, with no conversion.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class MarkList
    {
        private string _markid;        
        private string _sn;        
        private string _tn;        
        /// <summary>
        /// MarkNume is a string, so "10" sorts before "9" if the values are ordered as text.
        /// </summary>
        private string _marknume;        
        private string _markname;        
        /// <summary>
        /// The two sensor temperatures are separate strings; a missing value is simply null, and
        /// nothing here applies MarkUnit to either.
        /// </summary>
        private string _sensor1marktemp;        
        private string _sensor2marktemp;        
        /// <summary>
        /// The time is text and not a DateTime, so no parsing, time zone or culture handling
        /// happens here; its format is whatever the setter received.
        /// </summary>
        private string _marktime;        
        private string _markunit;        
        /// <summary>
        /// Nullable; null means no status has been assigned, which is different from 0.
        /// </summary>
        private int? _msgstatus;        
        /// <summary>
        /// MarkID
        /// </summary>		
        public string MarkID
        {
            get{ return _markid; }
            set{ _markid = value; }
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
        /// MarkNume
        /// </summary>		
        public string MarkNume
        {
            get{ return _marknume; }
            set{ _marknume = value; }
        }        
        /// <summary>
        /// MarkName
        /// </summary>		
        public string MarkName
        {
            get{ return _markname; }
            set{ _markname = value; }
        }        
        /// <summary>
        /// Sensor1MarkTemp
        /// </summary>		
        public string Sensor1MarkTemp
        {
            get{ return _sensor1marktemp; }
            set{ _sensor1marktemp = value; }
        }        
        /// <summary>
        /// Sensor2MarkTemp
        /// </summary>		
        public string Sensor2MarkTemp
        {
            get{ return _sensor2marktemp; }
            set{ _sensor2marktemp = value; }
        }        
        /// <summary>
        /// MarkTime
        /// </summary>		
        public string MarkTime
        {
            get{ return _marktime; }
            set{ _marktime = value; }
        }        
        /// <summary>
        /// MarkUnit
        /// </summary>		
        public string MarkUnit
        {
            get{ return _markunit; }
            set{ _markunit = value; }
        }        
        /// <summary>
        /// MsgStatus
        /// </summary>		
        public int? MsgStatus
        {
            get{ return _msgstatus; }
            set{ _msgstatus = value; }
        }        
    }
}
