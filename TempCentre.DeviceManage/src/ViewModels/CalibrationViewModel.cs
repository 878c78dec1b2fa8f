/*
 * View model for a device calibration tab, fed by SetConnectedInfo and driven by three commands.
 * SetConnectedInfo copies the connected device's calibration state into bound properties, resets
 * the renewal inputs to today and the one-year label, and builds the expiry text.
 * CalibrationCheckedCommand checks the renewal inputs when the checkbox is toggled. RenewCommand
 * turns the selected label into a day count and sends the date and period to a device object.
 * ApplyCommand opens or closes calibration on a device object, depending on the checkbox. Both
 * device commands read _Info when no global device exists, so SetConnectedInfo must run first.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using TempCentre.BLL;
using TempCentre.Model;
using DordaRelCommon;
using DordaRelCommon.Localization;
using ElroTia;
using OperationLog = TempCentre.BLL.OperationLog;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// 校准选项卡
    /// </summary>
    public class CalibrationViewModel : NotificationObject
    {
        /// <summary>
        /// 连接设备信息
        /// </summary>
        private ConnectedInfo _Info;

        /// <summary>
        /// Reads the localized title from the "Calibration" theme resources on every get; values
        /// assigned through the setter are discarded.
        /// </summary>
        public string CalibrationTitle
        {
            get { return ThemResExt.GetThemeRes("Calibration", "CalibrationTitle").ToString(); }
            set { }
        }

        public string CustomFormatString
        {
            // Keeps the text before the first space of the global date-time format, e.g.
            // "yyyy-MM-dd HH:mm:ss" gives "yyyy-MM-dd"; a format with no space is returned whole.
            get { return DordaRelCommon.GlobalCommon.GlobalProfile.DateTimeFormator.Split(' ')[0].ToString(); }
        }

        /// <summary>
        /// 设置连接记录
        /// </summary>
        /// <param name="Info">连接信息</param>
        public void SetConnectedInfo(ConnectedInfo Info)
        {
            // The field is stored even when Info is null, and the commands later read deviceType
            // and SerialNumber from it.
            this._Info = Info;
            // With null info none of the bound properties change, so they keep whatever values
            // they had before.
            if (Info != null)
            {
                // The checkbox mirrors the device's current open or closed calibration state.
                if (Info.IsOpenCalibration)
                {
                    IsCheckedCalibration = true;
                }
                else
                {
                    IsCheckedCalibration = false;
                }

                // The expiry text is shown whenever connection info is present.
                VisibilityExpireDate = Visibility.Visible;

                // The renewal controls are shown only when IsOriginalCalibration is true.
                if (Info.IsOriginalCalibration)
                {
                    VisibilityExpireBy = Visibility.Visible;
                }
                else
                {
                    VisibilityExpireBy = Visibility.Collapsed;
                }

                // Stored calibration dates earlier than 1 January 2000 are treated as absent, and
                // only the ": " prefix is shown.
                DateTime Date2000 = new DateTime(2000, 1, 1);
                // The renewal inputs are reset to today and the one-year label each time, whatever
                // period the device currently holds.
                CalibrationDate = DateTime.Now;
                CalibrationSelectedValue = ThemResExt.GetThemeRes("Calibration", "1Year").ToString();
                if (Info.CalibrationDate < Date2000)
                {
                    strExpireDate = ": ";
                }
                else
                {
                    // Expiry is the stored calibration date plus CalibrationValidPeriod days, e.g.
                    // 365 days later, formatted with the date-only part of the global format.
                    strExpireDate = ": " + Info.CalibrationDate.AddDays(Info.CalibrationValidPeriod).ToString(DordaRelCommon.GlobalCommon.GlobalProfile.DateTimeFormator.Split(' ')[0]);
                }
            }
        }

        #region Property

        /// <summary>
        /// Each setter raises PropertyChanged with a literal name, which must match the property
        /// name or bindings stop updating.
        /// </summary>
        private string _strExpireDate;
        /// <summary>
        /// 有效期到期时间文字
        /// </summary>
        public string strExpireDate
        {
            get { return _strExpireDate; }
            set
            {
                _strExpireDate = value;
                RaisePropertyChanged("strExpireDate");
            }
        }

        private Visibility _VisibilityExpireDate;
        /// <summary>
        /// 有效期到期时间文字是否可见
        /// </summary>
        public Visibility VisibilityExpireDate
        {
            get { return _VisibilityExpireDate; }
            set
            {
                _VisibilityExpireDate = value;
                RaisePropertyChanged("VisibilityExpireDate");
            }
        }

        /// <summary>
        /// Starts Visible, so the renewal controls show until SetConnectedInfo hides them.
        /// </summary>
        private Visibility _VisibilityExpireBy = Visibility.Visible;
        /// <summary>
        /// 有效期设置文字是否可见
        /// </summary>
        public Visibility VisibilityExpireBy
        {
            get { return _VisibilityExpireBy; }
            set
            {
                _VisibilityExpireBy = value;
                RaisePropertyChanged("VisibilityExpireBy");
            }
        }

        /// <summary>
        /// Nullable so the picker can be cleared; both CalibrationCheckedCommand and RenewCommand
        /// reject a missing value.
        /// </summary>
        private DateTime? _CalibrationDate;
        /// <summary>
        /// 强制校准日期
        /// </summary>
        public DateTime? CalibrationDate
        {
            get { return _CalibrationDate; }
            set
            {
                _CalibrationDate = value;
                RaisePropertyChanged("CalibrationDate");
            }
        }

        /// <summary>
        /// Built once at construction from the localized labels in 1Year, 2Year order; RenewCommand
        /// compares the selection against the same resource lookups, so these labels must stay
        /// identical.
        /// </summary>
        private List<string> _CalibrationItemsSource = new List<string> { ThemResExt.GetThemeRes("Calibration", "1Year").ToString()
                                                                        , ThemResExt.GetThemeRes("Calibration", "2Year").ToString()};
        /// <summary>
        /// 强制校准年限
        /// </summary>
        public List<string> CalibrationItemsSource
        {
            get { return _CalibrationItemsSource; }
            set
            {
                _CalibrationItemsSource = value;
                RaisePropertyChanged("CalibrationItemsSource");
            }
        }

        private string _CalibrationSelectedValue;
        /// <summary>
        /// 选择的强制校准年限
        /// </summary>
        public string CalibrationSelectedValue
        {
            get { return _CalibrationSelectedValue; }
            set
            {
                _CalibrationSelectedValue = value;
                RaisePropertyChanged("CalibrationSelectedValue");
            }
        }

        /// <summary>
        /// Set from IsOpenCalibration by SetConnectedInfo and cleared by CalibrationCheckedCommand;
        /// ApplyCommand reads it to choose between opening and closing calibration.
        /// </summary>
        private bool _IsCheckedCalibration;
        /// <summary>
        /// 设备校准是否启动
        /// </summary>
        public bool IsCheckedCalibration
        {
            get { return _IsCheckedCalibration; }
            set
            {
                _IsCheckedCalibration = value;
                RaisePropertyChanged("IsCheckedCalibration");
            }
        }

        private ICommand _CalibrationCheckedCommand;
        /// <summary>
        /// 设备校准是否启动命令
        /// </summary>
        public ICommand CalibrationCheckedCommand
        {
            get
            {
                // Created on first access and cached, so the view always binds to the same command
                // instance.
                if (_CalibrationCheckedCommand == null)
                    _CalibrationCheckedCommand = new DelegateCommand(
                        () =>
                        {
                            // A missing date or an empty selection shows a message and unchecks
                            // the box; valid input leaves the checkbox state as it is.
                            if (!CalibrationDate.HasValue || CalibrationSelectedValue == null || CalibrationSelectedValue == "")
                            {
                                Utils.ShowMessageBox(ThemResExt.GetThemeRes("Calibration", "CalibrationMessage").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                                IsCheckedCalibration = false;
                            }
                        }
                        );
                return _CalibrationCheckedCommand;
            }
        }

        private ICommand _RenewCommand;
        /// <summary>
        /// 强制校准续订命令
        /// </summary>
        public ICommand RenewCommand
        {
            get
            {
                if (_RenewCommand == null)
                    _RenewCommand = new DelegateCommand<Window>(
                      (W) =>
                      {
                          // The same input check as CalibrationCheckedCommand, but here it only
                          // shows the message and sends nothing to the device.
                          if (!CalibrationDate.HasValue || CalibrationSelectedValue == null || CalibrationSelectedValue == "")
                          {
                              Utils.ShowMessageBox(ThemResExt.GetThemeRes("Calibration", "CalibrationMessage").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                          }
                          else
                          {
                              // Labels map to days: 1Year gives 365 and 2Year gives 730; a
                              // selection matching neither label leaves 0, which is then sent as
                              // the period.
                              int CalibrationValidPeriod = 0;//有效周期
                              if (CalibrationSelectedValue == ThemResExt.GetThemeRes("Calibration", "1Year").ToString())
                              {
                                  CalibrationValidPeriod = 365;
                              }
                              else if (CalibrationSelectedValue == ThemResExt.GetThemeRes("Calibration", "2Year").ToString())
                              {
                                  CalibrationValidPeriod = 730;
                              }


                              // Uses a clone of the global device when one is connected, otherwise
                              // a new instance for the connected device type from _Info.
                              ISuperDevice device = null;
                              if (GlobalCommon.Device != null) 
                              { device = GlobalCommon.Device.Clone(false);  }
                              else 
                              {  device = ObjectManage.GetDeviceInstance(_Info.deviceType);}

                              // The device object is cast to IShowDevice, which receives the
                              // chosen date and the period in days.
                              if ((device as IShowDevice).CalibrationReminder(CalibrationDate.Value, CalibrationValidPeriod))//设置强制校准年限
                              {
                                  // The renewal is logged only when the device reports success; a
                                  // failure shows the error message and writes no log.
                                  SaveOperationLog(true);
                                  Utils.ShowMessageBox(ThemResExt.GetThemeRes("Calibration", "CalibrationMessageOK").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                              }
                              else
                              {
                                  Utils.ShowMessageBox(ThemResExt.GetThemeRes("Calibration", "CalibrationMessageErr").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                              }
                          }
                      }
                      );
                return _RenewCommand;
            }
        }

        private ICommand _ApplyCommand;
        /// <summary>
        /// 应用命令
        /// </summary>
        public ICommand ApplyCommand
        {
            get
            {
                if (_ApplyCommand == null)
                    _ApplyCommand = new DelegateCommand<Window>(
                      (W) =>
                      {
                          // The checkbox state at the moment Apply is pressed decides whether
                          // OpenCalibration or CloseCalibration is sent.
                          if (IsCheckedCalibration)
                          {//开启校准
                              // Device selection follows the same rule as in RenewCommand: clone
                              // the global device, or else create one from _Info.deviceType.
                              ISuperDevice device = null;
                              if (GlobalCommon.Device != null)
                              { device = GlobalCommon.Device.Clone(false); }
                              else
                              { device = ObjectManage.GetDeviceInstance(_Info.deviceType); }

                              // Success and failure each show a single message box, and neither
                              // outcome writes an operation log here.
                              if ((device as IShowDevice).OpenCalibration())
                              {
                                  Utils.ShowMessageBox(ThemResExt.GetThemeRes("Calibration", "CalibrationApplyMessageOK").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                              }
                              else
                              {
                                  Utils.ShowMessageBox(ThemResExt.GetThemeRes("Calibration", "CalibrationApplyMessageErr").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                              }
                          }
                          else
                          {//关闭校准
                              ISuperDevice device = null;
                              if (GlobalCommon.Device != null)
                              { device = GlobalCommon.Device.Clone(false); }
                              else
                              { device = ObjectManage.GetDeviceInstance(_Info.deviceType); }

                              // Closing reports its result with the same success and error
                              // messages used for opening.
                              if ((device as IShowDevice).CloseCalibration())
                              {
                                  Utils.ShowMessageBox(ThemResExt.GetThemeRes("Calibration", "CalibrationApplyMessageOK").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                              }
                              else
                              {
                                  Utils.ShowMessageBox(ThemResExt.GetThemeRes("Calibration", "CalibrationApplyMessageErr").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                              }
                          }
                      }
                      );
                return _ApplyCommand;
            }
        }

        #endregion

        /// <summary>
        /// 保存操作日志
        /// </summary>
        /// <param name="isok">校准设置是否成功</param>
        private void SaveOperationLog(bool isok)
        {
            // Writes a renewal record with the logged-in user's account and the connected device's
            // serial number, passing null as the third argument.
            OperationLog OperationLogBLL = new OperationLog();
            OperationLogBLL.InsertRenewCalibrationLog(GlobalCommon.User.Account, _Info.SerialNumber, null);
        }

    }
}
