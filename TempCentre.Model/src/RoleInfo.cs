/*
 * Serializable record of an ID, a name and a remark, all strings passed straight through to
 * private fields.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class RoleInfo
    {
        private string _roleid;        
        /// <summary>
        /// This class enforces no uniqueness or non-null rule on RoleName.
        /// </summary>
        private string _rolename;        
        private string _remark;        
        /// <summary>
        /// RoleID
        /// </summary>		
        public string RoleID
        {
            get{ return _roleid; }
            set{ _roleid = value; }
        }        
        /// <summary>
        /// RoleName
        /// </summary>		
        public string RoleName
        {
            get{ return _rolename; }
            set{ _rolename = value; }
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
