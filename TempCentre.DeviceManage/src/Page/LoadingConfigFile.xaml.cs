/*
 * WPF window that is its own binding source: the constructor loads the XAML, sets DataContext to
 * itself and sets a localized title. IsReady, its one bindable flag, raises PropertyChanged only
 * on a real change.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TempCentre.BLL;
using TempCentre.Model;
using TempCentre.DeviceManage.Parts;
using DordaRelCommon.Localization;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// LoadingConfigFile.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingConfigFile : Window, INotifyPropertyChanged
    {
        public LoadingConfigFile()
        {
            this.InitializeComponent();
            // Set before any IsReady change so that XAML bindings resolve against this window.
            this.DataContext = this;
            InitController();
        }
        #region Properties

        bool _IsReady = false;
        public bool IsReady
        {
            get
            {
                return _IsReady;
            }
            set
            {
                // Skipping equal values avoids needless change notifications.
                if (value != _IsReady)
                {
                    _IsReady = value;
                    OnPropertyChanged("IsReady");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #region Controller
        private void InitController()
        {
            this.Title = ThemResExt.GetThemeRes("Rightdata", "Load").ToString();
        }
        #endregion 
    }
}
