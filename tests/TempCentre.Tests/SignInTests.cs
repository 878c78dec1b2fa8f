/*
 * Drives LoginCheck.SignIn against a database holding one ordinary account, bob, and checks both
 * the outcome and the Logon rows it writes. SignIn returns null on success and a message
 * otherwise, and on success sets AppState.User. Policy values changed through BLL.Policy, such as
 * the failed-attempt limit and the password age, decide whether a correct password is still
 * accepted. AppState is static and shared, so the constructor and Dispose reset it around every
 * test.
 */
using System;
using System.Linq;
using AppState = TempCentre.DeviceManage.GlobalCommon;
using TempCentre.DeviceManage.Page;
using TempSenCommon;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// Sign-in as the Login window does it (LoginCheck.SignIn), with the Logon rows of the audit trail.
    /// </summary>
    public class SignInTests : TestDatabase
    {
        public SignInTests()
        {
            AppState.Policy = null;
            // The password is stored as its UserMd5 hash, so signing in later with "secret1"
            // matches it.
            Assert.True(new BLL.UserInfo().Add("bob", "Bob", Utils.UserMd5("secret1"), "QA", 1, "C", new Model.UserInfo { Account = "admin" }));
        }

        public override void Dispose()
        {
            AppState.Policy = null;
            AppState.User = new Model.UserInfo();
            // Returns the edition to S after the built-in account test switches it to Pro.
            AppState.Versions = DeviceManage.SoftwareVersions.S;
            base.Dispose();
        }

        private static string[] Logons()
        {
            // Each row is given as account:detail and sorted, so the expected arrays ignore write
            // order.
            return new BLL.OperationLog().GetModelList("Action='Logon'").Select(l => l.UserName + ":" + l.Detail).OrderBy(d => d).ToArray();
        }

        [Fact]
        public void TheRightPasswordSignsTheUserInAndAWrongOneIsRefused()
        {
            Assert.NotNull(LoginCheck.SignIn("bob", "wrong1"));
            Assert.Null(LoginCheck.SignIn("bob", "secret1"));
            Assert.Equal("Bob", AppState.User.FullName);
            // An unknown account is refused and still logged, under the name that was typed.
            Assert.NotNull(LoginCheck.SignIn("nobody", "secret1"));
            Assert.Equal(new[] { "bob:Failed", "bob:Successful", "nobody:Failed" }, Logons());
        }

        [Fact]
        public void FailedAttemptsPastThePolicyLimitLockTheAccount()
        {
            var policy = new BLL.Policy().GetModel();
            policy.LockedTimes = 3;
            Assert.True(new BLL.Policy().Update(policy));

            Assert.NotNull(LoginCheck.SignIn("bob", "wrong1"));
            Assert.NotNull(LoginCheck.SignIn("bob", "wrong2"));
            // With LockedTimes set to 3, two failures leave Locked at 1, while the third reaches
            // the limit, flips it to 0 and writes a single LockUser row.
            Assert.Equal(1, new BLL.UserInfo().GetModelByAccount("bob").Locked);
            Assert.NotNull(LoginCheck.SignIn("bob", "wrong3"));
            Assert.Equal(0, new BLL.UserInfo().GetModelByAccount("bob").Locked);
            // Locked: the right password no longer signs in.
            Assert.NotNull(LoginCheck.SignIn("bob", "secret1"));
            Assert.Single(new BLL.OperationLog().GetModelList("Action='LockUser'"));
        }

        [Fact]
        public void TheBuiltInAccountsHaveEveryRightTheirProfileAndColumnsOnANewDatabase()
        {
            AppState.Versions = DeviceManage.SoftwareVersions.Pro;
            foreach (var account in new[] { AppState.UserTempSen, AppState.UserSystem })
            {
                // Neither built-in account is created by the constructor, and each signs in with
                // its constant password from AppState.
                Assert.Null(LoginCheck.SignIn(account, account == AppState.UserSystem ? AppState.SystemPWD : AppState.TempSenPWD));
                // What the main window (ISauthority) and Administration (profile, column choice) read at their start.
                Assert.True(AppState.ISauthority("3"));
                Assert.Equal("C", AppState.GetCurrentUserProfile().TempUnit);
                Assert.Equal("0,1,2,3,4,5,6", new BLL.ColumnConfiguration().GetModel(AppState.User.Userid).ColumnName);
            }
            // The built-in accounts do not appear among the stored users, so only bob is returned.
            Assert.Equal(new[] { "bob" }, new BLL.UserInfo().GetAll().Select(u => u.Account).ToArray());
        }

        [Fact]
        public void AnExpiredPasswordIsRefusedUntilAnAdministratorGivesANewOne()
        {
            var policy = new BLL.Policy().GetModel();
            policy.PwdExpiredDay = 1;
            Assert.True(new BLL.Policy().Update(policy));
            // Moves the password change time ten days back, well past the one-day limit set just
            // above.
            new DAL.UserInfo().UpdatePwdChangeTime(DateTime.Now.AddDays(-10));

            Assert.Equal(DordaRelCommon.Localization.ThemResExt.GetThemeRes("VerificationUser", "StrPwdExpired"), LoginCheck.SignIn("bob", "secret1"));
            Assert.Equal(new[] { "bob:Failed" }, Logons());

            var bob = new BLL.UserInfo().GetModelByAccount("bob");
            // An administrator's Edit with a new hash is what lets bob sign in again with secret2.
            Assert.True(new BLL.UserInfo().Edit(bob.Userid, bob.FullName, Utils.UserMd5("secret2"), bob.position, bob.RoleId, new Model.UserInfo { Account = "admin" }));
            Assert.Null(LoginCheck.SignIn("bob", "secret2"));
        }
    }
}
