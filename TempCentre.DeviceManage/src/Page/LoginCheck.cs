using System;
using System.Collections.Generic;
using DordaRelCommon.Localization;
using TempCentre.Model;
using Utils = TempSenCommon.Utils;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// 登录验证: the sign-in rules of the Login window (built-in accounts, password, lock after failed attempts, password validity).
    /// </summary>
    public static class LoginCheck
    {
        /// <summary>
        /// 连续登录失败次数 (per account, since the program started)
        /// </summary>
        private static readonly Dictionary<string, int> failedTimes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 登录: sets GlobalCommon.User and writes the Logon row on success; returns null on success, else the message to show.
        /// A wrong password is counted; past Policy.LockedTimes (when above 0) the account is locked.
        /// A password older than Policy.PwdExpiredDay days (when above 0) is refused until an administrator gives a new one.
        /// </summary>
        public static string SignIn(string account, string password)
        {
            if (string.IsNullOrWhiteSpace(account))
                return ThemResExt.GetThemeRes("VerificationUser", "StrUesrnameRequired").ToString();
            if (string.IsNullOrEmpty(password))
                return ThemResExt.GetThemeRes("VerificationUser", "StrPwdRequired").ToString();
            account = account.Trim();
            BLL.OperationLog log = new BLL.OperationLog();

            // 内置账户
            if (account.Equals(GlobalCommon.UserTempSen, StringComparison.OrdinalIgnoreCase) || account.Equals(GlobalCommon.UserSystem, StringComparison.OrdinalIgnoreCase))
            {
                bool isTempSen = account.Equals(GlobalCommon.UserTempSen, StringComparison.OrdinalIgnoreCase);
                if (password != (isTempSen ? GlobalCommon.TempSenPWD : GlobalCommon.SystemPWD))
                {
                    log.InsertLogonLog(account, false);
                    return ThemResExt.GetThemeRes("VerificationUser", "StrLoginError").ToString();
                }
                string name = isTempSen ? GlobalCommon.UserTempSen : GlobalCommon.UserSystem;
                GlobalCommon.User = new UserInfo() { Userid = name, Account = name, UserName = name, FullName = name, RoleId = 0, Locked = 1 };
                log.InsertLogonLog(name, true);
                return null;
            }

            UserInfo user = new BLL.UserInfo().GetModelByAccount(account);
            if (user == null)
            {
                log.InsertLogonLog(account, false);
                return ThemResExt.GetThemeRes("VerificationUser", "StrLoginError").ToString();
            }
            if (user.Locked == 0)
            {
                log.InsertLogonLog(user.Account, false);
                return ThemResExt.GetThemeRes("Administration", "LockedAccount").ToString();
            }
            if (user.Pwd != Utils.UserMd5(password))
            {
                log.InsertLogonLog(user.Account, false);
                int times;
                failedTimes.TryGetValue(user.Account, out times);
                failedTimes[user.Account] = ++times;
                int limit = GlobalCommon.Policy.LockedTimes;
                if (limit > 0 && times >= limit)
                {
                    new BLL.UserInfo().LockUser(user.Userid, 0, new UserInfo() { Account = GlobalCommon.UserSystem });
                    failedTimes.Remove(user.Account);
                    return ThemResExt.GetThemeRes("Administration", "LockedAccount").ToString();
                }
                return ThemResExt.GetThemeRes("VerificationUser", "StrLoginError").ToString();
            }

            failedTimes.Remove(user.Account);
            // 密码有效期
            int validity = GlobalCommon.Policy.PwdExpiredDay;
            if (validity > 0 && user.LastPwdChangedTime.AddDays(validity) < DateTime.Now)
            {
                log.InsertLogonLog(user.Account, false);
                return ThemResExt.GetThemeRes("VerificationUser", "StrPwdExpired").ToString();
            }
            GlobalCommon.User = user;
            log.InsertLogonLog(user.Account, true);
            return null;
        }

        /// <summary>
        /// 注销: writes the Logoff row of the signed-in account (MainWindowViewModel.LoginOutCommand).
        /// </summary>
        public static void SignOut()
        {
            new BLL.OperationLog().InsertLogoffLog(GlobalCommon.User.Account);
        }
    }
}
