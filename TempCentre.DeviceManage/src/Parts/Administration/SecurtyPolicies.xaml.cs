/*
 * Keeps three numeric text boxes valid by reverting any edit that fails a pattern back to the last
 * accepted text, which each box stores in its own field. An emptied box is left alone while the
 * user edits and is refilled with the last accepted text when it loses focus. While the stored
 * value is blank, the first non-empty text is adopted without checking.
 */
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace TempCentre.DeviceManage.Parts.Administration
{
    /// <summary>
    /// SecurtyPolicies.xaml 的交互逻辑
    /// </summary>
    public partial class SecurtyPolicies : UserControl
    {
        public SecurtyPolicies()
        {
            InitializeComponent();
        }
       
        /// <summary>
        /// Last accepted lock value. It stays blank until the box first holds text.
        /// </summary>
        private string oldTxtLockText = "";
        private void txtLock_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            string newText = txt.Text;
            if (txt.Text.Length == 0) return;
            if (string.IsNullOrWhiteSpace(oldTxtLockText))
            {
                oldTxtLockText = newText;
            }

            // Assigning txt.Text below fires TextChanged again; the text then equals the stored
            // value, and this return ends that re-entry.
            if (oldTxtLockText == newText)
            {
                return;
            }
            // Only a single digit 0–9 passes, so typing "12" after "1" reverts the box to "1".
            if (!Regex.IsMatch(newText, @"^[0-9]{1}$"))
            {
                txt.Text = oldTxtLockText;
            }
            else
            {
                oldTxtLockText = newText;
            }
            // Places the caret after the last character, including after a revert.
            txt.SelectionStart = txt.Text.Length;
        }

        private void txtLock_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            // Refills a box left empty with the last accepted value.
            if (txt.Text.Length == 0) txt.Text = oldTxtLockText;
        }

        private string oldTxtLogoutText = "";
        private void txtLogout_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            string newText = txt.Text;
            if (txt.Text.Length == 0) return;
            if (string.IsNullOrWhiteSpace(oldTxtLogoutText))
            {
                oldTxtLogoutText = newText;
            }

            if (oldTxtLogoutText == newText)
            {
                return;
            }

            // Accepts 0–999 without leading zeros: "0" and "120" pass, while "05" and "1000" are
            // rejected.
            if (!Regex.IsMatch(newText, @"^([0-9]{1}|[1-9]{1}[0-9]{1}|[1-9]{1}[0-9]{1,2})$"))
            {
                txt.Text = oldTxtLogoutText;
            }
            else
            {
                oldTxtLogoutText = newText;
            }
            txt.SelectionStart = txt.Text.Length;
        }

        private void txtLogout_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt.Text.Length == 0) txt.Text = oldTxtLogoutText;
        }

        private string oldTxtPasswordText = "";
        private void txtPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            string newText = txt.Text;
            if (txt.Text.Length == 0) return;
            if (string.IsNullOrWhiteSpace(oldTxtPasswordText))
            {
                oldTxtPasswordText = newText;
            }

            if (oldTxtPasswordText == newText)
            {
                return;
            }

            // Same 0–999 rule as the logout box.
            if (!Regex.IsMatch(newText, @"^([0-9]{1}|[1-9]{1}[0-9]{1}|[1-9]{1}[0-9]{1,2})$"))
            {
                txt.Text = oldTxtPasswordText;
            }
            else
            {
                oldTxtPasswordText = newText;
            }
            txt.SelectionStart = txt.Text.Length;
        }
        private void txtPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt.Text.Length == 0) txt.Text = oldTxtPasswordText;
        }
    }
}
