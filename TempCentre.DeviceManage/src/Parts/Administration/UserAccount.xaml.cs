/*
 * Code-behind for the user account list. It forwards selection changes in the list to the
 * SelectionChanged command of the AdministrationViewModel set as DataContext, with G as the
 * parameter.
 */
using System.Windows;
using System.Windows.Controls;

using TempCentre.DeviceManage.ViewModels;
using TempCentre.Model;

namespace TempCentre.DeviceManage.Parts.Administration
{

    /// <summary>
    /// Interaction logic for UserAccount.xaml
    /// </summary>
    public partial class UserAccount : UserControl
    {
        public UserAccount()
        {
            InitializeComponent();
        }

        private void UserList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (this.DataContext as AdministrationViewModel).SelectionChanged.Execute(G);
        }
    }
}
