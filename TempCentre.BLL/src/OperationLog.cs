/*
 * Builds log rows for user, meaning, policy, record and device actions and hands them to the
 * data-access OperationLog, and also passes that layer's query and CRUD calls through. Most
 * Insert...Log methods build one Model.OperationLog with a new id, the acting account as UserName,
 * an empty FullName, the local current time, an action, a log type and a Detail string, then call
 * dal.Add once. The optional DbTransaction lets a caller write the log row inside the same SQLite
 * transaction as the change it describes, as Policy.Add and ReportEditor.Update do. Query methods
 * return the data layer's DataSet or turn its first table into a list of models, row by row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using TempSenCommon;
using System.Data.SQLite;
namespace TempCentre.BLL
{
	/// <summary>
	/// OperationLog
	/// </summary>
	public class OperationLog
	{
        /// <summary>
        /// The one data-access object that every method here goes through; each new OperationLog()
        /// creates its own instance.
        /// </summary>
        private readonly TempCentre.DAL.OperationLog dal = new TempCentre.DAL.OperationLog();
        public OperationLog()
        { }

        #region 日志操作的方法，需要在 CommonDefine 里面添加对应的操作。

        /// <summary>
        /// Detail names the new account, then shows the role as Admin when RoleId is 0 and as User
        /// for any other value, then the full name in curly quotes. For example, account ab with
        /// RoleId 0 and full name X gives ab: Admin, “X”.
        /// </summary>
        public void InsertAddUserLog(string currentUserAccount, TempCentre.Model.UserInfo user, System.Data.Common.DbTransaction tran = null)
        {
            // OperationLogID is a new Guid in the N format, which is 32 hex digits with no
            // hyphens. LogType is stored as the integer value of the enum, and OperateTime is
            // local time, not UTC.
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.AddUser,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: {1}, “{2}”", user.Account, user.RoleId == 0 ? "Admin" : "User", user.FullName),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            // The as-cast passes null to the data layer when tran is null or is not a
            // SQLiteTransaction. Otherwise it passes the caller's transaction, so the row is
            // written inside it.
            dal.Add(model, tran as SQLiteTransaction);
        }
        /// <summary>
        /// Detail holds only the target account, and UserName holds the acting account, so a row
        /// shows both who changed a password and whose password it was.
        /// </summary>
        public void InsertChangePasswordLog(string currentUserAccount, string userAccount, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.ChangePassword,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = userAccount,
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Keeps both group names in one row. For example, user u moved from group A to group B
        /// gives u: old “A”, new “B”.
        /// </summary>
        public void InsertChangeGroupLog(string currentUserAccount, string userAccount, string oldGroup, string newGroup, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.ChangeGroup,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: old “{1}”, new “{2}”", userAccount, oldGroup, newGroup),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail is always the fixed text Successful. Only the acting account varies between
        /// calls.
        /// </summary>
        public void InsertLogoffLog(string currentUserAccount, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.Logoff,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = "Successful",
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Same layout as InsertUnlockUserLog: the affected account goes into Detail and the acting
        /// account into UserName, and only the Action tells the two apart.
        /// </summary>
        public void InsertLockUserLog(string currentUserAccount, string userAccount, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.LockUser,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = userAccount,
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// isSuccessful selects the Detail text, Successful or Failed, so both outcomes land under
        /// the same Logon action and can be told apart only by Detail.
        /// </summary>
        public void InsertLogonLog(string currentUserAccount, bool isSuccessful, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.Logon,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = isSuccessful ? "Successful" : "Failed",
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Mirrors InsertLockUserLog with the UnlockUser action, and the unlocked account is the
        /// Detail.
        /// </summary>
        public void InsertUnlockUserLog(string currentUserAccount, string userAccount, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.UnlockUser,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = userAccount,
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Compares only position and FullName between the old and new user. It writes one EditUser
        /// row for each of them that differs, so changing both gives two rows and changing neither
        /// gives none. Changes to any other UserInfo field are not logged by this method.
        /// </summary>
        public void InsertEditUserLog(string currentUserAccount, TempCentre.Model.UserInfo oldUser, TempCentre.Model.UserInfo newUser, System.Data.Common.DbTransaction tran = null)
        {
            // Detail is keyed on the old account and carries only the new value, never the old
            // one. For example, ab with a new position P gives ab: Position “P”.
            if (oldUser.position != newUser.position)
            {
                TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
                {
                    Action = LogAction.EditUser,
                    OperationLogID = Guid.NewGuid().ToString("N"),
                    Detail = string.Format("{0}: Position “{1}”", oldUser.Account, newUser.position),
                    FullName = "",
                    LogType = Convert.ToInt32(LogType.AuditTrial),
                    OperateTime = DateTime.Now,
                    UserName = currentUserAccount,
                };
                dal.Add(model, tran as SQLiteTransaction);
            }
            // Checked on its own, not as an else of the position check, so this row is added
            // whether or not a position row was written above. Both rows use the same transaction.
            if (oldUser.FullName != newUser.FullName)
            {
                TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
                {
                    Action = LogAction.EditUser,
                    OperationLogID = Guid.NewGuid().ToString("N"),
                    Detail = string.Format("{0}: FullName “{1}”", oldUser.Account, newUser.FullName),
                    FullName = "",
                    LogType = Convert.ToInt32(LogType.AuditTrial),
                    OperateTime = DateTime.Now,
                    UserName = currentUserAccount,
                };
                dal.Add(model, tran as SQLiteTransaction);
            }
        }
        /// <summary>
        /// isAdd chooses Added or Removed, which is placed between the target account and the
        /// quoted meaning.
        /// </summary>
        public void InsertAssignMeaningLog(string currentUserAccount, string userAccount, bool isAdd, string meaning, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.AssignMeaning,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format(" {0}: {1} “{2}”", userAccount, isAdd ? "Added" : "Removed", meaning),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail is only the new meaning in curly quotes. No user account is part of it, unlike
        /// InsertAssignMeaningLog.
        /// </summary>
        public void InsertAddMeaningLog(string currentUserAccount, string meaning, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.AddMeaning,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("“{0}”", meaning),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }
        public void InsertChangeMeaningLog(string currentUserAccount, string userAccount, string meaning, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.AddMeaning,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: Added “{1}”", userAccount, meaning),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }
        public void InsertChangeOptionsLog(string currentUserAccount, System.Data.Common.DbTransaction tran = null)
        {
        }

        /// <summary>
        /// isAdd picks the verb placed after the target account and before the quoted right, so a
        /// grant and a revocation share the ChangeRights action and differ only in Detail.
        /// </summary>
        public void InsertChangeRightsLog(string currentUserAccount, string userAccount, bool isAdd, string right, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.ChangeRights,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: {1} “{2}”", userAccount, isAdd ? "Added" : "Removed ", right),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }
        /// <summary>
        /// Takes a ready-made Detail string. Policy.Add builds one such string for each non-zero
        /// setting and passes its own transaction through, so those rows join the policy insert.
        /// </summary>
        public void InsertChangeSecurityPoliciesLog(string currentUserAccount, string detail, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.ChangeSecurityPolicies,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = detail,
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        public void InsertChangeUserPreferenceLog(string currentUserAccount, string detail, System.Data.Common.DbTransaction tran = null)
        {
        }

        /// <summary>
        /// Uses the System log type rather than AuditTrial. The part number and serial number are
        /// joined with a comma and a space, so P1 and S1 give P1, S1.
        /// </summary>
        public void InsertConfigureDeviceLog(string currentUserAccount, string partNumber, string serialNumber, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.ConfigureDevice,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = partNumber + ", " + serialNumber,
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Mirrors InsertAddMeaningLog with the DeleteMeaning action: only the quoted meaning goes
        /// into Detail.
        /// </summary>
        public void InsertDeleteMeaningLog(string currentUserAccount, string Meaning, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.DeleteMeaning,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("“{0}”", Meaning),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// A null, empty or whitespace-only dataId is written as the text All data deleted; any
        /// other value is stored as given. This row uses the System log type.
        /// </summary>
        public void InsertDeleteRecordLog(string currentUserAccount, string dataId, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.DeleteRecord,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.IsNullOrWhiteSpace(dataId) ? "All data deleted" : dataId,
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail pairs the record id with the new comment in quotes. For example, id 42 with
        /// comment c gives 42: “c”.
        /// </summary>
        public void InsertEditCommentLog(string currentUserAccount, string dataId, string comment, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.EditComment,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: “{1}”", dataId, comment),
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Logs under the EditGraphicMarker action with the data id as Detail.
        /// </summary>
        public void InsertEditGraphicMarkerLog(string currentUserAccount, string dataId, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.EditGraphicMarker,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = dataId,
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail puts markNume after the word Mark and markName in quotes. For example, dataId d,
        /// markNume 2 and markName n gives d: Mark 2 “n”.
        /// </summary>
        public void InsertEditMarkLog(string currentUserAccount, string dataId, string markNume, string markName, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.EditMark,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: Mark {1} “{2}”", dataId, markNume, markName),
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Keeps both the old and the new meaning text, so the rename can be read from this one row
        /// without a second lookup.
        /// </summary>
        public void InsertEditMeaningLog(string currentUserAccount, string oldMeaning, string newMeaning, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.EditMeaning,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("Old “{0}”, new “{1}”", oldMeaning, newMeaning),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail pairs the record id with the new record name in quotes, under the System log
        /// type.
        /// </summary>
        public void InsertEditRecordNameLog(string currentUserAccount, string dataId, string dataName, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.EditRecordName,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: “{1}”", dataId, dataName),
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// ReportEditor.Update calls this with its own SQLite transaction, so the title row is
        /// committed or rolled back together with the report update.
        /// </summary>
        public void InsertEditReportTitleLog(string currentUserAccount, string dataId, string title, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.EditReportTitle,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: “{1}”", dataId, title),
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// The bare data id is the Detail, as in InsertRenewCalibrationLog and InsertSaveRecordLog,
        /// so these rows differ only in Action.
        /// </summary>
        public void InsertImportRecordLog(string currentUserAccount, string dataId, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.ImportRecord,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = dataId,
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        public void InsertRenewCalibrationLog(string currentUserAccount, string dataId, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.RenewCalibration,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = dataId,
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail is oldId: newId, the same layout InsertTrimDataLog uses, but this row is stored
        /// under the ResetAlarmSettings action.
        /// </summary>
        public void InsertResetAlarmSettingsLog(string currentUserAccount, string oldId, string newId, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.ResetAlarmSettings,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: {1}", oldId, newId),
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail is the bare data id under the SaveRecord action and the System log type.
        /// </summary>
        public void InsertSaveRecordLog(string currentUserAccount, string dataId, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.SaveRecord,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = dataId,
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail is the data id followed by the quoted signData.
        /// </summary>
        public void InsertSignDataLog(string currentUserAccount, string dataId, string signData, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.SignData,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: “{1}“", dataId, signData),
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail is fixed text, so the acting account is the only input. The row is stored under
        /// the AuditTrial log type.
        /// </summary>
        public void InsertSystemEventLog(string currentUserAccount, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.SystemEvent,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = "21 CFR 11 Compliance Module Deployed",
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Both version strings are quoted in Detail in old-to-new order, and the row goes into the
        /// audit trail.
        /// </summary>
        public void InsertSystemUpdateLog(string currentUserAccount, string oldVersion, string newVersion, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.SystemUpdate,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("System upgrades from version “{0}” to “{1}”", oldVersion, newVersion),
                FullName = "",
                LogType = Convert.ToInt32(LogType.AuditTrial),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        /// <summary>
        /// Detail is oldId: newId under the TrimData action and the System log type.
        /// </summary>
        public void InsertTrimDataLog(string currentUserAccount, string oldId, string newId, System.Data.Common.DbTransaction tran = null)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog()
            {
                Action = LogAction.TrimData,
                OperationLogID = Guid.NewGuid().ToString("N"),
                Detail = string.Format("{0}: {1}", oldId, newId),
                FullName = "",
                LogType = Convert.ToInt32(LogType.System),
                OperateTime = DateTime.Now,
                UserName = currentUserAccount,
            };
            dal.Add(model, tran as SQLiteTransaction);
        }

        #endregion


        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string OperationLogID)
        {
            return dal.Exists(OperationLogID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.OperationLog model)
        {
            // Unlike the Insert...Log methods, this Add sets no fields itself and takes no
            // transaction, so the caller must supply the id, time and type on the model.
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.OperationLog model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string OperationLogID)
        {

            return dal.Delete(OperationLogID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string OperationLogIDlist)
        {
            return dal.DeleteList(OperationLogIDlist);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.OperationLog GetModel(string OperationLogID)
        {

            return dal.GetModel(OperationLogID);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TempCentre.Model.OperationLog> GetModelList(string strWhere)
        {
            // Reads only the first table of the DataSet that GetList returns and converts it
            // through DataTableToList.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TempCentre.Model.OperationLog> DataTableToList(DataTable dt)
        {
            // The result starts empty and is never null, so a table with no rows returns an empty
            // list.
            List<TempCentre.Model.OperationLog> modelList = new List<TempCentre.Model.OperationLog>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.OperationLog model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // A row that the data layer maps to null is skipped, so the list can be
                    // shorter than the table.
                    model = dal.DataRowToModel(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得所有数据列表-微软方法
        /// </summary>
        public DataSet GetAllList()
        {
            // Passes an empty filter string to GetList.
            return GetList("");
        }

        /// <summary>
        /// 获得记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public TempCentre.Model.SearchPagedListResponse Search(TempCentre.Model.SearchPagedListRequest request)
        {
            return dal.Search(request);
        }

        /// <summary>
        /// 返回审计日志查询数据
        /// </summary>
        public List<TempCentre.Model.OperationLog> SearchAuditTrial(int LogType, DateTime StartDate, DateTime EndDate, string Action, string FullName, string Detail, int Page, out int recordCount)
        {
            // Moves the end date one day later, so the range sent to the data layer ends at the
            // start of the next day. For example, an end date at midnight of day D becomes
            // midnight of day D+1, which includes the records of day D. DateTime.MaxValue is left
            // alone because AddDays on it would throw ArgumentOutOfRangeException.
            if (EndDate != DateTime.MaxValue) EndDate = EndDate.AddDays(1);
            return dal.SearchAuditTrial(LogType, StartDate, EndDate, Action, FullName, Detail, Page, out recordCount);
        }
        #endregion
    }
}
