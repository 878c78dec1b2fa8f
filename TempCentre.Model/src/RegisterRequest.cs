/*
 * Request payload that bundles a new account's details with an initial Policy and a list of
 * Meanings. Unlike AddUserRequest, it has no Rights string and no transaction. All members are
 * auto-properties, and MeaningsList starts as null until it is assigned.
 */
using System.Collections.Generic;

namespace TempCentre.Model
{
    public class RegisterRequest : BaseRequest
    {
        public string CurrentUserAccount
        {
            get;
            set;
        }

        public string UserAccount
        {
            get;
            set;
        }

        public string UserPwd
        {
            get;
            set;
        }

        public string UserFullName
        {
            get;
            set;
        }

        public string UserPosition
        {
            get;
            set;
        }

        public string Symbol { get; set; }
        public string TempUnit { get; set; }
        public byte[] Logo { get; set; }

        public Policy Policy
        {
            get;
            set;
        }

        public List<Meanings> MeaningsList
        {
            get;
            set;
        }
    }
}
