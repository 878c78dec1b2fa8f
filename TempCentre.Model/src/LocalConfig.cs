/*
 * Serializable record of an ID plus the strings K and V, each passed straight through to a private
 * field with no validation.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class LocalConfig
    {
        private string _localconfigid;        
        /// <summary>
        /// This class enforces no uniqueness or non-null rule on K.
        /// </summary>
        private string _k;        
        private string _v;        
        /// <summary>
        /// LocalConfigID
        /// </summary>		
        public string LocalConfigID
        {
            get{ return _localconfigid; }
            set{ _localconfigid = value; }
        }        
        /// <summary>
        /// K
        /// </summary>		
        public string K
        {
            get{ return _k; }
            set{ _k = value; }
        }        
        /// <summary>
        /// V
        /// </summary>		
        public string V
        {
            get{ return _v; }
            set{ _v = value; }
        }        
    }
}
