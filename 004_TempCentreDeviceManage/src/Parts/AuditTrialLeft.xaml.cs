using System.Windows;
using System.Windows.Controls;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// AuditTrialLeft.xaml 的交互逻辑
    /// </summary>
    public partial class AuditTrialLeft : UserControl
    {
        public AuditTrialLeft()
        {
            // Loads the markup; the Search text box field is null before this runs.
            InitializeComponent();
        }
    }
}
