using System.Linq;
using AppState = TempCentre.DeviceManage.GlobalCommon;
using TempCentre.DeviceManage.Page;
using TempSenCommon;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// The main window's own jobs, through the code it calls where that code touches no WPF type.
    /// </summary>
    public class MainWindowTests : TestDatabase
    {
        public override void Dispose()
        {
            AppState.User = new Model.UserInfo();
            base.Dispose();
        }

        [Fact]
        public void SigningOutWritesTheLogoffRowOfTheSignedInAccount()
        {
            Assert.True(new BLL.UserInfo().Add("bob", "Bob", Utils.UserMd5("secret1"), "QA", 1, "C", new Model.UserInfo { Account = "admin" }));
            Assert.Null(LoginCheck.SignIn("bob", "secret1"));

            // MainWindowViewModel.LoginOutCommand
            LoginCheck.SignOut();

            Model.OperationLog logoff = new BLL.OperationLog().GetModelList("Action='Logoff'").Single();
            Assert.Equal("bob", logoff.UserName);
            Assert.Equal("Successful", logoff.Detail);
        }
    }
}
