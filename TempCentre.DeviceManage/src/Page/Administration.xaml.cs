/*
 * Window that hands its startup work to its view model: on Loaded it casts DataContext to
 * AdministrationViewModel and runs the winLoaded command with UserAccount.G. The DataContext must
 * already be that type, because the as-cast yields null otherwise and the call throws.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Administration.xaml 的交互逻辑
    /// </summary>
    public partial class Administration : Window
    {
        public Administration()
        {
            InitializeComponent();
            GlobalCommon.AppTimer_WindowEvent(this);
        }

        private void W_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as AdministrationViewModel).winLoaded.Execute(UserAccount.G);
        }
    }
}
