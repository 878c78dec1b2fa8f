using System.Windows;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Options.xaml 的交互逻辑: its DataContext, an OptionsViewModel, is set by the main window.
    /// </summary>
    public partial class Options : Window
    {
        public Options()
        {
            InitializeComponent();
            GlobalCommon.AppTimer_WindowEvent(this);
        }
    }
}
