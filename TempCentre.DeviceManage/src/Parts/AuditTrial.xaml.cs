using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// AuditTrial.xaml 的交互逻辑
    /// </summary>
    public partial class AuditTrial : UserControl
    {
        public AuditTrial()
        {
            // Loads the markup; the listViewer border field stays null until this call returns.
            InitializeComponent();
        }

        /// <summary>
        /// The pager has already written the new page into PageIndex (two-way binding).
        /// </summary>
        private void Paging_PageChanged(object sender, Control.PageChangedEventArgs e)
        {
            (this.DataContext as AuditTrialViewModels).PageingCommand.Execute(null);
        }
    }
}
