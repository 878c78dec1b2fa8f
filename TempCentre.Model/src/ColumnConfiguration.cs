/*
 * Serializable record that pairs a column name with a user ID under its own ID, all plain strings
 * passed straight through to private fields with no checks.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class ColumnConfiguration
    {
        private string _columnconfigurationid;        
        private string _columnname;        
        /// <summary>
        /// Held as a string and not as a reference to a user object; nothing here links it to other
        /// types.
        /// </summary>
        private string _userid;
        /// <summary>
        /// ColumnConfigurationID
        /// </summary>		
        public string ColumnConfigurationID
        {
            get{ return _columnconfigurationid; }
            set{ _columnconfigurationid = value; }
        }        
        /// <summary>
        /// ColumnName
        /// </summary>		
        public string ColumnName
        {
            get{ return _columnname; }
            set{ _columnname = value; }
        }        
        /// <summary>
        /// UserID
        /// </summary>		
        public string UserID
        {
            get{ return _userid; }
            set{ _userid = value; }
        }        
    }
}
