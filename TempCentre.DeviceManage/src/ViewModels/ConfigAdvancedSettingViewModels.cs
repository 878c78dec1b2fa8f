/*
 * Holds the bindable state for an advanced-settings page: whether the access-key area shows,
 * whether the access key is switched on and usable, and the disable-button-stop option, with each
 * property setter raising a change notification. The loaded command finds the page's password
 * control and keeps it. The two SetConfigPdfOptionViewModelsValue overloads later fill that
 * control and the properties, one from a connected-device record and one from saved configuration
 * values. EnableCheckedCommand then keeps AccessKeyIsEnabled in step with EnableKeyIsChecked.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TempCentre.DeviceManage.Parts.Control;
using ElroTia;

namespace TempCentre.DeviceManage.ViewModels
{
    public class ConfigAdvancedSettingViewModels : NotificationObject
    {

        #region Properties 

        private ICommand _onLoaded;
        /// <summary>
        /// Null until OnLoadedCommand has run with a control that contains an element named "Pwd"
        /// of type PwdUC.
        /// </summary>
        public PwdUC pwdUc;
        private string _AccessKey;
        private bool _EnableKeyIsChecked = false;
        private bool _IsEnableAccessKey = false;
        /// <summary>
        /// Starts as true, so this option is usable until a device record sets it.
        /// </summary>
        private bool _IsEnabledDisableButtonStop = true;
        private bool _IsCheckedDisableButtonStop;
        /// <summary>
        /// Starts visible; a null device record switches it to Hidden.
        /// </summary>
        private Visibility _ShowAccessKeyVisibility = Visibility.Visible;
        private bool _AccessKeyIsEnabled = false;
        private string _AccessKeyText = "";

        #endregion

        #region 初始化
        public ICommand OnLoadedCommand
        {
            get
            {
                // Built once and cached, so every read returns the same command instance.
                if (_onLoaded == null)
                {
                    _onLoaded = new DelegateCommand<UserControl>((UC) =>
                    {
                        // FindName searches the passed control's name scope; the as-cast leaves
                        // pwdUc null if "Pwd" is missing or is not a PwdUC.
                        pwdUc = UC.FindName("Pwd") as PwdUC;
                    });
                }
                return _onLoaded;
            }
        }

        #endregion

        #region Public Properties

        public string AccessKey
        {
            get { return _AccessKey; }
            set { _AccessKey = value; RaisePropertyChanged("AccessKey"); }
        }

        public bool EnableKeyIsChecked
        {
            get { return _EnableKeyIsChecked; }
            set { _EnableKeyIsChecked = value; RaisePropertyChanged("EnableKeyIsChecked"); }
        }

        public bool IsEnableAccessKey
        {
            get { return _IsEnableAccessKey; }
            set { _IsEnableAccessKey = value; RaisePropertyChanged("IsEnableAccessKey"); }
        }

        public bool IsEnabledDisableButtonStop
        {
            get { return _IsEnabledDisableButtonStop; }
            set { _IsEnabledDisableButtonStop = value; RaisePropertyChanged("IsEnabledDisableButtonStop"); }
        }

        public bool IsCheckedDisableButtonStop
        {
            get { return _IsCheckedDisableButtonStop; }
            set { _IsCheckedDisableButtonStop = value; RaisePropertyChanged("IsCheckedDisableButtonStop"); }
        }


        public Visibility ShowAccessKeyVisibility
        {
            get { return _ShowAccessKeyVisibility; }
            set { _ShowAccessKeyVisibility = value; RaisePropertyChanged("ShowAccessKeyVisibility"); }
        }

        public bool AccessKeyIsEnabled
        {
            get { return _AccessKeyIsEnabled; }
            set { _AccessKeyIsEnabled = value; RaisePropertyChanged("AccessKeyIsEnabled"); }
        }

        public string AccessKeyText
        {
            get { return _AccessKeyText; }
            set { _AccessKeyText = value; RaisePropertyChanged("AccessKeyText"); }
        }


        #endregion

        #region  设置ConfigPdfOptionViewModels属性值：来源HID选择设备页面

        /// <summary>
        /// Applies a connected-device record; with no device, the access-key settings are cleared
        /// and hidden, while IsEnabledDisableButtonStop and the password control keep their values.
        /// </summary>
        public void SetConfigPdfOptionViewModelsValue(ConnectedInfo Info)
        { 
            if (Info == null)
            {
                // 访问权限设置
                AccessKeyText = "";
                // EnableKeyIsChecked and AccessKeyIsEnabled follow IsPasswordRight, so a wrong
                // password unchecks the access key and makes it unusable.
                EnableKeyIsChecked = false;
                AccessKeyIsEnabled = false;
                ShowAccessKeyVisibility = Visibility.Hidden;
                return;
            }
            // 是否显示访问权限控件
            if (Info.IsShowAccessKey)
                ShowAccessKeyVisibility = Visibility.Visible;
            else
                ShowAccessKeyVisibility = Visibility.Hidden;

            // 密码正确
            if (Info.IsPasswordRight)
            {
                // 显示密码
                pwdUc.Text = Info.DevicePassword;
            }

            // 开启配置访问权限
            EnableKeyIsChecked = Info.IsPasswordRight;

            //配置访问权限
            AccessKeyIsEnabled = Info.IsPasswordRight;

            //禁用按键停止
            IsEnabledDisableButtonStop = Info.IsDisableButtonStop;
        }

        #endregion
        #region  设置ConfigPdfOptionViewModels属性值：来源配置详细页面
        /// <summary>
        /// Applies saved configuration values and sets the checked state of disable-button-stop,
        /// not its enabled state as the device overload does.
        /// </summary>
        public void SetConfigPdfOptionViewModelsValue(bool IsDisableButtonStop, bool EnableKeyChecked, string cfgPwd)
        {
            //禁用按键--按键禁止
            IsCheckedDisableButtonStop = IsDisableButtonStop;
            // Only a true value is copied here, so false leaves AccessKeyIsEnabled as it was; only
            // EnableKeyIsChecked is cleared.
            if (EnableKeyChecked)
            {
                AccessKeyIsEnabled = EnableKeyChecked;
            }
            //开启配置访问权限
            EnableKeyIsChecked = EnableKeyChecked;
            //密码
            if (pwdUc != null)
            {
                // A null, empty or whitespace password writes a run of spaces to the control
                // rather than the given value.
                if (!string.IsNullOrWhiteSpace(cfgPwd))
                {
                    pwdUc.Text = cfgPwd;
                }
                else
                {
                    pwdUc.Text = "      ";
                }
            }
        }
        #endregion
        #region 开启配置权限命令
        public ICommand EnableCheckedCommand
        {
            get
            {
                // Reads EnableKeyIsChecked when it runs and copies it into AccessKeyIsEnabled, so
                // the access-key input follows the checkbox; a new command object is created on
                // each read of this property.
                return new DelegateCommand(() =>
                {
                    if (EnableKeyIsChecked)
                    {
                        AccessKeyIsEnabled = true;
                    }
                    else
                    {
                        AccessKeyIsEnabled = false;
                    }
                });
            }
        }

        #endregion

    }
}
