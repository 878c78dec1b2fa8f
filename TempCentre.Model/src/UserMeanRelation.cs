/*
 * Serializable record that links a user, held by UserName rather than an id, to a meaning by
 * MeaningId, with its own UserMeanRelationID key and a free-text Remark. Every property is a plain
 * wrapper over its field, with no checks.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class UserMeanRelation
    {
        /// <summary>
        /// All four fields start null, because the constructor sets nothing.
        /// </summary>
        private string _usermeanrelationid;
        private string _username;
        private string _meaningid;
        private string _remark;

        public UserMeanRelation()
        { 
        }

        public string UserMeanRelationID
        {
            set
            {
                this._usermeanrelationid = value;
            }
            get
            {
                return this._usermeanrelationid;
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

        public string MeaningId
        {
            set
            {
                this._meaningid = value;
            }
            get
            {
                return this._meaningid;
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
    }
}
