/*
 * Code-behind for the user rights view, forwarding list selection changes to the shared
 * AdministrationViewModel.
 */
using System.Windows;
using System.Windows.Controls;

using TempCentre.DeviceManage.ViewModels;
using TempCentre.Model;

namespace TempCentre.DeviceManage.Parts.Administration
{
    /// <summary>
    /// UserRights.xaml 的交互逻辑
    /// </summary>
    public partial class UserRights : UserControl
    {
        public UserRights()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the account and meanings views, this passes the UserList control itself as the
        /// URSelectionChanged parameter.
        /// </summary>
        private void UserList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (this.DataContext as AdministrationViewModel).URSelectionChanged.Execute(UserList);
        }
    }
}
