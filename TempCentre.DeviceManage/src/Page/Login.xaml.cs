using System.Windows;
using TempCentre.BLL;
using TempCentre.Model;
using DordaRelCommon.Localization;
using DordaRelCommon;


namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class Login : Window
    {
        /// <summary>
        /// Username goes in a TextBox, and the password goes in a PasswordBox, which keeps it
        /// masked.
        /// </summary>
        public Login()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 登录; in the inactivity lock (GlobalCommon.IsLockWindow) only the signed-in user can unlock.
        /// </summary>
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            string message = LoginCheck.SignIn(txtUsername.Text, txtPassword.Password);
            if (message != null)
            {
                txtMessage.Text = message;
                txtPassword.Clear();
                return;
            }
            GlobalCommon.IsLockWindow = false;
            DialogResult = true;
        }

        /// <summary>
        /// 锁定时关闭: closing the inactivity lock without signing in ends the program, as closing it at the start does.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            if (GlobalCommon.IsLockWindow && DialogResult != true)
                Application.Current.Shutdown();
        }
    }
}
