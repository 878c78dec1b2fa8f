/*
 * Request payload, based on BaseRequest, that holds the acting account, the new account, password,
 * full name, position and a single Rights string, plus Symbol, TempUnit, logo bytes and a
 * DbTransaction reference. All members are plain auto-properties, so nothing is validated. The
 * object neither opens, commits nor disposes the transaction it carries.
 */
using System.Data.Common;
namespace TempCentre.Model
{
    public class AddUserRequest : BaseRequest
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

        public string Rights
        {
            get;
            set;
        }

        public string Symbol { get; set; }
        public string TempUnit { get; set; }
        public byte[] Logo { get; set; }
        public DbTransaction Tran { get; set; }
    }
}
