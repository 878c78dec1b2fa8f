using System.Windows;
using System.Windows.Controls;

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
    }
}
