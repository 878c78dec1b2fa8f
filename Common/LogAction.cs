/*
 * Gives each audit action a fixed code and maps every code to its display text. The Actions array
 * drives DictActionThemeInfo, which on each read looks every code up in the "LogAction" group of
 * ThemResExt's texts and falls back to the code itself. TempSenCommon.LogAction inherits the same
 * constants.
 */
using System.Collections.Generic;
using DordaRelCommon.Localization;

namespace DordaRelCommon
{
    /// <summary>
    /// 日志操作: the actions the audit trail records, and their display texts.
    /// </summary>
    public class LogAction
    {
        /// <summary>
        /// Each code's value equals its name, and that same string is the key looked up under the
        /// "LogAction" group.
        /// </summary>
        public const string AddUser = "AddUser";
        public const string ChangePassword = "ChangePassword";
        public const string ChangeGroup = "ChangeGroup";
        public const string Logoff = "Logoff";
        public const string LockUser = "LockUser";
        public const string Logon = "Logon";
        public const string UnlockUser = "UnlockUser";
        public const string EditUser = "EditUser";
        public const string AssignMeaning = "AssignMeaning";
        public const string AddMeaning = "AddMeaning";
        public const string ChangeRights = "ChangeRights";
        public const string ChangeSecurityPolicies = "ChangeSecurityPolicies";
        public const string ConfigureDevice = "ConfigureDevice";
        public const string DeleteMeaning = "DeleteMeaning";
        public const string DeleteRecord = "DeleteRecord";
        public const string EditComment = "EditComment";
        public const string EditGraphicMarker = "EditGraphicMarker";
        public const string EditMark = "EditMark";
        public const string EditMeaning = "EditMeaning";
        public const string EditRecordName = "EditRecordName";
        public const string EditReportTitle = "EditReportTitle";
        public const string ImportRecord = "ImportRecord";
        public const string RenewCalibration = "RenewCalibration";
        public const string ResetAlarmSettings = "ResetAlarmSettings";
        public const string SaveRecord = "SaveRecord";
        public const string SignData = "SignData";
        public const string SystemEvent = "SystemEvent";
        public const string SystemUpdate = "SystemUpdate";
        public const string TrimData = "TrimData";

        /// <summary>
        /// Lists all 29 codes declared above. A code added above but not here gets no entry in
        /// DictActionThemeInfo.
        /// </summary>
        private static readonly string[] Actions = {
            AddUser, ChangePassword, ChangeGroup, Logoff, LockUser, Logon, UnlockUser, EditUser,
            AssignMeaning, AddMeaning, ChangeRights, ChangeSecurityPolicies, ConfigureDevice, DeleteMeaning,
            DeleteRecord, EditComment, EditGraphicMarker, EditMark, EditMeaning, EditRecordName, EditReportTitle, ImportRecord,
            RenewCalibration, ResetAlarmSettings, SaveRecord, SignData, SystemEvent, SystemUpdate, TrimData };

        /// <summary>
        /// 操作代码 -> 显示名称 (the "LogAction" group of the theme texts)
        /// </summary>
        public static Dictionary<string, string> DictActionThemeInfo
        {
            get
            {
                // A new dictionary on every read, so a caller that changes it leaves other
                // callers' copies alone. Keys compare case-sensitively.
                Dictionary<string, string> dict = new Dictionary<string, string>();
                foreach (string action in Actions)
                    dict[action] = (ThemResExt.GetThemeRes("LogAction", action) ?? action).ToString();
                return dict;
            }
        }
    }
}

namespace TempSenCommon
{
    /// <summary>
    /// The same actions under the TempSenCommon name.
    /// </summary>
    public class LogAction : DordaRelCommon.LogAction
    {
    }
}
