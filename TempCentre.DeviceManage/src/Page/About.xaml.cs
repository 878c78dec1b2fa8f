/*
 * Shows the application's current version and lets the user switch automatic updating on or off.
 * The constructor fills the labels through DataBind. Each click on the update button inverts the
 * stored flag through AutoUpdate.Updater and then calls DataBind again, so the button text follows
 * the new state.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            DataBind();
            this.DataContext = new AboutViewModel();
            btnSetPro.Content = TempSenCommon.Localization.ThemResExt.GetThemeRes("AutoUpdater", "SetProTitle").ToString();

            // The button gets its localized caption but starts hidden.
            btnSetPro.Visibility = Visibility.Hidden;
        }

        public void DataBind()
        {
            var info = AutoUpdate.Updater.GetCentreInfo();

            this.CurrentVersion.Text = info.CurrentVersion.ToString();
            // The caption offers the opposite of the current state: while auto update is on it
            // shows "NotAutoUpdate", and while it is off it shows "StartAutoUpdate".
            this.BtnCheckUpdate.Content = TempSenCommon.Localization.ThemResExt.GetThemeRes("AutoUpdater", info.IsAutoUpdater ? "NotAutoUpdate" : "StartAutoUpdate").ToString();
        }

        private void BtnCheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            // The stored state is read fresh, so the toggle goes by Updater's flag rather than by
            // the button text.
            var info = AutoUpdate.Updater.GetCentreInfo();
            AutoUpdate.Updater.UpdateStat(!info.IsAutoUpdater);
            DataBind();
        }

        private void btnSetPro_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
