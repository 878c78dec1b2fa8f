using System.Windows;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Signing a record: the signed-in user gives the password, then ticks the meaning of the
    /// signature. True when a meaning was ticked and Sign pressed; the caller
    /// (RightdataViewModel.SignDataCommand) then stores the signature.
    /// </summary>
    public partial class SignatureData : Window
    {
        public SignatureData()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SignatureDataViewModel viewModel = DataContext as SignatureDataViewModel;
            viewModel.OnLoadedCommand.Execute(this);
        }

        /// <summary>
        /// A PasswordBox cannot be bound, so the password is handed to the view model as it is typed.
        /// </summary>
        private void txtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            SignatureDataViewModel viewModel = DataContext as SignatureDataViewModel;
            viewModel.PasswordValue = txtPassword.Password;
        }
    }
}
