/*
 * Asks the signed-in user for the password again before an act: the account comes from
 * GlobalCommon.User, and OK sets DialogResult true only when that account exists and its stored
 * Pwd equals Utils.UserMd5 of the typed password. Any failed check shows a localized message and
 * leaves the dialog open for another try.
 */
using System.Windows;
using DordaRelCommon;
using DordaRelCommon.Localization;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// VerificationUser.xaml 的交互逻辑: asks the signed-in user for the password again before an act such
    /// as deleting every record; DialogResult true when the password is right.
    /// </summary>
    public partial class VerificationUser : Window
    {
        public VerificationUser()
        {
            InitializeComponent();
            txtUserName.Text = GlobalCommon.User.Account;
            // The account is already filled in, so focus goes straight to the password.
            txtPassword.Focus();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtUserName.Text))
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("VerificationUser", "StrUesrnameRequired").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return;
            }
            if (string.IsNullOrWhiteSpace(txtPassword.Password))
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("VerificationUser", "StrPwdRequired").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return;
            }

            TempCentre.BLL.UserInfo bll = new TempCentre.BLL.UserInfo();
            TempCentre.Model.UserInfo user = bll.GetModelByAccount(txtUserName.Text);
            // An unknown account and a wrong password show the same message, so the user cannot
            // tell which one failed.
            if (user == null || !user.Pwd.Equals(Utils.UserMd5(txtPassword.Password)))
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("VerificationUser", "StrLoginError").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return;
            }
            // Setting DialogResult on a window opened with ShowDialog closes it, and ShowDialog
            // returns true.
            this.DialogResult = true;
        }
    }
}
