/*
 * Code-behind for a WPF user control that adds no behaviour beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// UCNull.xaml 的交互逻辑
    /// </summary>
    public partial class UCNull : UserControl
    {
        public UCNull()
        {
            // Loads the control's XAML markup; without this call its content never appears.
            InitializeComponent();
        }
    }
}
