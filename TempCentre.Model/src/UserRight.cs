using System;

namespace TempCentre.Model
{
    /// <summary>
    /// 用户权限: the rights of one user, a comma list of right ids.
    /// </summary>
    [Serializable]
    public class UserRight
    {
        private string _userrightid;
        private string _username;
        private string _right;
        /// <summary>
        /// UserRightID
        /// </summary>
        public string UserRightID
        {
            get { return _userrightid; }
            set { _userrightid = value; }
        }
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }
        /// <summary>
        /// Right
        /// </summary>
        public string Right
        {
            get { return _right; }
            set { _right = value; }
        }
    }
}
