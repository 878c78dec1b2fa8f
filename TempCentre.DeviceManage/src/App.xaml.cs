using System;
using System.IO;
using System.Security.Principal;
using System.Windows;
using DordaRelCommon;
using TempCentre.DeviceManage.Page;
using TempCentre.DeviceManage.ViewModels;
using TempSenCommon;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// App.xaml 的交互逻辑: the settings, the sign-in, then the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // 数据目录, 数据库
            GlobalCommon.DataPach = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TempCentre");
            Directory.CreateDirectory(GlobalCommon.DataPach);
            SQLiteHelper.DataBasePath = Path.Combine(GlobalCommon.DataPach, "TempCentre.db");
            // 版本: the edition the user set ("Enable 21 CFR" writes TempCentreVersions = "1")
            GlobalCommon.RegistryPache = WindowsIdentity.GetCurrent().User.Value + @"\Software\TempCentre";
            GlobalCommon.Versions = RegistryHelper.GetRegistryValue(WRegisterRootKeyType.Users, GlobalCommon.RegistryPache, "TempCentreVersions") == "1" ? SoftwareVersions.Pro : SoftwareVersions.S;
            // The display texts are English.
            GlobalCommon.GlobalLang = "en-us";

            // 登录: the sign-in window is not the main window, so closing it must not end the program.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            if (new Login().ShowDialog() != true)
            {
                Shutdown();
                return;
            }
            GlobalCommon.GlobalProfile = GlobalCommon.GetCurrentUserProfile();
            GlobalCommon.AppTimer_Start();

            MainWindow window = new MainWindow();
            MainWindow = window;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            // 注销: the program starts again at its sign-in window.
            window.Closed += (sender, args) =>
            {
                if ((window.DataContext as MainWindowViewModel).IsLoginOutCommand)
                    System.Windows.Forms.Application.Restart();
            };
            window.Show();
        }
    }
}
