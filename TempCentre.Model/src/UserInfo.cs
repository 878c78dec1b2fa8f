/*
 * Holds one user account record as a serializable set of fields, each exposed through a plain
 * get/set property with no validation. Two read-only properties, strLocked and strRole, turn the
 * integer Locked and RoleId values into localized display text. They call ThemResExt.GetThemeRes
 * on every read, so the text comes from the resources available at read time rather than being
 * stored on the object.
 */
using System;

using DordaRelCommon.Localization;

namespace TempCentre.Model
{
    /// <summary>
    /// Serializable marks every field below for runtime serialization, including the password pair
    /// _pwd and _RePwd, so both go with any serialized copy of the object.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        private string _userid;
        private string _account;
        private string _username;
        private string _fullname;
        private string _description;
        private string _pwd;
        /// <summary>
        /// Disabled and Locked are kept as int, not bool; nothing here limits them to 0 or 1, and
        /// strLocked only tests for 0.
        /// </summary>
        private int _disabled;
        private int _locked;
        /// <summary>
        /// RoleId is an int; strRole treats 0 as one case and every other value, negatives
        /// included, as the other.
        /// </summary>
        private int _roleid;
        /// <summary>
        /// Holds DateTime.MinValue until set, since a DateTime field cannot be null.
        /// </summary>
        private DateTime _lastpwdchangedtime;
        private string _position;
        private string _remark;
        private string _RePwd;
        private bool _isdisplay;

        public UserInfo()
        { 
        }

        /// <summary>
        /// RePwd is a second password string stored apart from Pwd; nothing in this class compares
        /// the two.
        /// </summary>
        public string RePwd
        {
            get { return _RePwd; }
            set { _RePwd = value; }
        }

        public string Userid
        {
            set
            {
                this._userid = value;
            }
            get
            {
                return this._userid;
            }
        }

        public string Account
        {
            set
            {
                this._account = value;
            }
            get
            {
                return this._account;
            }
        }

        public string UserName
        {
            set
            {
                this._username = value;
            }
            get
            {
                return this._username;
            }
        }

        public string FullName
        {
            set
            {
                this._fullname = value;
            }
            get
            {
                return this._fullname;
            }
        }

        public string Description
        {
            set
            {
                this._description = value;
            }
            get
            {
                return this._description;
            }
        }

        public string Pwd
        {
            set
            {
                this._pwd = value;
            }
            get
            {
                return this._pwd;
            }
        }

        public int Disabled
        {
            set
            {
                this._disabled = value;
            }
            get
            {
                return this._disabled;
            }
        }

        public int Locked
        {
            set
            {
                this._locked = value;
            }
            get
            {
                return this._locked;
            }
        }

        public int RoleId
        {
            set
            {
                this._roleid = value;
            }
            get
            {
                return this._roleid;
            }
        }

        public DateTime LastPwdChangedTime
        {
            set
            {
                this._lastpwdchangedtime = value;
            }
            get
            {
                return this._lastpwdchangedtime;
            }
        }

        public string position
        {
            set
            {
                this._position = value;
            }
            get
            {
                return this._position;
            }
        }

        public string Remark
        {
            set
            {
                this._remark = value;
            }
            get
            {
                return this._remark;
            }
        }

        public bool IsDisplay
        {
            set { this._isdisplay = value; }
            get { return this._isdisplay; }
        }

        /// <summary>
        /// Recomputed on every get with no setter. A Locked value of 0 yields the resource under
        /// key LockedAccount, and any other value, for example 1 or -1, yields NormalAccount.
        /// </summary>
        public string strLocked
        {
            get { 
                if (Locked == 0)
                    return ThemResExt.GetThemeRes("Administration", "LockedAccount").ToString();
                else
                    return ThemResExt.GetThemeRes("Administration", "NormalAccount").ToString();
            }
        }

        /// <summary>
        /// Recomputed on every get with no setter. A RoleId of 0 maps to the StrAdmin resource and
        /// any other value, such as 1 or 2, maps to StrUser; both are looked up with the
        /// Administration key.
        /// </summary>
        public string strRole
        {
            get
            {
                if (RoleId == 0)
                    return ThemResExt.GetThemeRes("Administration", "StrAdmin").ToString();
                else
                    return ThemResExt.GetThemeRes("Administration", "StrUser").ToString();
            }
        }

    }
}
