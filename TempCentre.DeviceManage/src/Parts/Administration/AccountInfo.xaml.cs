/*
 * Code-behind for the account edit window. It creates its own AccountInfoViewModel as DataContext
 * and turns load and lost-focus events into that view model's commands. The window itself is
 * passed for load, password and confirm password, and null for the other commands. It also filters
 * typing in the account and password boxes: any edit that goes past 30 characters or adds a
 * rejected character is replaced by the last accepted value, kept in oldAccount or oldPwd.
 */
namespace TempCentre.DeviceManage.Parts.Administration
{
    #region using
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using TempCentre.DeviceManage.ViewModels;
    using TempCentre.Model;

    #endregion
    /// <summary>
    /// AccountInfo.xaml 的交互逻辑
    /// </summary>
    public partial class AccountInfo : Window
    {

        public AccountInfo()
        {
            this.InitializeComponent();
            this.DataContext = new AccountInfoViewModel();
          
        }
        public UserInfo SelectedUser;
        public int OperateFalg;
        /// <summary>
        /// Last accepted account text, stored trimmed after each change; a rejected edit is
        /// replaced by this value.
        /// </summary>
        private string oldAccount = "";
      private string oldPwd="";

      #region 事件转到命令
      private AccountInfoViewModel ViewModel
      {
          get { return this.DataContext as AccountInfoViewModel; }
      }
      private void W_AccountInfo_Loaded(object sender, RoutedEventArgs e)
      {
          ViewModel.OnLoadedCommand.Execute(this);
      }
      private void txtUserName_LostFocus(object sender, RoutedEventArgs e)
      {
          ViewModel.AccountLostFocusCommand.Execute(null);
      }
      private void txtFullName_LostFocus(object sender, RoutedEventArgs e)
      {
          ViewModel.FullNameLostFocusCommand.Execute(null);
      }
      private void txtPassword_LostFocus(object sender, RoutedEventArgs e)
      {
          ViewModel.PasswordLostFocusCommand.Execute(this);
      }
      private void txtConfirmPassword_LostFocus(object sender, RoutedEventArgs e)
      {
          ViewModel.ConfirmPwdLostFocusCommand.Execute(this);
      }
      private void txtPosition_LostFocus(object sender, RoutedEventArgs e)
      {
          ViewModel.PositionLostFocusCommand.Execute(null);
      }
      #endregion

      #region 账户信息输入检验
      private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
      {
          TextBox txt = sender as TextBox;
          //限制用户账户长度在30以内
          if (txt.Text.Length > 30)
          {
              // For example, pasting until the text is 31 characters long puts back the previous
              // value with the caret at its end. Assigning Text raises TextChanged again, and the
              // restored value passes both checks.
              txt.Text = oldAccount;
              txt.SelectionStart = oldAccount.Length;
          }
          //防止用户账户中带空格
          if (txt.Text.IndexOf(" ") > -1)
          {
              txt.Text = oldAccount;
              txt.SelectionStart = oldAccount.Length;
          }
          // This is saved after the checks, so a rejected edit has already been replaced by
          // oldAccount at this point and the stored value stays the same.
          oldAccount = txt.Text.Trim(); 
      }
      private void Txt_Pwd_TextInput(object sender, RoutedEventArgs args)
      {
            PasswordBox txt = sender as PasswordBox;
            if (txt.Password.Length > 30)
            {
                txt.Password = oldPwd;
                // PasswordBox has no public selection API, so SetSelection is used to put the
                // caret at the end of the restored password (start oldPwd.Length, length 0).
                SetSelection(txt, oldPwd.Length, 0);
                txt.Focus();
            }
              //防止用户密码中带空格
            if (txt.Password.IndexOf(" ") > -1)
            {
                txt.Password = oldPwd;
                SetSelection(txt, oldPwd.Length, 0);
                txt.Focus();
            }
            // Besides length and spaces, the vertical bar is also refused in passwords.
            if (txt.Password.IndexOf("|") > -1)
            {
                txt.Password = oldPwd;
                SetSelection(txt, oldPwd.Length, 0);
                txt.Focus();
            }
            oldPwd = txt.Password.Trim();
      }
      private void SetSelection(PasswordBox passwordBox, int start, int length)
      {
          // Looks up the non-public instance method Select by reflection and invokes it with start
          // and length as its arguments.
          passwordBox.GetType().GetMethod("Select",
                  System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                  .Invoke(passwordBox, new object[] { start, length });
      }
      #endregion
    }
}
