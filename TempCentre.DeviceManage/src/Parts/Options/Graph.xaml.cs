/*
 * Code-behind for the graph options panel; it ties the ShowLabel check box to the check box that
 * raises the handler, enabling it only while that box is ticked.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.Model;

namespace TempCentre.DeviceManage.Parts.Options
{
    /// <summary>
    /// Graph Control - This hosts the UI for Graph options
    /// </summary>
    public partial class Graph : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Graph()
        {
            InitializeComponent();
        }

        private void ShowAlarmLimit_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox obj = (CheckBox)sender;
            // IsChecked is nullable, so an indeterminate (null) state is treated as unchecked.
            if (obj.IsChecked == true)
            {
                ShowLabel.IsEnabled = true;
            }
            else
            {
                ShowLabel.IsEnabled = false;
                // Also clears ShowLabel so it cannot stay ticked while disabled.
                ShowLabel.IsChecked = false;
            }
        }
    }
}
