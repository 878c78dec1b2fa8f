/*
 * Serializable record holding an ID, four int settings, a folder string and a remark, each stored
 * exactly as assigned with no range or format checks.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class Policy
    {
        private string _policyid;        
        /// <summary>
        /// The four ints default to 0 and accept negative values; no range check is made here, so
        /// the meaning of 0 or a negative value is left to the reader.
        /// </summary>
        private int _minpwdsize;        
        private int _inactivitytime;        
        private int _pwdexpiredday;        
        private int _lockedtimes;        
        /// <summary>
        /// A path string stored as given; it is not checked for existence and not normalized.
        /// </summary>
        private string _profilefolder;        
        private string _remark;        
        /// <summary>
        /// PolicyID
        /// </summary>		
        public string PolicyID
        {
            get{ return _policyid; }
            set{ _policyid = value; }
        }        
        /// <summary>
        /// MinPwdSize
        /// </summary>		
        public int MinPwdSize
        {
            get{ return _minpwdsize; }
            set{ _minpwdsize = value; }
        }        
        /// <summary>
        /// InactivityTime
        /// </summary>		
        public int InactivityTime
        {
            get{ return _inactivitytime; }
            set{ _inactivitytime = value; }
        }        
        /// <summary>
        /// PwdExpiredDay
        /// </summary>		
        public int PwdExpiredDay
        {
            get{ return _pwdexpiredday; }
            set{ _pwdexpiredday = value; }
        }        
        /// <summary>
        /// LockedTimes
        /// </summary>		
        public int LockedTimes
        {
            get{ return _lockedtimes; }
            set{ _lockedtimes = value; }
        }        
        /// <summary>
        /// ProfileFolder
        /// </summary>		
        public string ProfileFolder
        {
            get{ return _profilefolder; }
            set{ _profilefolder = value; }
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
