/*
 * Grants and revokes a user's signing meanings. Each call writes to the data layer first, and only
 * after that succeeds does it write an assign-meaning row through OperationLog, with true for a
 * grant and false for a revoke, so a failed write leaves no log entry.
 */
using System;
using System.Collections.Generic;

namespace TempCentre.BLL
{
    /// <summary>
    /// 用户与签名含义的关系: the meanings a user may sign with
    /// </summary>
    public class UserMeanRelation
    {
        private readonly TempCentre.DAL.UserMeanRelation dal = new TempCentre.DAL.UserMeanRelation();
        public UserMeanRelation()
        { }

        /// <summary>
        /// 用户的含义
        /// </summary>
        public List<TempCentre.Model.UserMeanRelation> GetListByUserId(string userId)
        {
            return dal.GetListByUserId(userId);
        }

        /// <summary>
        /// 给用户分配含义
        /// </summary>
        public bool Add(TempCentre.Model.UserInfo currentUser, TempCentre.Model.UserInfo user, TempCentre.Model.Meanings meaning)
        {
            // The new row's key is a fresh GUID in "N" format, 32 hex digits with no hyphens; the
            // row stores the user by Userid, while the log records Account.
            TempCentre.Model.UserMeanRelation model = new TempCentre.Model.UserMeanRelation()
            {
                UserMeanRelationID = Guid.NewGuid().ToString("N"),
                UserName = user.Userid,
                MeaningId = meaning.MeaningsID,
            };
            if (!dal.Add(model))
                return false;
            new OperationLog().InsertAssignMeaningLog(currentUser.Account, user.Account, true, meaning.Desc);
            return true;
        }

        /// <summary>
        /// 取消用户的含义
        /// </summary>
        public bool Delete(TempCentre.Model.UserInfo currentUser, TempCentre.Model.UserInfo user, TempCentre.Model.Meanings meaning)
        {
            if (!dal.Delete(user.Userid, meaning.MeaningsID))
                return false;
            new OperationLog().InsertAssignMeaningLog(currentUser.Account, user.Account, false, meaning.Desc);
            return true;
        }
    }
}
