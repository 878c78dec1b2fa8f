/*
 * Modal dialog that checks a device password. Typing strips the same characters as the rename
 * dialog and caps the text at 50 characters. Confirm accepts only exactly 6 characters, then
 * fetches a random value from GlobalCommon.Device and passes it with the password to
 * RequestCheckKey. The result is stored in GlobalCommon.connectedInfo.IsPasswordRight. The dialog
 * closes with true only on a correct password; otherwise it shows an error and stays open. Enter
 * in the box runs the same check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Interaction logic for WInputPassword.xaml
    /// </summary>
    public partial class WInputPassword : System.Windows.Window
    {
        /// <summary>
        /// Last text of 50 characters or fewer; it is restored when an edit goes over the limit.
        /// </summary>
        private string oldConfigDescription = "";
        public WInputPassword()
        {
            InitializeComponent();
            this.Title = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DevicePassword", "CheckPassword").ToString();
        }
        private void txtPwd_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox b = sender as TextBox;
            if (b != null)
            {
                // Hides any earlier error as soon as the user edits, so a stale message doesn't
                // stay on screen.
                info.Visibility = Visibility.Collapsed;
                if (b.Text.IndexOf('\\') > -1)
                {
                    b.Text = b.Text.Replace("\\", "");
                }
                if (b.Text.IndexOf('/') > -1)
                {
                    b.Text = b.Text.Replace("/", "");
                }
                if (b.Text.IndexOf('|') > -1)
                {
                    b.Text = b.Text.Replace("|", "");
                }
                if (b.Text.IndexOf('*') > -1)
                {
                    b.Text = b.Text.Replace("*", "");
                    b.SelectionStart = b.SelectionLength;
                }
                if (b.Text.IndexOf('?') > -1)
                {
                    b.Text = b.Text.Replace("?", "");
                }
                if (b.Text.IndexOf('"') > -1)
                {
                    b.Text = b.Text.Replace("\"", "");
                }
                if (b.Text.IndexOf('<') > -1)
                {
                    b.Text = b.Text.Replace("<", "");
                }
                if (b.Text.IndexOf('>') > -1)
                {
                    b.Text = b.Text.Replace(">", "");
                }
                if (b.Text.IndexOf(':') > -1)
                {
                    b.Text = b.Text.Replace(":", "");
                }
                // The limit is checked after the stripping, so an over-long paste reverts to the
                // previous text in full.
                if (b.Text.Length > 50)
                {
                    b.Text = oldConfigDescription;
                }
                else
                    oldConfigDescription = b.Text;
            }
        }

        private void btn_Confirm_Click(object sender, RoutedEventArgs e)
        {
            var value = txtPwd.Text;
            // The length is checked before any device call. For example, 12345 only shows the
            // six-character message, and the device is not contacted.
            if (value.Length != 6)
            {
                info.Text = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DevicePassword", "SixCharactor").ToString();
                info.Visibility = Visibility.Visible;
            }
            else
            {
                // A fresh random value is requested for each attempt and then given to the key
                // check, so it must be fetched first.
                string sRandom = GlobalCommon.Device.RequestRandomNum();
                // The result is written to the shared flag even on failure, so a wrong attempt
                // clears an earlier true.
                GlobalCommon.connectedInfo.IsPasswordRight = GlobalCommon.Device.RequestCheckKey(value, sRandom);
                if (GlobalCommon.connectedInfo.IsPasswordRight)
                {
                    // Setting DialogResult closes the dialog; on failure it stays open so the user
                    // can retry.
                    DialogResult = true;
                }
                else
                {
                    info.Text = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DevicePassword", "InvaildPassword").ToString();
                    info.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Enter calls the confirm handler with null arguments, which is fine because that handler
        /// never reads them.
        /// </summary>
        private void txtPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                btn_Confirm_Click(null, null);
            }
        }
    }
}
