/*
 * Relays the search box's focus and text events to commands on the AuditTrialViewModels held in
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// AuditTrialLeft.xaml 的交互逻辑
    /// </summary>
    public partial class AuditTrialLeft : UserControl
    {
        public AuditTrialLeft()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both focus handlers use one command, told apart by the string argument; a DataContext of
        /// another type makes the cast null and the call throw.
        /// </summary>
        private void Search_GotFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as AuditTrialViewModels).SearchText_FocusCommand.Execute("gotfocus");
        }

        private void Search_LostFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as AuditTrialViewModels).SearchText_FocusCommand.Execute("lostfocus");
        }

        /// <summary>
        /// Runs on every edit, passing the box's current text.
        /// </summary>
        private void Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            (this.DataContext as AuditTrialViewModels).SearchText_TextChangedCommand.Execute(Search.Text);
        }
    }
}
