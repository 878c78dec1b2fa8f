/*
 * Drives the main device-management window. Its commands switch between four panes (Read, Config,
 * Database and Audit trail) and export, print, e-mail, import and open logger records, while a
 * Win32 message hook follows USB devices as they arrive and leave. The active pane is kept both in
 * the private WindowType field and in GlobalCommon.WindowType. Almost every command first calls
 * DeviceManagerExitDialog, so unsaved Read or Database data can be saved or dropped.
 * OnLoadedCommand must run first, because it stores the window and swaps in the child view models
 * that later calls use. Device connection runs on a shared static BackgroundWorker, which sends UI
 * updates back through the window's Dispatcher.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TempCentre.BLL;
using TempCentre.DeviceManage;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.Page;
using TempCentre.DeviceManage.Parts;
using TempCentre.DeviceManage.ReportService;
using ElroTia;
using DordaRelCommon;
using System.Windows.Forms;
using Microsoft.Practices.Prism.ViewModel;
using DordarelLibHid;
using UsbLibrary;
using System.Xml.Serialization;
using TempCentre.AutoUpdate;
using System.Runtime.InteropServices;
using DordaRelCommon.Localization;
using System.Data.SqlTypes;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using TempCentre.Model;
using System.Diagnostics;
using PDFView;
using OxyPlot;
using iTextSharp.text.pdf.parser;
using iTextSharp.text.pdf;
using System.Data;
using System.Security.Cryptography;
using System.Drawing.Printing;
using System.Windows.Media.TextFormatting;
using OperationLog = TempCentre.BLL.OperationLog;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// Derives from Prism's NotificationObject, so each setter below raises PropertyChanged by
    /// name. Each name string must match its property exactly, or bound controls will not refresh.
    /// </summary>
    public class MainWindowViewModel : NotificationObject
    {
        /// <summary>
        /// Set only by sv when the window loads. SetBorderBackground, RegisterNotification and
        /// every Dispatcher.Invoke below dereference it, so none of them may run before
        /// OnLoadedCommand has fired.
        /// </summary>
        private Window window;

        /// <summary>
        /// Pane code for this instance: 0 Read, 1 Config, 2 Database, 3 Audit trail. Each switch
        /// writes it and then copies it to GlobalCommon.WindowType. The switch guards read the
        /// global, while SaveToTps, SaveToPDF, ReadFromPDF, the Options refresh and
        /// ConnectionDevice read this field, so the two must be kept equal.
        /// </summary>
        private int WindowType = 0;
        /// <summary>
        /// Status model for the Connected panel of the Read pane. sv assigns it to that control,
        /// ConnectionDevice fills it from the connection info, and FirwareUpdateClickCommand
        /// refreshes its firmware details.
        /// </summary>
        private ConnectedModel ReadConnectedMode = new ConnectedModel();
        /// <summary>
        /// sv replaces this instance with the DataContext of the ReadRightdata control and sets its
        /// FormType to 0, so all later Read-pane calls reach the view model the view actually
        /// shows.
        /// </summary>
        private RightdataViewModel ReadRightdataViewModel = new RightdataViewModel();
        /// <summary>
        /// Status model for the Connected panel on the Config pane. ConnectionDevice fills it
        /// alongside ReadConnectedMode with the same connection info and calibration window.
        /// </summary>
        private ConnectedModel ConfigConnectedMode = new ConnectedModel();
        /// <summary>
        /// sv replaces this instance with the DataContext of ConfigRightConfig. It receives
        /// connection info, advanced configuration, password gating and the profile values
        /// re-applied after the Options dialog.
        /// </summary>
        private ConfigViewModel ConfigConfigViewModel = new ConfigViewModel();
        /// <summary>
        /// sv replaces this instance with the DataContext of DBDatabaseLeft. It owns the record
        /// list, which OnLoadedData reloads after deletes and imports, and it performs every
        /// export-all.
        /// </summary>
        private DatabaseLeftViewModel DBDatabaseLeftMode = new DatabaseLeftViewModel();
        /// <summary>
        /// sv replaces this instance with the DataContext of DBRightdata and gives it FormType 1.
        /// It holds the record shown in the Database pane, whether picked from the list, opened
        /// from a file or compared with others.
        /// </summary>
        private RightdataViewModel DBRightdataViewModel = new RightdataViewModel();
        /// <summary>
        /// Unlike the other view models, this instance is kept: sv pushes it into both audit trail
        /// controls, so the left list and the main view share one object.
        /// </summary>
        private AuditTrialViewModels auditTrialViewModels = new AuditTrialViewModels();

        /// <summary>
        /// InitConnectBackGroundWorker resets the shared static worker, so creating another
        /// instance replaces the worker that any earlier instance had been using.
        /// </summary>
        public MainWindowViewModel()
        {
            // Disposes the current static worker and attaches this instance's AutoConnectDevice to
            // the fresh one the getter builds.
            InitConnectBackGroundWorker();
            // The Enable21CFR upgrade entry is offered only when the install is not already pro.
            if (GlobalCommon.isPro)
                Enable21CFRVisibility = Visibility.Collapsed;
            else
                Enable21CFRVisibility = Visibility.Visible;
        }
        /// <summary>
        /// Account name of the signed-in user. It is read from GlobalCommon.User on every get and
        /// raises no change notification of its own.
        /// </summary>
        public string LoginUser
        {
            get { return GlobalCommon.User.Account; }
        }

        #region Delete HistroyRecord

        /// <summary>
        /// Drives the Database pane's delete-all action. DatabaseCommand sets it from the edition
        /// and the user's role, and it keeps that value after the user leaves the pane.
        /// </summary>
        private bool _IsEnabledDeleteAll = false;
        /// <summary>
        /// DeleteAll
        /// </summary>
        public bool IsEnabledDeleteAll
        {
            get { return _IsEnabledDeleteAll; }
            set
            {
                _IsEnabledDeleteAll = value;
                RaisePropertyChanged("IsEnabledDeleteAll");
            }
        }

        #endregion

        /// <summary>
        /// Only DatabaseCommand sets this true. The Read, Config and Audit switches clear it, so
        /// export-all is offered only while the Database pane was entered through its own switch.
        /// </summary>
        private bool _IsEnabledExportAll = false;
        /// <summary>
        /// IsEnabledExportAll
        /// </summary>
        public bool IsEnabledExportAll
        {
            get { return _IsEnabledExportAll; }
            set
            {
                _IsEnabledExportAll = value;
                RaisePropertyChanged("IsEnabledExportAll");
            }
        }
        #region     三个界面切换变量

        //Read左右
        private Visibility _VisibilityReadRight = Visibility.Collapsed;
        /// <summary>
        /// Right-hand data area of the Read pane. It is shown when a device object exists and is
        /// not asleep, and ConnectionDevice leaves it hidden while Config or Audit is the active
        /// pane.
        /// </summary>
        public Visibility VisibilityReadRight
        {
            get { return _VisibilityReadRight; }
            set
            {
                _VisibilityReadRight = value;
                RaisePropertyChanged("VisibilityReadRight");
            }
        }
        private Visibility _VisibilityReadLeft = Visibility.Visible;
        /// <summary>
        /// Left side of the Read pane, holding the connection panel. DownloadDataCommand and every
        /// ConnectionDevice(false) call make it visible again.
        /// </summary>
        public Visibility VisibilityReadLeft
        {
            get { return _VisibilityReadLeft; }
            set
            {
                _VisibilityReadLeft = value;
                RaisePropertyChanged("VisibilityReadLeft");
            }
        }
        private Visibility _VisibilityReadNull = Visibility.Visible;
        /// <summary>
        /// Empty placeholder shared by the Read and Database panes. It shows when there is no
        /// device (Read) or no loaded record outside compare mode (Database), and it is hidden as
        /// soon as either pane has data.
        /// </summary>
        public Visibility VisibilityReadNull
        {
            get { return _VisibilityReadNull; }
            set
            {
                _VisibilityReadNull = value;
                RaisePropertyChanged("VisibilityReadNull");
            }
        }



        //Config左右
        private Visibility _VisibilityConfig = Visibility.Collapsed;
        /// <summary>
        /// Whole Config pane. Only ConfigCommand makes it visible, and every other pane switch or
        /// file load collapses it.
        /// </summary>
        public Visibility VisibilityConfig
        {
            get { return _VisibilityConfig; }
            set
            {
                _VisibilityConfig = value;
                RaisePropertyChanged("VisibilityConfig");
            }
        }

        //DB左右
        private Visibility _VisibilityDB = Visibility.Collapsed;
        /// <summary>
        /// Database pane with the record list. DatabaseCommand, ReadFromTps and ReadFromPDF make it
        /// visible.
        /// </summary>
        public Visibility VisibilityDB
        {
            get { return _VisibilityDB; }
            set
            {
                _VisibilityDB = value;
                RaisePropertyChanged("VisibilityDB");
            }
        }
        private Visibility _VisibilityDBRight = Visibility.Collapsed;
        /// <summary>
        /// Record area of the Database pane. It is shown once a record is loaded, in compare mode,
        /// or after OpenCommand, and collapsed by the Read, Config and Audit switches.
        /// </summary>
        public Visibility VisibilityDBRight
        {
            get { return _VisibilityDBRight; }
            set
            {
                _VisibilityDBRight = value;
                RaisePropertyChanged("VisibilityDBRight");
            }
        }

        //TB左右
        private Visibility _VisibilityTB = Visibility.Collapsed;
        /// <summary>
        /// Audit trail pane. Only AuditTrialCommand makes it visible.
        /// </summary>
        public Visibility VisibilityTB
        {
            get { return _VisibilityTB; }
            set
            {
                _VisibilityTB = value;
                RaisePropertyChanged("VisibilityTB");
            }
        }

        private Visibility _maskLayout = Visibility.Visible;
        /// <summary>
        /// Administration menu entry. In this class only sv writes it, and both of its writes set
        /// Collapsed.
        /// </summary>
        public Visibility AdministrationDisplay
        {
            get
            {
                return _maskLayout;
            }
            set
            {
                _maskLayout = value;
                RaisePropertyChanged("AdministrationDisplay");
            }

        }
        private Visibility _OptionsDisplay = Visibility.Visible;
        /// <summary>
        /// Options menu entry. sv shows it only when GlobalCommon.ISauthority grants right "3".
        /// </summary>
        public Visibility OptionsDisplay
        {
            get
            {
                return _OptionsDisplay;
            }
            set
            {
                _OptionsDisplay = value;
                RaisePropertyChanged("OptionsDisplay");
            }

        }

        private Visibility _VisibilityCalibration = Visibility.Collapsed;
        /// <summary>
        /// Calibration entry. It is shown when the connected device reports IsCalibration and
        /// collapsed whenever no connection info is present.
        /// </summary>
        public Visibility VisibilityCalibration
        {
            get { return _VisibilityCalibration; }
            set
            {
                _VisibilityCalibration = value;
                RaisePropertyChanged("VisibilityCalibration");
            }
        }

        private bool _FirwareUpdateEnable = false;
        /// <summary>
        /// Firmware update entry. It is enabled from GlobalCommon.ifUpdateFirmware while connection
        /// info exists and disabled when the info is gone.
        /// </summary>
        public bool FirwareUpdateEnable
        {
            get { return _FirwareUpdateEnable; }
            set
            {
                _FirwareUpdateEnable = value;
                RaisePropertyChanged("FirwareUpdateEnable");
            }
        }

        /// <summary>
        /// Starts visible. sv collapses it for the basic edition, and InitController collapses it
        /// when the user lacks right "5".
        /// </summary>
        private Visibility _AudittrialDisplay = Visibility.Visible;
        /// <summary>
        /// 审计跟踪的显示属性
        /// </summary>
        public Visibility AudittrialDisplay
        {
            get { return _AudittrialDisplay; }
            set
            {
                _AudittrialDisplay = value;
                RaisePropertyChanged("AudittrialDisplay");
            }
        }

        private Visibility _CloudDisplay = Visibility.Visible;
        /// <summary>
        /// Cloud menu entry. sv collapses it on load for every edition.
        /// </summary>
        public Visibility CloudDisplay
        {
            get { return _CloudDisplay; }
            set
            {
                _CloudDisplay = value;
                RaisePropertyChanged("CloudDisplay");
            }
        }

        private Visibility _Enable21CFRVisibility = Visibility.Collapsed;
        /// <summary>
        /// Shows the Enable21CFR upgrade entry. The constructor makes it visible only when
        /// GlobalCommon.isPro is false.
        /// </summary>
        public Visibility Enable21CFRVisibility
        {
            get
            {
                return _Enable21CFRVisibility;
            }
            set
            {
                _Enable21CFRVisibility = value;
                RaisePropertyChanged("Enable21CFRVisibility");
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards. Most commands below use the same ?? caching
        /// pattern; LoginOutCommand is the exception.
        /// </summary>
        ICommand _Enable21CFRCommand;
        public ICommand Enable21CFRCommand
        {
            get
            {
                return _Enable21CFRCommand ?? (_Enable21CFRCommand = new DelegateCommand<System.Windows.Window>((w) =>
                    {
                        // On a pro install nothing happens. Otherwise the registry value is
                        // written only after the user confirms with OK.
                        if (!GlobalCommon.isPro)
                        {
                            string title = ThemResExt.GetThemeRes("AutoUpdater", "SetProTitle").ToString();
                            var dialogoverall = System.Windows.MessageBox.Show(ThemResExt.GetThemeRes("AutoUpdater", "SetProMessage").ToString(), title, MessageBoxButton.OKCancel);
                            if (dialogoverall == MessageBoxResult.OK)
                            {
                                try
                                {
                                    string path = GlobalCommon.RegistryPache;
                                    // Writes the string "1" as TempCentreVersions under
                                    // GlobalCommon.RegistryPache in the users root. Any exception
                                    // from this write or from the next prompt shows the
                                    // SetPro_Failed message instead.
                                    RegistryHelper.SetRegistryValue(WRegisterRootKeyType.Users, path, "TempCentreVersions", "1");
                                    if (System.Windows.MessageBox.Show(ThemResExt.GetThemeRes("AutoUpdater", "SetPro_Success").ToString(), title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                    {
                                        // Restart launches a new instance through Windows Forms,
                                        // then Shutdown ends this WPF application. Answering No
                                        // keeps the current process running, with the registry
                                        // value already written.
                                        System.Windows.Forms.Application.Restart();
                                        System.Windows.Application.Current.Shutdown();
                                    }
                                }
                                catch (Exception)
                                {
                                    System.Windows.MessageBox.Show(ThemResExt.GetThemeRes("AutoUpdater", "SetPro_Failed").ToString());
                                }
                            }
                        }
                    }));
            }
        }

        #endregion

        #region OnloadCommand

        ICommand _onLoaded = null;
        /// <summary>
        /// 窗口Loaded
        /// </summary>
        public ICommand OnLoadedCommand
        {
            get
            {
                // The window's Loaded command. It hands the window to sv, which does all the
                // one-time setup that later commands depend on.
                return _onLoaded == null ? (_onLoaded = new DelegateCommand<Window>(sv)) : _onLoaded;
            }
        }

        /// <summary>
        /// 定时器
        /// </summary>
        public void Timer()
        {
        }

        /// <summary>
        /// Hides the audit trail entry when GlobalCommon.GetUserRight rejects right "5". sv calls
        /// this last, after the edition checks have run.
        /// </summary>
        private void InitController()
        {
            string rightNO = "5";

            if (!GlobalCommon.GetUserRight(rightNO))
            {
                AudittrialDisplay = Visibility.Collapsed;
            }
        }
        #endregion

        #region OnClosing

        ICommand _OnClosingCommand = null;
        /// <summary>
        /// 窗口关闭时
        /// </summary>
        public ICommand OnClosingCommand
        {
            get {
                // Runs on every close request, including the ones raised by ExitCommand and
                // LoginOutCommand.
                return _OnClosingCommand ?? (_OnClosingCommand = new DelegateCommand<CancelEventArgs>((e) =>
                    {
                        // When isExit is true, ExitCommand has already run the save prompt, so the
                        // prompt is skipped here. Exceptions are swallowed and leave e.Cancel as
                        // it was.
                        try
                        {
                            // Cancel in the save prompt keeps the window open; signing out has already written its Logoff.
                            if (!isExit)
                                if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) e.Cancel = !IsLoginOutCommand;
                        }
                        catch (Exception)
                        {

                        }
                    }));
            }
        }
        /// <summary>
        /// Set only by ExitCommand, just before it closes the window, and never cleared afterwards.
        /// </summary>
        bool isExit = false;
        #endregion

        #region OptionsClickCommand
        ICommand _OptionsClickCommand = null;
        /// <summary>
        /// Options
        /// </summary> 
        public ICommand OptionsClickCommand
        {
            get
            {
                // Opens the modal Options dialog, owned by the window passed as parameter, with a
                // new OptionsViewModel each time.
                return _OptionsClickCommand ?? (_OptionsClickCommand = new DelegateCommand<Window>((W) =>
                {
                    Options options = new Options();
                    options.Owner = W;
                    OptionsViewModel optionsViewModel = new OptionsViewModel();
                    options.DataContext = optionsViewModel;
                    // When the options view model calls RefreshPanel, the saved profile is
                    // re-applied to the Config pane and to the active pane, and then the dialog is
                    // closed from here.
                    optionsViewModel.RefreshPanel = new OptionsViewModel.Refresh(() =>
                    {
                        // Any unit other than "C", ignoring case, checks the Fahrenheit option.
                        // For example, "c" selects Celsius, while "F" selects Fahrenheit.
                        if (GlobalCommon.GlobalProfile.TempUnit.ToUpper() == "C")
                            ConfigConfigViewModel.CIsChecked = true;
                        else
                            ConfigConfigViewModel.FIsChecked = true;

                        ConfigConfigViewModel.configPdfOptionViewModels.SetPdfLanguage(GlobalCommon.GlobalProfile.DefaultLanguage);

                        ConfigConfigViewModel.configPdfOptionViewModels.TimeSelectedValue = GlobalCommon.GlobalProfile.DefaultTimeZone;
                        // Picks the first time-zone item whose Value equals the profile's zone, or
                        // null if none matches. Take(1) keeps SingleOrDefault from throwing when
                        // two items share a value.
                        ConfigConfigViewModel.configPdfOptionViewModels.TimeZoneSelectedItem = ConfigConfigViewModel.configPdfOptionViewModels.TimeZoneItemsSource.Where(T => T.Value == GlobalCommon.GlobalProfile.DefaultTimeZone).Take(1).SingleOrDefault();
                        // The local WindowType decides what reloads. Read re-binds the connected
                        // device, Config re-reads the connection info, Database re-applies the
                        // date format and reloads the single or compared records, and Audit
                        // refreshes its data.
                        switch (WindowType)
                        {
                            case 0://Read界面
                                ReadRightdataViewModel.SetISuperDevice(GlobalCommon.Device, WindowType);
                                break;
                            case 1://Config
                                ConfigConfigViewModel.SetViewModelValue(GlobalCommon.connectedInfo);
                                break;
                            case 2://DataBase
                                DBDatabaseLeftMode.CustomFormatString = GlobalCommon.GlobalProfile.DateTimeFormator;
                                if (GlobalCommon.IsCompare)
                                {
                                    DBRightdataViewModel.SetISuperDeviceList(GlobalCommon.Devicelist);
                                }
                                else
                                {
                                    DBRightdataViewModel.SetISuperDevice(GlobalCommon.tempDevice, 1);
                                }
                                break;
                            case 3://user&Audittrail
                                auditTrialViewModels.RefreshData();
                                break;
                            default:
                                break;
                        }

                        // Repaints the menu highlight after the pane refresh, before the dialog is
                        // closed.
                        SetBorderBackground();

                        options.Close();
                    });
                    // ShowDialog blocks until either the RefreshPanel callback or the user closes
                    // the dialog.
                    options.ShowDialog();
                }));
            }
        }
        #endregion

        #region OnloadCommand

        ICommand _AdministrationClickCommand = null;
        /// <summary>
        /// 窗口Loaded
        /// </summary>        
        public ICommand AdministrationClickCommand
        {
            get
            {
                // Shows a new Administration dialog modally, owned by the window passed as command
                // parameter.
                return _AdministrationClickCommand ?? (_AdministrationClickCommand = new DelegateCommand<Window>((W) =>
                {
                    Administration administration = new Administration();
                    administration.Owner = W;
                    administration.ShowDialog();
                }));
            }
        }

        #endregion

        #region 校准
        ICommand _CalibrationClickCommand = null;
        public ICommand CalibrationClickCommand
        {
            get
            {
                return _CalibrationClickCommand ?? (_CalibrationClickCommand = new DelegateCommand<Window>((W) =>
                    {
                        // Reuses the single Calibration window held in the calibration field. Its
                        // DataContext must be a CalibrationViewModel, which receives the current
                        // connection info before each showing.
                        CalibrationViewModel model = calibration.DataContext as CalibrationViewModel;
                        model.SetConnectedInfo(GlobalCommon.connectedInfo);
                        calibration.Owner = W;
                        calibration.ShowDialog();
                    }));
            }

        }

        /// <summary>
        /// Created with the view model and kept for its lifetime. ConnectionDevice passes it to
        /// both status panels, and DisconnectDeviceOnRemove hides it when the device leaves.
        /// </summary>
        TempCentre.DeviceManage.Page.Calibration calibration = new TempCentre.DeviceManage.Page.Calibration();

        #endregion

        #region FirwareUpdate
        ICommand _FirwareUpdateClickCommand = null;
        /// <summary>
        /// FirwareUpdate Loaded
        /// </summary>
        public ICommand FirwareUpdateClickCommand
        {
            get
            {
                return _FirwareUpdateClickCommand ?? (_FirwareUpdateClickCommand = new DelegateCommand<Window>((W) =>
                {
                    LoadFirmware loadFirmware = new LoadFirmware();
                    loadFirmware.Owner = W;
                    // Only a true dialog result refreshes the firmware update info on the Read
                    // pane's status panel. A false or null result leaves the panel as it was.
                    if (loadFirmware.ShowDialog() == true)
                    {
                        ReadConnectedMode.SetModelFirmWareUpdateInfo();
                    }
                }));
            }
        }
        #endregion

        #region DownloadData

        ICommand _DownloadDataCommand = null;
        /// <summary>
        /// 窗口DownloadData
        /// </summary>
        public ICommand DownloadDataCommand
        {
            get
            {
                // Switches to the Read pane. The guard reads GlobalCommon.WindowType, so clicking
                // the active pane does nothing. A No from the save prompt aborts before any
                // visibility changes.
                return _DownloadDataCommand ?? (_DownloadDataCommand = new DelegateCommand(() =>
                {
                    //判断是否在相同的窗口中点击
                    if (GlobalCommon.WindowType == 0) return;

                    //保存DataBase的数据
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;

                    IsEnabledExportAll = false;

                    VisibilityReadLeft = Visibility.Visible;
                    // The Read data area is shown only when GlobalCommon.Device exists. Otherwise
                    // the shared empty placeholder is shown.
                    if (GlobalCommon.Device == null)
                    {
                        VisibilityReadRight = Visibility.Collapsed;
                        VisibilityReadNull = Visibility.Visible;
                    }
                    else
                    {
                        VisibilityReadRight = Visibility.Visible;
                        VisibilityReadNull = Visibility.Collapsed;
                    }
                    VisibilityConfig = Visibility.Collapsed;
                    VisibilityDB = Visibility.Collapsed;
                    VisibilityTB = Visibility.Collapsed;

                    VisibilityDBRight = Visibility.Collapsed;

                    WindowType = 0;

                    // Closes the filter pop-ups, resets the view-options images on both data panes
                    // and collapses the Database expand panel, so no pop-up from the previous pane
                    // stays open. The other three pane switches repeat this reset.
                    ReadRightdataViewModel.FilterIsOpen = false;
                    DBRightdataViewModel.FilterIsOpen = false;

                    ReadRightdataViewModel.ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    DBRightdataViewModel.ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    DBDatabaseLeftMode.SetExpandData();
                    DBRightdataViewModel.ExpandIsOpen = false;

                    // The global must be set before SetBorderBackground, because that method
                    // highlights the menu from GlobalCommon.WindowType, not from the local field.
                    GlobalCommon.WindowType = WindowType;

                    SetBorderBackground();
                }));
            }
        }

        #endregion

        #region ConfigCommand

        ICommand _ConfigCommand = null;
        /// <summary>
        /// 窗口ConfigCommand
        /// </summary>
        public ICommand ConfigCommand
        {
            get
            {
                // Switches to the Config pane. Unlike the other switches, it refuses while the
                // connected device reports DS_PowerOffPending, and shows a warning instead.
                return _ConfigCommand ?? (_ConfigCommand = new DelegateCommand(() =>
                {
                    if (GlobalCommon.WindowType == 1) return;

                    //关机命令时，禁止跳转到配置界面
                    if (GlobalCommon.connectedInfo != null
                        && GlobalCommon.connectedInfo.RunStatus == (int)DeviceStatus.DS_PowerOffPending)
                    {
                        DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "PowerOffMessage").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro);
                        return;
                    }

                    //保存DataBase的数据
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;

                    IsEnabledExportAll = false;

                    VisibilityReadLeft = Visibility.Collapsed;
                    VisibilityReadRight = Visibility.Collapsed;
                    VisibilityReadNull = Visibility.Collapsed;
                    VisibilityConfig = Visibility.Visible;
                    VisibilityDB = Visibility.Collapsed;
                    VisibilityTB = Visibility.Collapsed;

                    ReadRightdataViewModel.FilterIsOpen = false;
                    DBRightdataViewModel.FilterIsOpen = false;

                    ReadRightdataViewModel.ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    DBRightdataViewModel.ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    DBDatabaseLeftMode.SetExpandData();
                    DBRightdataViewModel.ExpandIsOpen = false;

                    VisibilityDBRight = Visibility.Collapsed;

                    WindowType = 1;

                    GlobalCommon.WindowType = WindowType;

                    SetBorderBackground();

                    // 判断密码

                    if (GlobalCommon.connectedInfo != null)
                    {
                        // Once the pane is shown, a connected device whose password is not yet
                        // verified goes through CheckDevicePassword. That call may disable the
                        // configuration page until a correct password is entered.
                        if (!GlobalCommon.connectedInfo.IsPasswordRight)
                        {
                            CheckDevicePassword();
                        }
                    }
                }));
            }
        }

        #endregion

        #region DatabaseCommand

        ICommand _DatabaseCommand = null;
        /// <summary>
        /// DatabaseCommand
        /// </summary>
        public ICommand DatabaseCommand
        {
            get
            {
                // Switches to the Database pane. It is the only pane switch that enables
                // export-all.
                return _DatabaseCommand ?? (_DatabaseCommand = new DelegateCommand(() =>
                {
                    //判断是否在相同的窗口中点击
                    if (GlobalCommon.WindowType == 2) return;

                    //保存DataBase的数据
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;


                    IsEnabledExportAll = true;

                    VisibilityReadLeft = Visibility.Collapsed;
                    VisibilityReadRight = Visibility.Collapsed;
                    VisibilityReadNull = Visibility.Collapsed;
                    VisibilityConfig = Visibility.Collapsed;
                    VisibilityDB = Visibility.Visible;
                    VisibilityTB = Visibility.Collapsed;


                    // The record area stays hidden only when no record is loaded and compare mode
                    // is off. Compare mode shows it even when tempDevice is null.
                    if (GlobalCommon.tempDevice == null && !GlobalCommon.IsCompare)
                    {
                        VisibilityDBRight = Visibility.Collapsed;
                        VisibilityReadNull = Visibility.Visible;
                    }
                    else
                    {
                        VisibilityDBRight = Visibility.Visible;
                        VisibilityReadNull = Visibility.Collapsed;
                    }

                    // Delete-all is always enabled on the basic edition. On a pro install only
                    // users with RoleId 0 get it.
                    if (GlobalCommon.isPro)
                    {
                        if (GlobalCommon.User.RoleId == 0)
                            IsEnabledDeleteAll = true;
                        else
                            IsEnabledDeleteAll = false;
                    }
                    else
                    {
                        IsEnabledDeleteAll = true;
                    }

                    WindowType = 2;

                    ReadRightdataViewModel.FilterIsOpen = false;
                    DBRightdataViewModel.FilterIsOpen = false;

                    ReadRightdataViewModel.ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    DBRightdataViewModel.ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    DBRightdataViewModel.ExpandIsOpen = false;
                    DBDatabaseLeftMode.SetExpandData();


                    GlobalCommon.WindowType = WindowType;

                    SetBorderBackground();

                }));
            }
        }
        #endregion

        #region Audittrail

        ICommand _AuditTrialCommand = null;
        /// <summary>
        /// Audittrail
        /// </summary>
        public ICommand AuditTrialCommand
        {
            get
            {
                // Switches to the Audit trail pane. The save prompt still runs, because the pane
                // being left may be Read or Database.
                return _AuditTrialCommand ?? (_AuditTrialCommand = new DelegateCommand(() =>
                {
                    //判断是否在相同的窗口中点击
                    if (GlobalCommon.WindowType == 3) return;

                    //保存DataBase的数据
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;


                    IsEnabledExportAll = false;

                    VisibilityReadLeft = Visibility.Collapsed;
                    VisibilityReadRight = Visibility.Collapsed;
                    VisibilityReadNull = Visibility.Collapsed;
                    VisibilityConfig = Visibility.Collapsed;
                    VisibilityDB = Visibility.Collapsed;
                    VisibilityTB = Visibility.Visible;

                    VisibilityDBRight = Visibility.Collapsed;

                    ReadRightdataViewModel.FilterIsOpen = false;
                    DBRightdataViewModel.FilterIsOpen = false;

                    ReadRightdataViewModel.ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    DBRightdataViewModel.ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    DBRightdataViewModel.ExpandIsOpen = false;
                    DBDatabaseLeftMode.SetExpandData();

                    WindowType = 3;

                    GlobalCommon.WindowType = WindowType;

                    SetBorderBackground();

                }));
            }

        }


        #endregion

        #region ExportToTPS
        ICommand _ExportToTPSCommand = null;
        /// <summary>
        /// ExportToTPS
        /// </summary>
        public ICommand ExportToTPSCommand
        {
            get
            {
                return _ExportToTPSCommand ?? (_ExportToTPSCommand = new DelegateCommand(() =>
                {

                    // After the save prompt, exports the Read pane's device or the Database pane's
                    // single record as TPS. A missing device or an empty tempList returns
                    // silently, as do the Config and Audit panes.
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    if (GlobalCommon.WindowType == 0)//0为READ
                    {
                        if (GlobalCommon.Device == null || GlobalCommon.Device.tempList.Count == 0) return;
                        ReadRightdataViewModel.ExportFile("tps", GlobalCommon.Device, false);
                    }

                    // Compare mode is not consulted here, so in the Database pane this branch
                    // always uses tempDevice.
                    if (GlobalCommon.WindowType == 2) //2为DB
                    {
                        if (GlobalCommon.tempDevice == null || GlobalCommon.tempDevice.tempList.Count == 0) return;
                        DBRightdataViewModel.ExportFile("tps", GlobalCommon.tempDevice, false);
                    }

                }));
            }
        }
        #endregion

        #region ExportToPDF
        private Visibility _VisibilityExportToPDF = Visibility.Visible;
        public Visibility VisibilityExportToPDF
        {
            get { return _VisibilityExportToPDF; }
            set
            {
                _VisibilityExportToPDF = value;
                RaisePropertyChanged("VisibilityExportToPDF");
            }
        }

        ICommand _ExportToPDFCommand = null;
        /// <summary>
        /// ExportToPDF
        /// </summary>
        public ICommand ExportToPDFCommand
        {
            get
            {
                return _ExportToPDFCommand ?? (_ExportToPDFCommand = new DelegateCommand(() =>
                {

                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    if (GlobalCommon.WindowType == 0)//0为READ
                    {
                        if (GlobalCommon.Device == null || GlobalCommon.Device.tempList.Count == 0) return;
                        ReadRightdataViewModel.ExportFile("pdf", GlobalCommon.Device, false);
                    }

                    if (GlobalCommon.WindowType == 2) //2为DB
                    {
                        // In compare mode the whole Devicelist goes to ExportCompareFile as one
                        // comparison PDF. Outside it, the single record must exist and hold data.
                        if (GlobalCommon.IsCompare)
                        {
                            DBRightdataViewModel.ExportCompareFile("pdf", GlobalCommon.Devicelist);
                        }
                        else
                        {
                            if (GlobalCommon.tempDevice == null || GlobalCommon.tempDevice.tempList.Count == 0) return;
                            DBRightdataViewModel.ExportFile("pdf", GlobalCommon.tempDevice, false);
                        }
                    }

                }));
            }
        }
        #endregion

        #region ExportToExcel
        ICommand _ExportToExcelCommand = null;
        /// <summary>
        /// ExportToExcel
        /// </summary>
        public ICommand ExportToExcelCommand
        {
            get
            {


                return _ExportToExcelCommand ?? (_ExportToExcelCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    if (GlobalCommon.WindowType == 0)//0为READ
                    {
                        if (GlobalCommon.Device == null || GlobalCommon.Device.tempList.Count == 0) return;
                        ReadRightdataViewModel.ExportFile("xls", GlobalCommon.Device, false);
                    }

                    if (GlobalCommon.WindowType == 2) //2为DB
                    {
                        // Same choice as the PDF export: compare mode exports the list as one
                        // workbook, and otherwise the single tempDevice record is exported.
                        if (GlobalCommon.IsCompare)
                        {
                            DBRightdataViewModel.ExportCompareFile("xls", GlobalCommon.Devicelist);
                        }
                        else
                        {
                            if (GlobalCommon.tempDevice == null || GlobalCommon.tempDevice.tempList.Count == 0) return;
                            DBRightdataViewModel.ExportFile("xls", GlobalCommon.tempDevice, false);
                        }
                    }



                }));
            }
        }
        #endregion

        #region ExportToText
        ICommand _ExportToTextCommand = null;
        /// <summary>
        /// ExportToText
        /// </summary>
        public ICommand ExportToTextCommand
        {
            get
            {
                return _ExportToTextCommand ?? (_ExportToTextCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    if (GlobalCommon.WindowType == 0)//0为READ
                    {
                        if (GlobalCommon.Device == null || GlobalCommon.Device.tempList.Count == 0) return;
                        ReadRightdataViewModel.ExportFile("txt", GlobalCommon.Device, false);
                    }

                    if (GlobalCommon.WindowType == 2) //2为DB
                    {
                        // Text export has no comparison form, so in compare mode this branch
                        // writes nothing.
                        if (!GlobalCommon.IsCompare)
                        {
                            if (GlobalCommon.tempDevice == null || GlobalCommon.tempDevice.tempList.Count == 0) return;
                            DBRightdataViewModel.ExportFile("txt", GlobalCommon.tempDevice, false);
                        }
                    }

                }));
            }
        }
        #endregion

        #region ExportAllToTPS

        ICommand _ExportAllToTPSCommand = null;
        /// <summary>
        /// ExportAllToTPS
        /// </summary>
        public ICommand ExportAllToTPSCommand
        {
            get
            {
                // Each export-all command runs the save prompt and then passes its format key
                // ("tps", "pdf", "xls" or "txt") to the Database list's ExportAllFile.
                return _ExportAllToTPSCommand ?? (_ExportAllToTPSCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    ExportAllFile("tps");
                }));
            }
        }

        #endregion

        #region ExportAllToPDF
        ICommand _ExportAllToPDFCommand = null;
        /// <summary>
        /// ExportAllToPDF
        /// </summary>
        public ICommand ExportAllToPDFCommand
        {
            get
            {
                return _ExportAllToPDFCommand ?? (_ExportAllToPDFCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    ExportAllFile("pdf");
                }));
            }
        }
        #endregion

        #region ExportAllToExcel

        ICommand _ExportAllToExcelCommand = null;
        /// <summary>
        /// ExportAllToExcel
        /// </summary>
        public ICommand ExportAllToExcelCommand
        {
            get
            {
                return _ExportAllToExcelCommand ?? (_ExportAllToExcelCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    ExportAllFile("xls");
                }));
            }
        }
        #endregion

        #region ExportAllToText

        ICommand _ExportAllToTextCommand = null;
        /// <summary>
        /// ExportAllToText
        /// </summary>
        public ICommand ExportAllToTextCommand
        {
            get
            {
                return _ExportAllToTextCommand ?? (_ExportAllToTextCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    ExportAllFile("txt");
                }));

            }
        }
        #endregion

        #region DeleteAll - 清空记录

        ICommand _DeleteAllCommand = null;
        /// <summary>
        /// DeleteAllCommand
        /// </summary>
        public ICommand DeleteAllCommand
        {
            get
            {
                // Clears every stored record. On a pro install the VerificationUser dialog must
                // return true first. The basic edition goes straight to DellAll's confirmation.
                return _DeleteAllCommand ?? (_DeleteAllCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;

                    //专业版需先验证用户
                    if (GlobalCommon.isPro)
                    {
                        VerificationUser verify = new VerificationUser();

                        if (verify.ShowDialog().Value)
                        {
                            DellAll();
                        }
                    }
                    else
                    {
                        DellAll();
                    }
                }));
            }

        }

        /// <summary>
        /// DellAll
        /// </summary>
        private void DellAll()
        {
            // Nothing is deleted unless the user answers Yes to the DelAllMessage prompt.
            if (DialogResult.Yes == DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DelAllMessage").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNo))
            {
                TempCentre.BLL.Device deviceBll = new TempCentre.BLL.Device();
                // The BLL Device class performs the deletion. Only when it reports success is the
                // audit entry written and the Database pane reset; a failure just shows
                // DelAllMessageError.
                bool isSuccessful = deviceBll.DeleleAllRecord();
                if (isSuccessful)
                {
                    //写入AudiTrail日志
                    var operationBll = new OperationLog();
                    // The audit log entry carries the signed-in account, with both record keys
                    // passed as null.
                    operationBll.InsertDeleteRecordLog(GlobalCommon.User.Account, null, null);

                    // Empties the record area, sets whereRecords to "0/0" and clears tempDevice,
                    // so later exports and prints find no record. It then reloads the now empty
                    // list.
                    DBRightdataViewModel.SetISuperDevice(null, 1);
                    DBRightdataViewModel.RightRecordData.Clear();
                    DBRightdataViewModel.whereRecords = "0/0";
                    GlobalCommon.tempDevice = null;
                    DBDatabaseLeftMode.OnLoadedData();
                    DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DelAllMessageOK").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                }
                else
                {
                    DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DelAllMessageError").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                }
            }
        }
        #endregion

        #region OpenCommand
        ICommand _OpenCommand = null;
        /// <summary>
        /// OpenCommand
        /// </summary>
        public ICommand OpenCommand
        {
            get
            {
                // Opens one TPS or PDF file into the Database pane through OpenFile. ReadFromTps
                // and ReadFromPDF switch panes but do not touch VisibilityDBRight, so the record
                // area is revealed and the placeholder hidden here afterwards.
                return _OpenCommand ?? (_OpenCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    OpenFile(false);

                    if (VisibilityDBRight == Visibility.Collapsed)
                    {
                        VisibilityDBRight = Visibility.Visible;
                        VisibilityReadNull = Visibility.Collapsed;
                    }

                    SetBorderBackground();
                }));
            }
        }
        #endregion

        #region SaveCommand

        ICommand _SaveCommand = null;
        /// <summary>
        /// SaveCommand
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // Saves without any prompt. In the Read or Database pane the pane's view model
                // saves its own record; in other panes nothing happens.
                return _SaveCommand ?? (_SaveCommand = new DelegateCommand(() =>
                {
                    if (GlobalCommon.WindowType == 0)//0为READ
                    {

                        ReadRightdataViewModel.SavaData();

                    }
                    else if (GlobalCommon.WindowType == 2) //2为DB
                    {
                        DBRightdataViewModel.SavaData();
                    }
                }));
            }

        }
        #endregion

        #region ImportCommand
        ICommand _ImportCommand = null;
        /// <summary>
        /// ImportCommand
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                return _ImportCommand ?? (_ImportCommand = new DelegateCommand(() =>
                {
                    // After the save prompt, runs the multi-file import, which writes the files
                    // into the database and reloads the list.
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    ImportCommandFile();
                }));
            }
        }
        #endregion

        #region EmailCommand
        ICommand _EmailCommand = null;
        /// <summary>
        /// EmailCommand
        /// </summary>
        public ICommand EmailCommand
        {
            get
            {
                return _EmailCommand ?? (_EmailCommand = new DelegateCommand(() =>
                {
                    // Builds a PDF of the current record, hands it to ReportOutlookEmailer as an
                    // attachment, then removes the temporary file. Only the Read and Database
                    // panes supply a record, and only when its tempList is not empty.
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    ElroTia.ISuperDevice device = null;
                    if (GlobalCommon.WindowType == 0 || GlobalCommon.WindowType == 2)
                    {
                        if (GlobalCommon.WindowType == 0)
                        {
                            if (GlobalCommon.Device == null || GlobalCommon.Device.tempList.Count == 0) return;
                            device = GlobalCommon.Device.Clone(false);
                        }
                        else if (GlobalCommon.WindowType == 2)
                        {
                            if (GlobalCommon.tempDevice == null || GlobalCommon.tempDevice.tempList.Count == 0) return;
                            device = GlobalCommon.tempDevice.Clone(false);
                        }
                    }

                    if (device == null) return;
                    // The file is named after RecordName inside the temp folder under
                    // GlobalCommon.DataPach. For example, record "A01" gives
                    // <DataPach>\temp\A01.pdf.
                    string path = System.IO.Path.Combine(GlobalCommon.DataPach, "temp", string.Format("{0}.pdf", device.RecordName));

                    // Passing false makes SaveToPDF take the report editor from the active pane's
                    // view model instead of loading it from the database.
                    SaveToPDF(device, path, false);
                    ReportOutlookEmailer report = new ReportOutlookEmailer();
                    report.CreateEmailAndAddAttachments(path);

                    // Once the e-mail has been prepared, DeleteTempFiles is given the data folder
                    // and the path just written.
                    DordaRelHelper.DeleteTempFiles(GlobalCommon.DataPach, path);
                }));
            }
        }
        #endregion

        #region PrintCommand
        ICommand _PrintCommand = null;
        /// <summary>
        /// PrintCommand
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {

                // Renders the current record, or the compared records, to a temporary file and
                // opens it in a print preview sized to the whole virtual screen.
                return _PrintCommand ?? (_PrintCommand = new DelegateCommand(() =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    if (GlobalCommon.WindowType == 0 || GlobalCommon.WindowType == 2)
                    {
                        ElroTia.ISuperDevice device = null;
                        // In compare mode, only a non-empty Devicelist is required and device
                        // stays null. Otherwise the active pane's own device must exist and hold
                        // data.
                        if (GlobalCommon.IsCompare)
                        {
                            if (GlobalCommon.Devicelist == null || GlobalCommon.Devicelist.Count == 0) return;
                        }
                        else
                        {
                            if (GlobalCommon.WindowType == 0)
                            {
                                if (GlobalCommon.Device == null || GlobalCommon.Device.tempList.Count == 0) return;
                                device = GlobalCommon.Device.Clone(false);
                            }
                            else
                            {
                                if (GlobalCommon.tempDevice == null || GlobalCommon.tempDevice.tempList.Count == 0) return;
                                device = GlobalCommon.tempDevice.Clone(false);
                            }
                        }

                        // Removes earlier print output from the data folder before a new file is
                        // generated.
                        DordaRelHelper.DeleteTempFiles(GlobalCommon.DataPach, "print");

                        PrintPreviewDialog dialog = DordaRelCommon.Utils.GetPrintPreviewDialogue();
                        string path = "";

                        // Single reports use RecordName. Comparisons get "JR" plus a yyMMddHHmmss
                        // timestamp, so each comparison print file gets a name that is unique to
                        // the second.
                        if (!GlobalCommon.IsCompare)
                            path = System.IO.Path.Combine(GlobalCommon.DataPach, "temp", string.Format("{0}.print", device.RecordName));
                        else
                            path = System.IO.Path.Combine(GlobalCommon.DataPach, "temp", string.Format("{0}.print", "JR" + DateTime.Now.ToString("yyMMddHHmmss")));

                        TempCentre.Model.ReportEditor editor = null;
                        TempCentre.BLL.DigitalSignature digitalSignatureBll = new BLL.DigitalSignature();
                        if (GlobalCommon.WindowType == 0)
                        {
                            editor = ReadRightdataViewModel.GetData(device);
                            // Signatures are looked up by serial and trip number. SqlText doubles
                            // each single quote, so a quote inside either value stays inside its
                            // SQL literal.
                            List<TempCentre.Model.DigitalSignature> digitalSignatureList = digitalSignatureBll.GetModelList(string.Format("SN='{0}' and TN='{1}' ", SqlText(device.SerialNumber), SqlText(device.TripNumber)));

                            // The single-record exporter also receives the pane's
                            // EventsTabCollection, so the Read and Database panes each print their
                            // own event tabs.
                            IReportExportService pdf = new PDFReportSingleExporter(device, path, digitalSignatureList, editor, ReadRightdataViewModel.EventsTabCollection);
                            pdf.GenerateReport();
                        }
                        else if (GlobalCommon.WindowType == 2)
                        {
                            if (GlobalCommon.IsCompare)
                            {
                                editor = DBRightdataViewModel.GetCompareData(GlobalCommon.Devicelist);
                                IReportExportService pdf = new PDFReportMutipleExport(GlobalCommon.Devicelist, path, editor);
                                pdf.GenerateReport();
                            }
                            else
                            {
                                editor = DBRightdataViewModel.GetData(device);
                                List<TempCentre.Model.DigitalSignature> digitalSignatureList = digitalSignatureBll.GetModelList(string.Format("SN='{0}' and TN='{1}' ", SqlText(device.SerialNumber), SqlText(device.TripNumber)));

                                IReportExportService pdf = new PDFReportSingleExporter(device, path, digitalSignatureList, editor, DBRightdataViewModel.EventsTabCollection);
                                pdf.GenerateReport();
                            }
                        }


                        // The printer loads the generated file from path, and its PrintDocument
                        // feeds the preview dialog.
                        PDFReportPrinter pDFReportPrinter = new PDFReportPrinter(path);

                        try
                        {
                            // The preview takes the virtual screen bounds, which span all
                            // monitors. A missing printer or any other error is swallowed, and the
                            // command ends.
                            System.Drawing.Rectangle rect = System.Windows.Forms.SystemInformation.VirtualScreen;
                            dialog.Document = pDFReportPrinter.PrintDocument;
                            dialog.Height = rect.Height;
                            dialog.Width = rect.Width;
                            dialog.ShowDialog();
                        }
                        catch (System.Drawing.Printing.InvalidPrinterException)
                        {
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                }));
            }
        }

        #endregion

        #region ExitCommand
        ICommand _ExitCommand = null;
        /// <summary>
        /// ExitCommand
        /// </summary>
        public ICommand ExitCommand
        {
            get
            {
                // A No from the save prompt keeps the application open. Otherwise isExit is set,
                // so OnClosingCommand does not ask a second time while the window closes.
                return _ExitCommand ?? (_ExitCommand = new DelegateCommand<Window>((w) =>
                {
                    if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No) return;
                    isExit = true;
                    w.Close();
                }));
            }
        }


        #endregion

        #region HelpCommand
        ICommand _HelpCommand = null;
        /// <summary>
        /// HelpCommand
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                return _HelpCommand ?? (_HelpCommand = new DelegateCommand(() =>
                {
                }));
            }
        }
        #endregion

        #region CheckupdateCommand
        ICommand _CheckupdateCommand = null;
        public ICommand CheckupdateCommand{
            get {
                return _CheckupdateCommand ?? (_CheckupdateCommand = new DelegateCommand(()=>
                { 
                    // Manual update check. It passes true and no callback, unlike the start-up
                    // check in sv, which passes false together with a dialog callback.
                    if(DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)return;
                    // 加载程序更新检查
                    Updater.CheckUpdateStatus(true, null);

                   
                }));
            }
    
        }

        #endregion

        #region AboutCommand
        ICommand _AboutCommand = null;
        /// <summary>
        /// AboutCommand
        /// </summary>
        public ICommand AboutCommand
        {
            get
            {
                // About is opened without an owner through Show, so the main window stays usable
                // while it is open.
                return _AboutCommand ?? (_AboutCommand = new DelegateCommand(() =>
                {
                    About about = new About();
                    about.Show();
                }));
            }
        }

        #endregion

        #region LoginOutCommand
        public ICommand LoginOutCommand
        {
            get
            {
                // Returns a new command object on every read instead of caching one. SignOut runs
                // first. IsLoginOutCommand is true only during Close, so OnClosingCommand will not
                // cancel the close even if the save prompt returns No.
                return new DelegateCommand<Window>((W) =>
                {
                    LoginCheck.SignOut();
                    IsLoginOutCommand = true;
                    W.Close();
                    IsLoginOutCommand = false;

                });
            }
        }

        /// <summary>
        /// Read by OnClosingCommand. It is true only while LoginOutCommand is closing the window.
        /// </summary>
        public bool IsLoginOutCommand = false;

        #endregion



        #region 私有函数

        /// <summary>
        /// 设置边框的背景颜色
        /// </summary>
        private void SetBorderBackground()
        {
            // Looks up the four menu Borders by name in the stored window. Each one must exist as
            // a Border, or the assignments below throw on null.
            Border tb = window.FindName("TBMenu") as Border;
            Border db = window.FindName("DBMenu") as Border;
            Border configmenu = window.FindName("ConfigMenu") as Border;
            Border readmenu = window.FindName("ReadMenu") as Border;

            // All four menus first get the same opaque base brush, built from hex byte strings.
            // The switch then gives the active pane's menu the second brush. An unknown pane code
            // leaves all four at the base brush.
            tb.Background = db.Background = configmenu.Background = readmenu.Background = new SolidColorBrush(Color.FromArgb(Convert.ToByte("FF", 16), Convert.ToByte("00", 16), Convert.ToByte("9f", 16), Convert.ToByte("cd", 16)));
            SolidColorBrush ddd = new SolidColorBrush(Color.FromArgb(Convert.ToByte("FF", 16), Convert.ToByte("53", 16), Convert.ToByte("53", 16), Convert.ToByte("53", 16)));


            switch (GlobalCommon.WindowType)
            {
                case 0://Read
                    readmenu.Background = ddd;
                    break;
                case 1://Config
                    configmenu.Background = ddd;
                    break;
                case 2://DB
                    db.Background = ddd;
                    break;
                case 3://TB
                    tb.Background = ddd;
                    break;
                default:
                    break;
            }



        }

        /// <summary>
        /// 界面退出提示
        /// </summary>
        /// <returns></returns>
        public DialogResult DeviceManagerExitDialog()
        {
            // Returns OK to let the caller continue and No to make it stop. It starts at OK, so
            // any path that sets nothing allows the action, including dialog results other than
            // OK, Yes, No and Cancel.
            DialogResult dialogResult = DialogResult.OK;
            // The Config and Audit panes hold no record to save, so leaving them never prompts.
            if (GlobalCommon.WindowType == 3 || GlobalCommon.WindowType == 1)//审计跟踪或配置
            {
                return DialogResult.OK;
            }
            else//Read或者DateBase
            {
                if (GlobalCommon.WindowType == 0 || GlobalCommon.WindowType == 2)
                {
                    //如果为对比则直接返回
                    if (GlobalCommon.WindowType == 2)
                    {
                        // In the Database pane, compare mode returns OK at once without asking.
                        if (DBRightdataViewModel.IsCompare) return DialogResult.OK;
                    }

                    // beforeSave returns -1 when there is nothing to ask about. A result of 0
                    // selects the NewBeforeSave wording with the record's identity. Any other
                    // value selects the generic beforeSave message. Only -1 skips the prompt.
                    int isNew = beforeSave();

                    if (isNew != -1)
                    {
                        DialogResult result = DialogResult.None;
                        if (isNew == 0)
                        {
                            string strID = "";
                            int DataType = 0;
                            string message = ThemResExt.GetThemeRes("MainWindow", "NewBeforeSave").ToString();
                            string mssg = "";
                            if (GlobalCommon.WindowType == 0)
                            {
                                // The identity shown to the user is SerialNumber_TripNumber. For
                                // example, serial 1234 and trip 5 give "1234_5".
                                strID = ReadRightdataViewModel.Device.SerialNumber + "_" + ReadRightdataViewModel.Device.TripNumber;
                                DataType = ReadRightdataViewModel.DataType;//为1时是裁剪后的数据

                                // DataType 1 swaps in the trim message, and 4 swaps in the
                                // alarm-reset message. Both checks run in order, so for any
                                // DataType at most one of them replaces NewBeforeSave.
                                if (ReadRightdataViewModel.DataType == 1)
                                {
                                    message = ThemResExt.GetThemeRes("Rightdata", "TrimMessg").ToString();
                                }
                                if (ReadRightdataViewModel.DataType == 4)
                                {
                                    message = ThemResExt.GetThemeRes("ChangeAlarms", "ResetMessg").ToString();
                                }
                            }
                            else if (GlobalCommon.WindowType == 2)
                            {
                                strID = DBRightdataViewModel.Device.SerialNumber + "_" + DBRightdataViewModel.Device.TripNumber;
                                DataType = DBRightdataViewModel.DataType;

                                if (DBRightdataViewModel.DataType == 1)
                                {
                                    message = ThemResExt.GetThemeRes("Rightdata", "TrimMessg").ToString();

                                }
                                if (DBRightdataViewModel.DataType == 4)
                                {
                                    message = ThemResExt.GetThemeRes("ChangeAlarms", "ResetMessg").ToString();
                                }
                            }

                            // Every message except the alarm-reset one goes through String.Format
                            // with the record identity. The reset text is used as it stands.
                            if (DataType != 4)
                            {
                                mssg = String.Format(message, strID);
                            }
                            else { mssg = message; }

                            // Yes/No/Cancel prompt. Yes saves the record, No discards the changes
                            // and continues, and Cancel stops the caller.
                            result = DordaRelCommon.Utils.ShowMessageBox(mssg, System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                        }
                        else
                        {
                            result = DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "beforeSave").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                        }

                        if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                        {
                            if (GlobalCommon.WindowType == 0)
                            {
                                // A failed save returns No, so the caller stops and the pane keeps
                                // its unsaved data.
                                if (ReadRightdataViewModel.SavaData())
                                    dialogResult = System.Windows.Forms.DialogResult.OK;
                                else
                                    dialogResult = System.Windows.Forms.DialogResult.No;
                            }
                            else if (GlobalCommon.WindowType == 2)
                            {
                                if (DBRightdataViewModel.SavaData())
                                    dialogResult = System.Windows.Forms.DialogResult.OK;
                                else
                                    dialogResult = System.Windows.Forms.DialogResult.No;
                            }
                        }
                        else if (result == System.Windows.Forms.DialogResult.No)
                        {
                            dialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                        else if (result == System.Windows.Forms.DialogResult.Cancel)
                        {
                            dialogResult = System.Windows.Forms.DialogResult.No;
                        }
                    }
                }
                return dialogResult;
            }
        }

        /// <summary>
        /// 判断切换前-保存之前保存
        /// </summary>
        private int beforeSave()
        {
            // Delegates to the active data pane's beforeSave. Panes other than Read and Database
            // return -1, which DeviceManagerExitDialog treats as nothing to ask about.
            int mIsNew = 0;
            if (GlobalCommon.WindowType == 0 || GlobalCommon.WindowType == 2)
            {
                if (GlobalCommon.WindowType == 0)
                {
                    mIsNew = ReadRightdataViewModel.beforeSave();
                }
                else
                {
                    mIsNew = DBRightdataViewModel.beforeSave();
                }
            }
            else
            {
                mIsNew = -1;
            }
            return mIsNew;
        }

        private void ExportAllFile(string reportType)
        {
            // Every bulk export is run by the Database list view model, whichever pane is active.
            DBDatabaseLeftMode.ExportAllFile(reportType);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(object value)
        {
            // Doubles single quotes for use inside a quoted SQL literal. For example, A'7 becomes
            // A''7. A null value becomes an empty string through Convert.ToString.
            string text = Convert.ToString(value);
            return text == null ? null : text.Replace("'", "''");
        }


        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="reportType"></param>
        /// <param name="device"></param>
        private void ExportFile(string reportType, ElroTia.ISuperDevice device)
        {
            // Asks for a target file of the given type. The chosen folder is remembered as the
            // nearest path for the next file dialog.
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            IReportExportService export = null;
            switch (reportType)
            {
                case "tps":
                    saveFileDialog.Filter = "Tps Files(.tps)|*.tps";
                    break;
                case "xls":
                    saveFileDialog.Filter = "Excel Files(.xls)|*.xls";
                    break;
                case "pdf":
                    saveFileDialog.Filter = "PDF Files(.pdf)|*.pdf";
                    break;
                default:
                    break;
            }
            DordaRelCommon.Common.SetDefaultPathForSaveFileDialog(DordaRelCommon.Common.GetNearestPath(GlobalCommon.DataPach), saveFileDialog, SavingFileType.Unknown);
            // The suggested file name is the record's RecordName.
            saveFileDialog.FileName = device.RecordName;

            // A cancelled dialog returns without writing anything and without updating the
            // remembered folder.
            if (!saveFileDialog.ShowDialog().Value) return;

            // The remembered folder is the chosen path up to its last backslash. For example,
            // D:\Logs\A01.xls stores D:\Logs.
            DordaRelCommon.Common.WriteNearestPath(GlobalCommon.DataPach, saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.LastIndexOf("\\")));

            string pach = saveFileDialog.FileName;

            switch (reportType)
            {
                case "tps":
                    break;
                case "xls":
                    // The Excel exporter takes the Database pane's event tabs together with the
                    // device and the chosen path.
                    export = new ExcelOutput(device, pach, DBRightdataViewModel.EventsTabCollection);
                    export.GenerateReport();
                    break;
                case "pdf":
                    break;
                default:
                    break;
            }


        }


        /// <summary>
        /// 导出TPS
        /// </summary>
        /// <param name="path"></param>
        /// <param name="device"></param>
        private void SaveToTps(ElroTia.ISuperDevice device, string path, bool isisMulti)
        {
            // Packs a record into a signed TPS file. The device is serialized and SignatureHelper
            // signs those bytes. The resulting DataSignature then carries the stored digital
            // signatures, report editor and mark list, and is itself serialized and written to
            // path.
            List<TempCentre.Model.DigitalSignature> listdigitalSignature = new TempCentre.BLL.DigitalSignature().GetModelList(string.Format(" SN='{0}' and TN='{1}'", SqlText(device.SerialNumber), SqlText(device.TripNumber)));

            //Tick3里添加tps导出功能信息
            List<TempCentre.Model.MarkList> listMarklist = new TempCentre.BLL.MarkList().GetModelList(string.Format(" SN='{0}' and TN='{1}'", SqlText(device.SerialNumber), SqlText(device.TripNumber)));

            TempCentre.Model.ReportEditor reportEditor = null;

            // For a single record, the editor comes from the view model of the active pane, chosen
            // by the local WindowType. In multi mode it is loaded from the database by serial and
            // trip number. In single mode, panes other than Read and Database leave it null.
            if (!isisMulti)
            {
                if (WindowType == 0)
                {
                    reportEditor = ReadRightdataViewModel.GetData(device);
                }
                else if (WindowType == 2)
                {
                    reportEditor = DBRightdataViewModel.GetData(device);
                }
            }
            else
            {
                reportEditor = new TempCentre.BLL.ReportEditor().GetModel(device.SerialNumber, device.TripNumber);
            }

            // CreateSignature receives only the device bytes. List, Editor and MarkList are set on
            // its result afterwards, and ReadFromTps and the import read them back from those same
            // fields.
            byte[] tempByte = DordaRelCommon.Utils.SerializeToBinary<ElroTia.ISuperDevice>(device);
            DataSignature ds = SignatureHelper.CreateSignature(tempByte);
            ds.List = listdigitalSignature;
            ds.Editor = reportEditor;
            ds.MarkList = listMarklist;
            byte[] bTPS = DordaRelCommon.Utils.SerializeToBinary<DataSignature>(ds);

            DordaRelCommon.Utils.SaveTheFile(bTPS, path);
        }

        /// <summary>
        /// 导出PDF
        /// </summary>
        /// <param name="path"></param>
        /// <param name="device"></param>
        private void SaveToPDF(ElroTia.ISuperDevice device, string path, bool isisMulti)
        {
            // Writes one record as a PDF report. The signatures and editor are looked up the same
            // way as in SaveToTps.
            IReportExportService export = null;

            List<TempCentre.Model.DigitalSignature> listdigitalSignature = new TempCentre.BLL.DigitalSignature().GetModelList(string.Format(" SN='{0}' and TN='{1}'", SqlText(device.SerialNumber), SqlText(device.TripNumber)));

            //Tick3里添加pdf导出功能信息
            List<TempCentre.Model.MarkList> listMarklist = new TempCentre.BLL.MarkList().GetModelList(string.Format(" SN='{0}' and TN='{1}'", SqlText(device.SerialNumber), SqlText(device.TripNumber)));
            TempCentre.Model.ReportEditor reportEditor = null;
            if (!isisMulti)
            {
                if (WindowType == 0)
                {
                    reportEditor = ReadRightdataViewModel.GetData(device);
                }
                else if (WindowType == 2)
                {
                    reportEditor = DBRightdataViewModel.GetData(device);
                }
            }
            else
            {
                reportEditor = new TempCentre.BLL.ReportEditor().GetModel(device.SerialNumber, device.TripNumber);
            }

            // When the local WindowType is 2, the Database pane's view model supplies the event
            // tabs and the data-list flag. Every other value falls back to the Read pane's view
            // model.
            export = new PDFReportSingleExporter(device, path, listdigitalSignature, reportEditor, (WindowType == 2 ? DBRightdataViewModel : ReadRightdataViewModel).EventsTabCollection);

            //获得IsDatalist
            export.IsDatalist = (WindowType == 2 ? DBRightdataViewModel : ReadRightdataViewModel).report.GetIsDatalist();

            export.GenerateReport();
        }


        /// <summary>
        /// 打开数据文件(TPS或PDF)
        /// </summary>
        /// <param name="isMulti">是否允许多选</param>
        private void OpenFile(bool isMulti)
        {
            // Lets the user pick one TPS or PDF file and loads it into the Database pane. The
            // folder is remembered in the same way as in ExportFile.
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            DordaRelCommon.Common.SetDefaultPathForOpenFileDialog(DordaRelCommon.Common.GetNearestPath(GlobalCommon.DataPach), openFileDialog, OpenFileType.Unknown);
            openFileDialog.Filter = "Tps Files(.tps)|*.tps|PDF Files(.pdf)|*.pdf";
            // isMulti only toggles Multiselect. Only FileName, the first selected file, is read.
            openFileDialog.Multiselect = isMulti;
            if (openFileDialog.ShowDialog().Value)
            {
                string strpach = openFileDialog.FileName;
                DordaRelCommon.Common.WriteNearestPath(GlobalCommon.DataPach, openFileDialog.FileName.Substring(0, openFileDialog.FileName.LastIndexOf("\\")));
                // The extension is the text after the last dot and is compared as written, so only
                // a lower-case "tps" or "pdf" is loaded. A name without a dot loads nothing.
                if (strpach.LastIndexOf('.') > -1)
                {
                    string eFileType = strpach.Substring(strpach.LastIndexOf('.') + 1);

                    if (eFileType == "tps")
                    {
                        ReadFromTps(strpach);
                    }
                    else if (eFileType == "pdf")
                    {
                        ReadFromPDF(strpach);
                    }
                }

            }
        }

        /// <summary>
        /// 导出百分比委托
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="percent"></param>
        public delegate void ExportPercentNotic(string Content, int percent);

        /// <summary>
        /// 导出百分比
        /// </summary>
        public static event ExportPercentNotic OnExportPercentNotic;

        /// <summary>
        /// 百分比停止
        /// </summary>
        public static bool ExportPercentNoticBreak = false;

        /// <summary>
        /// 导入文件(TPS或PDF)
        /// </summary>        
        private void ImportCommandFile()
        {
            // Imports any number of TPS and PDF files into the database on a thread-pool thread,
            // while the Exporting progress dialog is shown modally.
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            DordaRelCommon.Common.SetDefaultPathForOpenFileDialog(DordaRelCommon.Common.GetNearestPath(GlobalCommon.DataPach), openFileDialog, OpenFileType.Unknown);
            openFileDialog.Filter = "Tps Files(.tps)|*.tps|PDF Files(.pdf)|*.pdf";
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog().Value)
            {
                string[] strpach = openFileDialog.FileNames;
                var boxType = TempCentreMessageBoxType.TempMessageBoxOK;
                TempCentre.BLL.Device devicebll = new TempCentre.BLL.Device();
                // Once the user ticks the option in RepeatMessageBox, this makes the stored
                // boxType answer every later duplicate without asking again.
                bool IsSameOperation = false;

                if (strpach.Length > 0)
                {
                    DordaRelCommon.Common.WriteNearestPath(GlobalCommon.DataPach, strpach[0].Substring(0, strpach[0].LastIndexOf("\\")));
                }

                // Progress is cur * 100 / cnt in integer math, where cnt is the number of selected
                // files. For example, three files report 0, then 33, 66 and 100.
                int cnt = strpach.Length, cur = 0;
                if (OnExportPercentNotic != null)
                    OnExportPercentNotic("", cur * 100 / cnt);
                // Resets the shared stop flag before the run. Once the flag is set, the loop stops
                // sending progress but still imports the remaining files.
                MainWindowViewModel.ExportPercentNoticBreak = false;
                Exporting exporting = new Exporting(ThemResExt.GetThemeRes("MainWindow", "Importing").ToString());

                // Ends up holding the extension of the last file that had one, and that is the
                // type named in the final summary.
                string fileType = "";
                int filenum = 0;

                ThreadPool.QueueUserWorkItem(new WaitCallback(s =>
                    {
                        foreach (var eachPach in strpach)
                        {
                            ++cur;
                            string str = System.IO.Path.GetFileName(eachPach);
                            if (OnExportPercentNotic != null && !MainWindowViewModel.ExportPercentNoticBreak)
                                OnExportPercentNotic(str, cur * 100 / cnt);
                            if ((eachPach.LastIndexOf('.')) > -1)
                            {
                                // Lower-casing first lets "A01.TPS" take the same branch as
                                // "a01.tps".
                                fileType = eachPach.Substring(eachPach.LastIndexOf('.') + 1).ToLower();
                                if (fileType == "tps")
                                {
                                    byte[] tempbuffer = DordaRelCommon.Utils.ReadFromFile(eachPach);
                                    DataSignature ds = new DataSignature();
                                    try
                                    {
                                        // A deserialization error is reported for that file, and
                                        // the loop continues with the next one without counting
                                        // it.
                                        ds = DordaRelCommon.Utils.DeserializeFromBinary<DataSignature>(tempbuffer, typeof(DataSignature));

                                    }
                                    catch (System.Exception ex)
                                    {
                                        // An exception message containing that assembly name gets
                                        // the TpsWrongVersion message. Any other failure is
                                        // reported as FileDamage.
                                        if (ex.Message.IndexOf("LanraTra.TempCentre.BusinessFacade") > 0)
                                        {
                                            DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "TpsWrongVersion").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation);
                                            continue;
                                        }
                                        DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "FileDamage").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation);
                                        continue;
                                    }

                                    // Only a DataSignature that SignatureHelper verifies is
                                    // imported. Any other file gets the UnauthorizedTps message
                                    // and is not counted.
                                    if (SignatureHelper.VerifySignature(ds))
                                    {
                                        ElroTia.ISuperDevice Tag = null;

                                        Tag = DordaRelCommon.Utils.DeserializeFromBinary<ElroTia.ISuperDevice>(ds.Data, typeof(ElroTia.ISuperDevice));

                                        // A device that deserializes to null is skipped without a
                                        // message and is not counted.
                                        if (Tag == null)
                                        {
                                            continue;
                                        }

                                        //设置maxima and minima
                                        ElroTia.PointKeyValue tempModel = Tag.tempList.MaxOne((ElroTia.PointKeyValue c, ElroTia.PointKeyValue d) => c.PointTemp < d.PointTemp);
                                        // HighestC reads value°unit@time, with the value to one
                                        // decimal and the time in the default format under the
                                        // invariant culture. For example, 23.46 with unit C
                                        // becomes "23.5°C@" followed by the time. A null point
                                        // gives an empty string.
                                        Tag.HighestC = tempModel == null ? "" : tempModel.PointTemp.ToString("#0.0") + "°" + Tag.TempUnit + "@" + tempModel.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                        ElroTia.PointKeyValue tempModel1 = Tag.tempList.MinOne((ElroTia.PointKeyValue c, ElroTia.PointKeyValue d) => c.PointTemp > d.PointTemp);
                                        // LowestC is built the same way from the point MinOne
                                        // returns.
                                        Tag.LowestC = tempModel == null ? "" : tempModel1.PointTemp.ToString("#0.0") + "°" + Tag.TempUnit + "@" + tempModel1.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                        //设置osDevice

                                        Tag.IsSave = 0;
                                        // LoggerRead records the read time in UTC. Version S
                                        // stores just "@" and the time; other versions put the
                                        // signed-in account before the "@".
                                        if (GlobalCommon.Versions == SoftwareVersions.S)
                                        {
                                            Tag.LoggerRead = "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                        }
                                        else
                                        {
                                            Tag.LoggerRead = GlobalCommon.User.Account + "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                        }


                                        //如果有记录

                                        if (devicebll.Exists(Tag.SerialNumber, Tag.TripNumber))
                                        {
                                            // A serial and trip number already in the database
                                            // needs a decision. A remembered decision is applied
                                            // at once; otherwise RepeatMessageBox asks the user.
                                            if (IsSameOperation)
                                            {
                                                // A Skip decision does not count towards filenum;
                                                // any other decision does.
                                                DBRightdataViewModel.SaveImportTPS(Tag, ds.List, ds.Editor, ds.MarkList, boxType);
                                                if (boxType != TempCentreMessageBoxType.TempMessageBoxSkip)
                                                    ++filenum;
                                            }
                                            else
                                            {
                                                // The dialog has to be created on the UI thread, so
                                                // the worker hands it to window.Dispatcher.Invoke
                                                // and waits. Cancelling the dialog saves nothing and
                                                // leaves the remembered decision unchanged.
                                                Action action = () =>
                                                {

                                                    RepeatMessageBox repeatMessageBox = new RepeatMessageBox(Tag);

                                                    if (repeatMessageBox.ShowDialog().Value)
                                                    {
                                                        IsSameOperation = repeatMessageBox.isChecked;
                                                        boxType = repeatMessageBox.TempCentreMessageResult;
                                                        DBRightdataViewModel.SaveImportTPS(Tag, ds.List, ds.Editor, ds.MarkList, boxType);
                                                        if (boxType != TempCentreMessageBoxType.TempMessageBoxSkip)
                                                            ++filenum;
                                                    }
                                                };
                                                window.Dispatcher.Invoke(action);

                                            }

                                        }
                                        else
                                        {
                                            // New records are saved with the plain OK decision and
                                            // always counted.
                                            DBRightdataViewModel.SaveImportTPS(Tag, ds.List, ds.Editor, ds.MarkList, TempCentreMessageBoxType.TempMessageBoxOK);
                                            ++filenum;
                                        }

                                    }
                                    else
                                    {
                                        DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "UnauthorizedTps").ToString(), System.Windows.Forms.MessageBoxIcon.Error);
                                    }

                                }
                                else if (fileType == "pdf")
                                {
                                    // PDF files go through ReadFromPDFGenerate, which shows its
                                    // own message and returns null for any file it rejects. A null
                                    // result is skipped without counting.
                                    ElroTia.ISuperDevice Tag = ReadFromPDFGenerate(eachPach);

                                    if (Tag == null)
                                    {
                                        continue;
                                    }

                                    //设置osDevice
                                    if (GlobalCommon.Versions != SoftwareVersions.S)
                                    {
                                        Tag.LoggerRead = GlobalCommon.User.Account + "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        Tag.LoggerRead = "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                    }

                                    // Duplicates follow the same remembered-decision rule as TPS
                                    // files. IsSameOperation and boxType are shared across both
                                    // file types.
                                    if (devicebll.Exists(Tag.SerialNumber, Tag.TripNumber))
                                    {
                                        if (IsSameOperation)
                                        {
                                            DBRightdataViewModel.SaveImportPDF(Tag, boxType);
                                            if (boxType != TempCentreMessageBoxType.TempMessageBoxSkip)
                                                ++filenum;
                                        }
                                        else
                                        {
                                            Action action = () =>
                                            {

                                                RepeatMessageBox repeatMessageBox = new RepeatMessageBox(Tag);

                                                if (repeatMessageBox.ShowDialog().Value)
                                                {
                                                    IsSameOperation = repeatMessageBox.isChecked;
                                                    boxType = repeatMessageBox.TempCentreMessageResult;
                                                    DBRightdataViewModel.SaveImportPDF(Tag, boxType);
                                                    if (boxType != TempCentreMessageBoxType.TempMessageBoxSkip)
                                                        ++filenum;
                                                }
                                            };
                                            window.Dispatcher.Invoke(action);


                                        }

                                    }
                                    else
                                    {
                                        DBRightdataViewModel.SaveImportPDF(Tag, TempCentreMessageBoxType.TempMessageBoxOK);
                                        ++filenum;
                                    }
                                }
                            }

                        }


                        // After the last file, the Database list is reloaded and a summary shows
                        // filenum and the upper-cased fileType. For example, two counted files,
                        // the last being .tps, give 2 and "TPS".
                        DBDatabaseLeftMode.OnLoadedData();
                        DordaRelCommon.Utils.ShowMessageBox(string.Format(ThemResExt.GetThemeRes("MainWindow", "ImportingOK").ToString(), filenum, fileType.ToUpper()), System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }));

                // ShowDialog runs a nested message loop. That lets the worker's Dispatcher.Invoke
                // calls for duplicate prompts run on the UI thread while the import goes on.
                exporting.ShowDialog();
            }
        }

        /// <summary>
        /// Loads a single TPS file into the Database pane without storing it. The file must
        /// deserialize and pass signature verification; otherwise a message is shown and false is
        /// returned.
        /// </summary>
        private bool ReadFromTps(string path)
        {

            byte[] tempbuffer = DordaRelCommon.Utils.ReadFromFile(path);
            DataSignature ds = new DataSignature();
            try
            {
                ds = DordaRelCommon.Utils.DeserializeFromBinary<DataSignature>(tempbuffer, typeof(DataSignature));
            }
            catch
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "FileDamage").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro);
                return false;
            }

            if (SignatureHelper.VerifySignature(ds))
            {
                ElroTia.ISuperDevice Tag = null;

                Tag = DordaRelCommon.Utils.DeserializeFromBinary<ElroTia.ISuperDevice>(ds.Data, typeof(ElroTia.ISuperDevice));

                //设置maxima and minima
                ElroTia.PointKeyValue tempModel = Tag.tempList.MaxOne((ElroTia.PointKeyValue c, ElroTia.PointKeyValue d) => c.PointTemp < d.PointTemp);
                // The extremes are formatted exactly as in ImportCommandFile.
                Tag.HighestC = tempModel == null ? "" : tempModel.PointTemp.ToString("#0.0") + "°" + Tag.TempUnit + "@" + tempModel.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                ElroTia.PointKeyValue tempModel1 = Tag.tempList.MinOne((ElroTia.PointKeyValue c, ElroTia.PointKeyValue d) => c.PointTemp > d.PointTemp);
                Tag.LowestC = tempModel == null ? "" : tempModel1.PointTemp.ToString("#0.0") + "°" + Tag.TempUnit + "@" + tempModel1.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);

                Tag.IsSave = 0;
                // Switches to the Database pane directly, without the pop-up reset that the pane
                // switches perform. OpenCommand then reveals the record area.
                VisibilityReadLeft = Visibility.Collapsed;
                VisibilityReadRight = Visibility.Collapsed;
                VisibilityReadNull = Visibility.Collapsed;
                VisibilityConfig = Visibility.Collapsed;
                VisibilityDB = Visibility.Visible;
                VisibilityTB = Visibility.Collapsed;

                WindowType = 2;
                GlobalCommon.WindowType = WindowType;
                SetBorderBackground();
                // tempDevice is cleared before SetData hands the file's device, signatures, marks
                // and editor to the Database pane.
                GlobalCommon.tempDevice = null;
                DBRightdataViewModel.SetData(Tag, ds.List, ds.MarkList, ds.Editor);

            }
            else
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "UnauthorizedTps").ToString(), System.Windows.Forms.MessageBoxIcon.Error, GlobalCommon.isPro);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 读取PDF经过解析方法
        /// </summary>
        /// <param name="path">PDF路径</param>
        /// <returns></returns>
        private ElroTia.ISuperDevice ReadFromPDFGenerate(string path)
        {
            // Recovers a logger record embedded in a PDF report. It finds a private data stream in
            // the raw bytes, checks that stream's MD5 against the text printed on the pages,
            // decodes tagged fields into a PDFDataMode and maps the DvsMdl code to a device class.
            // Every rejection shows a message and returns null.
            ElroTia.ISuperDevice DataModeDevice = null;
            // The file is read twice: as bytes turned into a hex string, for slicing binary stream
            // data, and as text, for finding the PDF keywords.
            byte[] buffer = File.ReadAllBytes(path);
            //convert the bytes to hex string
            string pdfHex = DordaRelCommon.Utils.ToHexString(buffer);

            string pdfString = File.ReadAllText(path);

            // The file text must contain this exact /O and /U entry pair. Otherwise the
            // DordaRelPDFError message is shown and null is returned.
            string objO = "/O <4307C48397E95A39F05F3CF757040680264F8C0566EB49B82C67E39F0BD65CEC> /U <C89272D7EE2798E560BDDC94391AD39D00000000000000000000000000000000>";
            int index = 0;
            index = pdfString.IndexOf(objO);
            if (index == -1)
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DordaRelPDFError").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return null;
            }

            string temstring = "";
            index = 0;
            // The text of object 1, between "1 0 obj" and the next "endobj", must hold the
            // /Private dictionary.
            index = pdfString.IndexOf("1 0 obj");
            if (index == -1)
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DordaRelPDFError").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return null;
            }


            temstring = pdfString.Substring(index + "1 0 obj".Length);
            index = temstring.IndexOf("endobj");
            if (index == -1)
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DordaRelPDFError").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return null;
            }

            temstring = temstring.Substring(0, index);
            string objPrivateDataStart = "/Private << /Type 1  /Version 1 /Data ";
            index = temstring.IndexOf(objPrivateDataStart);
            if (index == -1)
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DordaRelPDFError").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return null;
            }

            // The text after "/Data " up to " 0 R >> >>" is the number of the object that holds
            // the data. For example, "/Data 12 0 R >> >>" yields "12".
            temstring = temstring.Substring(index + objPrivateDataStart.Length);
            index = temstring.IndexOf(" 0 R >> >>");
            if (index == -1)
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DordaRelPDFError").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return null;
            }

            temstring = temstring.Substring(0, index);
            // The number is trimmed, turned into the header "12 0 obj" and hex-encoded, then
            // searched in the hex form of the raw bytes, where binary stream content can be sliced
            // by position.
            temstring = DordaRelCommon.Utils.ValueStringToHex(temstring.Trim() + " 0 obj");
            var streamToEnd = "0A";
            var strendObj = "656E646F626A"; //endobj
            var strStream = "73747265616D"; //stream
            var strendStream = "656E6473747265616D"; //endstream
            var strTempObjPdf = "";

            // From the header match, the cursor skips 16 hex digits (8 bytes), then moves past the
            // next "stream" keyword (12 hex digits), then past the next streamToEnd byte (2 hex
            // digits). The data runs up to 4 hex digits (2 bytes) before "endstream".
            index = pdfHex.IndexOf(temstring);

            strTempObjPdf = pdfHex.Substring(index + 16);
            index = strTempObjPdf.IndexOf(strStream);
            strTempObjPdf = strTempObjPdf.Substring(index + 12);
            index = strTempObjPdf.IndexOf(streamToEnd);
            strTempObjPdf = strTempObjPdf.Substring(index + 2);

            index = strTempObjPdf.IndexOf(strendStream);
            strTempObjPdf = strTempObjPdf.Substring(0, index - 4);


            //convert to byte

            byte[] pdfBytearr = new byte[strTempObjPdf.Length / 2];
            // Each pair of hex digits becomes one byte; for example, "4A" gives 74. An odd
            // trailing digit is dropped by the integer halving.
            for (int i = 0; i < pdfBytearr.Length; i++)
                pdfBytearr[i] = Convert.ToByte(strTempObjPdf.Substring(i * 2, 2), 16);




            //get the md5
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // The MD5 of the stream bytes, written as 32 upper-case hex digits by {0:X2}, must
            // appear somewhere in the text extracted from the pages. If it does not, the
            // DordaRelPDFModify message is shown.
            byte[] md5bytearr = md5.ComputeHash(pdfBytearr);


            //convert md5 tostring
            StringBuilder md5pdftring = new StringBuilder();
            for (int i = 0; i < md5bytearr.Length; i++)
            {
                md5pdftring.AppendFormat("{0:X2}", md5bytearr[i]);
            }

            //check the wthere is modify the pdf
            StringBuilder pdfContent = new StringBuilder();
            PdfReader pdfReader = new PdfReader(path);
            for (int page = 1; page <= pdfReader.NumberOfPages; page++)
            {
                ITextExtractionStrategy strategy = new SimpleTextExtractionStrategy();
                String currentText = PdfTextExtractor.GetTextFromPage(pdfReader, page, strategy);

                // Encodes the page text to the system default code page and decodes it back
                // through UTF-8. The text is unchanged, except that characters that code page
                // cannot represent are replaced.
                currentText = Encoding.UTF8.GetString(Encoding.Convert(Encoding.Default, Encoding.UTF8, Encoding.Default.GetBytes(currentText)));
                pdfContent.Append(currentText);

            }
            pdfReader.Close();
            string allstr = pdfContent.ToString();
            if (allstr.IndexOf(md5pdftring.ToString()) == -1)
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DordaRelPDFModify").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return null;
            }


            //convert to list mode
            PDFDataMode pdfmode = ConvertToList(strTempObjPdf);

            // ConvertToList leaves DvsMdl null when its tags are missing, and that case is
            // reported as unsupported.
            if (pdfmode.DvsMdl == null)
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DordaRelPDFNotSupport").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return null;
            }

            //show the result
            switch (pdfmode.DvsMdl)
            {
                // Each recognized DvsMdl string selects one device class. Any other string leaves
                // DataModeDevice null, which the check below reports as unsupported.
                case "0305":
                    DataModeDevice = new AlphaTD80();
                    break;
                case "0307":
                    DataModeDevice = new AlphaTH30();
                    break;
                case "0306":
                    DataModeDevice = new AlphaT30();
                    break;
                case "0308":
                    DataModeDevice = new AlphaT50X();
                    break;
                case "0309":
                    DataModeDevice = new AlphaTUX();
                    break;
                case "030A":
                    DataModeDevice = new AlphaTD80S();
                    break;
                case "0103":
                    DataModeDevice = new ITAG3Pro();
                    break;
                case "0105":
                    DataModeDevice = new ITAG4();
                    break;
                case "0106":
                    DataModeDevice = new ITAG4TH();
                    break;
                case "0107":
                    DataModeDevice = new ITAG4BIO();
                    break;
                case "0108":
                    DataModeDevice = new ITAG4SP();
                    break;
                case "0205":
                    DataModeDevice = new Tempod30();
                    break;
                case "0212":
                    DataModeDevice = new TempodSP();
                    break;
            }
            if (DataModeDevice == null)
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "DordaRelPDFNotSupport").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                return null;
            }
            // SetModeVale hands the decoded PDFDataMode fields to the new device object before it
            // is returned.
            DataModeDevice.SetModeVale(pdfmode);

            return DataModeDevice;

        }

        /// <summary>
        /// 读取PDF
        /// </summary>
        /// <param name="path"></param>
        private bool ReadFromPDF(string path)
        {
            // Shows a record embedded in a PDF in the Database pane without storing it. Returns
            // false when ReadFromPDFGenerate rejects the file.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            ElroTia.ISuperDevice DataModeDevice = ReadFromPDFGenerate(path);
            if (DataModeDevice == null) return false;
            // Outside the Database pane, the pane switch and the record binding run through
            // window.Dispatcher.Invoke. Inside it, the same steps, minus the visibility changes,
            // run directly.
            if (!(WindowType == 2))
            {
                window.Dispatcher.Invoke(new Action(() =>
                {
                    VisibilityReadLeft = Visibility.Collapsed;
                    VisibilityReadRight = Visibility.Collapsed;
                    VisibilityReadNull = Visibility.Collapsed;
                    VisibilityConfig = Visibility.Collapsed;
                    VisibilityDB = Visibility.Visible;
                    VisibilityTB = Visibility.Collapsed;

                    WindowType = 2;

                    GlobalCommon.WindowType = WindowType;
                    SetBorderBackground();
                    if (GlobalCommon.Versions == SoftwareVersions.S)
                    {
                        DataModeDevice.LoggerRead = "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        DataModeDevice.LoggerRead = GlobalCommon.User.Account + "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    // DataType 3 is the value these PDF reads give the Database pane's record,
                    // before tempDevice is cleared and the device is bound with form type 1.
                    DBRightdataViewModel.DataType = 3;
                    //设置基本视图
                    GlobalCommon.tempDevice = null;
                    DBRightdataViewModel.SetISuperDevice(DataModeDevice, 1);

                }));
            }
            else
            {
                WindowType = 2;

                GlobalCommon.WindowType = WindowType;

                SetBorderBackground();
                if (GlobalCommon.Versions == SoftwareVersions.S)
                {
                    DataModeDevice.LoggerRead = "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    DataModeDevice.LoggerRead = GlobalCommon.User.Account + "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                }

                DBRightdataViewModel.DataType = 3;
                //设置基本视图
                GlobalCommon.tempDevice = null;
                DBRightdataViewModel.SetISuperDevice(DataModeDevice, 1);
            }
            return true;
        }

        /// <summary>
        /// Decodes the hex-encoded stream into a PDFDataMode by reflection. For each public
        /// property it hex-encodes "&lt;Name&gt;" and "&lt;/Name&gt;", finds their first
        /// occurrences and stores the hex text between them.
        /// </summary>
        public static PDFDataMode ConvertToList(string str)
        {
            Type oClassType = typeof(PDFDataMode);
            String strKey = String.Empty;
            PDFDataMode model = new PDFDataMode();
            PropertyInfo[] oPropertyInfoItems = model.GetType().GetProperties();
            string starttag = "";
            string endtag = "";
            int startindex = 0;
            int endindex = 0;
            string resultstr = "";
            foreach (PropertyInfo oPropertyInfoItem in oPropertyInfoItems)
            {
                strKey = oPropertyInfoItem.Name;
                starttag = "<" + strKey + ">";
                endtag = "</" + strKey + ">";
                starttag = DordaRelCommon.Utils.ValueStringToHex(starttag);
                endtag = DordaRelCommon.Utils.ValueStringToHex(endtag);

                startindex = str.IndexOf(starttag);
                endindex = str.IndexOf(endtag);
                // A missing tag, or a closing tag that comes before the opening one, leaves the
                // property null.
                if (!(startindex >= 0 && endindex >= 0) || endindex < startindex)
                {
                    oPropertyInfoItem.SetValue(model, null, null);
                }
                else
                {

                    // The value stays in hex form. For example, with a 16-digit start tag at 100
                    // and the end tag at 124, it is the 8 digits starting at 116. Every property
                    // must therefore accept a string, or SetValue throws.
                    resultstr = str.Substring(startindex + starttag.Length, endindex - startindex - starttag.Length);

                    oPropertyInfoItem.SetValue(model, resultstr, null);
                }
            }
            return model;
        }




        #endregion

        #region 随USB收到通知来跳转界面

        #region  属性变化通知

        /// <summary>
        /// 当当前设备改变事件激发
        /// </summary>
        public event System.EventHandler OnDeviceChange;
        #endregion
        #region Private Var
        private IntPtr m_hNotifyDevNode;

        #endregion
        #region 事件执行函数
        //事件处理程序
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // sv hooks this into the window's message loop. Only WM_DEVICECHANGE with code 0x8000
            // (arrival) or 0x8004 (removal) for a device interface is acted on. handled is never
            // set, so other hooks still see every message.
            if (msg == 0x0219)//WM_DEVICECHANGE       
            {
                int device = wParam.ToInt32();
                if ((device == 0x8000) || (device == 0x8004))//Device arrival request use for WM_DEVICECHANGE        
                {
                    Win32Usb.DeviceBroadcastHDR _hdr = new Win32Usb.DeviceBroadcastHDR();
                    // The header is read first to learn the device type. Only a device-interface
                    // broadcast is read again as the larger structure that carries the device
                    // path.
                    Marshal.PtrToStructure(lParam, _hdr);
                    if (_hdr.DeviceType == Win32Usb.DBT_DEVTYP_DEVICEINTERFACE)
                    {
                        Win32Usb.DeviceBroadcastInterface deviceInterface = new Win32Usb.DeviceBroadcastInterface();
                        Marshal.PtrToStructure(lParam, deviceInterface);
                        string devicePath = deviceInterface.Name;
                        // The path is cut at the first NUL character, so only the text before it
                        // goes to HIDDevice.
                        int trimStart = devicePath.IndexOf('\0');
                        if (trimStart != -1)
                        {
                            devicePath = devicePath.Substring(0, trimStart);
                        }
                        if (device == 0x8004)
                        { //当设备被移除时
                            // Removal of a device that HIDDevice.IsTheDevice recognizes
                            // disconnects the current device. Other removals are ignored.
                            bool isKnownDevice = UsbLibrary.HIDDevice.IsTheDevice(devicePath);
                            if (isKnownDevice)//true,如果更改的设备是本系统支持的.
                            {
                                DisconnectDeviceOnRemove();
                            }
                        }
                        else if (device == 0x8000)
                        {
                            bool isKnownDevice = UsbLibrary.HIDDevice.IsTheDevice(devicePath);
                            if (isKnownDevice)//true,如果更改的设备是本系统支持的.
                            {
                                // A recognized arrival restarts the background connection.
                                // AutoSelectedDevice only starts the worker, so the calibration
                                // and firmware entries below reflect whatever connection info
                                // exists when it returns.
                                AutoSelectedDevice();
                                if (GlobalCommon.connectedInfo != null)
                                {
                                    if (GlobalCommon.connectedInfo.IsCalibration)
                                        VisibilityCalibration = Visibility.Visible;

                                    FirwareUpdateEnable = GlobalCommon.ifUpdateFirmware();
                                }
                                else
                                {
                                    VisibilityCalibration = Visibility.Collapsed;
                                    FirwareUpdateEnable = false;
                                }
                            }
                            else
                            {
                                // An unrecognized arrival shows a warning only when HIDDevice
                                // reports it as new.
                                bool isNewDevice = UsbLibrary.HIDDevice.IsNewDevice(devicePath);
                                if (isNewDevice)//true,如果是新搜索到的未知设备.
                                {
                                    DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "NewDeviceMessage").ToString(), System.Windows.Forms.MessageBoxIcon.Error, GlobalCommon.isPro);
                                }

                            }
                        }
                    }
                }
            }
            //如果不调用RegisterDeviceNotification进行注册的话，上面所提到的所有消息，我们的窗口都是无法收到的。
            return IntPtr.Zero;
        }
        #endregion
        #region 功能函数
        /// <summary>
        /// 注册设备通知
        /// </summary>
        /// <param name="guid">guid</param>
        private void RegisterNotification(Guid guid)
        {
            //准备一个Win32Usb.DeviceBroadcastInterface的对象，设置它的大小，
            //设置设备类型，并将它的ClassGuid设为我们之前说的那些
            Win32Usb.DeviceBroadcastInterface devBI = new Win32Usb.DeviceBroadcastInterface();
            // Fills a broadcast structure with its own size, the device-interface type and the
            // given class GUID. It then registers the window's handle and keeps the returned
            // handle in m_hNotifyDevNode for UnregisterNotification. It needs the HWND, so it only
            // works after load.
            devBI.Size = Marshal.SizeOf(devBI);
            devBI.DeviceType = Win32Usb.DBT_DEVTYP_DEVICEINTERFACE;
            devBI.Reserved = 0;
            devBI.ClassGuid = guid;

            //有了上面的准备以后，我们就可以将不托管内存的数据“导入”托管内存，然后进行传递了。
            IntPtr devBIPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(devBI.Size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(devBI, devBIPtr, true);
            m_hNotifyDevNode = Win32Usb.RegisterDeviceNotification(new WindowInteropHelper(window).Handle, devBI, 0);
            System.Runtime.InteropServices.Marshal.PtrToStructure(devBIPtr, devBI);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(devBIPtr);
        }

        public void UnregisterNotification()
        {
            try
            {
                // Any exception from unregistering is swallowed.
                bool result = Win32Usb.UnregisterDeviceNotification(m_hNotifyDevNode);
            }
            catch (System.Exception)
            {

            }
        }



        /// <summary>
        /// 移除当前连接的设备
        /// </summary>
        public void DisconnectDeviceOnRemove()
        {
            try
            {
                // Runs only while ObjectManage still holds a device. The device is disconnected,
                // and every connection flag and reference in GlobalCommon is cleared before the UI
                // is touched.
                if (ElroTia.ObjectManage.DeviceNew != null)
                {
                    ElroTia.ObjectManage.DeviceNew.disconnectDevice();
                    ElroTia.ObjectManage.DeviceNew = null;
                    GlobalCommon.Device = null;
                    GlobalCommon.IsConnectCompleted = false;
                    GlobalCommon.IsConnectCompletedUI = false;
                    GlobalCommon.IsRemoveDevice = true;
                    GlobalCommon.connectedInfo = null;
                    // If the Read pane was showing trimmed data, its trim buttons and filter
                    // pop-up are put back to the untrimmed state.
                    if (ReadRightdataViewModel.VisibilityTrimData == Visibility.Collapsed)
                    {
                        ReadRightdataViewModel.VisibilityTrimData = Visibility.Visible;
                        ReadRightdataViewModel.VisibilityCancelTrimData = Visibility.Collapsed;
                        ReadRightdataViewModel.FilterIsOpen = false;
                    }
                    ReadRightdataViewModel.SetISuperDevice(null, 0);
                    ConfigConfigViewModel.SetAdvanceConfig(null);
                    // Invoke waits for each call. ConnectionDevice(false) first shows the empty
                    // Read placeholder and closes any password dialog. ConnectionDevice(true) then
                    // pushes the now null connection info to the status panels and the Config
                    // pane.
                    window.Dispatcher.Invoke(new Action(() =>
                    {
                        ConnectionDevice(false);
                    }));
                    GlobalCommon.Device = null;
                    window.Dispatcher.Invoke(new Action(() =>
                    {
                        ConnectionDevice(true);
                    }));
                    GlobalCommon.IsConnectCompleted = false;
                    GlobalCommon.IsConnectCompletedUI = false;
                    // The shared calibration window is hidden rather than closed, so
                    // CalibrationClickCommand can show the same window again later.
                    calibration.Hide();
                    //移除设备时，如果正在自动链接。中断它
                    if (AutoConnectWorker.IsBusy)
                    {
                        // A running auto-connect is asked to stop. CancelAsync only sets the
                        // request, which AutoConnectDevice checks on its next loop pass.
                        AutoConnectWorker.CancelAsync();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only written to the console, so a failed disconnect leaves whatever
                // state had been reached.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// 自动链接设备
        /// </summary>
        private void ThreadAutoSelectedDevice()
        {
            // Runs the start-up device check on a background thread, so the ExistDevice call does
            // not hold up loading. IsBackground lets the process exit while it runs, and any
            // exception is swallowed.
            Thread tt = new Thread(new ThreadStart(() =>
            {
                try
                {
                    if (ElroTia.ObjectManage.ExistDevice())
                    {
                        AutoSelectedDevice();
                    }
                }
                catch
                {
                }
            }));
            tt.IsBackground = true;
            tt.Start();
        }
        #endregion
        #region 后台线程获取连接设备信息
        /// <summary>
        /// Static, so a single worker is shared by every instance. The getter creates a cancellable
        /// worker whenever the field is null, and assigning null is how a worker is discarded.
        /// </summary>
        private static System.ComponentModel.BackgroundWorker m_AutoConnectWorker = null;
        public static System.ComponentModel.BackgroundWorker AutoConnectWorker
        {
            get
            {
                if (m_AutoConnectWorker == null)
                {
                    m_AutoConnectWorker = new System.ComponentModel.BackgroundWorker();
                    m_AutoConnectWorker.WorkerSupportsCancellation = true;
                }
                return m_AutoConnectWorker;
            }
            set
            {
                m_AutoConnectWorker = value;
            }
        }
        private void InitConnectBackGroundWorker()
        {
            // The getter never returns null, so this branch always runs. It disposes the current
            // worker, and the next read builds a new one, to which AutoConnectDevice is attached.
            if (AutoConnectWorker != null)
            {
                AutoConnectWorker.Dispose();
                AutoConnectWorker = null;
            }
            AutoConnectWorker.DoWork += new DoWorkEventHandler(AutoConnectDevice);
        }
        /// <summary>
        /// Worker loop that keeps trying until a connection completes or cancellation is requested.
        /// </summary>
        private void AutoConnectDevice(object sender, DoWorkEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }

            // Waits half a second before the first attempt.
            System.Threading.Thread.Sleep(500);
            while (!GlobalCommon.IsConnectCompleted && !((System.ComponentModel.BackgroundWorker)sender).CancellationPending)
            {
                // Connection info is queried from the device only when none is cached in
                // GlobalCommon.
                if (GlobalCommon.connectedInfo == null)
                {
                    ConnectedInfo info = ObjectManage.GetConnectedInfoFromDevice(true);
                    GlobalCommon.connectedInfo = info;
                }
                // A blocking Invoke at Send priority makes the status panels show the new info
                // before the connection attempt starts.
                window.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                {
                    ConnectionDevice(true);
                }));

                if (GlobalCommon.connectedInfo != null)
                {

                    GlobalCommon.IsRemoveDevice = false;
                    // A device object is created for the reported type, and its Connect result
                    // becomes IsConnectCompleted. A true result also ends the loop.
                    ISuperDevice info = ObjectManage.GetDeviceInstance(GlobalCommon.connectedInfo.deviceType);
                    GlobalCommon.IsConnectCompleted = info.Connect((int)GlobalCommon.connectedInfo.deviceType);

                    if (GlobalCommon.IsConnectCompleted)
                    {
                        if (GlobalCommon.Versions == SoftwareVersions.S)
                        {
                            info.LoggerRead = "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            info.LoggerRead = GlobalCommon.User.Account + "@" + DateTime.Now.ToUniversalTime().ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        }

                        // Only a completed connection becomes GlobalCommon.Device, with LoggerRead
                        // stamped the same way as for imported records.
                        GlobalCommon.Device = info;
                    }


                    //移除时候，如果。GlobalCommon.connectedInfo为null了,则设置为false。
                    if (GlobalCommon.connectedInfo == null && GlobalCommon.IsRemoveDevice)
                    {
                        // Reached when DisconnectDeviceOnRemove cleared the info during the
                        // attempt. The connection result is discarded and the loop goes on until
                        // cancellation is seen.
                        GlobalCommon.Device = null;
                        GlobalCommon.IsConnectCompleted = false;
                    }
                    else
                    {
                        GlobalCommon.IsRemoveDevice = false;
                    }

                    // ConnectionDevice(false) then refreshes the Read pane from whatever
                    // GlobalCommon.Device now holds.
                    window.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                    {
                        ConnectionDevice(false);
                    }));
                }
            }
        }
        #endregion

        private void AutoSelectedDevice()
        {
            // Restarts the worker. A busy worker is asked to cancel and given half a second to
            // notice.
            if (AutoConnectWorker.IsBusy)
            {
                AutoConnectWorker.CancelAsync();
                System.Threading.Thread.Sleep(500);
            }
            // A worker with a pending cancellation is replaced by a fresh one that carries the
            // same handler. A fresh worker starts with no pending cancellation, so this loop runs
            // at most once.
            while (AutoConnectWorker.CancellationPending)
            {
                AutoConnectWorker.Dispose();
                AutoConnectWorker = null;
                AutoConnectWorker = new System.ComponentModel.BackgroundWorker();
                AutoConnectWorker.WorkerSupportsCancellation = true;
                AutoConnectWorker.DoWork += new DoWorkEventHandler(AutoConnectDevice);
            }
            AutoConnectWorker.RunWorkerAsync();
        }

        #region 连接设备信息处理
        /// <summary>
        /// 连接设备信息处理
        /// </summary>
        private void ConnectionDevice(bool isConnected)
        {
            // true pushes GlobalCommon.connectedInfo into both status panels and the Config pane.
            // false refreshes the Read pane from GlobalCommon.Device after an attempt. Both then
            // update the calibration, firmware and configuration entries from the info.
            if (isConnected)
            {

                ReadConnectedMode.SetModelVale(GlobalCommon.connectedInfo, calibration, true, true);
                ConfigConnectedMode.SetModelVale(GlobalCommon.connectedInfo, calibration, true, true);

                ConfigConfigViewModel.SetViewModelValue(GlobalCommon.connectedInfo);
            }
            else
            {
                // Without a device, the Read pane shows its placeholder, and any open password
                // prompt is closed because there is no device left to unlock.
                if (GlobalCommon.Device == null)
                {
                    VisibilityReadLeft = Visibility.Visible;
                    VisibilityReadRight = Visibility.Collapsed;
                    VisibilityReadNull = Visibility.Visible;

                    if (checkPwd != null)
                    {
                        checkPwd.Close();
                    }

                }
                else
                {
                    VisibilityReadLeft = Visibility.Visible;
                    //устройство не находится в состоянии SLEEP
                    if (GlobalCommon.Device.RunStatus != (int)DeviceStatus.DS_Sleep)
                    {
                        // A device that is not asleep shows the Read data area, but not while
                        // Config or Audit is the active pane. A sleeping device shows the
                        // placeholder instead.
                        if (WindowType != 1 && WindowType != 3)
                        {
                            VisibilityReadRight = Visibility.Visible;
                        }
                        VisibilityReadNull = Visibility.Collapsed;
                    }
                    else
                    {
                        VisibilityReadRight = Visibility.Collapsed;
                        VisibilityReadNull = Visibility.Visible;
                    }
                }

                if (GlobalCommon.Device != null && (int)GlobalCommon.Device.RunStatus != (int)DeviceStatus.DS_Sleep)
                {
                    // Data with errors stops here with a message. The rest is skipped, including
                    // the calibration and configuration updates at the end.
                    if (GlobalCommon.HasErrorData(GlobalCommon.Device.tempList))
                    {
                        DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "ErrorData").ToString(), System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    // Resets the Read view model before binding the device, then flags the UI as
                    // connected.
                    ReadRightdataViewModel.DataType = 0;
                    ReadRightdataViewModel.tempdevice = null;
                    //设备连接上更新界面信息
                    ReadRightdataViewModel.SetISuperDevice(GlobalCommon.Device, 0);
                    GlobalCommon.IsConnectCompletedUI = true;
                    // In the Config pane, a newly bound device goes through the password check at
                    // once.
                    if (WindowType == 1)
                    {
                        CheckDevicePassword();
                    }
                    if (WindowType == 0)
                    {
                        // In the Read pane, a state text equal to the localized Bootload string
                        // triggers the device update method.
                        if (DordaRelCommon.Localization.ThemResExt.GetThemeRes("ShowDevice", "Bootload").ToString() == ReadConnectedMode.StrStateValue)
                        {
                            ReadConnectedMode.UpdateDeviceMethod();
                        }
                    }
                }

            }

            if (GlobalCommon.connectedInfo != null)
            {
                // IsCalibration can only turn the entry on here. The entry is collapsed only when
                // the info is missing.
                if (GlobalCommon.connectedInfo.IsCalibration)
                    VisibilityCalibration = Visibility.Visible;

                FirwareUpdateEnable = GlobalCommon.ifUpdateFirmware();
                // Configuration is enabled once the UI has a connected device, or for a sleeping
                // device whose DeviceNameType is above zero. While info exists, this method never
                // disables it.
                if (GlobalCommon.IsConnectCompletedUI)
                {
                    ConfigConfigViewModel.IsEnabledConfig = true;
                }
                if (GlobalCommon.connectedInfo.RunStatus == (int)DeviceStatus.DS_Sleep)
                {
                    if (GlobalCommon.connectedInfo.DeviceNameType > 0)
                    {
                        ConfigConfigViewModel.IsEnabledConfig = true;
                    }
                }
            }
            else
            {
                VisibilityCalibration = Visibility.Collapsed;
                FirwareUpdateEnable = false;
                ConfigConfigViewModel.IsEnabledConfig = false;
            }


        }
        #endregion

        #endregion


        #region Device Password 验证对话框
        /// <summary>
        /// Kept so ConnectionDevice can close an open password prompt when the device goes away.
        /// </summary>
        TempCentre.DeviceManage.Page.WInputPassword checkPwd = null;
        /// <summary>
        /// Gates the Config page behind the device password. With no device, or a blank Ciphertext,
        /// it returns with nothing changed.
        /// </summary>
        public void CheckDevicePassword()
        {
            if (GlobalCommon.Device == null)
                return;
            if (!string.IsNullOrWhiteSpace(GlobalCommon.Device.Ciphertext))
            {
                // A device with ciphertext shows the access-key field and refreshes the advanced
                // configuration view.
                GlobalCommon.connectedInfo.IsShowAccessKey = true;
                ConfigConfigViewModel.SetAdvanceConfig(GlobalCommon.connectedInfo);

                //配置页预留
                if (!GlobalCommon.Device.Ciphertext.Contains("FFFFFFFFFFFFFFFF"))
                {
                    // A ciphertext containing the sixteen-F literal skips the prompt and leaves
                    // the page as it was. Any other ciphertext disables the page before asking.
                    ConfigConfigViewModel.EnableConfigPage(false);

                    // Topmost keeps the prompt above the main window. Cancel returns with the page
                    // still disabled.
                    checkPwd = new TempCentre.DeviceManage.Page.WInputPassword();
                    checkPwd.Topmost = true;
                    string pwd = string.Empty;
                    if (checkPwd.ShowDialog().Value)
                    {
                        pwd = checkPwd.txtPwd.Text;
                    }
                    else
                    {
                        return;
                    }

                    // IsPasswordRight is read after the dialog closes. Only when it is true is the
                    // typed text stored as DevicePassword and the page re-enabled.
                    if (GlobalCommon.connectedInfo.IsPasswordRight)
                    {
                        GlobalCommon.connectedInfo.DevicePassword = pwd;
                        ConfigConfigViewModel.EnableConfigPage(GlobalCommon.connectedInfo.IsPasswordRight);
                        ConfigConfigViewModel.SetAdvanceConfig(GlobalCommon.connectedInfo);
                    }
                }

            }
        }
        #endregion

        #region Check Administrator 是否作为管理员运行

        /// <summary>
        /// Sets the current AppDomain to build Windows principals, then asks whether the current
        /// thread's principal is in the built-in Administrators role.
        /// </summary>
        public static bool IsAdministrator()
        {
            AppDomain domain = System.Threading.Thread.GetDomain();
            domain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
            var principal = (WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;
            return principal.IsInRole(WindowsBuiltInRole.Administrator);


        }
        #endregion

        /// <summary>
        /// Runs once on window load, and everything that needs the window depends on it. It stores
        /// the window, starts the update check, binds the child controls to their view models,
        /// hooks device messages and applies the user's rights to the menu entries.
        /// </summary>
        private void sv(Window w)
        {

            window = w;
            #region //加载程序更新检查
            // Automatic check: false plus a callback that shows ShowCheckUpdater and reports true
            // only when the user accepts it.
            Updater.CheckUpdateStatus(false, notAutoUpdaterVersion =>
            {
                // New version available, show it
                ShowCheckUpdater showCheckUpdater = new ShowCheckUpdater(notAutoUpdaterVersion);
                return showCheckUpdater.ShowDialog() == true;
            });
            #endregion

            #region //设置页面变量
            // Each FindName lookup needs the named element to exist with the expected type.
            // Otherwise the cast gives null and the next member access throws.
            Connected connected = window.FindName("ReadConnected") as Connected;
            ReadConnectedMode.VisibilityTip3 = Visibility.Collapsed;
            connected.Model = ReadConnectedMode;
            TempCentre.DeviceManage.Parts.Rightdata rightdata = window.FindName("ReadRightdata") as Rightdata;
            // The Read and Database data panes keep their own DataContexts, which replace the
            // field instances. FormType 0 and 1 tell each one which pane it serves.
            ReadRightdataViewModel = rightdata.DataContext as RightdataViewModel;
            ReadRightdataViewModel.FormType = 0;



            Connected connected1 = window.FindName("ConfigLeftConnected") as Connected;
            connected1.Model = ConfigConnectedMode;
            ConfigConnectedMode.VisibilityTip3 = Visibility.Visible;

            Config config = window.FindName("ConfigRightConfig") as Config;
            ConfigConnectedMode.VisibilityTip3 = Visibility.Visible;
            ConfigConfigViewModel = config.DataContext as ConfigViewModel;

            DatabaseLeft dd = window.FindName("DBDatabaseLeft") as DatabaseLeft;
            DBDatabaseLeftMode = dd.DataContext as DatabaseLeftViewModel;

            TempCentre.DeviceManage.Parts.Rightdata dbrightdata = window.FindName("DBRightdata") as Rightdata;
            DBRightdataViewModel = dbrightdata.DataContext as RightdataViewModel;
            DBRightdataViewModel.FormType = 1;

            //AuditTrail模块

            AuditTrialLeft atleft = window.FindName("TBAuditTrialLeft") as AuditTrialLeft;
            // Both audit trail controls get the same view model instance.
            atleft.DataContext = auditTrialViewModels;

            AuditTrial attrail = window.FindName("TBAuditTrial") as AuditTrial;
            attrail.DataContext = auditTrialViewModels;
            #endregion


            //记录窗口类型  自定义窗口类型.0 READ 、1 Config 、2 DB 、3 TB
            WindowType = 0;
            GlobalCommon.WindowType = WindowType;
            // The hook needs the window's HwndSource, which exists once Loaded has fired.
            var source = PresentationSource.FromVisual(w) as HwndSource;
            source.AddHook(new HwndSourceHook(WndProc));
            Guid guidInterface = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");//GUID_CLASS_INPUT
            Guid guidHID = new Guid("3c5e1462-5695-4e18-876b-f3f3d08aaf18");
            Guid guidCDROM = new Guid("993f7832-6e2d-4a0f-b272-e2c78e74f93e");

            Guid guidDevice = new Guid("a2a39220-39f4-4b88-aecb-3d86a35dc748");

            // Registration comes after the hook, so WndProc is already in place when the first
            // broadcast arrives.
            RegisterNotification(guidInterface);

            #region "自动选择设备"
            // Connects to a device that is already plugged in at start, on a background thread.
            ThreadAutoSelectedDevice();
            #endregion
            //界面设置Administration管理员权限开启设置
            CloudDisplay = AdministrationDisplay = Visibility.Collapsed;
            if (!GlobalCommon.isPro)//简版本
            {
                AdministrationDisplay = Visibility.Collapsed;
                AudittrialDisplay = Visibility.Collapsed;
            }

            //“查看”模块设置
            if (GlobalCommon.ISauthority("3"))
            {
                OptionsDisplay = Visibility.Visible;
            }
            else
            {
                OptionsDisplay = Visibility.Collapsed;
            }

            // The right "5" check comes last, so it can only hide the audit entry further, never
            // bring it back.
            InitController();
        }
    }
}
