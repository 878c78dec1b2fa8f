/*
 * Holds what the configure page shows and sends: the temperature unit, trip description, log
 * interval, start mode and start delay, the alarm limits with their delays, and the PDF and
 * advanced options kept in their own sub-models. SetViewModelValue shapes the page for the
 * connected logger by filtering the log intervals and bounding the delay pickers. OnLoadedCommand
 * must run before a configure, because it hands the pickers inside the ConfigAlarms part their
 * models and keeps that part's view model for the checks. ConfigDeviceCommand validates the
 * limits, fills a device record through SetDeviceSettings, sends it, reports progress through the
 * static event and writes the audit row only when the logger accepted the settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using DordaRelCommon;
using DordaRelCommon.Localization;
using ElroTia;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.Parts;
using UserControl = System.Windows.Controls.UserControl;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// 配置页面: the settings and alarm limits the user chooses for the logger plugged in (Parts/Config with its
    /// parts ConfigAlarms, ConfigPdfOption and ConfigAdvanceSetting), and the configure job that writes them to
    /// the logger (ISuperDevice.SendSetting) with its ConfigureDevice audit-trail row.
    /// </summary>
    public class ConfigViewModel : NotificationObject
    {
        /// <summary>Progress of the configure job (0, then 100), for the Loading window.</summary>
        public delegate void LoadingPercentNotic(int percent);
        /// <summary>
        /// The event is static, so every subscriber hears every instance's configure job. It is
        /// raised on the command's own thread, with 0 just before the blocking send and 100 just
        /// after it, whatever the send's outcome.
        /// </summary>
        public static event LoadingPercentNotic OnLoadingPercentNotic;

        /// <summary>Log intervals offered (seconds), within the model's shortest and longest interval.</summary>
        private static readonly int[] LogIntervals = { 10, 30, 60, 120, 300, 600, 900, 1800, 3600, 7200 };

        /// <summary>
        /// The sub-models are created once and only exposed through getters, so the page's bindings
        /// and this class always share the same instances.
        /// </summary>
        private readonly ConfigPdfOptionViewModels _configPdfOptionViewModels = new ConfigPdfOptionViewModels();
        private readonly ConfigAdvancedSettingViewModels _configAdvancedSettingViewModels = new ConfigAdvancedSettingViewModels();
        private readonly ConfigAlarmsModel _configAlarmsModel = new ConfigAlarmsModel();
        /// <summary>The ConfigAlarms part's view model (its checks); known once the page is loaded.</summary>
        private ConfigAlarmsModels configAlarmsModels;

        // Alarm delays: seconds (UDTPicker) or, for the models that count them in minutes, minutes (UCDayTPicker).
        private readonly UDTPickerModel upTHightModel = new UDTPickerModel();
        private readonly UDTPickerModel upTLowModel = new UDTPickerModel();
        private readonly UDTPickerModel upHHighModel = new UDTPickerModel();
        private readonly UDTPickerModel upHLowModel = new UDTPickerModel();
        private readonly UDTPickerModel upA1Model = new UDTPickerModel();
        private readonly UDTPickerModel upA2Model = new UDTPickerModel();
        private readonly UDTPickerModel upA3Model = new UDTPickerModel();
        private readonly UDTPickerModel upA5Model = new UDTPickerModel();
        private readonly UDTPickerModel upA6Model = new UDTPickerModel();
        private readonly UDTPickerModel upL3Model = new UDTPickerModel();
        /// <summary>
        /// Each minute picker model pairs with the seconds picker model of the same limit.
        /// OnLoadedCommand, InitDelayPickers and GetDelay all depend on that pairing being kept
        /// when a limit is added or removed.
        /// </summary>
        private readonly UCDayTPickerModel ucTHightModel = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucTLowModel = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucHHighModel = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucHLowModel = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucA1Model = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucA2Model = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucA3Model = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucA5Model = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucA6Model = new UCDayTPickerModel();
        private readonly UCDayTPickerModel ucL3Model = new UCDayTPickerModel();
        /// <summary>
        /// The start delay picker is bounded in SetViewModelValue, and its TotalMinute is turned
        /// into seconds in SetDeviceSettings.
        /// </summary>
        private readonly UCDayTPickerModel _StartDelayModel = new UCDayTPickerModel();

        /// <summary>
        /// The info last passed to SetViewModelValue. InitDelayPickers reads its MaxAlarmDelay, and
        /// a null value gives the pickers a maximum of 0.
        /// </summary>
        private ConnectedInfo _Info;
        /// <summary>
        /// °C starts on and °F off, and both setters keep the two flags opposite.
        /// </summary>
        private bool _CIsChecked = true;
        private bool _FIsChecked;
        private bool _IsEnabledConfig;
        private bool _IsEnabledPage = true;
        private string _StrTripdescValue = "";
        private List<ComboBoxSource> _LogIntervalItemsSource = new List<ComboBoxSource>();
        /// <summary>
        /// The 60 s default is one of the LogIntervals, so it stays selected whenever the connected
        /// model allows it.
        /// </summary>
        private int _LogIntervalSelectedValue = 60;
        private int _StartModelSelectedValue;
        /// <summary>
        /// Set once, when the view model is built; it is not refreshed when the page is shown
        /// again.
        /// </summary>
        private DateTime? _AutoStartTime = DateTime.Now;

        public ConfigViewModel()
        {
            // The unit label starts as the °C text, matching _CIsChecked being true.
            _configAlarmsModel.StrUnit = ThemResExt.GetThemeRes("Config", "StrUnitC").ToString();
        }

        #region 子页面
        public ConfigPdfOptionViewModels configPdfOptionViewModels
        {
            get { return _configPdfOptionViewModels; }
        }

        public ConfigAdvancedSettingViewModels configAdvancedSettingViewModels
        {
            get { return _configAdvancedSettingViewModels; }
        }

        /// <summary>The alarm limits chosen (the ConfigAlarms part shows them).</summary>
        public ConfigAlarmsModel configAlarmsModel
        {
            get { return _configAlarmsModel; }
        }

        /// <summary>The start delay (days, hours, minutes).</summary>
        public UCDayTPickerModel StartDelayModel
        {
            get { return _StartDelayModel; }
        }
        #endregion

        #region 属性
        /// <summary>°C chosen. Changing the unit converts the temperature limits entered (ConfigAlarmsModel.ChangUnit).</summary>
        public bool CIsChecked
        {
            get { return _CIsChecked; }
            set
            {
                // Limits are converted only on a real switch to °C. The false side only mirrors
                // the flag, so a switch that sets both properties converts the limits once, not
                // twice.
                if (value && !_CIsChecked)
                {
                    _configAlarmsModel.ChangUnit();
                    _configAlarmsModel.StrUnit = ThemResExt.GetThemeRes("Config", "StrUnitC").ToString();
                }
                _CIsChecked = value;
                _FIsChecked = !value;
                // Both names are raised because each setter changes both flags, and each bound
                // control must refresh.
                RaisePropertyChanged("CIsChecked");
                RaisePropertyChanged("FIsChecked");
            }
        }

        /// <summary>°F chosen.</summary>
        public bool FIsChecked
        {
            get { return _FIsChecked; }
            set
            {
                if (value && !_FIsChecked)
                {
                    _configAlarmsModel.ChangUnit();
                    _configAlarmsModel.StrUnit = "°F";
                }
                _FIsChecked = value;
                _CIsChecked = !value;
                RaisePropertyChanged("CIsChecked");
                RaisePropertyChanged("FIsChecked");
            }
        }

        /// <summary>A logger is connected and read: the configure command can run.</summary>
        public bool IsEnabledConfig
        {
            get { return _IsEnabledConfig; }
            set { _IsEnabledConfig = value; RaisePropertyChanged("IsEnabledConfig"); }
        }

        /// <summary>The settings can be edited (false until a protected logger's password was given).</summary>
        public bool IsEnabledPage
        {
            get { return _IsEnabledPage; }
            set { _IsEnabledPage = value; RaisePropertyChanged("IsEnabledPage"); }
        }

        /// <summary>行程描述: the trip description.</summary>
        public string StrTripdescValue
        {
            get { return _StrTripdescValue; }
            set { _StrTripdescValue = value; RaisePropertyChanged("StrTripdescValue"); }
        }

        /// <summary>Log intervals: ID the seconds, Name the duration text.</summary>
        public List<ComboBoxSource> LogIntervalItemsSource
        {
            get { return _LogIntervalItemsSource; }
            set { _LogIntervalItemsSource = value; RaisePropertyChanged("LogIntervalItemsSource"); }
        }

        /// <summary>The log interval chosen, in seconds; the alarm delays step by it.</summary>
        public int LogIntervalSelectedValue
        {
            get { return _LogIntervalSelectedValue; }
            set
            {
                // The pickers are rebuilt even when the same value is set again, so their step
                // always matches the interval shown.
                _LogIntervalSelectedValue = value;
                RaisePropertyChanged("LogIntervalSelectedValue");
                InitDelayPickers();
            }
        }

        /// <summary>Start modes: 0 manual, 1 auto (at AutoStartTime), 2 temperature.</summary>
        public List<ComboBoxSource> StartModelItemsSource
        {
            get
            {
                // A new list is built on each get. Its IDs match the cases in SetDeviceSettings: 1
                // becomes auto start, 2 temperature start, and anything else manual start.
                return new List<ComboBoxSource>
                {
                    new ComboBoxSource { ID = 0, Name = ThemResExt.GetThemeRes("ShowDevice", "ManualStart").ToString() },
                    new ComboBoxSource { ID = 1, Name = ThemResExt.GetThemeRes("ShowDevice", "AutoStart").ToString() },
                    new ComboBoxSource { ID = 2, Name = ThemResExt.GetThemeRes("ShowDevice", "TemperatureStart").ToString() },
                };
            }
        }

        public int StartModelSelectedValue
        {
            get { return _StartModelSelectedValue; }
            set { _StartModelSelectedValue = value; RaisePropertyChanged("StartModelSelectedValue"); }
        }

        /// <summary>When an auto-start logger starts (local time).</summary>
        public DateTime? AutoStartTime
        {
            get { return _AutoStartTime; }
            set { _AutoStartTime = value; RaisePropertyChanged("AutoStartTime"); }
        }
        #endregion

        #region 页面设置
        /// <summary>
        /// Keeps the ConfigAlarms part's view model (its checks) and gives the delay pickers inside it their models.
        /// </summary>
        public ICommand OnLoadedCommand
        {
            get
            {
                // UC is the page itself. The lookups need the ConfigAlarms part and every named
                // picker to exist inside it.
                return new DelegateCommand<UserControl>((UC) =>
                {
                    ConfigAlarms alarms = UC.FindName("ConfigAlarms") as ConfigAlarms;
                    // Kept for VerifyData. Until this command has run, the field is null and
                    // VerifyData reads the error icons as they stand, without running the checks
                    // first.
                    configAlarmsModels = alarms.DataContext as ConfigAlarmsModels;
                    // Each call gives one limit's seconds picker and minutes picker the models
                    // held here. InitDelayPickers can then bound what the user sees, and GetDelay
                    // can read what was picked.
                    SetPicker(alarms, "upTHight", upTHightModel, "upTHight2", ucTHightModel);
                    SetPicker(alarms, "upTLow", upTLowModel, "upTLow2", ucTLowModel);
                    SetPicker(alarms, "upHHigh", upHHighModel, "upHHigh2", ucHHighModel);
                    SetPicker(alarms, "upHLow", upHLowModel, "upHLow2", ucHLowModel);
                    SetPicker(alarms, "upA1", upA1Model, "ucA1", ucA1Model);
                    SetPicker(alarms, "upA2", upA2Model, "ucA2", ucA2Model);
                    SetPicker(alarms, "upA3", upA3Model, "ucA3", ucA3Model);
                    SetPicker(alarms, "upA5", upA5Model, "ucA5", ucA5Model);
                    SetPicker(alarms, "upA6", upA6Model, "ucA6", ucA6Model);
                    SetPicker(alarms, "upL3", upL3Model, "ucL3", ucL3Model);
                });
            }
        }

        private static void SetPicker(ConfigAlarms alarms, string upName, UDTPickerModel upModel, string ucName, UCDayTPickerModel ucModel)
        {
            (alarms.FindName(upName) as UDTPicker).UDTPickerModel = upModel;
            (alarms.FindName(ucName) as UCDayTPicker).UCDayTPickerModel = ucModel;
        }

        /// <summary>
        /// Shapes the page for the logger plugged in (null: none): the alarm channels and levels its model
        /// offers, its PDF options, its log intervals and the longest alarm and start delays.
        /// </summary>
        public void SetViewModelValue(ConnectedInfo Info)
        {
            // Stored first, because the LogIntervalSelectedValue setter further down calls
            // InitDelayPickers, which reads this field.
            _Info = Info;
            _configAlarmsModel.SetConfigAlarmsModelValue(Info);
            // The PDF options are set up for the models that list PDF languages (the others have none to choose).
            if (Info == null || Info.PdfLanguages != null)
                _configPdfOptionViewModels.SetConfigPdfOptionViewModelsValue(Info);
            // With no logger connected, the intervals, alarm delays and start delay are left as
            // they were.
            if (Info == null)
                return;

            List<ComboBoxSource> intervals = new List<ComboBoxSource>();
            foreach (int sec in LogIntervals)
            {
                // A bound of 0 or less means no limit on that side. For example, with a minimum of
                // 30 and a maximum of 3600, the entries 30, 60, 120, 300, 600, 900, 1800 and 3600
                // are offered.
                if (Info.PiMixInterval > 0 && sec < Info.PiMixInterval) continue;
                if (Info.PiMaxInterval > 0 && sec > Info.PiMaxInterval) continue;
                intervals.Add(new ComboBoxSource { ID = sec, Name = DordaRelHelper.ConvertSencondToFormmatedTime(sec.ToString()) });
            }
            LogIntervalItemsSource = intervals;
            // A chosen interval that is still offered is kept, and the pickers are rebuilt anyway
            // because the new model's MaxAlarmDelay may differ. Otherwise the first offered
            // interval is chosen, and its setter rebuilds the pickers. For example, a minimum of
            // 120 with 60 chosen switches to 120. An empty list keeps the old value.
            if (intervals.Count > 0 && !intervals.Any(i => i.ID == LogIntervalSelectedValue))
                LogIntervalSelectedValue = intervals[0].ID;
            else
                InitDelayPickers();
            // Bounded by the model's MaxStartDelay, with 60 passed as the picker's second
            // argument.
            _StartDelayModel.Init(Info.MaxStartDelay, 60);
        }

        /// <summary>The delay pickers up to the model's longest alarm delay, in steps of the log interval.</summary>
        private void InitDelayPickers()
        {
            // Every pair of pickers gets the same maximum and the current log interval as its
            // step.
            int max = _Info == null ? 0 : _Info.MaxAlarmDelay;
            foreach (UDTPickerModel up in new[] { upTHightModel, upTLowModel, upHHighModel, upHLowModel, upA1Model, upA2Model, upA3Model, upA5Model, upA6Model, upL3Model })
                up.Init(max, LogIntervalSelectedValue, false);
            foreach (UCDayTPickerModel uc in new[] { ucTHightModel, ucTLowModel, ucHHighModel, ucHLowModel, ucA1Model, ucA2Model, ucA3Model, ucA5Model, ucA6Model, ucL3Model })
                uc.Init(max, LogIntervalSelectedValue);
        }

        /// <summary>The access key and stop-button settings of the logger plugged in (null: none).</summary>
        public void SetAdvanceConfig(ConnectedInfo Info)
        {
            _configAdvancedSettingViewModels.SetConfigPdfOptionViewModelsValue(Info);
        }

        /// <summary>Lets the settings be edited, or not (a protected logger before its password was given).</summary>
        public void EnableConfigPage(bool isEnabled)
        {
            IsEnabledPage = isEnabled;
        }
        #endregion

        #region 配置设备
        /// <summary>
        /// 配置设备: checks the limits entered (ConfigAlarmsModels' checks), puts the chosen settings and limits
        /// into a copy of the logger's record, writes them to the logger (SendSetting) and, when it took them,
        /// writes the ConfigureDevice audit-trail row.
        /// </summary>
        public ICommand ConfigDeviceCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // With no logger connected, the command does nothing and shows no message.
                    if (GlobalCommon.connectedInfo == null)
                        return;
                    // Validation runs before any device work, so nothing is sent while an error
                    // icon is showing on a checked limit.
                    if (!VerifyData())
                    {
                        Utils.ShowMessageBox(ThemResExt.GetThemeRes("Config", "ValueInvalid").ToString(), MessageBoxIcon.Error, GlobalCommon.isPro);
                        return;
                    }
                    // When no device record is held, a fresh instance for the connected device
                    // type is filled instead.
                    ISuperDevice device = GlobalCommon.Device != null
                        ? GlobalCommon.Device.Clone(false)
                        : ObjectManage.GetDeviceInstance(GlobalCommon.connectedInfo.deviceType);
                    SetDeviceSettings(device);

                    if (OnLoadingPercentNotic != null)
                        OnLoadingPercentNotic(0);
                    // SendSetting blocks the command's thread until the logger answers, which is
                    // why the progress events are raised around it.
                    bool isOk = device.SendSetting();
                    if (OnLoadingPercentNotic != null)
                        OnLoadingPercentNotic(100);

                    // The audit row is written only after a successful send, using the signed-in
                    // account and the product name and serial number taken from the record that
                    // was sent.
                    if (isOk)
                    {
                        new TempCentre.BLL.OperationLog().InsertConfigureDeviceLog(GlobalCommon.User.Account, device.ProductName, device.SerialNumber);
                        Utils.ShowMessageBox(ThemResExt.GetThemeRes("Config", "ConfigureOK").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                    }
                    else
                    {
                        Utils.ShowMessageBox(ThemResExt.GetThemeRes("Config", "ConfigureError").ToString(), MessageBoxIcon.Error, GlobalCommon.isPro);
                    }
                });
            }
        }

        /// <summary>
        /// Runs ConfigAlarmsModels' checks on every limit entered; false when one of them shows an error.
        /// </summary>
        private bool VerifyData()
        {
            ConfigAlarmsModel m = _configAlarmsModel;
            // With alarms turned off there are no limits to check, so the configure goes ahead.
            if (m.NoAlarmSettingIsChecked)
                return true;
            // The checks are called the same way losing focus calls them, so their error icons are
            // up to date before they are read below.
            if (configAlarmsModels != null && m.conInfo != null)
            {
                if (m.HighLowIsChecked)
                {
                    configAlarmsModels.THighLostFocus(m);
                    configAlarmsModels.TLowLostFocus(m);
                    if (m.isHAisle)
                    {
                        configAlarmsModels.HHighLostFocus(m);
                        configAlarmsModels.HLowLostFocus(m);
                    }
                }
                else if (m.MultipleIsChecked)
                {
                    configAlarmsModels.A1LostFocus(m);
                    configAlarmsModels.A2LostFocus(m);
                    configAlarmsModels.A3LostFocus(m);
                    configAlarmsModels.A5LostFocus(m);
                    configAlarmsModels.A6LostFocus(m);
                    configAlarmsModels.L3LostFocus(m);
                }
            }
            // A limit fails only when its box is checked and its error icon is visible, and the
            // humidity limits count only for a humidity channel. For example, an unchecked THigh
            // with its icon showing still passes.
            if (m.HighLowIsChecked)
                return !(m.THighIsChecked && m.ImgTHighVisibility == Visibility.Visible)
                    && !(m.TLowIsChecked && m.ImgTLowVisibility == Visibility.Visible)
                    && !(m.isHAisle && m.HHighIsChecked && m.ImgHHighVisibility == Visibility.Visible)
                    && !(m.isHAisle && m.HLowIsChecked && m.ImgHLowVisibility == Visibility.Visible);
            // This branch is reached for the multiple mode and for any other mode that is neither
            // off nor high/low. The A3 and A5 icons count whatever their boxes show, in line with
            // SetDeviceSettings, which writes those levels whenever they have a value.
            return !(m.A1IsChecked && m.ImgA1Visibility == Visibility.Visible)
                && !(m.A2IsChecked && m.ImgA2Visibility == Visibility.Visible)
                && m.ImgA3Visibility != Visibility.Visible
                && m.ImgA5Visibility != Visibility.Visible
                && !(m.A6IsChecked && m.ImgA6Visibility == Visibility.Visible)
                && !(m.L3IsChecked && m.ImgL3Visibility == Visibility.Visible);
        }

        /// <summary>
        /// Puts the settings and limits chosen into the record. The levels map as in ChangeAlarmsViewModels: the
        /// page's A5 is the logger's A4 and its A6 the logger's A5; A3 and A5 are written whenever they have a value.
        /// </summary>
        private void SetDeviceSettings(ISuperDevice device)
        {
            ConfigAlarmsModel m = _configAlarmsModel;
            device.TempUnit = FIsChecked ? "F" : "C";
            device.Description = StrTripdescValue ?? "";
            // The record takes the interval as a text of whole seconds, for example "300".
            device.LogInterval = LogIntervalSelectedValue.ToString();
            switch (StartModelSelectedValue)
            {
                case 1:
                    device.StartModel = "Auto Start";
                    // The chosen local time is stored in UTC, and no chosen time falls back to the
                    // current time.
                    device.StartConditionTime = (AutoStartTime ?? DateTime.Now).ToUniversalTime();
                    break;
                case 2:
                    device.StartModel = "Temperature Start";
                    break;
                default:
                    device.StartModel = "Manual Start";
                    break;
            }
            // Minutes are turned into seconds before formatting. For example, a delay of 1 h 30
            // min is 90 minutes, which becomes 5400 s.
            device.LogStartDelay = DordaRelHelper.ConvertSencondToFormmatedTime((_StartDelayModel.TotalMinute * 60).ToString());
            device.DisableButtonStop = _configAdvancedSettingViewModels.IsCheckedDisableButtonStop ? 1 : 0;
            // Without the access key option, the fixed text is sent instead of a key.
            device.Ciphertext = _configAdvancedSettingViewModels.EnableKeyIsChecked ? _configAdvancedSettingViewModels.pwdUc.Text : "FFFFFFFFFFFFFFFF";
            // When no PDF language is selected, the record keeps the language it already had.
            if (_configPdfOptionViewModels.PdfLanguageSelectedItem != null)
                device.Language = _configPdfOptionViewModels.PdfLanguageSelectedItem.Value;
            device.PDFReportTitle = _configPdfOptionViewModels.PdfReportTitleText ?? "";

            // Every limit and channel mode is cleared first, so a limit already in the held record
            // is not sent again once it is unchecked on the page.
            device.AlarmHighTemperatureLimit = device.AlarmLowTemperatureLimit = "";
            device.AlarmHighHumidityLimit = device.AlarmLowHumidityLimit = "";
            device.A1 = device.A2 = device.A3 = device.A4 = device.A5 = device.L3 = "";
            device.CH1AlarmMode = ElroTia.Enums.AlarmMode.Off;
            device.CH2AlarmMode = ElroTia.Enums.AlarmMode.Off;
            // A channel is set to HighLow only when at least one of its limits is written;
            // otherwise it stays Off.
            if (m.HighLowIsChecked)
            {
                if (m.CH1IsChecked && m.THighIsChecked && m.THighIsValue.HasValue)
                {
                    device.CH1AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                    device.AlarmHighTemperatureLimit = m.THighIsValue.Value.ToString();
                    device.HighTemperatureAlarmType = GetEvent(m.CobHightTSelectedValue);
                    device.AlarmHighTemperatureDelay = DordaRelHelper.ConvertSencondToFormmatedTime(GetDelay(device, upTHightModel, ucTHightModel).ToString());
                }
                if (m.CH1IsChecked && m.TLowIsChecked && m.TLowIsValue.HasValue)
                {
                    device.CH1AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                    device.AlarmLowTemperatureLimit = m.TLowIsValue.Value.ToString();
                    device.LowTemperatureAlarmType = GetEvent(m.CobLowTSelectedValue);
                    device.AlarmLowTemperatureDelay = DordaRelHelper.ConvertSencondToFormmatedTime(GetDelay(device, upTLowModel, ucTLowModel).ToString());
                }
                if (m.isHAisle && m.CH2IsChecked && m.HHighIsChecked && m.HHighValue.HasValue)
                {
                    device.CH2AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                    device.AlarmHighHumidityLimit = m.HHighValue.Value.ToString();
                    device.HighHumidityAlarmType = GetEvent(m.CobHightHSelectedValue);
                    device.AlarmHighHumidityDelay = DordaRelHelper.ConvertSencondToFormmatedTime(GetDelay(device, upHHighModel, ucHHighModel).ToString());
                }
                if (m.isHAisle && m.CH2IsChecked && m.HLowIsChecked && m.HLowValue.HasValue)
                {
                    device.CH2AlarmMode = ElroTia.Enums.AlarmMode.HighLow;
                    device.AlarmLowHumidityLimit = m.HLowValue.Value.ToString();
                    device.LowHumidityAlarmType = GetEvent(m.CobLowHSelectedValue);
                    device.AlarmLowHumidityDelay = DordaRelHelper.ConvertSencondToFormmatedTime(GetDelay(device, upHLowModel, ucHLowModel).ToString());
                }
            }
            else if (m.MultipleIsChecked)
            {
                // CH1 becomes Multiple even when no level ends up written, and CH2 stays Off in
                // this mode.
                device.CH1AlarmMode = ElroTia.Enums.AlarmMode.Multiple;
                if (m.A1IsChecked && m.A1Value.HasValue)
                {
                    device.A1 = m.A1Value.Value.ToString();
                    device.AlarmTypeA1 = GetEvent(m.CobA1SelectedValue);
                    // The level delays are stored as a number of seconds, while the high/low
                    // delays above are stored as formatted text.
                    device.AlarmDelayA1 = GetDelay(device, upA1Model, ucA1Model);
                }
                if (m.A2IsChecked && m.A2Value.HasValue)
                {
                    device.A2 = m.A2Value.Value.ToString();
                    device.AlarmTypeA2 = GetEvent(m.CobA2SelectedValue);
                    device.AlarmDelayA2 = GetDelay(device, upA2Model, ucA2Model);
                }
                if (m.A3Value.HasValue)
                {
                    device.A3 = m.A3Value.Value.ToString();
                    device.AlarmTypeA3 = GetEvent(m.CobA3SelectedValue);
                    device.AlarmDelayA3 = GetDelay(device, upA3Model, ucA3Model);
                }
                if (m.A5Value.HasValue)
                {
                    device.A4 = m.A5Value.Value.ToString();
                    device.AlarmTypeA4 = GetEvent(m.CobA5SelectedValue);
                    device.AlarmDelayA4 = GetDelay(device, upA5Model, ucA5Model);
                }
                if (m.A6IsChecked && m.A6Value.HasValue)
                {
                    device.A5 = m.A6Value.Value.ToString();
                    device.AlarmTypeA5 = GetEvent(m.CobA6SelectedValue);
                    device.AlarmDelayA5 = GetDelay(device, upA6Model, ucA6Model);
                }
                if (m.L3IsChecked && m.L3Value.HasValue)
                {
                    device.L3 = m.L3Value.Value.ToString();
                    device.AlarmTypeL3 = GetEvent(m.CobL3SelectedValue);
                    device.AlarmDelayL3 = GetDelay(device, upL3Model, ucL3Model);
                }
            }
        }

        /// <summary>A delay in seconds: the minute picker's for the models that count minutes, else the second picker's.</summary>
        private static int GetDelay(ISuperDevice device, UDTPickerModel upModel, UCDayTPickerModel ucModel)
        {
            // For the models that count in minutes, the minute picker is read and turned into
            // seconds; for example, 5 minutes gives 300. Other models return the seconds picker's
            // total as it is.
            if (GlobalCommon.ifReplaceGtSymbol(device))
                return ucModel.TotalMinute * 60;
            return upModel.TotalSec;
        }

        /// <summary>The alarm type stored: "Single" for the single-event text, else "Cumulative".</summary>
        private static string GetEvent(string selectedValue)
        {
            // The selected text is compared with the localized single-event text. Any other value,
            // null included, gives "Cumulative".
            if (selectedValue == ThemResExt.GetThemeRes("Config", "SingleEvent").ToString())
                return "Single";
            return "Cumulative";
        }
        #endregion
    }
}
