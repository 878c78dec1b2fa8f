/*
 * Reads and saves a user's rights, kept as one comma-separated string of right ids, and logs each
 * change. Update loads the old string before writing. After a successful write it compares the old
 * and new id sets and logs one grant or revoke per difference, naming each right by its localized
 * label.
 */
using System.Linq;
using DordaRelCommon.Localization;

namespace TempCentre.BLL
{
    /// <summary>
    /// 用户权限: the comma list of right ids (0 configure devices, 1 sign records, 2 edit records, 3 change options, 4 delete records, 5 view the audit trail)
    /// </summary>
    public class UserRight
    {
        private readonly TempCentre.DAL.UserRight dal = new TempCentre.DAL.UserRight();
        /// <summary>
        /// Position in this array is the right id, so index 0 holds the key for id "0"; reordering
        /// it changes the names written to the log.
        /// </summary>
        private static readonly string[] RightKeys = { "StrConfiguredevices", "StrSignrecords", "StrEditrecords", "StrChangeoptions", "StrDeleterecords", "StrViewAuditTrail" };

        public UserRight()
        { }

        /// <summary>
        /// 获取用户的权限
        /// </summary>
        public TempCentre.Model.UserRight GetModel(string userId)
        {
            return dal.GetModel(userId);
        }

        /// <summary>
        /// 更新权限, one ChangeRights row for each right added or removed
        /// </summary>
        public bool Update(TempCentre.Model.UserRight model, string currentUserAccount, string userAccount)
        {
            // The old value must be read before dal.Update overwrites it, or there would be
            // nothing to compare against.
            TempCentre.Model.UserRight old = dal.GetModel(model.UserName);
            if (!dal.Update(model))
                return false;
            // Empty pieces are dropped, so null or "" gives no ids. For example, old "0,1" and new
            // "1,4" log 4 as granted and 0 as revoked; Except also collapses duplicate ids.
            string[] oldRights = (old == null ? "" : old.Right ?? "").Split(',').Where(r => r != "").ToArray();
            string[] newRights = (model.Right ?? "").Split(',').Where(r => r != "").ToArray();
            OperationLog log = new OperationLog();
            foreach (string right in newRights.Except(oldRights))
                log.InsertChangeRightsLog(currentUserAccount, userAccount, true, RightName(right));
            foreach (string right in oldRights.Except(newRights))
                log.InsertChangeRightsLog(currentUserAccount, userAccount, false, RightName(right));
            return true;
        }

        private static string RightName(string right)
        {
            int id;
            // Text that is not an integer in range, such as "9" or "x", is returned as it stands;
            // a null lookup also falls back to the raw id.
            if (int.TryParse(right, out id) && id >= 0 && id < RightKeys.Length)
                return (ThemResExt.GetThemeRes("Rights", RightKeys[id]) ?? right).ToString();
            return right;
        }
    }
}
