using System.Windows;
using System.Windows.Controls;
using TempCentre.Model;
using TempCentre.BLL;
using System.Windows.Controls.Primitives;
namespace TempCentre.DeviceManage.Parts.Options
{
    /// <summary>
    /// Report Setting Control - This hosts the UI for Report Setting
    /// </summary>
    public partial class ReportSetting : UserControl
    {
        public ReportSetting()
        {            
            // InitializeComponent must run before any element declared in the XAML is referenced.
            InitializeComponent();
        }
    }
}
