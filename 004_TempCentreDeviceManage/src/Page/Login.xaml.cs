using System.Windows;
using TempCentre.BLL;
using TempCentre.Model;
using DordaRelCommon.Localization;
using DordaRelCommon;


namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class Login : Window
    {
        /// <summary>
        /// Username goes in a TextBox, and the password goes in a PasswordBox, which keeps it
        /// masked.
        /// </summary>
        public Login()
        {
            InitializeComponent();
        }
    }
}
