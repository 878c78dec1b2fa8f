/*
 * Holds application-wide static state for the device manager: the logged-in user, software
 * edition, security policy, connected device, language and profile, several of them loaded lazily
 * on first read. Device ID checks sort devices into groups by fixed ID lists that callers use to
 * choose symbol, firmware and violation-calculation behaviour. In the Pro edition, AppTimer_Start
 * builds an inactivity DispatcherTimer that locks the app by showing the Login dialog.
 * AppTimer_WindowEvent hooks a window's mouse and key previews to AppTimer_ReStart, which resets
 * that countdown. Permission checks read the user's right string through the BLL, and both checks
 * grant everything outside Pro.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
namespace TempCentre.DeviceManage
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Threading;

    using TempCentre.DeviceManage.Page;
    using TempCentre.Model;
    using ElroTia;

    using Utils = TempSenCommon.Utils;

    /// <summary>
    ///     全局 公共类
    /// </summary>
    public class GlobalCommon
    {
        /// <summary>
        /// 记录设备路径
        /// </summary>
        public static string DataPach { get; set; }
        private static bool isRemoveDevice = false;
        private static UserInfo user=new UserInfo();
        private static bool _IsLockWindow = false;
        private static readonly string RightsPath = Path.Combine(Directory.GetCurrentDirectory(), "Rights.xml");
        public static int WindowType { get; set; }
        /// <summary>
        /// True only when Versions is Pro; this gates the inactivity lock and both permission
        /// checks.
        /// </summary>
        public static bool isPro
        {
            get {
                if (GlobalCommon.Versions == SoftwareVersions.Pro) return true;
                else return false;
            }
        }

        /// <summary>
        /// 记录用户是否以修改了数据
        /// </summary>
        public static bool IsNewModifyData = false;
        /// <summary>
        /// 记录当前打开的Firware对象 
        /// </summary>
        public static FrimwareObject firwareObj = null;

        

        /// <summary>
        /// Checks the currently connected device and returns false when nothing is connected.
        /// </summary>
        public static bool ifReplaceGtSymbol() {
            if (GlobalCommon.connectedInfo == null) return false;
            else return ifReplaceGtSymbol(connectedInfo.DeviceID);
        }
        public static bool ifReplaceGtSymbol(int DeviceID)
        {
            int deviceIDs = DeviceID;
            if (string.IsNullOrWhiteSpace(deviceIDs.ToString())) return false;           
            // Only the listed IDs give true; for example 212 gives true and 209 gives false.
            if (deviceIDs == 105
                || deviceIDs == 106
                || deviceIDs == 107
                || deviceIDs == 108
                || deviceIDs == 205
                || deviceIDs == 206
                || deviceIDs == 207
                || deviceIDs == 208
                || deviceIDs == 212
                || deviceIDs == 213
                || deviceIDs == 215
                || deviceIDs == 216
                || deviceIDs == 217
                || deviceIDs == 218
                ) return true;
            else return false;
        }

        public static bool ifReplaceGtSymbol(ISuperDevice _device)
        {
            if (_device == null) return false;
            return ifReplaceGtSymbol(_device.DeviceID);
        }

        /// <summary>
        /// The double negation makes this true when the connected ID is one of 205–208, 215–217, or
        /// 218; for example 216 gives true and 212 gives false. It returns false with no
        /// connection.
        /// </summary>
        public static bool ifUpdateFirmware() {
            if (connectedInfo == null) return false;
            if (!(connectedInfo.DeviceID != 205 &&
                connectedInfo.DeviceID != 206 &&
                connectedInfo.DeviceID != 207 &&
                connectedInfo.DeviceID != 208 &&
                connectedInfo.DeviceID != 215 &&
                connectedInfo.DeviceID != 216 &&
                connectedInfo.DeviceID != 217)
                || connectedInfo.DeviceID == 218) return true;
            else return false;
        }  
        /// <summary>
        /// True for 205–208, for 215–218, or for 212; for example 212 gives true and 105 gives
        /// false.
        /// </summary>
        public static bool ifNewCalculateViolationFun(ISuperDevice _device) {
            if (_device == null) return false;
            if (!(_device.DeviceID != 205 &&
                _device.DeviceID != 206 &&
                _device.DeviceID != 207 &&
                _device.DeviceID != 208 &&
                _device.DeviceID != 215 &&
                _device.DeviceID != 216 &&
                _device.DeviceID != 217 &&
                _device.DeviceID != 218) ||
                _device.DeviceID == 212) return true;
            else return false;
        }
     
        /// <summary>
        ///     当前语言环境 enUS、zhCN
        /// </summary>
        public static string GlobalLang { get; set; }

        /// <summary>
        ///     注册文件目录
        /// </summary>
        public static string RegistryPache { get; set; }

        #region 从配置文件读取超时时间

        private static int _TimeOut;

        public static int TimeOut
        {
            get
            {
                // Zero means "not loaded yet", so a configured value of 0 is read again from the
                // config on every access.
                if (_TimeOut == 0)
                {
                    var ConfigStr = ConfigurationManager.AppSettings["TimeOut"];
                    // A missing key gives 30; non-numeric text makes Convert.ToInt32 throw a
                    // FormatException on each access.
                    _TimeOut = ConfigStr == null ? 30 : Convert.ToInt32(ConfigStr);
                }

                return _TimeOut;
            }
        }
        #endregion

        /// <summary>
        ///     仪器数据读取超时时间
        /// </summary>
        public static string LoggerReadTime { set; get; }

        public static bool IsRemoveDevice
        {
            get
            {
                return isRemoveDevice;
            }
            set
            {
                isRemoveDevice = value;
            }
        }

        //  公用的字符串
        public const string UserTempSen = "TempSen";
        public const string TempSenPWD = "<PASSWORD>";
        public const string UserSystem = "System";
        public const string SystemPWD = "<PASSWORD>";
        public const int MaxDigitalSignatureCount = 200;

        /// <summary>
        /// 刷新时是否锁住窗口
        /// </summary>
        public static bool IsLockWindow
        {
            get
            {
                return _IsLockWindow;
            }
            set
            {
                _IsLockWindow = value;
            }
        }


        private static Policy policy;

        public static Policy Policy
        {
            get
            {
                // Loaded once from the BLL; assigning null through the setter makes the next read
                // load it again.
                if (policy == null)
                {
                    var policyBLL = new TempCentre.BLL.Policy();
                    policy = policyBLL.GetModel();
                }
                return policy;
            }

            set { policy = value; }
        }

      
        private static DispatcherTimer _AppTimer;
       

        /// <summary>
        /// 应用程序不操作 超时锁定窗口
        /// </summary>
        public static void AppTimer_Start()
        {
            // Editions other than Pro have no inactivity lock.
            if (!isPro) return;
            // The Tick handler is added only when the timer is created, so calling this again keeps
            // one handler and one timeout opens the lock dialog once.
            if (_AppTimer == null)
            {
                _AppTimer = new DispatcherTimer();
                _AppTimer.Tick += (sender, e) =>
                {
                    // The timer is stopped while the modal dialog is open, so further ticks can't
                    // stack more lock dialogs.
                    _AppTimer.Stop();
                    var login = new Login();
                    // Set before ShowDialog so the Login window can tell it is being opened as a
                    // lock screen.
                    IsLockWindow = true;
                    // The username is fixed to the current account, so only the same user can
                    // unlock.
                    login.txtUsername.IsEnabled = false;
                    login.txtUsername.Text = User.Account;
                    login.ShowDialog();
                    // Restarts the countdown after the dialog closes.
                    _AppTimer.Start();
                };
            }

            // InactivityTime is in minutes; for example 15 gives a 15-minute interval. A value of
            // 0 or less leaves the timer unstarted.
            if (Policy.InactivityTime > 0)
            {
                _AppTimer.Interval = new TimeSpan(0, Policy.InactivityTime, 0);
                // Stopping before starting resets the elapsed time, so the countdown begins fresh.
                _AppTimer.Stop();
                _AppTimer.Start();
            }
        }

        /// <summary>
        /// 注册window事件
        /// </summary>
        public static void AppTimer_WindowEvent(Window window)
        {
            if (!isPro) return;
            // Preview events tunnel down from the window, so a click or key anywhere in it resets
            // the countdown even when a child control handles the event.
            window.PreviewMouseLeftButtonDown += (sender, e) =>
            {
                AppTimer_ReStart();
            };

            window.PreviewKeyDown += (sender, e) =>
            {
                AppTimer_ReStart();
            };
        }

        /// <summary>
        ///  重启实例
        /// </summary>
        public static void AppTimer_ReStart()
        {
            if (!isPro) return;
            // A policy with no inactivity time disables the lock until the next call to
            // AppTimer_Start.
            if (Policy.InactivityTime<=0)
            {
                // The running timer is stopped before it is dropped, so the lock no longer fires.
                if (_AppTimer != null) _AppTimer.Stop();
                _AppTimer = null;
                return;
            }
               

            _AppTimer = _AppTimer ?? new DispatcherTimer();
            _AppTimer.Stop();
            // 重启
            if ((int)_AppTimer.Interval.TotalMinutes != Policy.InactivityTime)
            {
                _AppTimer.Interval = new TimeSpan(0, Policy.InactivityTime, 0);
            }
            // The Stop above plus this Start restarts the full interval after each user action.
            _AppTimer.Start();
        }

        /// <summary>
        /// 软件版本 Lite, Basic, Pro
        /// </summary>
        private static SoftwareVersions _version;
        public static SoftwareVersions Versions { get { return _version; }set { _version = value; } }
        /// <summary>
        /// Login窗体是否连接设备完成标识
        /// </summary>
        private static bool isConnectCompleted; 
        public static bool IsConnectCompleted { get { return isConnectCompleted; }set { isConnectCompleted = value; } }
        /// <summary>
        /// 主窗体Login窗体是否连接设备完成标识
        /// </summary>
        private static bool isConnectCompletedUI; 
        public static bool IsConnectCompletedUI { get { return isConnectCompletedUI; }set { isConnectCompletedUI = value; } }
        /// <summary>
        /// 登录的用户对象
        /// </summary>
        public static UserInfo User { get { return user; } set { user = value; } }


        private static UserProfile _GlobalProfile;
        public static UserProfile GlobalProfile {
            get {
                // Built on first read for the current User; changing User later keeps the cached
                // profile until the property is set to null.
                if (_GlobalProfile == null) _GlobalProfile = GetCurrentUserProfile();
                return _GlobalProfile;
            }
            set {
                _GlobalProfile = value;
            }
        }

        public static bool ISauthority(string authorityType) {
            bool Isauthority = false;
            if (isPro)
            {
                var bll = new TempCentre.BLL.UserRight();
                var read = bll.GetModel(User.Userid);
                // Contains is a substring test on the stored right string; unlike GetUserRight,
                // the built-in accounts get no bypass here.
                if (read.Right.Contains(authorityType)) Isauthority = true;
            }
            else {
                // Outside Pro every authority is granted.
                Isauthority = true;
            }
            return Isauthority;
        }

        public static UserProfile GetCurrentUserProfile() {
            TempCentre.BLL.UserProfile userProfileBLL = new TempCentre.BLL.UserProfile();
            UserProfile result = userProfileBLL.GetProfileByUserName(User.Userid);
            // A user with no stored profile gets a default one, with the culture's decimal symbol
            // and the built-in logo.
            if (result == null) {
                result = new UserProfile();
                result.symbol = Getsymbol();
                result.Logo = Utils.CopyToBinary(TempCentre.DeviceManage.Properties.Resources.u616);
            }
            return result;
        }
        public static string Getsymbol() {
            string symbol = ".";
            // Formats 10.2 under the current culture to detect its decimal separator; "10.2"
            // yields "." and "10,2" yields ",".
            string temp10_2 = 10.2.ToString("0.0");
            if (temp10_2.IndexOf(".") > -1) return ".";
            else if (temp10_2.IndexOf(",") > -1) return ",";
            else return symbol;
        }
       

        /// <summary>
        /// 添加一个临时变量，防止报错
        /// </summary>
        public static ISuperDevice tempDevice { get; set; }
        
        private static ISuperDevice _SuperDevice;
        public static ISuperDevice Device
        {
            get { return _SuperDevice; }
            set
            {
                _SuperDevice = value;
            }
        }
        public static bool IsCompare { get; set; }
       

        private static List<ISuperDevice> _SuperDevicelis;
        public static List<ISuperDevice> Devicelist
        {
            get { return _SuperDevicelis; }
            set
            {
                _SuperDevicelis = value;
            }
        }

        private static ConnectedInfo _Info;

        public static ConnectedInfo connectedInfo
        {
            get { return _Info; }
            set
            {
                _Info = value;
            }
        }
        public static bool GetUserRight(string opt) {
            bool flag = true;
            if (!isPro) return flag;

            // ToLower on both sides makes the match case-insensitive, so "SYSTEM" counts as the
            // System account.
            bool isTempSen = User.Account.ToLower()== UserTempSen.ToLower();
            bool isSystem = User.Account.ToLower() == UserSystem.ToLower();
            // Both built-in accounts skip the database lookup and are always granted in Pro.
            if (isTempSen | isSystem) return flag;


            TempCentre.BLL.UserRight bll = new TempCentre.BLL.UserRight();
            TempCentre.Model.UserRight model = bll.GetModel(User.Userid);
            string right = opt;
            // Substring test, so the right is granted when opt appears anywhere in the user's
            // right string.
            if (!model.Right.Contains(right))
            {
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// 获取错误数据
        /// </summary>
        /// <returns></returns>
        public static bool HasErrorData(List<PointKeyValue> tempList)
        {
            // The two helpers decode the "FFFF" error marker in two device formats; both results
            // are compared as strings with PointTemp.ToString().
            var errorValue200 = TempSenCommon.TempSenHelper.HexToTempValue("FFFF");
            var errorValue400 = TempSenCommon.TempSenHelper.TUXHexToTempValue("FFFF");
            // Find returns the first point matching either error value; a null list throws.
            PointKeyValue model = tempList.Find(e=>e.PointTemp.ToString()== errorValue200 || e.PointTemp.ToString() == errorValue400);
            if (model != null)
            {
                return true;
            }
            else
                return false;
        }
    }
 

}
