/*
 * Backs a WPF dialog that edits the alarm settings of a recorded device trip and, when confirmed,
 * recomputes the alarm statistics from the recorded points into a cloned device. SetUIModels
 * supplies the device and OnLoadedCommand supplies the window. The picker setup that needs the
 * window runs only once both are present, and OnLoadedCommand then fills the form from the
 * device's stored alarm mode: off, high/low per channel, or the multi-threshold A-set. Checkbox,
 * text-change and lost-focus commands keep the form consistent and flag bad values. ResetCommand
 * runs VerifyData and then ResetChangeAlarms, which writes limits, delays, run counts, total
 * times, first-trigger times and statuses into _CAdevice. One device test,
 * GlobalCommon.ifReplaceGtSymbol, decides three things together: the displayed comparison symbols,
 * whether thresholds are tested strictly or inclusively, and whether delays are read from the
 * seconds pickers or the minute pickers.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TempCentre.Model;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.Parts;
using System.Windows;
using PDFView;
using TempSenCommon;
using System.Linq.Expressions;
using ElroTia;
using System.Data;
using TempSenCommon.Localization;
using Localization = DordaRelCommon.Localization;

#endregion

namespace TempCentre.DeviceManage.ViewModels {
    #region 编辑报警设置
    /// <summary>
    /// Derives from Prism's NotificationObject. Every bindable property setter below assigns its
    /// field and raises PropertyChanged with its own name, without an equality check, so assigning
    /// an unchanged value still notifies the view.
    /// </summary>
    public class ChangeAlarmsViewModels : Microsoft.Practices.Prism.ViewModel.NotificationObject {
        /// <summary>
        /// Static logger shared by all instances. In this class it is written to only when
        /// SetUIModels receives a null device.
        /// </summary>
        private static Services.Common.ITracing _itracing = Services.Common.TracingManager.GetTracing(typeof(App));

        #region 私有变量
        /// <summary>
        /// The device being edited. SetUIModels sets it, and the load, validation and reset paths
        /// read it, so those paths depend on SetUIModels having run with a non-null device. Among
        /// the commands, only OnLoadedCommand checks for a missing device.
        /// </summary>
        public ISuperDevice _device;
        /// <summary>
        /// Result of ResetChangeAlarms: a clone of _device carrying the new trip number, the new
        /// limits and the recomputed alarm data. It stays null until the Reset command passes
        /// validation.
        /// </summary>
        public ISuperDevice _CAdevice;
        /// <summary>
        /// Seconds-based delay pickers, read through TotalSec, one per alarm row. They are attached
        /// to named UDTPicker controls once the window is known, and they supply the delay whenever
        /// ifReplaceGtSymbol is false for the device.
        /// </summary>
        private UDTPickerModel upTHightModel = new UDTPickerModel();
        private UDTPickerModel upTLowModel = new UDTPickerModel();
        private UDTPickerModel upHHighModel = new UDTPickerModel();
        private UDTPickerModel upHLowModel = new UDTPickerModel();
        /// <summary>
        /// The A-row names are UI names. Rows A1 to A3 map to device fields A1 to A3, the A5 row
        /// maps to device A4, and the A6 row maps to device A5, as both OnLoadedCommand and
        /// ResetChangeAlarms show.
        /// </summary>
        private UDTPickerModel upA1Model = new UDTPickerModel();
        private UDTPickerModel upA2Model = new UDTPickerModel();
        private UDTPickerModel upA3Model = new UDTPickerModel();
        private UDTPickerModel upA5Model = new UDTPickerModel();
        private UDTPickerModel upA6Model = new UDTPickerModel();
        /// <summary>
        /// Dialog window passed in by OnLoadedCommand. FindName on it locates the picker controls,
        /// so SetUIModels skips picker binding while it is null.
        /// </summary>
        private Window _w;
        /// <summary>
        /// Minute-based delay pickers, read through TotalMinute and paired one-to-one with the
        /// seconds pickers above. GetTotalTimeFromDiffModel uses these instead when
        /// ifReplaceGtSymbol holds, multiplying minutes by 60.
        /// </summary>
        private UCDayTPickerModel ucTHightModel = new UCDayTPickerModel();
        private UCDayTPickerModel ucTLowModel = new UCDayTPickerModel();
        private UCDayTPickerModel ucHHighModel = new UCDayTPickerModel();
        private UCDayTPickerModel ucHLowModel = new UCDayTPickerModel();
        private UCDayTPickerModel ucA1Model = new UCDayTPickerModel();
        private UCDayTPickerModel ucA2Model = new UCDayTPickerModel();
        private UCDayTPickerModel ucA3Model = new UCDayTPickerModel();
        private UCDayTPickerModel ucA5Model = new UCDayTPickerModel();
        private UCDayTPickerModel ucA6Model = new UCDayTPickerModel();
        #region 提示语提取
        /// <summary>
        /// Localized messages resolved once per instance at construction and reused by the
        /// lost-focus checks. The verify methods fetch their own copies each time they run.
        /// </summary>
        String strAlarmHighLimitInvalid = Localization.ThemResExt.GetThemeRes("Config", "AlarmHighLimitInvalid").ToString();
        String strAlarmLowLimitInvalid = Localization.ThemResExt.GetThemeRes("Config", "AlarmLowLimitInvalid").ToString();
        String strHighLimitMoreThanLowLimit = Localization.ThemResExt.GetThemeRes("Config", "HighLimitMoreThanLowLimit").ToString();
        /// <summary>
        /// The defaults are the inclusive 'or equal' symbols. GtLtSymbolFun switches them to plain
        /// '&gt;' and '&lt;' when the device uses strict comparisons, which matches the strict
        /// point filters applied in that case.
        /// </summary>
        private string _GtSymbol = "≧";
        private string _LtSymbol = "≦";
        #endregion
        /// <summary>
        /// Two pairs of flags choose which symbol and delay variant the view shows.
        /// AlarmDelayTimeUI makes the GtLt pair and the GtEq pair mutually exclusive, and it
        /// additionally collapses the *2 members on devices without humidity.
        /// </summary>
        private Visibility _GtLtSymbolVisibility = System.Windows.Visibility.Visible;
        private Visibility _GtLtSymbolVisibility2 = System.Windows.Visibility.Visible;
        private Visibility _GtEqSymbolVisibility = System.Windows.Visibility.Visible;
        private Visibility _GtEqSymbolVisibility2 = System.Windows.Visibility.Visible;
        private String _ChangeAlarmsTitle;
        /// <summary>
        /// Unit text shown beside the temperature inputs. SetUIModels replaces it with the degree
        /// form, and IsRange converts input values whenever this text contains 'F'.
        /// </summary>
        private String _StrUnit = "C";
        /// <summary>
        /// Error text for each row's error icon. Lost-focus and verify methods always set it
        /// together with the matching Img*Visibility property.
        /// </summary>
        private String _StrImgTHigh = "";
        private String _StrImgTLow = "";
        private String _StrImgHHigh = "";
        private String _StrImgHLow = "aaaaa";
        private String _StrImgA1 = "";
        private String _StrImgA2 = "";
        private String _StrImgA3 = "";
        private String _StrImgA5 = "";
        private String _StrImgA6 = "";
        private Visibility _MultipleAlarmsVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// Panel visibility for the multi-threshold rows and for the high/low rows. The
        /// radio-button commands and OnLoadedCommand keep at most one of the two visible.
        /// </summary>
        private Visibility _VisibilityMultipleAlarms = System.Windows.Visibility.Hidden;
        private Visibility _VisibilityHighLowAlarm = System.Windows.Visibility.Visible;
        /// <summary>
        /// Visible only while an alarm mode (high/low or multiple) is selected; collapsed for the
        /// 'no alarm' option.
        /// </summary>
        private Visibility _VisibilityChecked = System.Windows.Visibility.Collapsed;
        private Visibility _VisibilityH = System.Windows.Visibility.Collapsed;
        private Visibility _VisibilityT = System.Windows.Visibility.Visible;
        private Visibility _VisibilityChannelT = System.Windows.Visibility.Visible;
        private Visibility _VisibilityCH = System.Windows.Visibility.Collapsed;
        private Visibility _VisibilityChannelH = System.Windows.Visibility.Visible;
        /// <summary>
        /// Error icons start collapsed and are shown only after a check has produced a message for
        /// that row.
        /// </summary>
        private Visibility _ImgTHighVisibility = System.Windows.Visibility.Collapsed ;
        private Visibility _ImgTLowVisibility = System.Windows.Visibility.Collapsed;
        private Visibility _ImgHHighVisibility = System.Windows.Visibility.Collapsed;
        private Visibility _ImgHLowVisibility = System.Windows.Visibility.Collapsed;
        private Visibility _ImgA1Visibility = System.Windows.Visibility.Collapsed;
        private Visibility _ImgA2Visibility = System.Windows.Visibility.Collapsed;
        private Visibility _ImgA3Visibility = System.Windows.Visibility.Collapsed;
        private Visibility _ImgA5Visibility = System.Windows.Visibility.Collapsed;
        private Visibility _ImgA6Visibility = System.Windows.Visibility.Collapsed;
        /// <summary>
        /// Row checkboxes start checked and enabled. OnLoadedCommand unchecks and disables every
        /// row whose stored limit is empty, and the Checked and Unchecked commands tie each row's
        /// enabled state to its checkbox.
        /// </summary>
        private bool _A1IsChecked = true;
        private bool _A2IsChecked = true;
        private bool _A6IsChecked = true;
        private bool _A1IsEnabled = true;
        /// <summary>
        /// Enables the A1 checkbox itself, whereas A1IsEnabled enables the A1 inputs. It follows
        /// the A2 checkbox, so A1 can only be switched on while A2 is checked.
        /// </summary>
        private bool _A1CheckedIsEnabled = true;
        private bool _A2IsEnabled = true;
        private bool _A6IsEnabled = true;
        private bool _HLowIsChecked = true;
        private bool _HLowIsEnabled = true;
        private bool _HHighIsChecked = true;
        private bool _HHighIsEnabled = true;
        private bool _TLowIsChecked = true;
        private bool _TLowIsEnabled = true;
        private bool _THighIsChecked = true;
        private bool _THighIsEnabled = true;
        /// <summary>
        /// Mirrors the device's MutiAlarmEnable flag. It is refreshed each time the device is set
        /// and each time the window loads.
        /// </summary>
        private bool _MultipleAlarmsIsEnabled = true;
        /// <summary>
        /// The three mode radio buttons; one of them is expected to be true. VerifyData tests
        /// Multiple before HighLow, and ResetChangeAlarms tests NoAlarm, then HighLow, then
        /// Multiple.
        /// </summary>
        private bool _NoAlarmSettingIsChecked = false;
        private bool _HighLowIsChecked = true;
        private bool _MultipleIsChecked = false;
        /// <summary>
        /// Shared base row index for three layout properties: HUpRow is the base, LineRow is base +
        /// 1, and HDownRow is base + 2.
        /// </summary>
        private int _Hrow = 4;
        /// <summary>
        /// The choices for each event-type combo box: the localized single-event label and the
        /// localized cumulative label. SetEvent and GetEvent translate between these labels and the
        /// stored codes 'Single' and 'Cumulative'.
        /// </summary>
        private List<string> _ConfigAlarmsItemsSource = new List<string>() { Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString(), Localization.ThemResExt.GetThemeRes("Config", "CumulativeAlarm").ToString() };
        
        /// <summary>
        /// Every combo starts at the single-event label. OnLoadedCommand replaces the label from
        /// the device only for rows whose limit is present.
        /// </summary>
        private string _CobHightTSelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();

        private string _CobLowTSelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
        private string _CobHightHSelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
        private string _CobLowHSelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
        private string _CobA1SelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
        private string _CobA2SelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
        private string _CobA3SelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
        private string _CobA5SelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
        private string _CobA6SelectedValue = Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
        private int _TotalSecHightT = 0;
        /// <summary>
        /// Threshold inputs as nullable decimals, where null means the box is empty. The verify
        /// methods report an empty checked row as invalid, and ResetChangeAlarms writes a row only
        /// when its value is present.
        /// </summary>
        private Nullable<decimal> _THighIsValue;
        private Nullable<decimal> _TLowIsValue;
        private Nullable<decimal> _HHighValue;
        private Nullable<decimal> _HLowValue;
        private Nullable<decimal> _A1Value;
        private Nullable<decimal> _A2Value;
        /// <summary>
        /// A3 and A5 have no checkbox and always belong to the multi-threshold set, so they start
        /// with default values instead of empty. OnLoadedCommand overwrites them from device A3 and
        /// A4 when the device is in multiple mode.
        /// </summary>
        private Nullable<decimal> _A3Value = 8;
        private Nullable<decimal> _A5Value = 2;
        private Nullable<decimal> _A6Value;

        #endregion

        #region 构造
        /// <summary>
        /// Parameterless constructor, so the view can create the instance; the device arrives later
        /// through SetUIModels.
        /// </summary>
        public ChangeAlarmsViewModels() { }
        #endregion

        #region 设置后台数据
        /// <summary>
        /// Stores the device and refreshes the unit, the symbols and the delay-picker bindings. It
        /// may run before or after the window's Loaded command. Without a window it stops once the
        /// unit is set, and OnLoadedCommand later repeats the window-dependent part with the device
        /// already in place.
        /// </summary>
        public void SetUIModels(ISuperDevice device) {
            // Assigned before the null check, so passing null also clears a device that was set
            // earlier.
            _device = device;
            if (device == null) {
                // Logs the missing device and leaves the form untouched. Commands that dereference
                // _device without their own check would fail afterwards.
                _itracing.Error("The device is null when ChangeAlarms!");
                return;
            }
            // Both helpers evaluate GlobalCommon.ifReplaceGtSymbol for this device. They run
            // before the thresholds are shown, so the symbols and the visible delay picker match
            // the filter ResetChangeAlarms will apply later.
            GtLtSymbolFun(_device);
            AlarmDelayTimeUI(_device);
            // A TempUnit of "C" shows °C. Any other value, including null, shows °F, which in turn
            // makes IsRange convert typed values before range checks.
            if (device.TempUnit == "C")
                StrUnit = "°C";
            else
                StrUnit = "°F";

            // FindName needs the loaded window. Without it, the remaining visibility and picker
            // work is left to OnLoadedCommand.
            if (_w == null)
                return;

            // Humidity devices show both channel columns. Other devices hide them with Hidden,
            // which in WPF keeps their layout space.
            if (_device.IsHumidity) {
                VisibilityCH = System.Windows.Visibility.Visible;
                VisibilityH = System.Windows.Visibility.Visible;
                VisibilityChannelT = System.Windows.Visibility.Visible;
                VisibilityChannelH = System.Windows.Visibility.Visible;
            }
            else {
                VisibilityCH = System.Windows.Visibility.Hidden;
                VisibilityH = System.Windows.Visibility.Hidden;
                VisibilityChannelT = System.Windows.Visibility.Hidden;
                VisibilityChannelH = System.Windows.Visibility.Hidden;
            }
            MultipleAlarmsIsEnabled = device.MutiAlarmEnable;
            
            // Every seconds picker is initialized here from MaxAlarmDelay with 0 as the second
            // argument. OnLoadedCommand later re-initializes them with the log interval instead,
            // and only the seconds pickers are bound here, not the minute pickers.
            int totalSec = 0;
            // The 'as' cast yields null if the named control is missing or has another type, and
            // the next assignment would then throw. The names used with FindName must therefore
            // match the window's XAML.
            UDTPicker tHight = _w.FindName("upTHight") as UDTPicker;

            upTHightModel.Init(_device.MaxAlarmDelay, totalSec, false);
            tHight.UDTPickerModel = upTHightModel;
            
            UDTPicker tLow = _w.FindName("upTLow") as UDTPicker;
            upTLowModel.Init(_device.MaxAlarmDelay, totalSec, false);
            tLow.UDTPickerModel = upTLowModel;
            
           

            UDTPicker HHigh = _w.FindName("upHHigh") as UDTPicker;
            upHHighModel.Init(_device.MaxAlarmDelay, totalSec, false);
            HHigh.UDTPickerModel = upHHighModel;
            
            UDTPicker HLow = _w.FindName("upHLow") as UDTPicker;
            upHLowModel.Init(_device.MaxAlarmDelay, totalSec, false);
            HLow.UDTPickerModel = upHLowModel;
            

            UDTPicker A1 = _w.FindName("upA1") as UDTPicker;
            upA1Model.Init(_device.MaxAlarmDelay, totalSec, false);
            A1.UDTPickerModel = upA1Model;

            UDTPicker A2 = _w.FindName("upA2") as UDTPicker;
            upA2Model.Init(_device.MaxAlarmDelay, totalSec, false);
            A2.UDTPickerModel = upA2Model;

            UDTPicker A3 = _w.FindName("upA3") as UDTPicker;
            upA3Model.Init(_device.MaxAlarmDelay, totalSec, false);
            A3.UDTPickerModel = upA3Model;

            UDTPicker A5 = _w.FindName("upA5") as UDTPicker;
            upA5Model.Init(_device.MaxAlarmDelay, totalSec, false);
            A5.UDTPickerModel = upA5Model;

            UDTPicker A6 = _w.FindName("upA6") as UDTPicker;
            upA6Model.Init(_device.MaxAlarmDelay, totalSec, false);
            A6.UDTPickerModel = upA6Model;

        }
        #endregion 

        #region 界面事件
        #region 加载事件
        /// <summary>
        /// Bound to the window's Loaded event, with the window as parameter. It stores the window
        /// and then needs _device from SetUIModels. It resets the form to 'no alarm', binds both
        /// picker kinds for every row, and then restores the mode, limits, event types and delays
        /// stored on the device.
        /// </summary>
        public ICommand OnLoadedCommand {
            get {
                return new DelegateCommand<Window>((W) => {
                    // Stored even when no device is set yet, so a later SetUIModels call can still
                    // bind its pickers.
                    _w = W;
                    if (_device == null)
                        return;
                    // Same channel visibility rule as SetUIModels, repeated here because the
                    // device may have been set before the window existed.
                    if (_device.IsHumidity) {
                        VisibilityCH = System.Windows.Visibility.Visible;
                        VisibilityH = System.Windows.Visibility.Visible;
                        VisibilityChannelT = System.Windows.Visibility.Visible;
                        VisibilityChannelH = System.Windows.Visibility.Visible;
                    }
                    else {
                        VisibilityCH = System.Windows.Visibility.Hidden;
                        VisibilityH = System.Windows.Visibility.Hidden;
                        VisibilityChannelT = System.Windows.Visibility.Hidden;
                        VisibilityChannelH = System.Windows.Visibility.Hidden;
                    }
                    MultipleAlarmsIsEnabled = _device.MutiAlarmEnable;
                    // The default state is 'no alarm' with both panels collapsed. The branches
                    // below switch to high/low or multiple only when the device has an active
                    // alarm mode.
                    NoAlarmSettingIsChecked = true;
                    VisibilityMultipleAlarms = System.Windows.Visibility.Collapsed;

                    VisibilityHighLowAlarm = System.Windows.Visibility.Collapsed;
                    // Log interval in whole seconds, passed as the second argument to every
                    // picker's Init below.
                    int LogInterval = Convert.ToInt32(_device.LogInterval);
                    // Every seconds picker is forced to a zero delay after Init. A row's delay is
                    // replaced only when the device stores a limit for that row.
                    int totalSec = 0;
                    UDTPicker tHight = _w.FindName("upTHight") as UDTPicker;

                    // Each row binds two pickers: a seconds picker (up*) and a minute picker (the
                    // *2 and uc* controls). Both are initialized from MaxAlarmDelay and the log
                    // interval, and AlarmDelayTimeUI decides which variant the view shows.
                    upTHightModel.Init(_device.MaxAlarmDelay,  LogInterval, false);
                    upTHightModel.TotalSec = totalSec;
                    tHight.UDTPickerModel = upTHightModel;
                    UCDayTPicker tHight2 = _w.FindName("upTHight2") as UCDayTPicker;
                    ucTHightModel.Init(_device.MaxAlarmDelay, LogInterval);
                    tHight2.UCDayTPickerModel = ucTHightModel;
                    
                    UDTPicker tLow = _w.FindName("upTLow") as UDTPicker;
                    upTLowModel.Init(_device.MaxAlarmDelay,  LogInterval, false);
                    upTLowModel.TotalSec = totalSec;
                    tLow.UDTPickerModel = upTLowModel;
                    UCDayTPicker tLow2 = _w.FindName("upTLow2") as UCDayTPicker;
                    ucTLowModel.Init(_device.MaxAlarmDelay, LogInterval);
                    tLow2.UCDayTPickerModel = ucTLowModel;

                    UDTPicker HHigh = _w.FindName("upHHigh") as UDTPicker;
                    upHHighModel.Init(_device.MaxAlarmDelay, LogInterval, false);
                    HHigh.UDTPickerModel = upHHighModel;
                    upHHighModel.TotalSec = totalSec;
                    UCDayTPicker HHigh2 = _w.FindName("upHHigh2") as UCDayTPicker;
                    ucHHighModel.Init(_device.MaxAlarmDelay, LogInterval);
                    HHigh2.UCDayTPickerModel = ucHHighModel;

                    UDTPicker HLow = _w.FindName("upHLow") as UDTPicker;
                    upHLowModel.Init(_device.MaxAlarmDelay,  LogInterval, false);
                    upHLowModel.TotalSec = totalSec;
                    HLow.UDTPickerModel = upHLowModel;
                    UCDayTPicker HLow2 = _w.FindName("upHLow2") as UCDayTPicker;
                    ucHLowModel.Init(_device.MaxAlarmDelay, LogInterval);
                    HLow2.UCDayTPickerModel = ucHLowModel;

                    UDTPicker A1 = _w.FindName("upA1") as UDTPicker;
                    upA1Model.Init(_device.MaxAlarmDelay,  LogInterval, false);
                    A1.UDTPickerModel = upA1Model;
                    upA1Model.TotalSec = totalSec;
                    UCDayTPicker A12 = _w.FindName("ucA1") as UCDayTPicker;
                    ucA1Model.Init(_device.MaxAlarmDelay, LogInterval);
                    A12.UCDayTPickerModel = ucA1Model;

                    UDTPicker A2 = _w.FindName("upA2") as UDTPicker;
                    upA2Model.Init(_device.MaxAlarmDelay , LogInterval, false);
                    A2.UDTPickerModel = upA2Model;
                    upA2Model.TotalSec = totalSec;
                    UCDayTPicker A22 = _w.FindName("ucA2") as UCDayTPicker;
                    ucA2Model.Init(_device.MaxAlarmDelay, LogInterval);
                    A22.UCDayTPickerModel = ucA2Model;

                    UDTPicker A3 = _w.FindName("upA3") as UDTPicker;
                    upA3Model.Init(_device.MaxAlarmDelay,  LogInterval, false);
                    A3.UDTPickerModel = upA3Model;
                    upA3Model.TotalSec = totalSec;
                    UCDayTPicker A32 = _w.FindName("ucA3") as UCDayTPicker;
                    ucA3Model.Init(_device.MaxAlarmDelay, LogInterval);
                    A32.UCDayTPickerModel = ucA3Model;

                    UDTPicker A5 = _w.FindName("upA5") as UDTPicker;
                    upA5Model.Init(_device.MaxAlarmDelay,  LogInterval, false);
                    A5.UDTPickerModel = upA5Model;
                    upA5Model.TotalSec = totalSec;
                    UCDayTPicker A52 = _w.FindName("ucA5") as UCDayTPicker;
                    ucA5Model.Init(_device.MaxAlarmDelay, LogInterval);
                    A52.UCDayTPickerModel = ucA5Model;

                    UDTPicker A6 = _w.FindName("upA6") as UDTPicker;
                    upA6Model.Init(_device.MaxAlarmDelay , LogInterval, false);
                    A6.UDTPickerModel = upA6Model;
                    upA6Model.TotalSec = totalSec;
                    UCDayTPicker A62 = _w.FindName("ucA6") as UCDayTPicker;
                    ucA6Model.Init(_device.MaxAlarmDelay, LogInterval);
                    A62.UCDayTPickerModel = ucA6Model;

                    

                    // Humidity devices are restored only into high/low mode. Any channel that is
                    // not Off selects that mode, and a channel that is Off unchecks its two rows.
                    // No multiple-threshold state is restored for humidity devices.
                    if (_device.IsHumidity) {
                        if (_device.CH1AlarmMode != ElroTia.Enums.AlarmMode.Off || _device.CH2AlarmMode != ElroTia.Enums.AlarmMode.Off) {//0代表不设置，另外的都是设置
                            NoAlarmSettingIsChecked = false;
                            HighLowIsChecked = true;
                            MultipleIsChecked = false;
                            VisibilityMultipleAlarms = System.Windows.Visibility.Collapsed;
                            VisibilityHighLowAlarm = System.Windows.Visibility.Visible;
                            VisibilityChecked = System.Windows.Visibility.Visible;
                            // These rows are unchecked but keep their enabled state here. The
                            // empty-limit checks below may disable them as well.
                            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Off) {
                                THighIsChecked = false;
                                TLowIsChecked = false;
                            }
                            if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.Off) {
                                HHighIsChecked = false;
                                HLowIsChecked = false;
                            }
                            // High/low delays are stored as formatted time strings, so they are
                            // parsed back to seconds. The minute picker gets the integer quotient:
                            // a stored delay of 150 s gives TotalSec 150 and TotalMinute 2.
                            if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit)) {
                                THighIsValue = new Nullable<decimal>(Convert.ToDecimal(_device.AlarmHighTemperatureLimit));
                                CobHightTSelectedValue = SetEvent(_device.HighTemperatureAlarmType);
                                upTHightModel.TotalSec = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmHighTemperatureDelay));
                                this.ucTHightModel.TotalMinute = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmHighTemperatureDelay)) / 60;
                            }
                            else {
                                // A missing limit switches the row off entirely, so it is neither
                                // validated nor written by ResetChangeAlarms unless the user
                                // checks it again.
                                THighIsChecked = false;
                                THighIsEnabled = false;
                            }

                            if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit)) {
                                TLowIsValue = new Nullable<decimal>(Convert.ToDecimal(_device.AlarmLowTemperatureLimit));
                                CobLowTSelectedValue = SetEvent(_device.LowTemperatureAlarmType);
                                upTLowModel.TotalSec = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmLowTemperatureDelay));
                                this.ucTLowModel.TotalMinute = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmLowTemperatureDelay)) / 60;
                            }
                            else {
                                TLowIsChecked = false;
                                TLowIsEnabled = false;
                            }
                            if (!string.IsNullOrEmpty(_device.AlarmHighHumidityLimit)) {
                                HHighValue = new Nullable<decimal>(Convert.ToDecimal(_device.AlarmHighHumidityLimit));
                                CobHightHSelectedValue = SetEvent(_device.HighHumidityAlarmType);
                                upHHighModel.TotalSec = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmHighHumidityDelay));
                                this.ucHHighModel.TotalMinute = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmHighHumidityDelay)) / 60;
                            }
                            else {
                                HHighIsChecked = false;
                                HHighIsEnabled = false;
                            }
                            if (!string.IsNullOrEmpty(_device.AlarmLowHumidityLimit)) {
                                HLowValue = new Nullable<decimal>(Convert.ToDecimal(_device.AlarmLowHumidityLimit));
                                CobLowHSelectedValue = SetEvent(_device.LowHumidityAlarmType);
                                upHLowModel.TotalSec = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmLowHumidityDelay));
                                this.ucHLowModel.TotalMinute = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmLowHumidityDelay)) / 60;
                            }
                            else {
                                HLowIsChecked = false;
                                HLowIsEnabled = false;
                            }
                        }
                    }
                    else {//普温
                        // Temperature-only devices: HighLow restores the two temperature rows and
                        // Multiple restores the A-set. Any other mode leaves the 'no alarm'
                        // default set above.
                        if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow) {//1代表高低
                            NoAlarmSettingIsChecked = false;
                            HighLowIsChecked = true;
                            MultipleIsChecked = false;
                            VisibilityMultipleAlarms = System.Windows.Visibility.Collapsed;
                            VisibilityHighLowAlarm = System.Windows.Visibility.Visible;
                            VisibilityChecked = System.Windows.Visibility.Visible;
                            if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit)) {
                                THighIsValue = new Nullable<decimal>(Convert.ToDecimal(_device.AlarmHighTemperatureLimit));
                                CobHightTSelectedValue = SetEvent(_device.HighTemperatureAlarmType);
                                upTHightModel.TotalSec = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmHighTemperatureDelay));
                                this.ucTHightModel.TotalMinute = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmHighTemperatureDelay)) / 60;
                            }
                            else {
                                THighIsChecked = false;
                                THighIsEnabled = false;
                            }

                            if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit)) {
                                TLowIsValue = new Nullable<decimal>(Convert.ToDecimal(_device.AlarmLowTemperatureLimit));
                                CobLowTSelectedValue = SetEvent(_device.LowTemperatureAlarmType);
                                upTLowModel.TotalSec = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmLowTemperatureDelay));
                                this.ucTLowModel.TotalMinute = Convert.ToInt32(TempSenHelper.GetSecondsFromFormatString(_device.AlarmLowTemperatureDelay)) / 60;
                            }
                            else {
                                TLowIsChecked = false;
                                TLowIsEnabled = false;
                            }
                        }
                        else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple) { //2多阈值
                            NoAlarmSettingIsChecked = false;
                            HighLowIsChecked = false;
                            MultipleIsChecked = true;
                            VisibilityMultipleAlarms = System.Windows.Visibility.Visible;
                            VisibilityHighLowAlarm = System.Windows.Visibility.Collapsed;
                            VisibilityChecked = System.Windows.Visibility.Visible;
                            
                            // Multiple-mode delays are stored as plain seconds in AlarmDelayA1 to
                            // A5, unlike the formatted strings of high/low mode, so they are used
                            // without parsing; TotalMinute again truncates, so 90 s gives 1.
                            if (!string.IsNullOrEmpty(_device.A1)) {
                                A1Value = new Nullable<decimal>(Convert.ToDecimal(_device.A1));
                                CobA1SelectedValue = SetEvent(_device.AlarmTypeA1);
                                upA1Model.TotalSec = _device.AlarmDelayA1;
                                this.ucA1Model.TotalMinute = _device.AlarmDelayA1 / 60;
                            }
                            else {
                                A1IsChecked = false;
                                A1IsEnabled = false;
                            }

                            if (!string.IsNullOrEmpty(_device.A2)) {
                                A2Value = new Nullable<decimal>(Convert.ToDecimal(_device.A2));
                                CobA2SelectedValue = SetEvent(_device.AlarmTypeA2);
                                upA2Model.TotalSec = _device.AlarmDelayA2;
                                this.ucA2Model.TotalMinute = _device.AlarmDelayA2 / 60;
                            }
                            else {
                                A2IsChecked = false;
                                A2IsEnabled = false;
                            }

                            // Device A3 and A4 are read without an emptiness check because they
                            // always belong to the set. Device A4 fills the UI A5 row.
                            A3Value = new Nullable<decimal>(Convert.ToDecimal(_device.A3));
                            CobA3SelectedValue = SetEvent(_device.AlarmTypeA3);
                            upA3Model.TotalSec = _device.AlarmDelayA3;
                            this.ucA3Model.TotalMinute = _device.AlarmDelayA3 / 60;
                            A5Value = new Nullable<decimal>(Convert.ToDecimal(_device.A4));
                            CobA5SelectedValue = SetEvent(_device.AlarmTypeA4);
                            upA5Model.TotalSec = _device.AlarmDelayA4;
                            this.ucA5Model.TotalMinute = _device.AlarmDelayA4 / 60;

                            // Device A5 fills the UI A6 row. An empty value leaves that row
                            // unchecked and disabled.
                            if (!string.IsNullOrEmpty(_device.A5)) {
                                A6Value = new Nullable<decimal>(Convert.ToDecimal(_device.A5));
                                CobA6SelectedValue = SetEvent(_device.AlarmTypeA5);
                                upA6Model.TotalSec = _device.AlarmDelayA5;
                                this.ucA6Model.TotalMinute = _device.AlarmDelayA5 / 60;
                            }
                            else {
                                A6IsChecked = false;
                                A6IsEnabled = false;
                            }
                        }
                    }
                });
            }
        }
        #endregion
        #region 文本改变事件
        /// <summary>
        /// All nine text-change commands run the same TextChanged, which normalizes every
        /// threshold, not only the one that was edited.
        /// </summary>
        public ICommand A6TextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        public ICommand A3TextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        public ICommand A5TextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        public ICommand A2TextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        public ICommand A1TextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        public ICommand HLowTextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        public ICommand HHighTextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        public ICommand TLowTextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        public ICommand THighTextChangedCommand {
            get {
                return new DelegateCommand(() => {
                    TextChanged();
                });
            }
        }
        #endregion
        #region checkbox未选中
        /// <summary>
        /// Unchecking a row only disables its inputs. The typed value stays in its property, but
        /// ResetChangeAlarms and the verify methods skip rows that are not checked.
        /// </summary>
        public ICommand A6UncheckedCommand {
            get {
                return new DelegateCommand(() => {
                    A6IsEnabled = false;
                });
            }
        }
        /// <summary>
        /// Unchecking A2 also unchecks A1 and locks the A1 checkbox, so A1 can be active only
        /// together with A2. A2CheckedCommand unlocks A1 again but leaves it unchecked.
        /// </summary>
        public ICommand A2UncheckedCommand {
            get {
                return new DelegateCommand(() => {
                    A2IsEnabled = false;
                    A1IsChecked = false;
                    A1CheckedIsEnabled = false;
                });
            }
        }
        public ICommand A1UncheckedCommand {
            get {
                return new DelegateCommand(() => {
                    A1IsEnabled = false;
                });
            }
        }
        /// <summary>
        /// Keeps at least one row checked on a humidity device. If neither temperature row nor the
        /// other humidity row is still checked, HLow is checked again.
        /// </summary>
        public ICommand HLowUncheckedCommand {
            get {
                return new DelegateCommand(() => {
                    HLowIsEnabled = false;
                    if (!HHighIsChecked && !TLowIsChecked && !THighIsChecked) {
                        HLowIsChecked = true;
                    }
                });
            }
        }
        /// <summary>
        /// Same rule as HLowUncheckedCommand, seen from the high humidity row.
        /// </summary>
        public ICommand HHighUncheckedCommand {
            get {
                return new DelegateCommand(() => {
                    HHighIsEnabled = false;
                    if (!HLowIsChecked && !TLowIsChecked && !THighIsChecked) {
                        HHighIsChecked = true;
                    }
                });
            }
        }
        /// <summary>
        /// On humidity devices all four rows count toward the 'at least one checked row' rule; on
        /// temperature-only devices only the high temperature row counts. For example, on a
        /// temperature-only device with THigh already unchecked, unchecking TLow sets it back to
        /// checked.
        /// </summary>
        public ICommand TLowUncheckedCommand {
            get {
                return new DelegateCommand(() => {
                    TLowIsEnabled = false;
                    if (_device.IsHumidity) {
                        if (!HHighIsChecked && !HLowIsChecked && !THighIsChecked) {
                            TLowIsChecked = true;
                        }
                        else { }
                    }
                    else {
                        if (!THighIsChecked) {
                            TLowIsChecked = true;
                        }
                        else { }
                    }
                });
            }
        }
        /// <summary>
        /// Mirror of TLowUncheckedCommand for the high temperature row.
        /// </summary>
        public ICommand THighUncheckedCommand {
            get {
                return new DelegateCommand(() => {
                    THighIsEnabled = false;
                    if (_device.IsHumidity) {
                        if (!HHighIsChecked && !HLowIsChecked && !TLowIsChecked) {
                            THighIsChecked = true;
                        }
                        else { }
                    }
                    else {
                        if (!TLowIsChecked) {
                            THighIsChecked = true;
                        }
                        else { }
                    }
                });
            }
        }
        #endregion
        #region checkbox选中事件
        /// <summary>
        /// Checking a row re-enables its inputs; any value typed earlier is still present.
        /// </summary>
        public ICommand A6CheckedCommand {
            get {
                return new DelegateCommand(() => {
                    A6IsEnabled = true;
                });
            }
        }
        /// <summary>
        /// Also unlocks the A1 checkbox that A2UncheckedCommand locked.
        /// </summary>
        public ICommand A2CheckedCommand {
            get {
                return new DelegateCommand(() => {
                    A2IsEnabled = true;
                    A1CheckedIsEnabled = true;
                });
            }
        }
        public ICommand A1CheckedCommand {
            get {
                return new DelegateCommand(() => {
                    A1IsEnabled = true;
                });
            }
        }
        public ICommand HLowCheckedCommand {
            get {
                return new DelegateCommand(() => {
                    HLowIsEnabled = true;
                });
            }
        }
        public ICommand HHighCheckedCommand {
            get {
                return new DelegateCommand(() => {
                    HHighIsEnabled = true;
                });
            }
        }
        public ICommand TLowCheckedCommand {
            get {
                return new DelegateCommand(() => {
                    TLowIsEnabled = true;
                });
            }
        }
        public ICommand THighCheckedCommand {
            get {
                return new DelegateCommand(() => {
                    THighIsEnabled = true;
                });
            }
        }
        #endregion

        /// <summary>
        /// Multiple-threshold radio button. It shows the A-set panel and re-applies the device's
        /// symbol and delay-picker choice.
        /// </summary>
        public ICommand MultipleCheckedCommand {
            get {
                return new DelegateCommand(() => {
                    VisibilityMultipleAlarms = System.Windows.Visibility.Visible;
                    VisibilityChecked = System.Windows.Visibility.Visible;
                    VisibilityHighLowAlarm = System.Windows.Visibility.Collapsed;
                    GtLtSymbolFun(_device);
                    AlarmDelayTimeUI(_device);
                });
            }
        }


        /// <summary>
        /// Changes the displayed symbols only when the device uses strict comparisons; otherwise
        /// the inclusive defaults stay. It never restores the defaults, and its result depends only
        /// on the device.
        /// </summary>
        private void GtLtSymbolFun(ISuperDevice _device) {
            if (GlobalCommon.ifReplaceGtSymbol(_device)) {
                LtSymbol = "<";
                GtSymbol = ">";
            }
        }
        /// <summary>
        /// Selects the recorded points that breach one threshold of the given device, chosen by
        /// para. Code 1 is humidity above the high humidity limit and 2 is humidity below the low
        /// one; 3 and 4 are temperature above the high limit and below the low limit; 5 to 7 are
        /// temperature above A1, A2 and A3; 8 and 9 are temperature below A4 and A5. Any other code
        /// returns null. For example, a point at exactly 8.0 against A3 = 8 is selected only in the
        /// inclusive case.
        /// </summary>
        private List<TempCentreData> GtLtSymbolFun(List<TempCentreData> list,ISuperDevice _Device,int para) {

            if (GlobalCommon.ifReplaceGtSymbol(_Device)) {
                switch (para) {
                    case 1:
                        return list.Where(P => P.PointRH.Value > Convert.ToDouble(_Device.AlarmHighHumidityLimit)).ToList();
                    case 2:
                        return list.Where(P => P.PointRH.Value <Convert.ToDouble(_Device.AlarmLowHumidityLimit)).ToList();
                    case 3:
                        return list.Where(P => P.PointTemp > Convert.ToDouble(_Device.AlarmHighTemperatureLimit)).ToList();
                    case 4:
                        return list.Where(P => P.PointTemp < Convert.ToDouble(_Device.AlarmLowTemperatureLimit)).ToList();
                    case 5:
                        return list.Where(P => P.PointTemp > Convert.ToDouble(_Device.A1)).ToList();
                    case 6:
                        return list.Where(P => P.PointTemp > Convert.ToDouble(_Device.A2)).ToList();
                    case 7:
                        return list.Where(P => P.PointTemp > Convert.ToDouble(_Device.A3)).ToList();
                    case 8:
                        return list.Where(P => P.PointTemp <Convert.ToDouble(_Device.A4)).ToList();
                    case 9:
                        return list.Where(P => P.PointTemp < Convert.ToDouble(_Device.A5)).ToList();
                    default:
                        return null;
                }
            }
            else {
                switch (para) {
                    case 1:
                        return list.Where(P => P.PointRH.Value >= Convert.ToDouble(_Device.AlarmHighHumidityLimit)).ToList();
                    case 2:
                        return list.Where(P => P.PointRH.Value <= Convert.ToDouble(_Device.AlarmLowHumidityLimit)).ToList();
                    case 3:
                        return list.Where(P => P.PointTemp >= Convert.ToDouble(_Device.AlarmHighTemperatureLimit)).ToList();
                    case 4:
                        return list.Where(P => P.PointTemp <= Convert.ToDouble(_Device.AlarmLowTemperatureLimit)).ToList();
                    case 5:
                        return list.Where(P => P.PointTemp >= Convert.ToDouble(_Device.A1)).ToList();
                    case 6:
                        return list.Where(P => P.PointTemp >= Convert.ToDouble(_Device.A2)).ToList();
                    case 7:
                        return list.Where(P => P.PointTemp >= Convert.ToDouble(_Device.A3)).ToList();
                    case 8:
                        return list.Where(P => P.PointTemp <= Convert.ToDouble(_Device.A4)).ToList();
                    case 9:
                        return list.Where(P => P.PointTemp <= Convert.ToDouble(_Device.A5)).ToList();
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Returns an alarm delay in seconds from the picker the device uses. When
        /// ifReplaceGtSymbol holds it is the minute picker times 60, so TotalMinute 5 gives 300;
        /// otherwise it is the seconds picker's TotalSec.
        /// </summary>
        private int GetTotalTimeFromDiffModel(UDTPickerModel udModel, ISuperDevice _Device, UCDayTPickerModel ucModel) {
            if (GlobalCommon.ifReplaceGtSymbol(_Device)) {
                return ucModel.TotalMinute * 60;
            }
            else {
                return udModel.TotalSec;
            }
        }
        
        #region  高低报警和不参与报警设置事件
        /// <summary>
        /// 'No alarm' radio button. It hides both threshold panels and the area that is shown while
        /// a mode is selected.
        /// </summary>
        public ICommand AlarmsCheckedCommand {
            get {
                return new DelegateCommand(() => {
                    VisibilityMultipleAlarms = System.Windows.Visibility.Collapsed;
                    VisibilityChecked = System.Windows.Visibility.Collapsed;
                    VisibilityHighLowAlarm = System.Windows.Visibility.Collapsed;
                });
            }
        }
        /// <summary>
        /// High/low radio button. It shows the high/low panel and re-applies the device's symbol
        /// and delay-picker choice.
        /// </summary>
        public ICommand HighLowAlarmsCheckedCommand {
            get {
                return new DelegateCommand(() => {
                    VisibilityMultipleAlarms = System.Windows.Visibility.Collapsed;
                    VisibilityChecked = System.Windows.Visibility.Visible;
                    VisibilityHighLowAlarm = System.Windows.Visibility.Visible;
                    GtLtSymbolFun(_device);
                    AlarmDelayTimeUI(_device);
                });
            }
        }
        #endregion  高低报警和不参与报警设置事件

        /// <summary>
        /// Combines two visibilities: the result is Visible only when both inputs are Visible,
        /// otherwise Collapsed. A Hidden input therefore also yields Collapsed.
        /// </summary>
        private Visibility JudgeGtLtEq2Visibilty(Visibility VisibilityH, Visibility Visibility2) {
            if (VisibilityH == System.Windows.Visibility.Visible && Visibility2 == System.Windows.Visibility.Visible) {
                return System.Windows.Visibility.Visible;
            }
            else
                return System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Shows exactly one variant: the GtLt pair when the device uses strict comparisons, the
        /// GtEq pair otherwise. The *2 members then stay visible only on humidity devices.
        /// </summary>
        private void AlarmDelayTimeUI(ISuperDevice device) {
            if (GlobalCommon.ifReplaceGtSymbol(device)) {
                GtEqSymbolVisibility = System.Windows.Visibility.Collapsed;
                GtEqSymbolVisibility2 = System.Windows.Visibility.Collapsed;
                GtLtSymbolVisibility = System.Windows.Visibility.Visible;
                GtLtSymbolVisibility2 = System.Windows.Visibility.Visible;
            }
            else {
                GtLtSymbolVisibility = System.Windows.Visibility.Collapsed;
                GtLtSymbolVisibility2 = System.Windows.Visibility.Collapsed;
                GtEqSymbolVisibility = System.Windows.Visibility.Visible;
                GtEqSymbolVisibility2 = System.Windows.Visibility.Visible;
            }
            // Humidity is read from the _device field, not from the parameter; every caller in
            // this class passes that same field.
            if (_device.IsHumidity)
                VisibilityH = System.Windows.Visibility.Visible;
            else
                VisibilityH = System.Windows.Visibility.Collapsed;

            GtLtSymbolVisibility2 = JudgeGtLtEq2Visibilty(VisibilityH, GtLtSymbolVisibility2);
            GtEqSymbolVisibility2 = JudgeGtLtEq2Visibilty(VisibilityH, GtEqSymbolVisibility2); 
        }

        #region 失去焦点事件
        /// <summary>
        /// Lost-focus checks give immediate feedback for one field. They run the range check (1
        /// means above the maximum, 2 below the minimum) and compare against the partner row when
        /// that row is checked and filled. An empty field leaves its icon and text as they were.
        /// </summary>
        public ICommand HLowLostFocusCommand {
            get {
                return new DelegateCommand(() => {
                    StringBuilder sb = new StringBuilder();
                    if (HLowValue.HasValue) {
                        int flag = IsHumidityRange(HLowValue.Value, _device.PIHumidityMaxMeasurement, _device.PIHumidityMinMeasurement);
                        if (flag == 1) {
                            sb.AppendLine(strAlarmHighLimitInvalid);
                        }
                        else if (flag == 2) {
                            sb.AppendLine(strAlarmLowLimitInvalid);
                        }
                        // Equal values count as an error: HLow must be strictly below HHigh.
                        if (HHighValue.HasValue && HHighIsChecked) {
                            if (HLowValue.Value >= HHighValue.Value)
                                sb.AppendLine(strHighLimitMoreThanLowLimit);
                        }
                        // Any message shows the icon with all collected lines; no message hides
                        // the icon and clears the text to null.
                        if (sb.ToString() != "") {
                            ImgHLowVisibility = System.Windows.Visibility.Visible;
                            StrImgHLow = sb.ToString();
                        }
                        else {
                            ImgHLowVisibility = System.Windows.Visibility.Collapsed;
                            StrImgHLow = null;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Same checks from the high side. HHigh is compared with HLow only when the low row is
        /// checked.
        /// </summary>
        public ICommand HHighLostFocusCommand {
            get {
                return new DelegateCommand(() => {

                    StringBuilder sb = new StringBuilder();
                    if (HHighValue.HasValue) {
                        int flag = IsHumidityRange(HHighValue.Value, _device.PIHumidityMaxMeasurement, _device.PIHumidityMinMeasurement);
                        if (flag == 1) {
                            sb.AppendLine(strAlarmHighLimitInvalid);
                        }
                        else if (flag == 2) {
                            sb.AppendLine(strAlarmLowLimitInvalid);
                        }
                        if (HLowValue.HasValue && HLowIsChecked) {
                            if (HLowValue.Value >= HHighValue.Value)
                                sb.AppendLine(strHighLimitMoreThanLowLimit);
                        }
                        if (sb.ToString() != "") {
                            ImgHHighVisibility = System.Windows.Visibility.Visible;
                            StrImgHHigh = sb.ToString();
                        }
                        else {
                            ImgHHighVisibility = System.Windows.Visibility.Collapsed;
                            StrImgHHigh = null;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Temperature fields use IsRange, which converts the value when the unit is Fahrenheit
        /// before comparing it with the device's measurement limits.
        /// </summary>
        public ICommand TLowLostFocusCommand {
            get {
                return new DelegateCommand(() => {

                    StringBuilder sb = new StringBuilder();
                    if (TLowIsValue.HasValue) {
                        int flag = IsRange(TLowIsValue.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                        if (flag == 1) {
                            sb.AppendLine(strAlarmHighLimitInvalid);
                        }
                        else if (flag == 2) {
                            sb.AppendLine(strAlarmLowLimitInvalid);
                        }
                        // The comparison uses the high value only while the high row is checked,
                        // so a disabled high row cannot block the low value.
                        if (THighIsValue.HasValue && THighIsChecked) {
                            if (TLowIsValue.Value >= THighIsValue.Value)
                                sb.AppendLine(strHighLimitMoreThanLowLimit);
                        }
                        if (sb.ToString() != "") {
                            ImgTLowVisibility = System.Windows.Visibility.Visible;
                            StrImgTLow = sb.ToString();
                        }
                        else {
                            ImgTLowVisibility = System.Windows.Visibility.Collapsed;
                            StrImgTLow = null;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Mirror of TLowLostFocusCommand for the high temperature field.
        /// </summary>
        public ICommand THighLostFocusCommand {
            get {
                return new DelegateCommand(() => {

                    StringBuilder sb = new StringBuilder();
                    if (THighIsValue.HasValue) {
                        int flag = IsRange(THighIsValue.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                        if (flag == 1) {
                            sb.AppendLine(strAlarmHighLimitInvalid);
                        }
                        else if (flag == 2) {
                            sb.AppendLine(strAlarmLowLimitInvalid);
                        }
                        if (TLowIsValue.HasValue && TLowIsChecked) {
                            if (TLowIsValue.Value >= THighIsValue.Value)
                                sb.AppendLine(strHighLimitMoreThanLowLimit);
                        }
                        if (sb.ToString() != "") {
                            ImgTHighVisibility = System.Windows.Visibility.Visible;
                            StrImgTHigh = sb.ToString().Replace("\\r\\n", "");
                        }
                        else {
                            ImgTHighVisibility = System.Windows.Visibility.Collapsed;
                            StrImgTHigh = null;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// A1 is the top of the descending A-set, so it is flagged once for each other filled value
        /// that is equal or higher; A2 and A6 count only when checked. For example, A1 = 20 with A3
        /// = 20 adds one message, and with A2 = 25 also checked it adds two.
        /// </summary>
        public ICommand A1LostFocusCommand {
            get {
                return new DelegateCommand(() => {

                    StringBuilder sb = new StringBuilder();
                    if (A1Value.HasValue) {
                        int flag = IsRange(A1Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                        if (flag == 1) {
                            sb.AppendLine(strAlarmHighLimitInvalid);
                        }
                        else if (flag == 2) {
                            sb.AppendLine(strAlarmLowLimitInvalid);
                        }
                        if (A2Value.HasValue && A2IsChecked) {
                            if (A2Value.Value >= A1Value.Value)
                                sb.AppendLine("A1" + strHighLimitMoreThanLowLimit);
                        }
                        if (A3Value.HasValue) {
                            if (A3Value.Value >= A1Value.Value)
                                sb.AppendLine("A1" + strHighLimitMoreThanLowLimit);
                        }
                        if (A5Value.HasValue) {
                            if (A5Value.Value >= A1Value.Value)
                                sb.AppendLine("A1" + strHighLimitMoreThanLowLimit);
                        }
                        if (A6Value.HasValue && A6IsChecked) {
                            if (A6Value.Value >= A1Value.Value)
                                sb.AppendLine("A1" + strHighLimitMoreThanLowLimit);
                        }
                        if (sb.ToString() != "") {
                            ImgA1Visibility = System.Windows.Visibility.Visible;
                            StrImgA1 = sb.ToString();
                        }
                        else {
                            ImgA1Visibility = System.Windows.Visibility.Collapsed;
                            StrImgA1 = null;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// A2 must be strictly below A1 (when A1 is checked) and strictly above A3, A5 and A6 (A6
        /// only when checked). Each failed comparison appends its own prefixed line.
        /// </summary>
        public ICommand A2LostFocusCommand {
            get {
                return new DelegateCommand(() => {

                    StringBuilder sb = new StringBuilder();
                    if (A2Value.HasValue) {
                        int flag = IsRange(A2Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                        if (flag == 1) {
                            sb.AppendLine(strAlarmHighLimitInvalid);
                        }
                        else if (flag == 2) {
                            sb.AppendLine(strAlarmLowLimitInvalid);
                        }
                        if (A1Value.HasValue && A1IsChecked) {
                            if (A2Value.Value >= A1Value.Value)
                                sb.AppendLine("A2" + strHighLimitMoreThanLowLimit);
                        }
                        if (A3Value.HasValue) {
                            if (A3Value.Value >= A2Value.Value)
                                sb.AppendLine("A2" + strHighLimitMoreThanLowLimit);
                        }
                        if (A5Value.HasValue) {
                            if (A5Value.Value >= A2Value.Value)
                                sb.AppendLine("A2" + strHighLimitMoreThanLowLimit);
                        }
                        if (A6Value.HasValue && A6IsChecked) {
                            if (A6Value.Value >= A2Value.Value)
                                sb.AppendLine("A2" + strHighLimitMoreThanLowLimit);
                        }
                        if (sb.ToString() != "") {
                            ImgA2Visibility = System.Windows.Visibility.Visible;
                            StrImgA2 = sb.ToString();
                        }
                        else {
                            ImgA2Visibility = System.Windows.Visibility.Collapsed;
                            StrImgA2 = null;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// A3 must be strictly below A1 and A2 whenever those are checked, and strictly above A5
        /// and, when checked, A6.
        /// </summary>
        public ICommand A3LostFocusCommand {
            get {
                return new DelegateCommand(() => {

                    StringBuilder sb = new StringBuilder();
                    if (A3Value.HasValue) {
                        int flag = IsRange(A3Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                        if (flag == 1) {
                            sb.AppendLine(strAlarmHighLimitInvalid);
                        }
                        else if (flag == 2) {
                            sb.AppendLine(strAlarmLowLimitInvalid);
                        }
                        if (A1Value.HasValue && A1IsChecked) {
                            if (A3Value.Value >= A1Value.Value)
                                sb.AppendLine("A3" + strHighLimitMoreThanLowLimit);
                        }
                        if (A2Value.HasValue && A2IsChecked) {
                            if (A3Value.Value >= A2Value.Value)
                                sb.AppendLine("A3" + strHighLimitMoreThanLowLimit);
                        }
                        if (A5Value.HasValue) {
                            if (A5Value.Value >= A3Value.Value)
                                sb.AppendLine("A3" + strHighLimitMoreThanLowLimit);
                        }
                        if (A6Value.HasValue && A6IsChecked) {
                            if (A6Value.Value >= A3Value.Value)
                                sb.AppendLine("A3" + strHighLimitMoreThanLowLimit);
                        }
                        if (sb.ToString() != "") {
                            ImgA3Visibility = System.Windows.Visibility.Visible;
                            StrImgA3 = sb.ToString();
                        }
                        else {
                            ImgA3Visibility = System.Windows.Visibility.Collapsed;
                            StrImgA3 = null;
                        }
                    }
                });
            }
        }
        public ICommand A5LostFocusCommand {
            get {
                return new DelegateCommand(() => {
                });
            }
        }
        /// <summary>
        /// Validates the value bound to A5Value and reports through the A5 icon and text. A5 must
        /// be below A1 and A2 (each when checked) and below A3, and above A6 when A6 is checked.
        /// </summary>
        public ICommand A6LostFocusCommand {
            get {
                return new DelegateCommand(() => {

                    StringBuilder sb = new StringBuilder();
                    if (A5Value.HasValue) {
                        int flag = IsRange(A5Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                        if (flag == 1) {
                            sb.AppendLine(strAlarmHighLimitInvalid);
                        }
                        else if (flag == 2) {
                            sb.AppendLine(strAlarmLowLimitInvalid);
                        }
                        if (A1Value.HasValue && A1IsChecked) {
                            if (A5Value.Value >= A1Value.Value)
                                sb.AppendLine("A5" + strHighLimitMoreThanLowLimit);
                        }
                        if (A2Value.HasValue && A2IsChecked) {
                            if (A5Value.Value >= A2Value.Value)
                                sb.AppendLine("A5" + strHighLimitMoreThanLowLimit);
                        }
                        if (A3Value.HasValue) {
                            if (A5Value.Value >= A3Value.Value)
                                sb.AppendLine("A5" + strHighLimitMoreThanLowLimit);
                        }
                        if (A6Value.HasValue && A6IsChecked) {
                            if (A6Value.Value >= A5Value.Value)
                                sb.AppendLine("A5" + strHighLimitMoreThanLowLimit);
                        }
                        if (sb.ToString() != "") {
                            ImgA5Visibility = System.Windows.Visibility.Visible;
                            StrImgA5 = sb.ToString();
                        }
                        else {
                            ImgA5Visibility = System.Windows.Visibility.Collapsed;
                            StrImgA5 = null;
                        }
                    }
                });
            }
        }
        #endregion 失去焦点
        
        #region command按钮命令
        /// <summary>
        /// Confirm button. A failed validation keeps the dialog open. On success the clone is
        /// built, the global IsNewModifyData flag is raised, and the dialog closes with
        /// DialogResult true after _CAdevice has been filled.
        /// </summary>
        public ICommand ResetCommand {
            get {
                return new DelegateCommand<Window>((W) => {
                    // VerifyData has already shown its own MessageBox, so a failed check only
                    // needs to return here.
                    if (!this.VerifyData()) return;
                    
                    // Runs while the window is still open; the clone and all its statistics are
                    // complete before DialogResult is set.
                    ResetChangeAlarms();
                    GlobalCommon.IsNewModifyData = true;
                    W.DialogResult = true;
                    W.Close();
                });
            }
        }
        /// <summary>
        /// Closes with DialogResult false and leaves _CAdevice as it was.
        /// </summary>
        public ICommand CancelCommand {
            get {
                return new DelegateCommand<Window>((W) => {
                    W.DialogResult = false;
                    W.Close();
                });
            }
        }
        #endregion

        #region 属性变量定义
        /// <summary>
        /// Bound symbol text for the 'above' comparison; GtLtSymbolFun decides when it changes.
        /// </summary>
        public String GtSymbol {
            get {
                return _GtSymbol;
            }
            set {
                _GtSymbol = value;
                RaisePropertyChanged("GtSymbol");
            }
        }
        public String LtSymbol {
            get {
                return _LtSymbol;
            }
            set {
                _LtSymbol = value;
                RaisePropertyChanged("LtSymbol");
            }
        }
        /// <summary>
        /// Visibility of the strict-symbol variant, set only through AlarmDelayTimeUI.
        /// </summary>
        public Visibility GtLtSymbolVisibility {
            get {
                return _GtLtSymbolVisibility;
            }
            set {
                _GtLtSymbolVisibility = value;
                RaisePropertyChanged("GtLtSymbolVisibility");
            }
        }
        public Visibility GtLtSymbolVisibility2 {
            get {
                return _GtLtSymbolVisibility2;
            }
            set {
                _GtLtSymbolVisibility2 = value;
                RaisePropertyChanged("GtLtSymbolVisibility2");
            }
        }
        public Visibility GtEqSymbolVisibility {
            get {
                return _GtEqSymbolVisibility;
            }
            set {
                _GtEqSymbolVisibility = value;
                RaisePropertyChanged("GtEqSymbolVisibility");
            }
        }
        public Visibility GtEqSymbolVisibility2 {
            get {
                return _GtEqSymbolVisibility2;
            }
            set {
                _GtEqSymbolVisibility2 = value;
                RaisePropertyChanged("GtEqSymbolVisibility2");
            }
        }
        /// <summary>
        /// Loads the localized title lazily on first read; an explicit set replaces it.
        /// </summary>
        public String ChangeAlarmsTitle {
            get {
                if (_ChangeAlarmsTitle == null)
                    _ChangeAlarmsTitle = Localization.ThemResExt.GetThemeRes("ChangeAlarms", "ChangeAlarmsTitle").ToString();
                return _ChangeAlarmsTitle;
            }
            set {
                _ChangeAlarmsTitle = value;
                RaisePropertyChanged("ChangeAlarmsTitle");
            }
        }
        public String StrUnit {
            get {
                return _StrUnit;
            }
            set {
                _StrUnit = value;
                RaisePropertyChanged("StrUnit");
            }
        }

        public String StrImgTHigh {
            get {
                return _StrImgTHigh;
            }
            set {
                _StrImgTHigh = value;
                RaisePropertyChanged("StrImgTHigh");
            }
        }
        public String StrImgTLow {
            get {
                return _StrImgTLow;
            }
            set {
                _StrImgTLow = value;
                RaisePropertyChanged("StrImgTLow");
            }
        }
        public String StrImgHHigh {
            get {
                return _StrImgHHigh;
            }
            set {
                _StrImgHHigh = value;
                RaisePropertyChanged("StrImgHHigh");
            }
        }
        public String StrImgHLow {
            get {
                return _StrImgHLow;
            }
            set {
                _StrImgHLow = value;
                RaisePropertyChanged("StrImgHLow");
            }
        }
        public String StrImgA1 {
            get {
                return _StrImgA1;
            }
            set {
                _StrImgA1 = value;
                RaisePropertyChanged("StrImgA1");
            }
        }
        public String StrImgA2 {
            get {
                return _StrImgA2;
            }
            set {
                _StrImgA2 = value;
                RaisePropertyChanged("StrImgA2");
            }
        }
        public String StrImgA3 {
            get {
                return _StrImgA3;
            }
            set {
                _StrImgA3 = value;
                RaisePropertyChanged("StrImgA3");
            }
        }
        public String StrImgA5 {
            get {
                return _StrImgA5;
            }
            set {
                _StrImgA5 = value;
                RaisePropertyChanged("StrImgA5");
            }
        }
        public String StrImgA6 {
            get {
                return _StrImgA6;
            }
            set {
                _StrImgA6 = value;
                RaisePropertyChanged("StrImgA6");
            }
        }
        public Visibility MultipleAlarmsVisibility {
            get {
                return _MultipleAlarmsVisibility;
            }
            set {
                _MultipleAlarmsVisibility = value;
                RaisePropertyChanged("MultipleAlarmsVisibility");
            }
        }
        public Visibility VisibilityMultipleAlarms {
            get {
                return _VisibilityMultipleAlarms;
            }
            set {
                _VisibilityMultipleAlarms = value;
                RaisePropertyChanged("VisibilityMultipleAlarms");
            }
        }
        public Visibility VisibilityHighLowAlarm {
            get {
                return _VisibilityHighLowAlarm;
            }
            set {
                _VisibilityHighLowAlarm = value;
                RaisePropertyChanged("VisibilityHighLowAlarm");
            }
        }
        public Visibility VisibilityChecked {
            get {
                return _VisibilityChecked;
            }
            set {
                _VisibilityChecked = value;
                RaisePropertyChanged("VisibilityChecked");
            }
        }
        public Visibility VisibilityH {
            get {
                return _VisibilityH;
            }
            set {
                _VisibilityH = value;
                RaisePropertyChanged("VisibilityH");
            }
        }
        public Visibility VisibilityT {
            get {
                return _VisibilityT;
            }
            set {
                _VisibilityT = value;
                RaisePropertyChanged("VisibilityT");
            }
        }
        public Visibility VisibilityChannelT {
            get {
                return _VisibilityChannelT;
            }
            set {
                _VisibilityChannelT = value;
                RaisePropertyChanged("VisibilityChannelT");
            }
        }
        public Visibility VisibilityCH {
            get {
                return _VisibilityCH;
            }
            set {
                _VisibilityCH = value;
                RaisePropertyChanged("VisibilityCH");
            }
        }
        public Visibility VisibilityChannelH {
            get {
                return _VisibilityChannelH;
            }
            set {
                _VisibilityChannelH = value;
                RaisePropertyChanged("VisibilityChannelH");
            }
        }
        public Visibility ImgTHighVisibility {
            get {
                return _ImgTHighVisibility;
            }
            set {
                _ImgTHighVisibility = value;
                RaisePropertyChanged("ImgTHighVisibility");
            }
        }
        public Visibility ImgTLowVisibility {
            get {
                return _ImgTLowVisibility;
            }
            set {
                _ImgTLowVisibility = value;
                RaisePropertyChanged("ImgTLowVisibility");
            }
        }
        public Visibility ImgHHighVisibility {
            get {
                return _ImgHHighVisibility;
            }
            set {
                _ImgHHighVisibility = value;
                RaisePropertyChanged("ImgHHighVisibility");
            }
        }
        public Visibility ImgHLowVisibility {
            get {
                return _ImgHLowVisibility;
            }
            set {
                _ImgHLowVisibility = value;
                RaisePropertyChanged("ImgHLowVisibility");
            }
        }
        public Visibility ImgA1Visibility {
            get {
                return _ImgA1Visibility;
            }
            set {
                _ImgA1Visibility = value;
                RaisePropertyChanged("ImgA1Visibility");
            }
        }
        public Visibility ImgA2Visibility {
            get {
                return _ImgA2Visibility;
            }
            set {
                _ImgA2Visibility = value;
                RaisePropertyChanged("ImgA2Visibility");
            }
        }
        public Visibility ImgA3Visibility {
            get {
                return _ImgA3Visibility;
            }
            set {
                _ImgA3Visibility = value;
                RaisePropertyChanged("ImgA3Visibility");
            }
        }
        public Visibility ImgA5Visibility {
            get {
                return _ImgA5Visibility;
            }
            set {
                _ImgA5Visibility = value;
                RaisePropertyChanged("ImgA5Visibility");
            }
        }
        public Visibility ImgA6Visibility {
            get {
                return _ImgA6Visibility;
            }
            set {
                _ImgA6Visibility = value;
                RaisePropertyChanged("ImgA6Visibility");
            }
        }
        public bool A1IsChecked {
            get {
                return _A1IsChecked;
            }
            set {
                _A1IsChecked = value;
                RaisePropertyChanged("A1IsChecked");
            }
        }
        public bool A2IsChecked {
            get {
                return _A2IsChecked;
            }
            set {
                _A2IsChecked = value;
                RaisePropertyChanged("A2IsChecked");
            }
        }
        public bool A6IsChecked {
            get {
                return _A6IsChecked;
            }
            set {
                _A6IsChecked = value;
                RaisePropertyChanged("A6IsChecked");
            }
        }
        public bool A1IsEnabled {
            get {
                return _A1IsEnabled;
            }
            set {
                _A1IsEnabled = value;
                RaisePropertyChanged("A1IsEnabled");
            }
        }
        public bool A1CheckedIsEnabled {
            get {
                return _A1CheckedIsEnabled;
            }
            set {
                _A1CheckedIsEnabled = value;
                RaisePropertyChanged("A1CheckedIsEnabled");
            }
        }
        public bool A2IsEnabled {
            get {
                return _A2IsEnabled;
            }
            set {
                _A2IsEnabled = value;
                RaisePropertyChanged("A2IsEnabled");
            }
        }
        public bool A6IsEnabled {
            get {
                return _A6IsEnabled;
            }
            set {
                _A6IsEnabled = value;
                RaisePropertyChanged("A6IsEnabled");
            }
        }
        public bool HLowIsChecked {
            get {
                return _HLowIsChecked;
            }
            set {
                _HLowIsChecked = value;
                RaisePropertyChanged("HLowIsChecked");
            }
        }
        public bool HLowIsEnabled {
            get {
                return _HLowIsEnabled;
            }
            set {
                _HLowIsEnabled = value;
                RaisePropertyChanged("HLowIsEnabled");
            }
        }
        public bool HHighIsChecked {
            get {
                return _HHighIsChecked;
            }
            set {
                _HHighIsChecked = value;
                RaisePropertyChanged("HHighIsChecked");
            }
        }
        public bool HHighIsEnabled {
            get {
                return _HHighIsEnabled;
            }
            set {
                _HHighIsEnabled = value;
                RaisePropertyChanged("HHighIsEnabled");
            }
        }
        public bool TLowIsChecked {
            get {
                return _TLowIsChecked;
            }
            set {
                _TLowIsChecked = value;
                RaisePropertyChanged("TLowIsChecked");
            }
        }
        public bool TLowIsEnabled {
            get {
                return _TLowIsEnabled;
            }
            set {
                _TLowIsEnabled = value;
                RaisePropertyChanged("TLowIsEnabled");
            }
        }
        public bool THighIsChecked {
            get {
                return _THighIsChecked;
            }
            set {
                _THighIsChecked = value;
                RaisePropertyChanged("THighIsChecked");
            }
        }
        public bool THighIsEnabled {
            get {
                return _THighIsEnabled;
            }
            set {
                _THighIsEnabled = value;
                RaisePropertyChanged("THighIsEnabled");
            }
        }
        public bool MultipleAlarmsIsEnabled {
            get {
                return _MultipleAlarmsIsEnabled;
            }
            set {
                _MultipleAlarmsIsEnabled = value;
                RaisePropertyChanged("MultipleAlarmsIsEnabled");
            }
        }
        public bool NoAlarmSettingIsChecked {
            get {
                return _NoAlarmSettingIsChecked;
            }
            set {
                _NoAlarmSettingIsChecked = value;
                RaisePropertyChanged("NoAlarmSettingIsChecked");
            }
        }
        public bool HighLowIsChecked {
            get {
                return _HighLowIsChecked;
            }
            set {
                _HighLowIsChecked = value;
                RaisePropertyChanged("HighLowIsChecked");
            }
        }
        public bool MultipleIsChecked {
            get {
                return _MultipleIsChecked;
            }
            set {
                _MultipleIsChecked = value;
                RaisePropertyChanged("MultipleIsChecked");
            }
        }
        /// <summary>
        /// HUpRow, LineRow and HDownRow share _Hrow, so setting any one of them moves all three.
        /// Each setter raises PropertyChanged only for its own name. For example, setting LineRow
        /// to 6 stores 5, after which HUpRow reads 5 and HDownRow reads 7.
        /// </summary>
        public int HUpRow {
            get {
                return _Hrow;
            }
            set {
                _Hrow = value;
                RaisePropertyChanged("HUpRow");
            }
        }
        public int LineRow {
            get {
                return _Hrow+1;
            }
            set {
                _Hrow = value-1;
                RaisePropertyChanged("LineRow");
            }
        }
        public int HDownRow {
            get {
                return _Hrow+2;
            }
            set {
                _Hrow = value-2;
                RaisePropertyChanged("HDownRow");
            }
        }
        public List<String> ConfigAlarmsItemsSource {
            get {
                return _ConfigAlarmsItemsSource;
            }
            set {
                _ConfigAlarmsItemsSource = value;
                RaisePropertyChanged("ConfigAlarmsItemsSource");
            }
        }
        
        /// <summary>
        /// Each combo value is one of the two labels in ConfigAlarmsItemsSource. GetEvent converts
        /// it to the stored code when ResetChangeAlarms writes the row.
        /// </summary>
        public string CobHightTSelectedValue {
           
            get { return _CobHightTSelectedValue; }
            set {
                _CobHightTSelectedValue = value;
                RaisePropertyChanged("CobHightTSelectedValue");
            }
        }
        public string CobLowTSelectedValue {
            get { return _CobLowTSelectedValue; }
            set {
                _CobLowTSelectedValue = value;
                RaisePropertyChanged("CobLowTSelectedValue");
            }
        }
        public string CobHightHSelectedValue {
            get { return _CobHightHSelectedValue; }
            set {
                _CobHightHSelectedValue = value;
                RaisePropertyChanged("CobHightHSelectedValue");
            }
        }
        public string CobLowHSelectedValue {
            get { return _CobLowHSelectedValue; }
            set {
                _CobLowHSelectedValue = value;
                RaisePropertyChanged("CobLowHSelectedValue");
            }
        }
        public string CobA1SelectedValue {
            get { return _CobA1SelectedValue; }
            set {
                _CobA1SelectedValue = value;
                RaisePropertyChanged("CobA1SelectedValue");
            }
        }
        public string CobA2SelectedValue {
            get { return _CobA2SelectedValue; }
            set {
                _CobA2SelectedValue = value;
                RaisePropertyChanged("CobA2SelectedValue");
            }
        }
        public string CobA3SelectedValue {
            get { return _CobA3SelectedValue; }
            set {
                _CobA3SelectedValue = value;
                RaisePropertyChanged("CobA3SelectedValue");
            }
        }
        public string CobA5SelectedValue {
            get { return _CobA5SelectedValue; }
            set {
                _CobA5SelectedValue = value;
                RaisePropertyChanged("CobA5SelectedValue");
            }
        }
        public string CobA6SelectedValue {
            get { return _CobA6SelectedValue; }
            set {
                _CobA6SelectedValue = value;
                RaisePropertyChanged("CobA6SelectedValue");
            }
        }
        public int TotalSecHightT {
            get { return _TotalSecHightT; }
            set {
                _TotalSecHightT = value;
                RaisePropertyChanged("TotalSecHightT");
            }
        }
        /// <summary>
        /// Bound to the high temperature box. TextChanged may replace the value with a one-decimal
        /// value, which raises PropertyChanged again.
        /// </summary>
        public Nullable<decimal> THighIsValue {
            get {
                return _THighIsValue;
            }
            set {
                _THighIsValue = value;
                RaisePropertyChanged("THighIsValue");
            }
        }
        public Nullable<decimal> TLowIsValue {
            get {
                return _TLowIsValue;
            }
            set {
                _TLowIsValue = value;
                RaisePropertyChanged("TLowIsValue");
            }
        }
        public Nullable<decimal> HHighValue {
            get {
                return _HHighValue;
            }
            set {
                _HHighValue = value;
                RaisePropertyChanged("HHighValue");
            }
        }
        public Nullable<decimal> HLowValue {
            get {
                return _HLowValue;
            }
            set {
                _HLowValue = value;
                RaisePropertyChanged("HLowValue");
            }
        }
        /// <summary>
        /// A-set values. A1 to A3 are upper thresholds tested with 'above' filters, and A5 and A6
        /// are lower thresholds tested with 'below' filters, so the set is expected to descend from
        /// A1 to A6.
        /// </summary>
        public Nullable<decimal> A1Value {
            get {
                return _A1Value;
            }
            set {
                _A1Value = value;
                RaisePropertyChanged("A1Value");
            }
        }
        public Nullable<decimal> A2Value {
            get {
                return _A2Value;
            }
            set {
                _A2Value = value;
                RaisePropertyChanged("A2Value");
            }
        }
        public Nullable<decimal> A3Value {
            get {
                return _A3Value;
            }
            set {
                _A3Value = value;
                RaisePropertyChanged("A3Value");
            }
        }
        public Nullable<decimal> A5Value {
            get {
                return _A5Value;
            }
            set {
                _A5Value = value;
                RaisePropertyChanged("A5Value");
            }
        }
        public Nullable<decimal> A6Value {
            get {
                return _A6Value;
            }
            set {
                _A6Value = value;
                RaisePropertyChanged("A6Value");
            }
        }
        #endregion 属性变量
        #endregion
        #region ModifyLogic
        /// <summary>
        /// Builds _CAdevice from _device using the dialog's settings. It clones the device, gives
        /// the clone a new trip number and record name, extracts the recorded points and clears the
        /// alarm fields. Then, for each checked and filled row, it writes the limit, event type and
        /// delay, and recomputes the violation runs, total time, run count, first trigger time and
        /// status. It relies on VerifyData having passed, so checked rows have values.
        /// </summary>
        private void ResetChangeAlarms() {
            // All changes below go to the clone; _device is used only as the source of the clone.
            _CAdevice = _device.Clone(false);
            _CAdevice.IsSave = 0;
            TempCentre.BLL.Device bllDevice = new TempCentre.BLL.Device();
            // Number from the BLL, used as the suffix of the new trip number.
            int rand = bllDevice.GetDeviceInfoNumber(_CAdevice.SerialNumber, _CAdevice.TripNumber);

            // Trip number rewrite, taking rand = 3: 'T01_X2' becomes 'T01_X3', 'T01(1)' becomes
            // 'T01_X3', and 'T01' becomes 'T01_X3'. Everything from the first '_X' or '(' onward
            // is dropped, so repeated edits replace the suffix rather than stacking it.
            if (_CAdevice.TripNumber.IndexOf("_X") != -1) {
                _CAdevice.TripNumber = _CAdevice.TripNumber.Substring(0, _CAdevice.TripNumber.IndexOf("_X")) + "_X" + rand;
            }
            else {
                if (_CAdevice.TripNumber.IndexOf("(") > -1) {
                    _CAdevice.TripNumber = _CAdevice.TripNumber.Substring(0, _CAdevice.TripNumber.IndexOf("(")) + "_X" + rand;
                }
                else {
                    _CAdevice.TripNumber = _CAdevice.TripNumber + "_X" + rand;
                }
            }
            // The record name is the serial number and the new trip number joined by '_'.
            _CAdevice.RecordName = _CAdevice.SerialNumber + "_" + _CAdevice.TripNumber;

            // With no points, every later filter and violation list is empty. That yields '0s'
            // totals, zero counts and status 'OK' for every written row.
            List<TempCentreData> DataList = GetDataList(_CAdevice) ?? new List<TempCentreData>();
            int LogInterval = Convert.ToInt32(_CAdevice.LogInterval);

            // Limits, statuses, and the A-set delays, counts and totals are cleared first. A row
            // that is not written below therefore ends with empty or zero values here instead of
            // the original's.
            _CAdevice.A1 = "";
            _CAdevice.A2 = "";
            _CAdevice.A3 = "";
            _CAdevice.A4 = "";
            _CAdevice.A5 = "";
            
            _CAdevice.AlarmHighTemperatureLimit = "";
            _CAdevice.AlarmLowTemperatureLimit = "";
            _CAdevice.AlarmHighHumidityLimit = "";
            _CAdevice.AlarmLowHumidityLimit = "";

            _CAdevice.AlarmHighTemperatureStatus = "";
            _CAdevice.AlarmHighHumidityStatus = "";
            _CAdevice.AlarmLowHumidityStatus = "";
            _CAdevice.AlarmLowTemperatureStatus = "";

            _CAdevice.AlarmA1Status = "";
            _CAdevice.AlarmA2Status = "";
            _CAdevice.AlarmA3Status = "";
            _CAdevice.AlarmA4Status = "";
            _CAdevice.AlarmA5Status = "";

            _CAdevice.AlarmDelayA1 = 0;
            _CAdevice.AlarmDelayA2 = 0;
            _CAdevice.AlarmDelayA3 = 0;
            _CAdevice.AlarmDelayA4 = 0;
            _CAdevice.AlarmDelayA5 = 0;

            _CAdevice.AlarmNumA1 = 0;
            _CAdevice.AlarmNumA2 = 0;
            _CAdevice.AlarmNumA3 = 0;
            _CAdevice.AlarmNumA4 = 0;
            _CAdevice.AlarmNumA5 = 0;

            _CAdevice.AlarmTotalTimeA1 = "0s";
            _CAdevice.AlarmTotalTimeA2 = "0s";
            _CAdevice.AlarmTotalTimeA3 = "0s";
            _CAdevice.AlarmTotalTimeA4 = "0s";
            _CAdevice.AlarmTotalTimeA5 = "0s";

            int totalSec = 0;

            // Only the branch for the selected radio button runs. 'No alarm' just switches both
            // channels Off and leaves everything else cleared.
            if (NoAlarmSettingIsChecked) {
                _CAdevice.CH1AlarmMode = ElroTia.Enums.AlarmMode.Off;
                _CAdevice.CH2AlarmMode = ElroTia.Enums.AlarmMode.Off;
            } else if (HighLowIsChecked) {
                // On humidity devices each channel is switched Off when neither of its rows is
                // checked, and any checked row with a value sets its channel to HighLow.
                if (_CAdevice.IsHumidity) {
                    if (!THighIsChecked && !TLowIsChecked) {
                        _CAdevice.CH1AlarmMode = ElroTia.Enums.AlarmMode.Off;
                    }
                    if (!HHighIsChecked && !HLowIsChecked) {
                        _CAdevice.CH2AlarmMode = ElroTia.Enums.AlarmMode.Off;
                    }
                    // Every row follows the same order: store the limit string first
                    // (GtLtSymbolFun parses it from the clone), then the event type and delay,
                    // then filter the points, build the runs, and compute the total, count and
                    // first trigger.
                    if (THighIsChecked && THighIsValue.HasValue) {

                        _CAdevice.CH1AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                        _CAdevice.AlarmHighTemperatureLimit = THighIsValue.Value.ToString();
                        _CAdevice.HighTemperatureAlarmType = GetEvent(CobHightTSelectedValue);
                        // totalSec is reassigned for every row before use, so a value from an
                        // earlier row never carries over.
                        totalSec = GetTotalTimeFromDiffModel(upTHightModel, _CAdevice, ucTHightModel);
                        // High/low delays are stored as formatted time strings, whereas the A-set
                        // delays below are stored as seconds.
                        _CAdevice.AlarmHighTemperatureDelay = TempSenHelper.ConvertSencondToFormmatedTime(totalSec.ToString());
                        List<TempCentreData> datalistabove = GtLtSymbolFun(DataList, _CAdevice, 3);
                        List<ViolationEventsModel> ViolationAbove = GetViolationlist(_CAdevice, LogInterval, datalistabove); //获取高温主数据列表
                        int AlarmAboveType;
                        Nullable<DateTime> firstTimeTrigged;
                        // The total time is the formatted sum of run lengths. AlarmAboveType
                        // receives the number of runs, and firstTimeTrigged stays null if the
                        // delay is never reached.
                        _CAdevice.HighTemperatureAlarmTotalTimeAbove = GetAlarmTotalTime(ViolationAbove, _CAdevice.HighTemperatureAlarmType, totalSec, out AlarmAboveType, out firstTimeTrigged);
                        _CAdevice.HighTemperatureAlarmEvents = AlarmAboveType;
                        // Formatted with the invariant culture, so the stored text does not depend
                        // on the machine's regional settings.
                        if (firstTimeTrigged.HasValue)
                            _CAdevice.HighTemperatureAlarmFirstTrigged = firstTimeTrigged.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        else
                            _CAdevice.HighTemperatureAlarmFirstTrigged = "";
                        // The status follows the trigger time, not the run count. Runs that never
                        // reach the delay still count in HighTemperatureAlarmEvents but leave the
                        // status 'OK'.
                        _CAdevice.AlarmHighTemperatureStatus = _CAdevice.HighTemperatureAlarmFirstTrigged == "" ? "OK" : "Alarm";

                    }
                    // The low row mirrors the high row, using filter code 4 and the below-limit
                    // fields.
                    if (TLowIsChecked && TLowIsValue.HasValue) {
                        _CAdevice.CH1AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                        _CAdevice.AlarmLowTemperatureLimit = TLowIsValue.Value.ToString();
                        _CAdevice.LowTemperatureAlarmType = GetEvent(CobLowTSelectedValue);
                        totalSec = GetTotalTimeFromDiffModel(upTLowModel, _CAdevice, ucTLowModel);
                        _CAdevice.AlarmLowTemperatureDelay = TempSenHelper.ConvertSencondToFormmatedTime(totalSec.ToString());
                        List<TempCentreData> datalistLow = GtLtSymbolFun(DataList, _CAdevice, 4);
                        List<ViolationEventsModel> ViolationBelow = GetViolationlist(_CAdevice, LogInterval, datalistLow);
                        int AlarmBelowType;
                        Nullable<DateTime> firstTimeTriggedBelow;
                        _CAdevice.LowTemperatureAlarmTotalTimeBelow = GetAlarmTotalTime(ViolationBelow, _CAdevice.LowTemperatureAlarmType, totalSec, out AlarmBelowType, out firstTimeTriggedBelow);
                        _CAdevice.LowTemperatureAlarmEvents = AlarmBelowType;
                        if (firstTimeTriggedBelow.HasValue)
                            _CAdevice.LowTemperatureAlarmFirstTrigged = firstTimeTriggedBelow.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        else
                            _CAdevice.LowTemperatureAlarmFirstTrigged = "";
                        _CAdevice.AlarmLowTemperatureStatus = _CAdevice.LowTemperatureAlarmFirstTrigged == "" ? "OK" : "Alarm";
                    }
                    // The humidity rows use filter codes 1 and 2, which read each point's humidity
                    // value. The delay still comes from the picker chosen by the device's
                    // ifReplaceGtSymbol result.
                    if (HHighIsChecked && HHighValue.HasValue) {
                        _CAdevice.CH2AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                        _CAdevice.AlarmHighHumidityLimit = HHighValue.Value.ToString();
                        _CAdevice.HighHumidityAlarmType = GetEvent(CobHightHSelectedValue);
                        totalSec = GetTotalTimeFromDiffModel(upHHighModel, _CAdevice, ucHHighModel);
                        _CAdevice.AlarmHighHumidityDelay = TempSenHelper.ConvertSencondToFormmatedTime(totalSec.ToString());
                        List<TempCentreData> datalistAboveRH = GtLtSymbolFun(DataList, _CAdevice, 1);
                        List<ViolationEventsModel> ViolationAboveRH = GetViolationlist(_CAdevice, LogInterval, datalistAboveRH);
                        int AlarmHighHumidityType;
                        Nullable<DateTime> firstHighHumidity;
                        _CAdevice.HighHumidityAlarmTotalTimeAbove = GetAlarmTotalTime(ViolationAboveRH, _CAdevice.HighHumidityAlarmType, totalSec, out AlarmHighHumidityType, out firstHighHumidity);
                        _CAdevice.HighHumidityAlarmEvents = AlarmHighHumidityType;
                        if (firstHighHumidity.HasValue)
                            _CAdevice.HighHumidityAlarmFirstTrigged = firstHighHumidity.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        else
                            _CAdevice.HighHumidityAlarmFirstTrigged = "";
                        _CAdevice.AlarmHighHumidityStatus = _CAdevice.HighHumidityAlarmFirstTrigged == "" ? "OK" : "Alarm";
                    }
                    if (HLowIsChecked && HLowValue.HasValue) {
                        _CAdevice.CH2AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                        _CAdevice.AlarmLowHumidityLimit = HLowValue.Value.ToString();
                        _CAdevice.LowHumidityAlarmType = GetEvent(CobLowHSelectedValue);
                        totalSec = GetTotalTimeFromDiffModel(upHLowModel, _CAdevice, ucHLowModel);
                        _CAdevice.AlarmLowHumidityDelay = TempSenHelper.ConvertSencondToFormmatedTime(totalSec.ToString());
                        List<TempCentreData> datalistLowRH = GtLtSymbolFun(DataList, _CAdevice, 2);
                        List<ViolationEventsModel> ViolationLowRH = GetViolationlist(_CAdevice, LogInterval, datalistLowRH);
                        int AlarmLowHumidityType;
                        Nullable<DateTime> firstLowHumidity;
                        _CAdevice.LowHumidityAlarmTotalTimeBelow = GetAlarmTotalTime(ViolationLowRH, _CAdevice.LowHumidityAlarmType, totalSec, out AlarmLowHumidityType, out firstLowHumidity);
                        _CAdevice.LowHumidityAlarmEvents = AlarmLowHumidityType;
                        if (firstLowHumidity.HasValue)
                            _CAdevice.LowHumidityAlarmFirstTrigged = firstLowHumidity.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        else
                            _CAdevice.LowHumidityAlarmFirstTrigged = "";
                        _CAdevice.AlarmLowHumidityStatus = _CAdevice.LowHumidityAlarmFirstTrigged == "" ? "OK" : "Alarm";
                    }
                }
                else {
                    // Temperature-only devices always get CH1 set to HighLow and CH2 set to Off in
                    // this mode, even when only one row is set.
                    _CAdevice.CH1AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                    _CAdevice.CH2AlarmMode = ElroTia.Enums.AlarmMode.Off;
                    if (THighIsChecked && THighIsValue.HasValue) {
                        _CAdevice.AlarmHighTemperatureLimit = THighIsValue.Value.ToString();
                        _CAdevice.HighTemperatureAlarmType = GetEvent(CobHightTSelectedValue);
                        totalSec = GetTotalTimeFromDiffModel(upTHightModel, _CAdevice, ucTHightModel);
                        _CAdevice.AlarmHighTemperatureDelay = TempSenHelper.ConvertSencondToFormmatedTime(totalSec.ToString());
                        List<TempCentreData> datalistabove = GtLtSymbolFun(DataList, _CAdevice, 3);
                        List<ViolationEventsModel> ViolationAbove = GetViolationlist(_CAdevice, LogInterval, datalistabove); //获取高温主数据列表
                        int AlarmAboveType;
                        Nullable<DateTime> firstTimeTrigged;
                        _CAdevice.HighTemperatureAlarmTotalTimeAbove = GetAlarmTotalTime(ViolationAbove, _CAdevice.HighTemperatureAlarmType, totalSec, out AlarmAboveType, out firstTimeTrigged);
                        _CAdevice.HighTemperatureAlarmEvents = AlarmAboveType;
                        if (firstTimeTrigged.HasValue)
                            _CAdevice.HighTemperatureAlarmFirstTrigged = firstTimeTrigged.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        else
                            _CAdevice.HighTemperatureAlarmFirstTrigged = "";
                        _CAdevice.AlarmHighTemperatureStatus = _CAdevice.HighTemperatureAlarmFirstTrigged == "" ? "OK" : "Alarm";
                    }
                    if (TLowIsChecked && TLowIsValue.HasValue) {
                        _CAdevice.AlarmLowTemperatureLimit = TLowIsValue.Value.ToString();
                        _CAdevice.LowTemperatureAlarmType = GetEvent(CobLowTSelectedValue);
                        totalSec = GetTotalTimeFromDiffModel(upTLowModel, _CAdevice, ucTLowModel);
                        _CAdevice.AlarmLowTemperatureDelay = TempSenHelper.ConvertSencondToFormmatedTime(totalSec.ToString());
                        List<TempCentreData> datalistLow = GtLtSymbolFun(DataList, _CAdevice, 4);
                        List<ViolationEventsModel> ViolationBelow = GetViolationlist(_CAdevice, LogInterval, datalistLow);
                        int AlarmBelowType;
                        Nullable<DateTime> firstTimeTriggedBelow;
                        _CAdevice.LowTemperatureAlarmTotalTimeBelow = GetAlarmTotalTime(ViolationBelow, _CAdevice.LowTemperatureAlarmType, totalSec, out AlarmBelowType, out firstTimeTriggedBelow);
                        _CAdevice.LowTemperatureAlarmEvents = AlarmBelowType;
                        if (firstTimeTriggedBelow.HasValue)
                            _CAdevice.LowTemperatureAlarmFirstTrigged = firstTimeTriggedBelow.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        else
                            _CAdevice.LowTemperatureAlarmFirstTrigged = "";
                        _CAdevice.AlarmLowTemperatureStatus = _CAdevice.LowTemperatureAlarmFirstTrigged == "" ? "OK" : "Alarm";
                    }
                }
            } else if(MultipleIsChecked) {
                // Multiple mode always uses CH1 and switches CH2 Off. A1, A2 and A6 are written
                // only when checked; A3 and A5 are written whenever they have a value. Filter
                // codes 5 to 9 follow the device fields A1 to A5 in order.
                _CAdevice.CH1AlarmMode = ElroTia.Enums.AlarmMode.Multiple;
                _CAdevice.CH2AlarmMode = ElroTia.Enums.AlarmMode.Off;
                if (A1IsChecked && A1Value.HasValue) {
                    _CAdevice.A1 = A1Value.Value.ToString();
                    _CAdevice.AlarmTypeA1 = GetEvent(CobA1SelectedValue);
                    totalSec = GetTotalTimeFromDiffModel(upA1Model, _CAdevice, ucA1Model); ;
                    // A-set delays are stored as plain seconds, which OnLoadedCommand reads back
                    // directly.
                    _CAdevice.AlarmDelayA1 = totalSec;
                    List<TempCentreData> datalist1 = GtLtSymbolFun(DataList, _CAdevice, 5);
                    List<ViolationEventsModel> ViolationBelow = GetViolationlist(_CAdevice, LogInterval, datalist1);
                    int Frequency;
                    Nullable<DateTime> firstTimeTrigged;
                    _CAdevice.AlarmTotalTimeA1 = GetAlarmTotalTime(ViolationBelow, _CAdevice.AlarmTypeA1, totalSec, out Frequency, out firstTimeTrigged);
                    _CAdevice.AlarmNumA1 = Frequency;
                    if (firstTimeTrigged.HasValue)
                        _CAdevice.AlarmA1First = firstTimeTrigged.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                    else
                        _CAdevice.AlarmA1First = "";
                    _CAdevice.AlarmA1Status = _CAdevice.AlarmA1First == "" ? "OK" : "Alarm";
                }
                if (A2IsChecked && A2Value.HasValue) {
                    _CAdevice.A2 = A2Value.Value.ToString();
                    _CAdevice.AlarmTypeA2 = GetEvent(CobA2SelectedValue);
                    totalSec = GetTotalTimeFromDiffModel(upA2Model, _CAdevice, ucA2Model); ;
                    _CAdevice.AlarmDelayA2 = totalSec;
                    List<TempCentreData> datalist2 = GtLtSymbolFun(DataList, _CAdevice, 6);
                    List<ViolationEventsModel> ViolationBelow = GetViolationlist(_CAdevice, LogInterval, datalist2);
                    int Frequency;
                    Nullable<DateTime> firstTimeTrigged;
                    _CAdevice.AlarmTotalTimeA2 = GetAlarmTotalTime(ViolationBelow, _CAdevice.AlarmTypeA2, totalSec, out Frequency, out firstTimeTrigged);
                    _CAdevice.AlarmNumA2 = Frequency;
                    if (firstTimeTrigged.HasValue)
                        _CAdevice.AlarmA2First = firstTimeTrigged.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                    else
                        _CAdevice.AlarmA2First = "";
                    _CAdevice.AlarmA2Status = _CAdevice.AlarmA2First == "" ? "OK" : "Alarm";
                }
                // A3 has no checkbox and is written whenever it is present; VerifyData has already
                // required it.
                if (A3Value.HasValue) {
                    _CAdevice.A3 = A3Value.Value.ToString();
                    _CAdevice.AlarmTypeA3 = GetEvent(CobA3SelectedValue);
                    totalSec = GetTotalTimeFromDiffModel(upA3Model, _CAdevice, ucA3Model); ;
                    _CAdevice.AlarmDelayA3 = totalSec;
                    List<TempCentreData> datalist3 = GtLtSymbolFun(DataList, _CAdevice, 7);
                    List<ViolationEventsModel> ViolationBelow = GetViolationlist(_CAdevice, LogInterval, datalist3);
                    int Frequency;
                    Nullable<DateTime> firstTimeTrigged;
                    _CAdevice.AlarmTotalTimeA3 = GetAlarmTotalTime(ViolationBelow, _CAdevice.AlarmTypeA3, totalSec, out Frequency, out firstTimeTrigged);
                    _CAdevice.AlarmNumA3 = Frequency;
                    if (firstTimeTrigged.HasValue)
                        _CAdevice.AlarmA3First = firstTimeTrigged.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                    else
                        _CAdevice.AlarmA3First = "";
                    _CAdevice.AlarmA3Status = _CAdevice.AlarmA3First == "" ? "OK" : "Alarm";
                }
                // The UI A5 value is stored into device A4. Its type, delay and statistics also go
                // to the A4 fields, and the points are filtered with code 8, meaning below A4.
                if (A5Value.HasValue) {
                    _CAdevice.A4 = A5Value.Value.ToString();
                    _CAdevice.AlarmTypeA4 = GetEvent(CobA5SelectedValue); ;
                    totalSec = GetTotalTimeFromDiffModel(upA5Model, _CAdevice, ucA5Model); ;
                    _CAdevice.AlarmDelayA4 = totalSec;
                    List<TempCentreData> datalist4 = GtLtSymbolFun(DataList, _CAdevice, 8); ;
                    List<ViolationEventsModel> ViolationBelow = GetViolationlist(_CAdevice, LogInterval, datalist4);
                    int Frequency;
                    Nullable<DateTime> firstTimeTrigged;
                    _CAdevice.AlarmTotalTimeA4 = GetAlarmTotalTime(ViolationBelow, _CAdevice.AlarmTypeA4, totalSec, out Frequency, out firstTimeTrigged);
                    _CAdevice.AlarmNumA4 = Frequency;
                    if (firstTimeTrigged.HasValue)
                        _CAdevice.AlarmA4First = firstTimeTrigged.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                    else
                        _CAdevice.AlarmA4First = "";
                    _CAdevice.AlarmA4Status = _CAdevice.AlarmA4First == "" ? "OK" : "Alarm";
                }
                // The UI A6 value goes to device A5 and is filtered with code 9, meaning below A5.
                if (A6IsChecked && A6Value.HasValue) {
                    _CAdevice.A5 = A6Value.Value.ToString();
                    _CAdevice.AlarmTypeA5 = GetEvent(CobA6SelectedValue);
                    totalSec = GetTotalTimeFromDiffModel(upA6Model, _CAdevice, ucA6Model); ;
                    _CAdevice.AlarmDelayA5 = totalSec;
                    List<TempCentreData> datalist5 = GtLtSymbolFun(DataList, _CAdevice, 9);
                    List<ViolationEventsModel> ViolationBelow = GetViolationlist(_CAdevice, LogInterval, datalist5);
                    int Frequency;
                    Nullable<DateTime> firstTimeTrigged;
                    _CAdevice.AlarmTotalTimeA5 = GetAlarmTotalTime(ViolationBelow, _CAdevice.AlarmTypeA5, totalSec, out Frequency, out firstTimeTrigged);
                    _CAdevice.AlarmNumA5 = Frequency;
                    if (firstTimeTrigged.HasValue)
                        _CAdevice.AlarmA5First = firstTimeTrigged.Value.ToString(TempSenHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                    else
                        _CAdevice.AlarmA5First = "";
                    _CAdevice.AlarmA5Status = _CAdevice.AlarmA5First == "" ? "OK" : "Alarm";
                }
            }
        }

        /// <summary>
        /// Maps a stored event code to a combo label. 'Single' gives the single-event label;
        /// anything else, including null or empty, gives the cumulative label.
        /// </summary>
        private String SetEvent(String SelectedValue) {
            if (SelectedValue == "Single")
            {
                return Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString();
            }
            else {
                return Localization.ThemResExt.GetThemeRes("Config", "CumulativeAlarm").ToString();
            }
        }
        /// <summary>
        /// Inverse of SetEvent: only the exact single-event label maps to 'Single', and any other
        /// text maps to 'Cumulative'.
        /// </summary>
        private String GetEvent(String SelectedValue) {
            if (SelectedValue == Localization.ThemResExt.GetThemeRes("Config", "SingleEvent").ToString())
                return "Single";
            else
                return "Cumulative";
        }
        #region  获取数据点及数据点集合
        /// <summary>
        /// Returns null instead of an empty list when there are no points; ResetChangeAlarms swaps
        /// that result for an empty list before filtering. Marked points are skipped without using up a number,
        /// so DataNamu stays consecutive across them.
        /// </summary>
        public List<TempCentreData> GetDataList(ISuperDevice _Device) {
            List<TempCentreData> list = new List<TempCentreData>();
            if (_Device.tempList == null || _Device.tempList.Count == 0) {
                return null;
            }
            else {
                int num = 1;
                PointKeyValue Tempp = new PointKeyValue();
                // Sorts the device's own lists in place using a Reverser keyed on PointTime, so
                // the caller's lists are reordered as a side effect.
                Reverser<PointKeyValue> ReverserToTemp = new Reverser<PointKeyValue>(Tempp.GetType(), "PointTime");
                _Device.tempList.Sort(ReverserToTemp);
                // RHList is sorted the same way because humidity is read at the same index i as
                // temperature. Both lists must have matching length and order after sorting.
                if (_Device.IsHumidity) {
                    PointRHKeyValue temprh = new PointRHKeyValue();
                    Reverser<PointRHKeyValue> ReverserToRH = new Reverser<PointRHKeyValue>(temprh.GetType(), "PointTime");
                    _Device.RHList.Sort(ReverserToRH);
                }

                num = 1;
                // The log interval is parsed as a double here; run lengths later use its integer
                // conversion.
                double LogInterval = Convert.ToDouble(_Device.LogInterval);
                for (int i = 0; i < _Device.tempList.Count; i++) {
                    if (_Device.tempList[i].IsMark) {
                        continue;
                    }
                    TempCentreData data = new TempCentreData();
                    data.DataNamu = num;
                    data.IsMark = false;
                    // Elapsed time from the first kept point: with LogInterval 60, the third kept
                    // point gets (3 - 1) * 60 = 120.
                    data.TimeInterval = (num - 1) * LogInterval;
                    data.PointTime = _Device.tempList[i].PointTime;
                    data.PointTemp = _Device.tempList[i].PointTemp;
                    // Humidity comes from the same index i, so a marked temperature point also
                    // skips its humidity entry.
                    if (_Device.IsHumidity)
                        data.PointRH = _Device.RHList[i].PointRH;
                    num++;
                    list.Add(data);
                }
                return list;
            }
        }
        #endregion
        #region  计算报警违规事件集合
        /// <summary>
        /// 计算报警违规事件集合
        /// </summary>
        /// <param name="LogInterval"></param>
        /// <param name="Datalist"></param>
        /// <returns></returns>
        private List<ViolationEventsModel> GetViolationlist(int LogInterval, List<TempCentreData> Datalist) {
            int preNum = -1;
            Datalist.OrderBy(P => P.PointTime);
            List<ViolationEventsModel> ViolationEventsList = new List<ViolationEventsModel>();
            ViolationEventsModel ve = null;
            int DataPoints = 1;
            foreach (TempCentreData item in Datalist) {
                //要做两个假定1：首先切结数据点和数据行只有序号的偏差，1是需要考虑多个切割，会先合并上面的 2是最后一个切结的情况
                if (preNum == -1) {
                    preNum = item.DataNamu.Value;
                    ve = new ViolationEventsModel();
                    ve.Index = preNum;
                    ve.Alarm = -1;
                    ve.ChannelName = "";
                    ve.AlarmZone = "";
                    ve.StartTime = item.PointTime;
                    ve.StopTime = item.PointTime;
                    ve.ViolationTimeLength = 0;
                    ve.DataPoints = DataPoints;
                    //若果是第一个元素就是最后一个元素
                    if (Datalist.Count == 1) {
                        ViolationEventsList.Add(ve);
                        break;
                    }
                }
                else {
                    if ((preNum + 1) == Datalist[Datalist.Count - 1].DataNamu) {
                        if ((preNum + 1) == item.DataNamu.Value && ve != null) {
                            DataPoints++;
                            ve.StopTime = item.PointTime;
                            ve.DataPoints = DataPoints;
                            ViolationEventsList.Add(ve);
                        }
                    }
                    else if ((preNum + 1) == item.DataNamu.Value && ve != null) //normal
                    {
                        DataPoints++;
                        preNum = item.DataNamu.Value;
                        ve.StopTime = item.PointTime;
                        ve.DataPoints = DataPoints;
                    }
                    else {
                        if (ve != null) {
                            ViolationEventsList.Add(ve);

                            DataPoints = 1;
                            preNum = item.DataNamu.Value;
                            ve = new ViolationEventsModel();
                            ve.Index = preNum;
                            ve.Alarm = -1;
                            ve.ChannelName = "";
                            ve.AlarmZone = "";
                            ve.StartTime = item.PointTime;
                            ve.StopTime = item.PointTime;
                            ve.ViolationTimeLength = 0;
                            ve.DataPoints = DataPoints;
                        }
                    }
                }
            }
            preNum = 1;
            foreach (ViolationEventsModel item in ViolationEventsList) {
                item.Index = preNum;
                item.ViolationTimeLength = LogInterval * (item.DataPoints - 1);
                preNum++;
            }
            return ViolationEventsList;
        }

        /// <summary>
        /// 计算报警违规事件集合
        /// </summary>
        /// <param name="LogInterval"></param>
        /// <param name="Datalist"></param>
        /// <returns></returns>
        private List<ViolationEventsModel> GetViolationlist(ISuperDevice _device, int LogInterval, List<TempCentreData> Datalist) {
            // Groups the filtered points into runs of consecutive DataNamu values, one
            // ViolationEventsModel per run, each holding a start time, stop time and point count.
            // For example, DataNamu 3, 4, 5, 9, 10 gives two runs: the gap after 5 closes a
            // 3-point run, and the extra final pass closes the 2-point run from 9 to 10.
            int preNum = -1;
            Datalist.OrderBy(P => P.PointTime);
            List<ViolationEventsModel> ViolationEventsList = new List<ViolationEventsModel>();
            ViolationEventsModel ve = null;
            int DataPoints = 1, i = 0;
            // Runs Count + 1 times. On the last pass (i == Count) preNum equals the last DataNamu,
            // so only the closing branch runs and no element past the end is read. An empty list
            // skips the loop and returns no runs.
            while (i < Datalist.Count() + 1 && Datalist.Count() > 0) {
                if (preNum == -1) {
                    // Opens the first run at the first point with Alarm -1 and an empty channel
                    // and zone; every new run below starts with the same fields.
                    preNum = Datalist[i].DataNamu.Value;
                    ve = new ViolationEventsModel();
                    ve.Index = preNum;
                    ve.Alarm = -1;
                    ve.ChannelName = "";
                    ve.AlarmZone = "";
                    ve.StartTime = Datalist[i].PointTime;
                    ve.StopTime = Datalist[i].PointTime;
                    ve.ViolationTimeLength = 0;
                    ve.DataPoints = DataPoints;
                    //若果是第一个元素就是最后一个元素
                    if (Datalist.Count == 1) {
                        ViolationEventsList.Add(ve);
                        break;
                    }
                }
                else {
                    // True only once the last point has been processed. It closes the open run
                    // with the last point as its stop time.
                    if (preNum == Datalist[Datalist.Count - 1].DataNamu) {
                        if (preNum == Datalist[i - 1].DataNamu.Value && ve != null) {
                            ve.StopTime = Datalist[i - 1].PointTime;
                            ve.DataPoints = DataPoints;
                            ViolationEventsList.Add(ve);
                        }
                    }
                    else if ((preNum + 1) == Datalist[i].DataNamu.Value && ve != null) //normal
                    {
                        DataPoints++;
                        preNum = Datalist[i].DataNamu.Value;
                        ve.StopTime = Datalist[i].PointTime;
                        ve.DataPoints = DataPoints;
                    }
                    else if (ve != null) {
                        ViolationEventsList.Add(ve);
                        DataPoints = 1;
                        preNum = Datalist[i].DataNamu.Value;
                        ve = new ViolationEventsModel();
                        ve.Index = preNum;
                        ve.Alarm = -1;
                        ve.ChannelName = "";
                        ve.AlarmZone = "";
                        ve.StartTime = Datalist[i].PointTime;
                        ve.StopTime = Datalist[i].PointTime;
                        ve.ViolationTimeLength = 0;
                        ve.DataPoints = DataPoints;
                    }
                }
                i++;
            }
            // Runs are renumbered from 1, and their lengths are computed in seconds by
            // CalculateViolationFun.
            preNum = 1;
            foreach (ViolationEventsModel item in ViolationEventsList) {
                item.Index = preNum;
                item.ViolationTimeLength = CalculateViolationFun(item, _device);
                preNum++;
            }
            return ViolationEventsList;
        }

        /// <summary>
        /// Converts a run's point count into seconds. A full interval per point applies when
        /// ifNewCalculateViolationFun holds, or for device IDs 105 to 107 with firmware at least
        /// 1.3 and outside 8 to 9: 3 points at LogInterval 60 give 180. Otherwise the length spans
        /// the gaps between points, so 3 points give 120, while a single point still counts one
        /// interval, 60.
        /// </summary>
        private int CalculateViolationFun(ViolationEventsModel Violation, ISuperDevice _device) {
            int LogInterval = Convert.ToInt32(_device.LogInterval);
            int ViolationSec = 0;
            if (GlobalCommon.ifNewCalculateViolationFun(_device)) {
                ViolationSec = LogInterval * Violation.DataPoints;
            }
            else {
                if (_device.DeviceID == 106 || _device.DeviceID == 107 || _device.DeviceID == 105) {
                    double firmVer = TempSenCommon.CommTools.GetFirmVer(_device.FirmwareVersion);
                    if (firmVer >= 1.3) {
                        if (firmVer >= 8 && firmVer <= 9)
                        {
                            if (Violation.DataPoints == 1)
                                ViolationSec = LogInterval;
                            else
                                ViolationSec = LogInterval * (Violation.DataPoints - 1);
                        }
                        else {
                            ViolationSec = LogInterval * Violation.DataPoints;
                        }
                    }
                    else {
                        if (Violation.DataPoints == 1)
                            ViolationSec = LogInterval;
                        else
                            ViolationSec = LogInterval * (Violation.DataPoints - 1);
                    }
                }
                else {
                    if (Violation.DataPoints == 1)
                        ViolationSec = LogInterval;
                    else
                        ViolationSec = LogInterval * (Violation.DataPoints - 1);
                }
            }
            return ViolationSec;
        }
        #endregion 计算报警事件集合

        #region  处理报警计数，累积时间和报警时间
        /// <summary>
        /// 处理报警计数，累积时间和报警时间
        /// </summary>
        /// <param name="ViolationEventslsit"></param>
        /// <param name="AlarmType"></param>
        /// <param name="AlarmDelay"></param>
        /// <param name="Frequency"></param>
        /// <param name="firstTime"></param>
        /// <returns></returns>
        private string GetAlarmTotalTime(List<ViolationEventsModel> ViolationEventslsit, string AlarmType, int AlarmDelay,
            out int Frequency, out Nullable<DateTime> firstTime) {
            // Summarizes the runs of one row. The return value is the formatted sum of run
            // lengths, or '0s' when there are none. Frequency is the number of runs, whatever the
            // delay or type. firstTime is when the alarm first triggers, or null if it never does.
            string dispaly = "";
            Nullable<DateTime> _firstTime = null;
            int count = 0;

            ViolationEventslsit.OrderBy(P => P.StartTime);
            if (ViolationEventslsit == null || ViolationEventslsit.Count == 0) {
                count = 0;
                dispaly = "0s";
            }
            else {
                count = ViolationEventslsit.Count;
                dispaly = TempSenHelper.ConvertSencondToFormmatedTime(ViolationEventslsit.Sum(P => P.ViolationTimeLength).ToString());

                // Single event: the delay must be met within one run, and the alarm triggers delay
                // seconds into the first run long enough. For example, with runs of 120, 120 and
                // 300 s and a delay of 300, the third run qualifies and the trigger is its start
                // plus 300 s.
                if (AlarmType == "Single") {
                    // A zero delay triggers at the start of the first run in the list, for either
                    // event type.
                    if (AlarmDelay == 0) {
                        _firstTime = ViolationEventslsit[0].StartTime;
                    }
                    else {
                        // Only runs at least AlarmDelay seconds long qualify; the first of them in
                        // list order is used.
                        List<ViolationEventsModel> ve = ViolationEventslsit.Where(P => P.ViolationTimeLength >= AlarmDelay).ToList();
                        if (ve != null && ve.Count > 0) {
                            ve.OrderBy(P => P.StartTime);

                            _firstTime = ve[0].StartTime.AddSeconds(AlarmDelay);
                        }
                    }

                }
                else {

                    // Cumulative: run lengths are added in list order, and the trigger falls
                    // inside the run where the sum reaches the delay. With runs of 120, 120 and
                    // 300 s and a delay of 300, the sum reaches 540 in the third run, so the
                    // trigger is its start plus 300 - 240 = 60 s.
                    if (AlarmDelay == 0) {
                        _firstTime = ViolationEventslsit[0].StartTime;
                    }
                    else {
                        // -1 means no run has been added yet; the first run sets Total to its own
                        // length.
                        int Total = -1;
                        foreach (ViolationEventsModel item in ViolationEventslsit) {
                            if (Total == -1) {
                                Total = item.ViolationTimeLength;
                            }
                            else {
                                Total = item.ViolationTimeLength + Total;
                            }
                            if (Total >= AlarmDelay) {
                                // Trigged is the part of the delay still missing when this run
                                // starts, i.e. the delay minus the total of all earlier runs.
                                int Trigged = AlarmDelay - (Total - item.ViolationTimeLength);
                                _firstTime = item.StartTime.AddSeconds(Trigged);
                                break;
                            }
                        }
                    }
                }
            }
            Frequency = count;
            firstTime = _firstTime;
            //最终得到的结果是报警的文本的结果  报警的次数 ，第一次报警的事件的结果也可以做参考。
            return dispaly;
        }

        #endregion  获取累积时间和报警时间

        #endregion
        #region 验证参数是否合法
        /// <summary>
        /// 验证参数是否合法
        /// </summary>
        /// <returns></returns>
        private Boolean VerifyData() {
            // Runs the checks for the selected mode and shows all messages in one MessageBox. It
            // returns true only when no message was produced. 'No alarm' has nothing to check and
            // always passes. The checks also set each row's error icon and text as they run.
            Boolean isVerify = false;
            StringBuilder sb = new StringBuilder();
            if (MultipleIsChecked) {
                string MultipleAlarmsMessage = GetMultipleAlarmsMessage();
                if (MultipleAlarmsMessage != "")
                    sb.AppendLine(MultipleAlarmsMessage);
            }
            else if (HighLowIsChecked) {
                if (_device.IsHumidity) {
                    string HighLowHumidityAlarmsMessage = GetHighLowHumidityAlarmsMessage();
                    if (HighLowHumidityAlarmsMessage != "")
                        sb.AppendLine(HighLowHumidityAlarmsMessage);
                }
                else {
                    string HighLowAlarmsMessage = GetHighLowAlarmsMessage();
                    if (HighLowAlarmsMessage != "")
                        sb.AppendLine(HighLowAlarmsMessage);
                }
            }
            // MessageBox.Show blocks until dismissed, and the dialog stays open afterwards for
            // corrections.
            if (sb.ToString() != "") {
                isVerify = false;
                MessageBox.Show(sb.ToString());
            }
            else {
                isVerify = true;
            }
            return isVerify;
        }

        /// <summary>
        /// Temperature-only high/low checks. Each checked row must have a value inside the device's
        /// measurement range. The high-above-low comparison runs only when both rows are checked
        /// and both passed, so it never reads an empty value. Equal values fail: high 5 with low 5
        /// flags both rows.
        /// </summary>
        private String GetHighLowAlarmsMessage() {
            StringBuilder sb = new StringBuilder();
            // flag and flag2 record a failure in the high row and the low row respectively.
            bool flag = false;
            bool flag2 = false;
            String StrHighZone = Localization.ThemResExt.GetThemeRes("Config", "StrHighZone").ToString() + ": ";
            String StrLowZone = Localization.ThemResExt.GetThemeRes("Config", "StrLowZone").ToString() + ": ";
            String ValueInvalid = Localization.ThemResExt.GetThemeRes("Config", "ValueInvalid").ToString();
            String HighLimitMoreThanLowLimit = Localization.ThemResExt.GetThemeRes("Config", "HighLimitMoreThanLowLimit").ToString();
            String AlarmHighLimitInvalid = Localization.ThemResExt.GetThemeRes("Config", "AlarmHighLimitInvalid").ToString();
            String AlarmLowLimitInvalid = Localization.ThemResExt.GetThemeRes("Config", "AlarmLowLimitInvalid").ToString();
            if (THighIsChecked) {
                if (!THighIsValue.HasValue) {
                    sb.AppendLine(StrHighZone + ValueInvalid);
                    flag = true;
                    StrImgTHigh = ValueInvalid;
                    ImgTHighVisibility = Visibility.Visible;
                }
                else {
                    // Range result: 1 means above the device maximum, 2 below the minimum, 0
                    // inside.
                    int v = IsRange(THighIsValue.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                    if (v == 1) {
                        sb.AppendLine(StrHighZone + AlarmHighLimitInvalid);
                        StrImgTHigh = AlarmHighLimitInvalid;
                        ImgTHighVisibility = Visibility.Visible;
                        flag = true;
                    }
                    else if (v == 2) {
                        sb.AppendLine(StrHighZone + AlarmLowLimitInvalid);
                        flag = true;
                        StrImgTHigh = AlarmLowLimitInvalid;
                        ImgTHighVisibility = Visibility.Visible;
                    }
                    else {
                        // A passing row clears its icon and text, so messages left from an earlier
                        // attempt disappear.
                        StrImgTHigh = "";
                        ImgTHighVisibility = Visibility.Collapsed;
                    }
                }
            }
            if (TLowIsChecked) {
                if (!TLowIsValue.HasValue) {
                    sb.AppendLine(StrLowZone + ValueInvalid);
                    flag2 = true;
                    StrImgTLow = ValueInvalid;
                    ImgTLowVisibility = Visibility.Visible;
                }
                else {
                    int v = IsRange(TLowIsValue.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                    if (v == 1) {
                        sb.AppendLine(StrLowZone + AlarmHighLimitInvalid);
                        flag2 = true;
                        StrImgTLow = AlarmHighLimitInvalid;
                        ImgTLowVisibility = Visibility.Visible;
                    }
                    else if (v == 2) {
                        sb.AppendLine(StrLowZone + AlarmLowLimitInvalid);
                        StrImgTLow = AlarmLowLimitInvalid;
                        ImgTLowVisibility = Visibility.Visible;
                        flag2 = true;
                    }
                    else {
                        StrImgTLow = "";
                        ImgTLowVisibility = Visibility.Collapsed;
                    }
                }
                // Placed inside the low-row block, so it runs only while the low row is checked.
                if (THighIsChecked && TLowIsChecked && flag == false && flag2 == false) {
                    if (TLowIsValue.Value >= THighIsValue.Value) {
                        sb.AppendLine(StrHighZone + HighLimitMoreThanLowLimit);
                        sb.AppendLine(StrLowZone + HighLimitMoreThanLowLimit);
                        StrImgTLow = HighLimitMoreThanLowLimit;
                        ImgTLowVisibility = Visibility.Visible;
                        StrImgTHigh = HighLimitMoreThanLowLimit;
                        ImgTHighVisibility = Visibility.Visible;
                    }
                    else {
                        StrImgTLow = "";
                        ImgTLowVisibility = Visibility.Collapsed;
                        StrImgTHigh = "";
                        ImgTHighVisibility = Visibility.Collapsed;
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Same checks as GetHighLowAlarmsMessage for the temperature pair, plus the humidity pair,
        /// which uses IsHumidityRange without unit conversion. The pairs are checked independently,
        /// so a temperature error does not suppress the humidity comparison.
        /// </summary>
        private String GetHighLowHumidityAlarmsMessage() {
            StringBuilder sb = new StringBuilder();
            bool flag = false;
            bool flag2 = false;
            // flag3 and flag4 record failures in the humidity high row and low row.
            bool flag3 = false;
            bool flag4 = false;
            String StrTHigh = Localization.ThemResExt.GetThemeRes("Config", "StrTHigh").ToString() + ": ";
            String StrTLow = Localization.ThemResExt.GetThemeRes("Config", "StrTLow").ToString() + ": ";
            String StrHHigh = Localization.ThemResExt.GetThemeRes("Config", "StrHHigh").ToString() + ": ";
            String StrHLow = Localization.ThemResExt.GetThemeRes("Config", "StrHLow").ToString() + ": ";
            String ValueInvalid = Localization.ThemResExt.GetThemeRes("Config", "ValueInvalid").ToString();
            String HighLimitMoreThanLowLimit = Localization.ThemResExt.GetThemeRes("Config", "HighLimitMoreThanLowLimit").ToString();
            String AlarmHighLimitInvalid = Localization.ThemResExt.GetThemeRes("Config", "AlarmHighLimitInvalid").ToString();
            String AlarmLowLimitInvalid = Localization.ThemResExt.GetThemeRes("Config", "AlarmLowLimitInvalid").ToString();
            if (THighIsChecked) {
                if (!THighIsValue.HasValue) {
                    sb.AppendLine(StrTHigh + ValueInvalid);
                    flag = true;
                    StrImgTHigh = ValueInvalid;
                    ImgTHighVisibility = Visibility.Visible;
                }
                else {
                    int v = IsRange(THighIsValue.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                    if (v == 1) {
                        sb.AppendLine(StrTHigh + AlarmHighLimitInvalid);
                        StrImgTHigh = AlarmHighLimitInvalid;
                        ImgTHighVisibility = Visibility.Visible;
                        flag = true;
                    }
                    else if (v == 2) {
                        sb.AppendLine(StrTHigh + AlarmLowLimitInvalid);
                        flag = true;
                        StrImgTHigh = AlarmLowLimitInvalid;
                        ImgTHighVisibility = Visibility.Visible;
                    }
                    else {
                        StrImgTHigh = "";
                        ImgTHighVisibility = Visibility.Collapsed;
                    }
                }
            }
            if (TLowIsChecked) {
                if (!TLowIsValue.HasValue) {
                    sb.AppendLine(StrTLow + ValueInvalid);
                    flag2 = true;
                    StrImgTLow = ValueInvalid;
                    ImgTLowVisibility = Visibility.Visible;
                }
                else {
                    int v = IsRange(TLowIsValue.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                    if (v == 1) {
                        sb.AppendLine(StrTLow + AlarmHighLimitInvalid);
                        flag2 = true;
                        StrImgTLow = AlarmHighLimitInvalid;
                        ImgTLowVisibility = Visibility.Visible;
                    }
                    else if (v == 2) {
                        sb.AppendLine(StrTLow + AlarmLowLimitInvalid);
                        StrImgTLow = AlarmLowLimitInvalid;
                        ImgTLowVisibility = Visibility.Visible;
                        flag2 = true;
                    }
                    else {
                        StrImgTLow = "";
                        ImgTLowVisibility = Visibility.Collapsed;
                    }
                }
                if (THighIsChecked && TLowIsChecked && flag == false && flag2 == false) {
                    if (TLowIsValue.Value >= THighIsValue.Value) {
                        sb.AppendLine(StrTHigh + HighLimitMoreThanLowLimit);
                        sb.AppendLine(StrTLow + HighLimitMoreThanLowLimit);
                        StrImgTLow = HighLimitMoreThanLowLimit;
                        ImgTLowVisibility = Visibility.Visible;
                        StrImgTHigh = HighLimitMoreThanLowLimit;
                        ImgTHighVisibility = Visibility.Visible;
                    }
                    else {
                        StrImgTLow = "";
                        ImgTLowVisibility = Visibility.Collapsed;
                        StrImgTHigh = "";
                        ImgTHighVisibility = Visibility.Collapsed;
                    }
                }
            }
            if (HHighIsChecked) {
                if (!HHighValue.HasValue) {
                    sb.AppendLine(StrHHigh + ValueInvalid);
                    StrImgHHigh = ValueInvalid;
                    ImgHHighVisibility = Visibility.Visible;
                    flag3 = true;
                }
                else {
                    int v = IsHumidityRange(HHighValue.Value, _device.PIHumidityMaxMeasurement, _device.PIHumidityMinMeasurement);
                    if (v == 1) {
                        sb.AppendLine(StrHHigh + AlarmHighLimitInvalid);
                        StrImgHHigh = AlarmHighLimitInvalid;
                        ImgHHighVisibility = Visibility.Visible;
                        flag3 = true;
                    }
                    else if (v == 2) {
                        sb.AppendLine(StrHHigh + AlarmLowLimitInvalid);
                        StrImgHHigh = AlarmLowLimitInvalid;
                        ImgHHighVisibility = Visibility.Visible;
                        flag3 = true;
                    }
                    else {
                        StrImgHHigh = "";
                        ImgHHighVisibility = Visibility.Collapsed;
                    }
                }
            }
            if (HLowIsChecked) {
                if (!HLowValue.HasValue) {
                    sb.AppendLine(StrHLow + ValueInvalid);
                    StrImgHLow = ValueInvalid;
                    ImgHLowVisibility = Visibility.Visible;
                    flag4 = true;
                }
                else {
                    int v = IsHumidityRange(HLowValue.Value, _device.PIHumidityMaxMeasurement, _device.PIHumidityMinMeasurement);
                    if (v == 1) {
                        sb.AppendLine(StrHLow + AlarmHighLimitInvalid);
                        StrImgHLow = AlarmHighLimitInvalid;
                        ImgHLowVisibility = Visibility.Visible;
                        flag4 = true;
                    }
                    else if (v == 2) {
                        sb.AppendLine(StrHLow + AlarmLowLimitInvalid);
                        StrImgHLow = AlarmLowLimitInvalid;
                        ImgHLowVisibility = Visibility.Visible;
                        flag4 = true;
                    }
                    else {
                        StrImgHLow = "";
                        ImgHLowVisibility = Visibility.Collapsed;
                    }
                }
                // Nested inside the HLow block, like the temperature comparison, so it runs only
                // while HLow is checked.
                if (HHighIsChecked && HLowIsChecked && flag3 == false && flag4 == false) {
                    if (HLowValue.Value >= HHighValue.Value) {
                        sb.AppendLine(StrHHigh + HighLimitMoreThanLowLimit);
                        sb.AppendLine(StrHLow + HighLimitMoreThanLowLimit);
                        StrImgHLow = HighLimitMoreThanLowLimit;
                        ImgHLowVisibility = Visibility.Visible;
                        StrImgHHigh = HighLimitMoreThanLowLimit;
                        ImgHHighVisibility = Visibility.Visible;
                    }
                    else {
                        StrImgHLow = "";
                        ImgHLowVisibility = Visibility.Collapsed;
                        StrImgHHigh = "";
                        ImgHHighVisibility = Visibility.Collapsed;
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Multiple-threshold checks. A1, A2 and A6 are checked only when their checkbox is on; A3
        /// and A5 always are. When every value is present and in range, the values must descend
        /// strictly in the order A1, A2, A3, A5, A6, skipping unchecked rows. For example, A1 = 30,
        /// A2 = 25, A3 = 8, A5 = 2, A6 = -5 passes, while A3 = 2 with A5 = 2 is flagged.
        /// </summary>
        private String GetMultipleAlarmsMessage() {
            StringBuilder sb = new StringBuilder();
            String ValueInvalid = Localization.ThemResExt.GetThemeRes("Config", "ValueInvalid").ToString();
            String HighLimitMoreThanLowLimit = Localization.ThemResExt.GetThemeRes("Config", "HighLimitMoreThanLowLimit").ToString();
            bool flag = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            String AlarmHighLimitInvalid = Localization.ThemResExt.GetThemeRes("Config", "AlarmHighLimitInvalid").ToString();
            String AlarmLowLimitInvalid = Localization.ThemResExt.GetThemeRes("Config", "AlarmLowLimitInvalid").ToString();

            if (A1IsChecked) {
                if (!A1Value.HasValue) {
                    sb.AppendLine("A1: " + ValueInvalid);
                    StrImgA1 = ValueInvalid;
                    ImgA1Visibility = Visibility.Visible;
                    flag = true;
                }
                else {
                    int v = IsRange(A1Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                    if (v == 1) {
                        sb.AppendLine("A1: " + AlarmHighLimitInvalid);
                        flag = true;
                        StrImgA1 = AlarmHighLimitInvalid;
                        ImgA1Visibility = Visibility.Visible;
                    }
                    else if (v == 2) {
                        sb.AppendLine("A1: " + AlarmLowLimitInvalid);
                        flag = true;
                        StrImgA1 = AlarmLowLimitInvalid;
                        ImgA1Visibility = Visibility.Visible;
                    }
                    else {
                        StrImgA1 = "";
                        ImgA1Visibility = Visibility.Collapsed;
                    }
                }
            }
            if (A2IsChecked) {
                if (!A2Value.HasValue) {
                    sb.AppendLine("A2: " + ValueInvalid);
                    flag2 = true;
                    StrImgA2 = ValueInvalid;
                    ImgA2Visibility = Visibility.Visible;
                }
                else {
                    int v = IsRange(A2Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                    if (v == 1) {
                        sb.AppendLine("A2: " + AlarmHighLimitInvalid);
                        flag2 = true;
                        StrImgA2 = AlarmHighLimitInvalid;
                        ImgA2Visibility = Visibility.Visible;
                    }
                    else if (v == 2) {
                        sb.AppendLine("A2: " + AlarmLowLimitInvalid);
                        flag2 = true;
                        StrImgA2 = AlarmLowLimitInvalid;
                        ImgA2Visibility = Visibility.Visible;
                    }
                    else {
                        StrImgA2 = "";
                        ImgA2Visibility = Visibility.Collapsed;
                    }
                }
            }
            if (A6IsChecked) {
                if (!A6Value.HasValue) {
                    sb.AppendLine("A6: " + ValueInvalid);
                    flag5 = true;
                    StrImgA6 = ValueInvalid;
                    ImgA6Visibility = Visibility.Visible;
                }
                else {
                    int v = IsRange(A6Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                    if (v == 1) {
                        sb.AppendLine("A6: " + AlarmHighLimitInvalid);
                        flag5 = true;
                        StrImgA6 = AlarmHighLimitInvalid;
                        ImgA6Visibility = Visibility.Visible;
                    }
                    else if (v == 2) {
                        sb.AppendLine("A6: " + AlarmLowLimitInvalid);
                        flag5 = true;
                        StrImgA6 = AlarmLowLimitInvalid;
                        ImgA6Visibility = Visibility.Visible;
                    }
                    else {
                        StrImgA6 = "";
                        ImgA6Visibility = Visibility.Collapsed;
                    }
                }
            }
            // A3 and A5 are always validated because multiple mode always writes them.
            if (!A3Value.HasValue) {
                sb.AppendLine("A3: " + ValueInvalid);
                flag3 = true;
                StrImgA3 = "";
                ImgA3Visibility = Visibility.Visible;
            }
            else {
                int v = IsRange(A3Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                if (v == 1) {
                    sb.AppendLine("A3: " + AlarmHighLimitInvalid);
                    flag3 = true;
                    StrImgA3 = AlarmHighLimitInvalid;
                    ImgA3Visibility = Visibility.Visible;
                }
                else if (v == 2) {
                    sb.AppendLine("A3: " + AlarmLowLimitInvalid);
                    flag3 = true;
                    StrImgA3 = AlarmLowLimitInvalid;
                    ImgA3Visibility = Visibility.Visible;
                }
                else {
                    StrImgA3 = "";
                    ImgA3Visibility = Visibility.Collapsed;
                }
            }
            if (!A5Value.HasValue) {
                sb.AppendLine("A5: " + ValueInvalid);
                flag4 = true;
                StrImgA5 = "";
                ImgA5Visibility = Visibility.Visible;
            }
            else {
                int v = IsRange(A5Value.Value, _device.PITemperatureMaxMeasurement, _device.PITemperatureMinMeasurement, StrUnit);
                if (v == 1) {
                    sb.AppendLine("A5: " + AlarmHighLimitInvalid);
                    flag4 = true;
                    StrImgA5 = AlarmHighLimitInvalid;
                    ImgA5Visibility = Visibility.Visible;
                }
                else if (v == 2) {
                    sb.AppendLine("A5: " + AlarmLowLimitInvalid);
                    flag4 = true;
                    StrImgA5 = AlarmLowLimitInvalid;
                    ImgA5Visibility = Visibility.Visible;
                }
                else {
                    StrImgA5 = "";
                    ImgA5Visibility = Visibility.Collapsed;
                }
            }
            // The ordering checks read .Value directly. They run only when no flag is set, so
            // every value they read is present and in range.
            if (flag == false && flag2 == false && flag3 == false && flag4 == false && flag5 == false) {
                // Each branch compares neighbours in the chain of active rows. For example, with
                // A2 unchecked, A1 is compared directly with A3.
                if (A1IsChecked) {
                    if (A2IsChecked) {
                        if (A6IsChecked) {
                            if (A1Value.Value <= A2Value.Value) {
                                sb.AppendLine("A1: " + HighLimitMoreThanLowLimit);
                                StrImgA1 = HighLimitMoreThanLowLimit;
                                ImgA1Visibility = Visibility.Visible;
                            }
                            if (A2Value.Value <= A3Value.Value) {
                                sb.AppendLine("A2: " + HighLimitMoreThanLowLimit);
                                StrImgA2 = HighLimitMoreThanLowLimit;
                                ImgA2Visibility = Visibility.Visible;
                            }
                            if (A3Value.Value <= A5Value.Value) {
                                sb.AppendLine("A3: " + HighLimitMoreThanLowLimit);
                                StrImgA3 = HighLimitMoreThanLowLimit;
                                ImgA3Visibility = Visibility.Visible;
                            }
                            // If A6 is not strictly below A5, both rows are flagged.
                            if (A6Value.Value >= A5Value.Value) {
                                sb.AppendLine("A5: " + HighLimitMoreThanLowLimit);
                                sb.AppendLine("A6: " + HighLimitMoreThanLowLimit);
                                StrImgA5 = HighLimitMoreThanLowLimit;
                                ImgA5Visibility = Visibility.Visible;
                                StrImgA6 = HighLimitMoreThanLowLimit;
                                ImgA6Visibility = Visibility.Visible;
                            }
                        }
                        else {
                            if (A1Value.Value <= A2Value.Value) {
                                sb.AppendLine("A1: " + HighLimitMoreThanLowLimit);
                                StrImgA1 = HighLimitMoreThanLowLimit;
                                ImgA1Visibility = Visibility.Visible;
                            }
                            if (A2Value.Value <= A3Value.Value) {
                                sb.AppendLine("A2: " + HighLimitMoreThanLowLimit);
                                StrImgA2 = HighLimitMoreThanLowLimit;
                                ImgA2Visibility = Visibility.Visible;
                            }
                            if (A3Value.Value <= A5Value.Value) {
                                sb.AppendLine("A3: " + HighLimitMoreThanLowLimit);
                                StrImgA3 = HighLimitMoreThanLowLimit;
                                ImgA3Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else {
                        if (A1Value.Value <= A3Value.Value) {
                            sb.AppendLine("A1: " + HighLimitMoreThanLowLimit);
                            StrImgA1 = HighLimitMoreThanLowLimit;
                            ImgA1Visibility = Visibility.Visible;
                        }
                        if (A3Value.Value <= A5Value.Value) {
                            sb.AppendLine("A3: " + HighLimitMoreThanLowLimit);
                            StrImgA3 = HighLimitMoreThanLowLimit;
                            ImgA3Visibility = Visibility.Visible;
                        }
                        if (A6IsChecked && A6Value.Value >= A5Value.Value) {
                            sb.AppendLine("A5: " + HighLimitMoreThanLowLimit);
                            sb.AppendLine("A6: " + HighLimitMoreThanLowLimit);
                            StrImgA5 = HighLimitMoreThanLowLimit;
                            ImgA5Visibility = Visibility.Visible;
                            StrImgA6 = HighLimitMoreThanLowLimit;
                            ImgA6Visibility = Visibility.Visible;
                        }
                    }
                }
                else {
                    if (A2IsChecked) {
                        if (A6IsChecked) {
                            if (A2Value.Value <= A3Value.Value) {
                                sb.AppendLine("A2: " + HighLimitMoreThanLowLimit);
                                StrImgA2 = HighLimitMoreThanLowLimit;
                                ImgA2Visibility = Visibility.Visible;
                            }
                            if (A3Value.Value <= A5Value.Value) {
                                sb.AppendLine("A3: " + HighLimitMoreThanLowLimit);
                                StrImgA3 = HighLimitMoreThanLowLimit;
                                ImgA3Visibility = Visibility.Visible;
                            }
                            if (A6Value.Value >= A5Value.Value) {
                                sb.AppendLine("A5: " + HighLimitMoreThanLowLimit);
                                sb.AppendLine("A6: " + HighLimitMoreThanLowLimit);
                                StrImgA5 = HighLimitMoreThanLowLimit;
                                ImgA5Visibility = Visibility.Visible;
                                StrImgA6 = HighLimitMoreThanLowLimit;
                                ImgA6Visibility = Visibility.Visible;
                            }
                        }
                        else {
                            if (A2Value.Value <= A3Value.Value) {
                                sb.AppendLine("A2: " + HighLimitMoreThanLowLimit);
                                StrImgA2 = HighLimitMoreThanLowLimit;
                                ImgA2Visibility = Visibility.Visible;
                            }
                            if (A3Value.Value <= A5Value.Value) {
                                sb.AppendLine("A3: " + HighLimitMoreThanLowLimit);
                                sb.AppendLine("A5: " + HighLimitMoreThanLowLimit);
                                StrImgA3 = HighLimitMoreThanLowLimit;
                                ImgA3Visibility = Visibility.Visible;
                                StrImgA5 = HighLimitMoreThanLowLimit;
                                ImgA5Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else {
                        if (A6IsChecked) {
                            if (A3Value.Value <= A5Value.Value) {
                                sb.AppendLine("A3: " + HighLimitMoreThanLowLimit);
                                StrImgA3 = HighLimitMoreThanLowLimit;
                                ImgA3Visibility = Visibility.Visible;
                            }
                            if (A6Value.Value >= A5Value.Value) {
                                sb.AppendLine("A5: " + HighLimitMoreThanLowLimit);
                                sb.AppendLine("A6: " + HighLimitMoreThanLowLimit);
                                StrImgA5 = HighLimitMoreThanLowLimit;
                                ImgA5Visibility = Visibility.Visible;
                                StrImgA6 = HighLimitMoreThanLowLimit;
                                ImgA6Visibility = Visibility.Visible;
                            }
                        }
                        else {
                            if (A3Value.Value <= A5Value.Value) {
                                sb.AppendLine("A3: " + HighLimitMoreThanLowLimit);
                                sb.AppendLine("A5: " + HighLimitMoreThanLowLimit);
                                StrImgA3 = HighLimitMoreThanLowLimit;
                                ImgA3Visibility = Visibility.Visible;
                                StrImgA5 = HighLimitMoreThanLowLimit;
                                ImgA5Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Normalizes every threshold to at most one decimal. A value whose text does not match
        /// IsMatch is formatted with "0.0" and parsed back. For example, 12.345 becomes 12.3, and
        /// 12.30 also becomes 12.3 because decimal keeps its trailing zero, so its text fails the
        /// pattern. Values like 12 and 12.3 are left alone.
        /// </summary>
        public void TextChanged() {
            if (THighIsValue.HasValue) {
                if (!IsMatch(THighIsValue.Value.ToString())) {
                    THighIsValue = Convert.ToDecimal(THighIsValue.Value.ToString("0.0"));
                }
            }
            if (TLowIsValue.HasValue) {
                if (!IsMatch(TLowIsValue.Value.ToString())) {
                    TLowIsValue = Convert.ToDecimal(TLowIsValue.Value.ToString("0.0"));
                }
            }
            if (HHighValue.HasValue) {
                if (!IsMatch(HHighValue.Value.ToString())) {
                    HHighValue = Convert.ToDecimal(HHighValue.Value.ToString("0.0"));
                }
            }
            if (HLowValue.HasValue) {
                if (!IsMatch(HLowValue.Value.ToString())) {
                    HLowValue = Convert.ToDecimal(HLowValue.Value.ToString("0.0"));
                }
            }
            if (A1Value.HasValue) {
                if (!IsMatch(A1Value.Value.ToString())) {
                    A1Value = Convert.ToDecimal(A1Value.Value.ToString("0.0"));
                }
            }
            if (A2Value.HasValue) {
                if (!IsMatch(A2Value.Value.ToString())) {
                    A2Value = Convert.ToDecimal(A2Value.Value.ToString("0.0"));
                }
            }
            if (A3Value.HasValue) {
                if (!IsMatch(A3Value.Value.ToString())) {
                    A3Value = Convert.ToDecimal(A3Value.Value.ToString("0.0"));
                }
            }
            if (A5Value.HasValue) {
                if (!IsMatch(A5Value.Value.ToString())) {
                    A5Value = Convert.ToDecimal(A5Value.Value.ToString("0.0"));
                }
            }
            if (A6Value.HasValue) {
                if (!IsMatch(A6Value.Value.ToString())) {
                    A6Value = Convert.ToDecimal(A6Value.Value.ToString("0.0"));
                }
            }
        }
        /// <summary>
        /// Pattern: an optional sign, one or more digits, an optional '/' or '.', then at most one
        /// digit. The text comes from decimal.ToString in the current culture, so a ',' separator
        /// never matches and such values are reformatted on every call.
        /// </summary>
        private bool IsMatch(String text) {
            string strMatch = @"^[-+]?[0-9]+[/.]?[0-9]?$";
            Regex rgMobileNumber = new Regex(@strMatch);
            return rgMobileNumber.IsMatch(text);
        }
        /// <summary>
        /// Returns 1 above MaxVale, 2 below minVale, and 0 otherwise. The limits themselves are
        /// valid: 100 with a maximum of 100 returns 0.
        /// </summary>
        private int IsHumidityRange(decimal dVale, decimal MaxVale, decimal minVale) {
            int flag = 0;
            if (dVale > MaxVale)
                flag = 1;
            if (dVale < minVale)
                flag = 2;
            return flag;
        }
        /// <summary>
        /// Same result codes as IsHumidityRange. When the unit text contains 'F', the value first
        /// passes through TempSenHelper.TransferTemp with "F", and the converted value is compared
        /// with the device limits.
        /// </summary>
        private int IsRange(decimal dVale, decimal MaxVale, decimal minVale, string strUnit) {
            int flag = 0;
            // StrUnit holds °C or °F after SetUIModels, so only the Fahrenheit form triggers the
            // conversion.
            if (strUnit.Contains("F")) {
                dVale = Convert.ToDecimal(TempSenHelper.TransferTemp("F", dVale.ToString()));
            }
            if (dVale > MaxVale)
                flag = 1;
            if (dVale < minVale)
                flag = 2;
            return flag;
        }
        #endregion

    }
    #endregion
}
