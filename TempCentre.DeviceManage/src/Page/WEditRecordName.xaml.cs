/*
 * Modal dialog for renaming a record. Each edit strips the characters \ / | * ? " < > : and
 * rejects any text over 50 characters by restoring the last accepted text. Confirm and Cancel set
 * DialogResult, and the edited name stays in txtRecordName for the code that opened the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.Parts.Control;


namespace TempCentre.DeviceManage.Page
{
    public partial class WEditRecordName : System.Windows.Window
    {   
        /// <summary>
        /// Last text that passed the 50-character check; it is restored whenever an edit makes the
        /// text longer than that.
        /// </summary>
        private string oldConfigDescription = "";
        public WEditRecordName()
        {
            InitializeComponent();
            this.Title = DordaRelCommon.Localization.ThemResExt.GetThemeRes("Rightdata", "EditRecordName").ToString();
        }
        /// <summary>
        /// Prefills the box with the current name so the user edits it rather than retyping it.
        /// </summary>
        public WEditRecordName(string RecordName )
        {
            InitializeComponent();
            this.txtRecordName.Text = RecordName ;
            this.Title = DordaRelCommon.Localization.ThemResExt.GetThemeRes("Rightdata", "EditRecordName").ToString();
        }

        /// <summary>
        /// Each Replace assigns Text, which raises TextChanged again, so the nested call runs on
        /// the already cleaned text. Typing a*b:c leaves abc.
        /// </summary>
        private void txtRecordName_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox b = sender as TextBox;
            if (b != null)
            {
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
                // The length check runs after the stripping, so removed characters don't count.
                // Pasting 60 characters into a 10-character name restores the 10-character text,
                // and the stored copy is updated only when the result is 50 characters or fewer.
                if (b.Text.Length > 50)
                {
                    b.Text = oldConfigDescription;                   
                }else
                    oldConfigDescription = b.Text;
            }
        }

        /// <summary>
        /// Closes the dialog and reports true, so the caller knows to apply the name in the box.
        /// </summary>
        private void btn_Confirm_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
