using System.Windows;
using TempCentre.BLL;
using TempCentre.DeviceManage.Entity;
using TempCentre.DeviceManage.ViewModels;
using TempCentre.Model;
using DordaRelCommon.Localization;
using TempCentre.Model.User.SerachCriteria;
using DordaRelCommon;
using DalmelioModel.Logs;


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
