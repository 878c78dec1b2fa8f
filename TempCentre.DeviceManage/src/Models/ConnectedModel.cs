using System.Threading;
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;
using DordaRelCommon.Localization;
using ElroTia;
using TempCentre.DeviceManage.Page;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// 连接状态: the status line of the logger plugged in (Parts/Connected, one on the Read page and one on the
    /// Config page), and the firmware update of that logger with its progress in the same line.
    /// </summary>
    public class ConnectedModel : NotificationObject
    {
        private string _Message = "";
        private string _StrStateValue = "";
        private Visibility _VisibilityTip3 = Visibility.Collapsed;

        /// <summary>The status line: the logger's name, serial number and status, or the firmware update's progress.</summary>
        public string Message
        {
            get { return _Message; }
            set { _Message = value; RaisePropertyChanged("Message"); }
        }

        /// <summary>The logger's status text ("ShowDevice" texts; "Bootload" for the bootloader); "" without a logger.</summary>
        public string StrStateValue
        {
            get { return _StrStateValue; }
            set { _StrStateValue = value; RaisePropertyChanged("StrStateValue"); }
        }

        /// <summary>Whether the part shows its third tip (the Config page's part does).</summary>
        public Visibility VisibilityTip3
        {
            get { return _VisibilityTip3; }
            set { _VisibilityTip3 = value; RaisePropertyChanged("VisibilityTip3"); }
        }

        /// <summary>
        /// Shows the logger plugged in: its name and serial number, with its status when showState is true; a blank
        /// line when Info is null. With updateCalibration true the calibration window of a model with calibration
        /// support is given the new logger's information too.
        /// </summary>
        public void SetModelVale(ConnectedInfo Info, Calibration calibration, bool showState, bool updateCalibration)
        {
            if (Info == null)
            {
                StrStateValue = "";
                Message = "";
                return;
            }
            StrStateValue = Info.CurrentStatus;
            Message = Info.ProductName + " " + Info.SerialNumber + (showState ? " " + StrStateValue : "");
            if (updateCalibration && calibration != null && Info.IsCalibration)
            {
                CalibrationViewModel model = calibration.DataContext as CalibrationViewModel;
                if (model != null)
                    model.SetConnectedInfo(Info);
            }
        }

        /// <summary>
        /// After a firmware file was loaded and verified (Page/LoadFirmware, GlobalCommon.firwareObj): shows which
        /// firmware it is and writes it to the logger plugged in (UpdateDeviceMethod).
        /// </summary>
        public void SetModelFirmWareUpdateInfo()
        {
            FrimwareObject obj = GlobalCommon.firwareObj;
            if (obj == null)
                return;
            Message = ThemResExt.GetThemeRes("UpdateFirmware", "LoadFirmware").ToString() + ": " + obj.firmwareVer.Devices + " " + obj.firmwareVer.Firmware;
            UpdateDeviceMethod();
        }

        /// <summary>
        /// Writes the loaded firmware (GlobalCommon.firwareObj) to the logger plugged in, in the background
        /// (ObjectManage.DeviceUpdateWrite), and shows its progress (GetProgress, in percent) until the logger
        /// reports the update completed (GetUpdateStatus) or is removed. The firmware is then forgotten.
        /// Nothing happens without a loaded firmware or a logger.
        /// </summary>
        public void UpdateDeviceMethod()
        {
            FrimwareObject obj = GlobalCommon.firwareObj;
            if (obj == null || ObjectManage.DeviceNew == null)
                return;
            string title = ThemResExt.GetThemeRes("UpdateFirmware", "LoadFirmware").ToString() + ": ";
            Thread thread = new Thread(() =>
            {
                if (!ObjectManage.DeviceUpdateWrite(obj))
                {
                    Message = title + ThemResExt.GetThemeRes("UpdateFirmware", "Error").ToString();
                    return;
                }
                while (!ObjectManage.GetUpdateStatus() && ObjectManage.DeviceNew != null)
                {
                    Message = title + (int)ObjectManage.GetProgress() + "%";
                    Thread.Sleep(100);
                }
                Message = title + (int)ObjectManage.GetProgress() + "%";
                GlobalCommon.firwareObj = null;
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
