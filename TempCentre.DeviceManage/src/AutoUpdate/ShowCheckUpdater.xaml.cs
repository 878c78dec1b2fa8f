using System.Windows;
using DordaRelCommon.Localization;

namespace TempCentre.AutoUpdate
{
    /// <summary>
    /// ShowCheckUpdater.xaml 的交互逻辑: shows the newer version the update server offers; DialogResult
    /// true means the user wants it.
    /// </summary>
    public partial class ShowCheckUpdater : Window
    {
        public ShowCheckUpdater(UpdateVersionInfo update)
        {
            InitializeComponent();
            this.Title = ThemResExt.GetThemeRes("AutoUpdater", "NewVersionTitle").ToString();
            this.txtMessage.Text = string.Format(ThemResExt.GetThemeRes("AutoUpdater", "NewVersionMessage").ToString(), update.NewVersion, update.CurrentVersion);
        }

        private void BtnUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
