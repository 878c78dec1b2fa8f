using System.ComponentModel;
using System.Windows;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑: the menu and the four views; MainWindowViewModel does the work.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Clicks and keys in the main window restart the inactivity lock, as in the other windows.
            GlobalCommon.AppTimer_WindowEvent(this);
        }

        private void Win_Closing(object sender, CancelEventArgs e)
        {
            (this.DataContext as MainWindowViewModel).OnClosingCommand.Execute(e);
        }

        private void Win_Closed(object sender, System.EventArgs e)
        {
            (this.DataContext as MainWindowViewModel).UnregisterNotification();
        }
    }
}
