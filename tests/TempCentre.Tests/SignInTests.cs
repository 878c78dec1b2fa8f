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
            Assert.True(new BLL.UserInfo().Add("bob", "Bob", Utils.UserMd5("secret1"), "QA", 1, "C", new Model.UserInfo { Account = "admin" }));
        }

        public override void Dispose()
        {
            AppState.Policy = null;
            AppState.User = new Model.UserInfo();
            base.Dispose();
        }

        private static string[] Logons()
        {
            return new BLL.OperationLog().GetModelList("Action='Logon'").Select(l => l.UserName + ":" + l.Detail).OrderBy(d => d).ToArray();
        }

        [Fact]
        public void TheRightPasswordSignsTheUserInAndAWrongOneIsRefused()
        {
            Assert.NotNull(LoginCheck.SignIn("bob", "wrong1"));
            Assert.Null(LoginCheck.SignIn("bob", "secret1"));
            Assert.Equal("Bob", AppState.User.FullName);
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
            Assert.Equal(1, new BLL.UserInfo().GetModelByAccount("bob").Locked);
            Assert.NotNull(LoginCheck.SignIn("bob", "wrong3"));
            Assert.Equal(0, new BLL.UserInfo().GetModelByAccount("bob").Locked);
            // Locked: the right password no longer signs in.
            Assert.NotNull(LoginCheck.SignIn("bob", "secret1"));
            Assert.Single(new BLL.OperationLog().GetModelList("Action='LockUser'"));
        }
    }
}
