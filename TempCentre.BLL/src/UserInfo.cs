/*
 * User management over one TempCentre.DAL.UserInfo instance: each method delegates storage to it.
 * Add, Edit and LockUser return false as soon as a lookup or write fails, and write OperationLog
 * rows only after the user row is saved. Add also creates the rights, profile and
 * column-configuration rows keyed by the new Userid. GetAll and GetModelList turn the DAL's
 * DataSet rows into model objects.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace TempCentre.BLL
{
    /// <summary>
    /// 用户信息: users, their passwords (stored as Utils.UserMd5) and lock state, with the audit-trail rows of each change.
    /// </summary>
    public class UserInfo
    {
        private readonly TempCentre.DAL.UserInfo dal = new TempCentre.DAL.UserInfo();
        public UserInfo()
        { }

        /// <summary>
        /// 是否存在该用户
        /// </summary>
        public bool Exists(string Userid)
        {
            return dal.Exists(Userid);
        }

        /// <summary>
        /// 添加用户, with the rows every user needs (rights, profile, column configuration)
        /// </summary>
        /// <param name="roleId">0 admin, 1 user</param>
        public bool Add(string account, string fullName, string md5Pwd, string position, int roleId, string tempUnit, TempCentre.Model.UserInfo currentUser)
        {
            // The Userid is a GUID in "N" form (32 hex digits, no hyphens). UserName copies the
            // account, Locked 1 is the usable state in LockUser, and LastPwdChangedTime starts the
            // password-expiry count at creation.
            TempCentre.Model.UserInfo model = new TempCentre.Model.UserInfo()
            {
                Userid = Guid.NewGuid().ToString("N"),
                Account = account,
                UserName = account,
                FullName = fullName,
                Pwd = md5Pwd,
                position = position,
                RoleId = roleId,
                Locked = 1,
                LastPwdChangedTime = DateTime.Now,
            };
            // When the user row is not saved, the method stops here, so no rights, profile, column
            // or log rows are written for it.
            if (!dal.Add(model))
                return false;
            // 管理员拥有全部权限，普通用户由管理员分配
            new TempCentre.DAL.UserRight().Add(new TempCentre.Model.UserRight() { UserRightID = Guid.NewGuid().ToString("N"), UserName = model.Userid, Right = roleId == 0 ? "0,1,2,3,4,5" : "" });
            new TempCentre.DAL.UserProfile().Add(new TempCentre.Model.UserProfile() { UserProfileID = Guid.NewGuid().ToString("N"), UserID = model.Userid, TempUnit = tempUnit });
            new TempCentre.DAL.ColumnConfiguration().Add(new TempCentre.Model.ColumnConfiguration() { ColumnConfigurationID = Guid.NewGuid().ToString("N"), UserID = model.Userid, ColumnName = "0,1,2,3,4,5,6" });
            // currentUser is dereferenced only here, after all rows are saved, so a null
            // currentUser throws with the user already created.
            new OperationLog().InsertAddUserLog(currentUser.Account, model);
            return true;
        }

        /// <summary>
        /// 编辑用户; an empty password keeps the old one
        /// </summary>
        public bool Edit(string userId, string fullName, string md5Pwd, string position, int roleId, TempCentre.Model.UserInfo currentUser)
        {
            TempCentre.Model.UserInfo oldUser = dal.GetModel(userId);
            if (oldUser == null)
                return false;
            // A second lookup supplies the object to edit. The edit log below takes oldUser as the
            // before values and newUser as the after values.
            TempCentre.Model.UserInfo newUser = dal.GetModel(userId);
            newUser.FullName = fullName;
            newUser.position = position;
            newUser.RoleId = roleId;
            // A null or "" md5Pwd leaves Pwd and LastPwdChangedTime as stored and writes no
            // password-change log row.
            bool changePassword = !string.IsNullOrEmpty(md5Pwd);
            if (changePassword)
            {
                newUser.Pwd = md5Pwd;
                newUser.LastPwdChangedTime = DateTime.Now;
            }
            if (!dal.Update(newUser))
                return false;
            OperationLog log = new OperationLog();
            log.InsertEditUserLog(currentUser.Account, oldUser, newUser);
            if (changePassword)
                log.InsertChangePasswordLog(currentUser.Account, oldUser.Account);
            // A role log row is written only when the role differs, e.g. 1 to 0 logs "User" to
            // "Admin".
            if (oldUser.RoleId != roleId)
                log.InsertChangeGroupLog(currentUser.Account, oldUser.Account, RoleName(oldUser.RoleId), RoleName(roleId));
            return true;
        }

        private static string RoleName(int roleId)
        {
            // Every roleId other than 0 is named "User", e.g. 2 gives "User".
            return roleId == 0 ? "Admin" : "User";
        }

        /// <summary>
        /// 锁定/解锁用户: locked 1 is a usable account, 0 a locked one
        /// </summary>
        public bool LockUser(string userId, int locked, TempCentre.Model.UserInfo currentUser)
        {
            TempCentre.Model.UserInfo model = dal.GetModel(userId);
            if (model == null)
                return false;
            model.Locked = locked;
            if (!dal.Update(model))
                return false;
            // Only 0 writes a lock row; any other value, including ones other than 1, writes an
            // unlock row.
            if (locked == 0)
                new OperationLog().InsertLockUserLog(currentUser.Account, model.Account);
            else
                new OperationLog().InsertUnlockUserLog(currentUser.Account, model.Account);
            return true;
        }

        /// <summary>
        /// 密码有效期改变后，所有用户从现在开始重新计算
        /// </summary>
        public void UpdateUsersPwdChangeTime()
        {
            // The password change time of every user is set to now, so the expiry period restarts
            // for all of them.
            dal.UpdatePwdChangeTime(DateTime.Now);
        }

        /// <summary>
        /// 按账户获取用户; null when no user has that account
        /// </summary>
        public TempCentre.Model.UserInfo GetModelByAccount(string account)
        {
            return dal.GetModelByAccount(account);
        }

        /// <summary>
        /// 所有用户
        /// </summary>
        public List<TempCentre.Model.UserInfo> GetAll()
        {
            return GetModelList("");
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TempCentre.Model.UserInfo> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            List<TempCentre.Model.UserInfo> modelList = new List<TempCentre.Model.UserInfo>();
            // Only the DataSet's first table is read. Rows that DataRowToModel turns into null are
            // skipped, so the list can be shorter than the row count.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                TempCentre.Model.UserInfo model = dal.DataRowToModel(row);
                if (model != null)
                    modelList.Add(model);
            }
            return modelList;
        }
    }
}
