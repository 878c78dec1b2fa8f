/*
 * Turns one logger device object into display strings, visibility flags and alarm rows for a
 * summary panel, with every property change sent to bound views through RaisePropertyChanged.
 * SetSummaryValue is the only public entry point that fills the panel. It first wipes the previous
 * values through ClearValue and then sets device details, the run status, the start condition, the
 * alarm rows in GameCollection and, only for some run states, the recorded statistics.
 * GtLtSymbolFun and GetAlarmStatus are helpers it calls while building each alarm row. Localized
 * text comes from ThemResExt resources, and number and date formatting follow
 * GlobalCommon.GlobalProfile.
 */
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using TempCentre.DeviceManage.Models;
using System.Windows.Media.Imaging;
using TempSenCommon;
using TempCentre.DeviceManage.ReportService;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// Each public property pairs a backing field with a setter that always raises PropertyChanged,
    /// even when the new value equals the old one, so a redraw follows every assignment.
    /// SetSummaryValue writes the properties one by one, and a bound view can see a half-filled
    /// state while it runs.
    /// </summary>
    public class SummaryViewModels : NotificationObject
    {
        /// <summary>
        /// Starts as the localized default heading, looked up once when the object is created.
        /// ClearValue looks it up again, and SetSummaryValue may replace it with a text naming the
        /// alarm mode. The "as string" cast yields null if the resource is not a string.
        /// </summary>
        private string _AlarmInformation = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "AlarmInformation") as string;
        private string _CurrentSatusValue = "";
        private string _LoggingCycleValue = "";
        private string _LoggingIntervalValue = "";
        private string _MKTValue = "";
        private string _TripLengthValue = "";
        private string _HAverageValue = "";
        private string _TAverageValue = "";
        private string _DataPointsValue = "";
        private string _HLowestValue = "";
        private string _TLowestValue = "";
        private string _StopTimeValue = "";
        private string _HHighestValue = "";
        private string _THighestValue = "";
        private string _StartTimeValue = "";
        private string _SerialNumberValue = "";
        private string _FirmwareValue = "";
        /// <summary>
        /// StartCondition holds the localized caption with a trailing ": ", and StartConditionValue
        /// holds the matching value. Neither is reset by ClearValue.
        /// </summary>
        private string _StartCondition;
        private string _StartConditionValue;
        private string _StrDeviceValue;
        private string _TripDescriptionValue;
        private string _TripNumberValue;
        /// <summary>
        /// Humidity-related parts start Collapsed, so they take no layout space. Later refreshes
        /// set them to Hidden or Visible instead.
        /// </summary>
        private Visibility _IsHumidity = Visibility.Collapsed;
        private string _StopButtonValue;
        private Visibility _IsStopButton = Visibility.Collapsed;
        private Visibility _IsShowAccessKeyOn = Visibility.Collapsed;
        private string _LoggingModeValue;
        private string _StartModeValue;
        /// <summary>
        /// The whole summary stays collapsed until a non-null device has been passed to
        /// SetSummaryValue.
        /// </summary>
        private Visibility _VisibilitySummary = Visibility.Collapsed;
        private Visibility _VisibilityMKT = Visibility.Visible;
        /// <summary>
        /// Holds the alarm table rows. SetSummaryValue clears and refills this one instance rather
        /// than replacing it, so a view bound to it is kept up to date by the collection's own
        /// change notifications.
        /// </summary>
        private ObservableCollection<AlarmsModel> _GameCollection = new ObservableCollection<AlarmsModel>();
        /// <summary>
        /// Holds the cross image for "Alarm", the tick image for "OK", and null for any other
        /// device alarm status.
        /// </summary>
        private BitmapFrame _DataAlarmStatusImage;
       
        /// <summary>
        /// Sets nothing beyond the field initializers, so the panel stays hidden and empty until
        /// SetSummaryValue is called.
        /// </summary>
        public SummaryViewModels()
        {

        }

        private delegate void AddAlarmsEvent(AlarmsModel si);
        private delegate void ClearAlarmsEvent();

        /// <summary>
        /// The heading shown above the alarm table. It names the channel 1 alarm mode once a device
        /// is loaded.
        /// </summary>
        public string AlarmInformation
        {
            get
            {
                return _AlarmInformation;
            }
            set
            {
                _AlarmInformation = value;
                RaisePropertyChanged("AlarmInformation");
            }
        }

        /// <summary>
        /// The device's current status text, with the stop reason added in brackets in the stop
        /// states handled by SetSummaryValue.
        /// </summary>
        public string CurrentSatusValue
        {
            get
            {
                return _CurrentSatusValue;
            }
            set
            {
                _CurrentSatusValue = value;
                RaisePropertyChanged("CurrentSatusValue");
            }
        }

        public string LoggingCycleValue
        {
            get
            {
                return _LoggingCycleValue;
            }
            set
            {
                _LoggingCycleValue = value;
                RaisePropertyChanged("LoggingCycleValue");
            }
        }

        public string LoggingIntervalValue
        {
            get
            {
                return _LoggingIntervalValue;
            }
            set
            {
                _LoggingIntervalValue = value;
                RaisePropertyChanged("LoggingIntervalValue");
            }
        }

        public string MKTValue
        {
            get
            {
                return _MKTValue;
            }
            set
            {
                _MKTValue = value;
                RaisePropertyChanged("MKTValue");
            }
        }

        public string TripLengthValue
        {
            get
            {
                return _TripLengthValue;
            }
            set
            {
                _TripLengthValue = value;
                RaisePropertyChanged("TripLengthValue");
            }
        }

        public string HAverageValue
        {
            get
            {
                return _HAverageValue;
            }
            set
            {
                _HAverageValue = value;
                RaisePropertyChanged("HAverageValue");
            }
        }

        public string TAverageValue
        {
            get
            {
                return _TAverageValue;
            }
            set
            {
                _TAverageValue = value;
                RaisePropertyChanged("TAverageValue");
            }
        }

        /// <summary>
        /// Channel 1 data point count. It is only filled when the run status allows statistics, and
        /// otherwise stays empty after ClearValue.
        /// </summary>
        public string DataPointsValue
        {
            get
            {
                return _DataPointsValue;
            }
            set
            {
                _DataPointsValue = value;
                RaisePropertyChanged("DataPointsValue");
            }
        }

        public string HLowestValue
        {
            get
            {
                return _HLowestValue;
            }
            set
            {
                _HLowestValue = value;
                RaisePropertyChanged("HLowestValue");
            }
        }

        public string TLowestValue
        {
            get
            {
                return _TLowestValue;
            }
            set
            {
                _TLowestValue = value;
                RaisePropertyChanged("TLowestValue");
            }
        }

        public string StopTimeValue
        {
            get
            {
                return _StopTimeValue;
            }
            set
            {
                _StopTimeValue = value;
                RaisePropertyChanged("StopTimeValue");
            }
        }

        public string HHighestValue
        {
            get
            {
                return _HHighestValue;
            }
            set
            {
                _HHighestValue = value;
                RaisePropertyChanged("HHighestValue");
            }
        }

        public string THighestValue
        {
            get
            {
                return _THighestValue;
            }
            set
            {
                _THighestValue = value;
                RaisePropertyChanged("THighestValue");
            }
        }

        public string StartTimeValue
        {
            get
            {
                return _StartTimeValue;
            }
            set
            {
                _StartTimeValue = value;
                RaisePropertyChanged("StartTimeValue");
            }
        }

        public string SerialNumberValue
        {
            get
            {
                return _SerialNumberValue;
            }
            set
            {
                _SerialNumberValue = value;
                RaisePropertyChanged("SerialNumberValue");
            }
        }

        /// <summary>
        /// The label part of the start line, for example the localized "Start Delay" or "Start
        /// Condition" caption followed by ": ".
        /// </summary>
        public string StartCondition
        {
            get
            {
                return _StartCondition;
            }
            set
            {
                _StartCondition = value;
                RaisePropertyChanged("StartCondition");
            }
        }

        public string StartConditionValue
        {
            get
            {
                return _StartConditionValue;
            }
            set
            {
                _StartConditionValue = value;
                RaisePropertyChanged("StartConditionValue");
            }
        }

        public string FirmwareValue
        {
            get
            {
                return _FirmwareValue;
            }
            set
            {
                _FirmwareValue = value;
                RaisePropertyChanged("FirmwareValue");
            }
        }

        public string StrDeviceValue
        {
            get
            {
                return _StrDeviceValue;
            }
            set
            {
                _StrDeviceValue = value;
                RaisePropertyChanged("StrDeviceValue");
            }
        }

        public string TripDescriptionValue
        {
            get
            {
                return _TripDescriptionValue;
            }
            set
            {
                _TripDescriptionValue = value;
                RaisePropertyChanged("TripDescriptionValue");
            }
        }

        /// <summary>
        /// The trip number with anything from the first "(" onward removed by SetSummaryValue.
        /// </summary>
        public string TripNumberValue
        {
            get
            {
                return _TripNumberValue;
            }
            set
            {
                _TripNumberValue = value;
                RaisePropertyChanged("TripNumberValue");
            }
        }

        /// <summary>
        /// Humidity rows use Visible or Hidden after a refresh. Hidden keeps the layout space, so
        /// rows do not shift between temperature-only and humidity devices.
        /// </summary>
        public Visibility IsHumidity
        {
            get
            {
                return _IsHumidity;
            }
            set
            {
                _IsHumidity = value;
                RaisePropertyChanged("IsHumidity");
            }
        }

        /// <summary>
        /// Visible only when the device reports DisableButtonStop equal to 0.
        /// </summary>
        public Visibility IsStopButton
        {
            get
            {
                return _IsStopButton;
            }
            set
            {
                _IsStopButton = value;
                RaisePropertyChanged("IsStopButton");
            }
        }

        /// <summary>
        /// Shows the access key indicator when the device ciphertext is neither blank nor contains
        /// the sixteen-F sequence checked in SetSummaryValue.
        /// </summary>
        public Visibility IsShowAccessKeyOn
        {
            get
            {
                return _IsShowAccessKeyOn;
            }
            set
            {
                _IsShowAccessKeyOn = value;
                RaisePropertyChanged("IsShowAccessKeyOn");
            }
        }

        public string StopButtonValue
        {
            get
            {
                return _StopButtonValue;
            }
            set
            {
                _StopButtonValue = value;
                RaisePropertyChanged("StopButtonValue");
            }
        }

        public string LoggingModeValue
        {
            get
            {
                return _LoggingModeValue;
            }
            set
            {
                _LoggingModeValue = value;
                RaisePropertyChanged("LoggingModeValue");
            }
        }

        /// <summary>
        /// The localized start mode name, possibly followed directly by the device's repeat-start
        /// reason.
        /// </summary>
        public string StartModeValue
        {
            get
            {
                return _StartModeValue;
            }
            set
            {
                _StartModeValue = value;
                RaisePropertyChanged("StartModeValue");
            }
        }

        public Visibility VisibilitySummary
        {
            get
            {
                return _VisibilitySummary;
            }
            set
            {
                _VisibilitySummary = value;
                RaisePropertyChanged("VisibilitySummary");
            }
        }

        /// <summary>
        /// Set Visible for RunMode 1 and Collapsed for RunMode 2. Any other run mode keeps the
        /// previous value, because ClearValue does not reset it.
        /// </summary>
        public Visibility VisibilityMKT
        {
            get
            {
                return _VisibilityMKT;
            }
            set
            {
                _VisibilityMKT = value;
                RaisePropertyChanged("VisibilityMKT");
            }
        }

        public BitmapFrame DataAlarmStatusImage
        {
            get
            {
                return _DataAlarmStatusImage;
            }
            set
            {
                _DataAlarmStatusImage = value;
                RaisePropertyChanged("DataAlarmStatusImage");
            }
        }

        /// <summary>
        /// Refreshes every summary field from Device. A null device only collapses the panel and
        /// leaves the old values in place. For a non-null device, every text field is first emptied
        /// by ClearValue, so any field the branches below skip shows blank rather than stale data.
        /// StartCondition, VisibilityMKT and StopButtonValue are the exceptions, since ClearValue
        /// does not reset them. Alarm rows are appended in a fixed order: channel 1 rows first,
        /// then humidity rows.
        /// </summary>
        public void SetSummaryValue(ElroTia.ISuperDevice Device)
        {
            if (Device != null)
            {
                // Must run before the assignments below. Statistics are only written when
                // ifDataHaveValues is true, and without this step a device in a non-recording
                // state would show the previous device's figures.
                ClearValue();
                FirmwareValue = Device.FirmwareVersion;
                LoggingCycleValue = Device.LogCycle;
                // This comparison is exact and case-sensitive, unlike GetAlarmStatus, which
                // compares in upper case. "alarm" in lower case would therefore give no image.
                if (Device.AlarmStatus == "Alarm")
                {
                    DataAlarmStatusImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/Report_cross.jpg")); ;
                }
                else if (Device.AlarmStatus == "OK")
                {
                    DataAlarmStatusImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/Report_ok.jpg"));
                }
                else
                {
                    DataAlarmStatusImage = null;
                }

                // LogInterval is passed to the seconds-to-text helper.
                LoggingIntervalValue = TempSenHelper.ConvertSencondToFormmatedTime(Device.LogInterval);
                #region SetRunStatus

                // New devices add the stop reason when RunStatus is Stopped, and older devices
                // only when it is USBStop. For example, a CurrentStatus of "Stopped" with the
                // reason "Button" becomes "Stopped[Button]". An empty reason leaves the status
                // unchanged.
                string strRunStatus = "";
                if (Device.IsNewDevice)
                {
                    if (Device.RunStatus == ElroTia.DeviceStatus.Stopped)
                    {
                        if (Device.StopReasonString != "")
                            strRunStatus = Device.CurrentStatus + "[" + Device.StopReasonString + "]";
                        else
                            strRunStatus = Device.CurrentStatus;
                    }
                    else
                    {
                        strRunStatus = Device.CurrentStatus;
                    }

                }
                else
                {
                    if (Device.RunStatus == ElroTia.DeviceStatus.USBStop)
                    {
                        if (Device.StopReasonString != "")
                            strRunStatus = Device.CurrentStatus + "[" + Device.StopReasonString + "]";
                        else
                            strRunStatus = Device.CurrentStatus;
                    }
                    else
                    {
                        strRunStatus = Device.CurrentStatus;
                    }
                }
                CurrentSatusValue = strRunStatus;
                #endregion

                #region Set StartCondition
                // The start model is matched on exact English strings. A model that matches none
                // of the three leaves StartCondition and StartConditionValue as they were, because
                // ClearValue empties only StartConditionValue, and it also leaves strStartMode
                // empty.
                string strStartMode = "";
                if (Device.StartModel == "Manual Start")
                {
                    StartCondition = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "StartDelay") as string +": ";
                    // For a manual start, the value shown is the device's start delay text as is.
                    StartConditionValue = Device.LogStartDelay;
                    strStartMode = TempSenCommon.Localization.ThemResExt.GetThemeRes("ShowDevice", "ManualStart") as string;
                }
                else if (Device.StartModel == "Auto Start")
                {
                    StartCondition = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "StartCondition") as string + ": ";
                    strStartMode = TempSenCommon.Localization.ThemResExt.GetThemeRes("ShowDevice", "AutoStart") as string;
                    // The auto start time is converted to local time and then formatted with the
                    // profile's date-time pattern.
                    StartConditionValue = TempSenHelper.GetFormattedDateTime(Device.StartConditionTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                }
                else if (Device.StartModel == "Temperature Start")
                {
                    StartCondition = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "StartCondition") as string + ": ";
                    strStartMode = TempSenCommon.Localization.ThemResExt.GetThemeRes("ShowDevice", "TemperatureStart") as string;
                    // Over and Under produce a one-sided condition, such as " T ≧ 25°C" when
                    // SetSymbol returns "25" and TempUnit is "C". Between writes OverTemperature
                    // on the left and UnderTemperature on the right of "≦ T ≦". Any other
                    // StartConditionTemp value leaves StartConditionValue empty.
                    if (Device.StartConditionTemp == "Over")
                        StartConditionValue = " T ≧ " + TempSenHelper.SetSymbol(Device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + Device.TempUnit;
                    else if (Device.StartConditionTemp == "Under")
                        StartConditionValue = " T ≦ " + TempSenHelper.SetSymbol(Device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + Device.TempUnit;
                    else if (Device.StartConditionTemp == "Between")
                    {
                        StartConditionValue = TempSenHelper.SetSymbol(Device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + Device.TempUnit + " ≦ T ≦ " + TempSenHelper.SetSymbol(Device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + Device.TempUnit;
                    }
                }
                #endregion

                TripDescriptionValue = Device.Description;
                TripLengthValue = Device.TripLength;
                // The trip number keeps only the text before the first "(", so "12(3)" becomes
                // "12" and "(3)" becomes an empty string. A null trip number stays null.
                string strTripNumber = "";
                if (Device.TripNumber == null)
                {
                    strTripNumber = Device.TripNumber;
                }
                else
                {
                    if (Device.TripNumber.IndexOf("(") > -1)
                    { strTripNumber = Device.TripNumber.Substring(0, Device.TripNumber.IndexOf("(")); }
                    else { strTripNumber = Device.TripNumber; }
                }

                if (Device.DisableButtonStop == 0)
                {
                    IsStopButton = Visibility.Visible;
                }
                else
                {
                    IsStopButton = Visibility.Collapsed;
                }

                // The access key indicator depends only on the ciphertext text: it is hidden if
                // the text is null, empty or whitespace, or if it contains the sixteen-F sequence
                // anywhere.
                if (!string.IsNullOrWhiteSpace(Device.Ciphertext) && !Device.Ciphertext.Contains("FFFFFFFFFFFFFFFF"))
                {
                    IsShowAccessKeyOn = Visibility.Visible;
                }
                else
                    IsShowAccessKeyOn = Visibility.Collapsed;
                TripNumberValue = strTripNumber;

                // The repeat-start reason is joined with no separator, so any spacing must come
                // from the reason text itself.
                if (Device.RepeatStartFlag != 0)
                    strStartMode += Device.RepeatStartReason;
                StartModeValue = strStartMode;
                StrDeviceValue = Device.ProductName;
                SerialNumberValue = Device.SerialNumber;
                // Uses Hidden rather than Collapsed here, matching ClearValue, so the humidity
                // area keeps its space when it is not shown.
                if (Device.IsHumidity) IsHumidity = Visibility.Visible;
                else IsHumidity = Visibility.Hidden;
                LoggingModeValue = Device.strRunMode;
                if (Device.RunMode == 1)
                {
                    VisibilityMKT = Visibility.Visible;
                }
                else if (Device.RunMode == 2)
                    VisibilityMKT = Visibility.Collapsed;

                // Channel 1 rows are built first. If CH1 is Off, only the heading changes: it says
                // "no alarm setting" when CH2 is also Off, and the high/low text otherwise. A CH1
                // mode other than Off, HighLow or Multiple keeps the default heading from
                // ClearValue.
                GameCollection.Clear();
                if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Off)
                {
                    if (Device.CH2AlarmMode == ElroTia.Enums.AlarmMode.Off)
                        AlarmInformation = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "StrNoAlarmSetting") as string;
                    else
                        AlarmInformation = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "StrHighLowAlarm") as string;
                }
                else if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {
                    // On humidity devices the temperature rows use the THigh/TLow resource labels
                    // so they can be told apart from the HHigh/HLow humidity rows. Otherwise they
                    // use the plain High/Low labels. The rows are otherwise built the same way.
                    if (Device.IsHumidity)//IsHumidity=1
                    {
                        // A row is added only when its limit is set. When tempList is empty, the
                        // events, total time and status columns are blank. The first-trigger
                        // column is blank only when its string is exactly "". Any other text goes
                        // through Convert.ToDateTime and must parse as a date.
                        if (!string.IsNullOrEmpty(Device.AlarmHighTemperatureLimit))
                        {
                            AlarmsModel amhigh = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "THigh") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(Device.HighTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmTotalTimeAbove),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty
                                                            : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighTemperatureStatus)),
                            };
                            // Called after the zone text is built, because it rewrites the
                            // comparison symbols inside DataAlarmZones.
                            GtLtSymbolFun(amhigh, Device);
                            GameCollection.Add(amhigh);
                        }

                        if (!string.IsNullOrEmpty(Device.AlarmLowTemperatureLimit))
                        {
                            AlarmsModel amlow = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "TLow") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(Device.LowTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmTotalTimeBelow),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty
                                                            : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowTemperatureStatus)),
                            };
                            GtLtSymbolFun(amlow, Device);
                            GameCollection.Add(amlow);
                        }
                    }
                    else//IsHumidity=0
                    {
                        if (!string.IsNullOrEmpty(Device.AlarmHighTemperatureLimit))
                        {
                            AlarmsModel aminhigh = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "High") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(Device.HighTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmTotalTimeAbove),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty
                                                            : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighTemperatureStatus)),
                            };
                            GtLtSymbolFun(aminhigh, Device);
                            GameCollection.Add(aminhigh);
                        }

                        if (!string.IsNullOrEmpty(Device.AlarmLowTemperatureLimit))
                        {
                            AlarmsModel amlow = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "Low") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(Device.LowTemperatureAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmTotalTimeBelow),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty
                                                            : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowTemperatureStatus)),
                            };
                            GtLtSymbolFun(amlow, Device);
                            GameCollection.Add(amlow);
                        }
                    }
                    // Set after the rows are added, so the heading reads high/low whichever rows
                    // were added, including when both limits are empty and no row results.
                    AlarmInformation = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "StrHighLowAlarm") as string;

                }
                else if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                {
                    // Multiple mode builds up to six rows in this order: A1, A2, A3, the
                    // ideal-range row, then the rows labelled A5 and A6. Unlike HighLow, the
                    // delays here are numbers of seconds turned into text by
                    // ConvertSencondToFormmatedTime.
                    AlarmInformation = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "StrMultipleAlarms") as string;
                   
                    // The A1 and A2 rows appear only when the thresholds are set. The A3 row, the
                    // range row and the row labelled A5 are always added.
                    if (!string.IsNullOrEmpty(Device.A1))
                    {
                        AlarmsModel amtemp = new AlarmsModel()
                        {
                            DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "A1") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.A1, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", TempSenCommon.TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA1)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA1.ToString()),
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA1),
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA1First == "" ? string.Empty
                                                        : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA1First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA1Status)),
                        };
                        GtLtSymbolFun(amtemp, Device);
                        GameCollection.Add(amtemp);
                    }
                    if (!string.IsNullOrEmpty(Device.A2))
                    {
                        AlarmsModel amtemp = new AlarmsModel()
                        {
                            DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "A2") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.A2, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", TempSenCommon.TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA2)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA2.ToString()),
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA2),
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA2First == "" ? string.Empty
                                                         : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA2First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA2Status)),
                        };
                        GtLtSymbolFun(amtemp, Device);
                        GameCollection.Add(amtemp);
                    }
                  
                    AlarmsModel a3m = new AlarmsModel()
                    {
                        DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "A3") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.A3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}({1})", TempSenCommon.TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA3)),
                        DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA3.ToString()),
                        DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA3),
                        DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA3First == "" ? string.Empty
                                                    : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                        DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA3Status)),
                    };
                    GtLtSymbolFun(a3m, Device);
                    GameCollection.Add(a3m);
                    // This row spans A4 to A3, for example "A4: 2°C  to  8°C" when SetSymbol
                    // returns "2" and "8". Its "A4:" label is literal text, not a resource. The
                    // delay column holds the localized IdealRange text and the other columns are
                    // empty. The row does not go through GtLtSymbolFun.
                    AlarmsModel rangeIntervalAlarms = new AlarmsModel()
                    {
                        DataAlarmZones = string.Format("A4: {0}°{2}  to  {1}°{2}", TempSenCommon.TempSenHelper.SetSymbol(Device.A4, false, GlobalCommon.GlobalProfile.symbol), TempSenCommon.TempSenHelper.SetSymbol(Device.A3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}", TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "IdealRange") as string),
                        DataViolationEvents = "",
                        DataTotalTime = "",
                        DataAlarmFirstTriggered = "",
                        DataAlarmStatus = "",
                    };
                    GameCollection.Add(rangeIntervalAlarms);
                    // The row labelled with the A5 resource takes its threshold, delay, type,
                    // count, time, first trigger and status from the device's A4 members.
                    AlarmsModel a5m = new AlarmsModel()
                    {
                        DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "A5") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.A4, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                        DataAlarmDelay = string.Format("{0}({1})", TempSenCommon.TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA4)),
                        DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA4.ToString()),
                        DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA4),
                        DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA4First == "" ? string.Empty
                                                    : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA4First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                        DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA4Status)),
                    };
                    GtLtSymbolFun(a5m, Device);
                    GameCollection.Add(a5m);
                    // The row labelled with the A6 resource appears only when the device's A5
                    // threshold is set, and takes all its data from the A5 members.
                    if (!string.IsNullOrEmpty(Device.A5))
                    {
                        AlarmsModel a6m = new AlarmsModel()
                        {
                            DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "A6") + " {0}°{1}", TempSenCommon.TempSenHelper.SetSymbol(Device.A5, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit),
                            DataAlarmDelay = string.Format("{0}({1})", TempSenCommon.TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA5)),
                            DataViolationEvents = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA5.ToString()),
                            DataTotalTime = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA5),
                            DataAlarmFirstTriggered = string.Format("{0}", Device.AlarmA5First == "" ? string.Empty
                                                        : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA5First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                            DataAlarmStatus = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmA5Status)),
                        };
                        GtLtSymbolFun(a6m, Device);
                        GameCollection.Add(a6m);
                    }

                }
                //Humidity
                if (Device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {

                    // Humidity rows are added only when CH2 is HighLow and the device is a
                    // humidity device. Their zone text ends in "%" with no unit, and their
                    // empty-data test uses RHList instead of tempList.
                    if (Device.IsHumidity)//IsHumidity=1
                    {
                        if (!string.IsNullOrEmpty(Device.AlarmHighHumidityLimit))
                        {
                            AlarmsModel amhigh = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "HHigh") + " {0}%", TempSenCommon.TempSenHelper.SetSymbol(Device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol)),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmHighHumidityDelay, ReportDataGenerator.strAlarmType(Device.HighHumidityAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmTotalTimeAbove),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.HighHumidityAlarmFirstTrigged == "" ? string.Empty
                                                                : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmHighHumidityStatus)),
                            };
                            GtLtSymbolFun(amhigh, Device);
                            GameCollection.Add(amhigh);
                        }

                        if (!string.IsNullOrEmpty(Device.AlarmLowHumidityLimit))
                        {
                            AlarmsModel amlow = new AlarmsModel()
                            {
                                DataAlarmZones = string.Format(TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "HLow") + " {0}%", TempSenCommon.TempSenHelper.SetSymbol(Device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol)),
                                DataAlarmDelay = string.Format("{0}({1})", Device.AlarmLowHumidityDelay, ReportDataGenerator.strAlarmType(Device.LowHumidityAlarmType)),
                                DataViolationEvents = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmEvents.ToString()),
                                DataTotalTime = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmTotalTimeBelow),
                                DataAlarmFirstTriggered = string.Format("{0}", Device.LowHumidityAlarmFirstTrigged == "" ? string.Empty
                                                            : TempSenCommon.TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)),
                                DataAlarmStatus = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : GetAlarmStatus(Device.AlarmLowHumidityStatus)),
                            };
                            GtLtSymbolFun(amlow, Device);
                            GameCollection.Add(amlow);
                        }
                    }
                    
                }

                // Decides whether recorded statistics are shown. New devices hide them for
                // RunStatus 0, 1, 2, 3, 7 and 9, and older devices only for 0 and 1. When they are
                // hidden, the statistic fields keep the empty strings set by ClearValue.
                bool ifDataHaveValues = true;
                if (Device.IsNewDevice)
                {
                    if ((Device.RunStatus == 0 || Device.RunStatus == 1 || Device.RunStatus == 2
                        || Device.RunStatus == 3 || Device.RunStatus == 9) || Device.RunStatus == 7)
                        ifDataHaveValues = false;
                }
                else
                {
                    if (Device.RunStatus == 0 || Device.RunStatus == 1)
                        ifDataHaveValues = false;
                }
                
                if (ifDataHaveValues)
                {
                    // All statistics, including humidity ones, are filled whenever data is shown.
                    // Whether the humidity figures are visible is left to IsHumidity.
                    DataPointsValue = Device.CH1DataPoints.ToString();
                    HAverageValue = TempSenHelper.SetSymbol(Device.AverageH, true, GlobalCommon.GlobalProfile.symbol) + "%";
                    HLowestValue = TempSenHelper.SetTempTimeFormat(Device.LowestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol);
                    HHighestValue = TempSenHelper.SetTempTimeFormat(Device.HighestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol);
                    MKTValue = string.Format(" {0}°{1}", TempSenHelper.SetSymbol(Device.MKT, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
                    // Start and stop times are converted to local time and formatted with the
                    // profile pattern under the invariant culture, so the output does not depend
                    // on the machine's regional settings.
                    StartTimeValue = Device.LoggingStart.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture);
                    StopTimeValue = Device.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture);
                    TAverageValue = string.Format(" {0}°{1}", TempSenHelper.SetSymbol(Device.AverageC, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
                    THighestValue = TempSenHelper.SetTempTimeFormat(Device.HighestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol);
                    TLowestValue = TempSenHelper.SetTempTimeFormat(Device.LowestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol);
                }

                // Made visible only after all fields are set.
                VisibilitySummary = Visibility.Visible;
            }
            else
            {
                // A null device hides the summary without clearing it. The next non-null call
                // clears it through ClearValue.
                VisibilitySummary = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// replace symbol '>=' to '>' and '<=' to '<'
        /// <param name="m">AlarmsModel</param>   
        /// <param name="_device">device</param>   
        /// </summary>  
        private void GtLtSymbolFun(AlarmsModel m, ElroTia.ISuperDevice _device)
        {
            // The replacement happens only when GlobalCommon.ifReplaceGtSymbol allows it for this
            // device. It turns both the ASCII ">=" and "<=" and the "≧" and "≦" forms into the
            // plain ">" and "<", so a zone such as "≧ 30" would read "> 30". The row is changed in
            // place.
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                m.DataAlarmZones = m.DataAlarmZones.Replace(">=", ">");
                m.DataAlarmZones = m.DataAlarmZones.Replace("≧", ">");
                m.DataAlarmZones = m.DataAlarmZones.Replace("<=", "<");
                m.DataAlarmZones = m.DataAlarmZones.Replace("≦", "<");
            }
        }

        /// <summary>
        /// Compares in upper case, so "ok", "OK" and "Ok" all map to the localized OK text, and any
        /// casing of "alarm" maps to the Alarm text. Any other value returns an empty string. The
        /// argument must not be null, since ToUpper is called on it.
        /// </summary>
        private string GetAlarmStatus(string AlarmStatus)
        {
            string strAlarmStatus = "";
            if (AlarmStatus.ToUpper() == "OK".ToUpper())
            {
                strAlarmStatus = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "OK") as string;
            }
            else if (AlarmStatus.ToUpper() == "Alarm".ToUpper())
            {
                strAlarmStatus = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "Alarm") as string;
            }
            return strAlarmStatus;
        }

        
        private void AddAlarms(AlarmsModel si)
        {
            GameCollection.Add(si);
        }

        private void ClearAlarms()
        {
            GameCollection.Clear();

        }

        /// <summary>
        /// The rows behind the alarm table. Assigning a new collection raises a change
        /// notification, but SetSummaryValue only clears and adds to the current one.
        /// </summary>
        public ObservableCollection<AlarmsModel> GameCollection
        {
            get
            {
                return _GameCollection;
            }
            set
            {
                _GameCollection = value;
                RaisePropertyChanged("GameCollection");
            }
        }

        /// <summary>
        /// Resets the heading to its default resource text, empties the alarm rows and every text
        /// value, and sets IsHumidity to Hidden. StartCondition, StopButtonValue, IsStopButton,
        /// IsShowAccessKeyOn, VisibilityMKT, VisibilitySummary and DataAlarmStatusImage are left as
        /// they are. SetSummaryValue sets some of these again afterwards, but not all in every
        /// case.
        /// </summary>
        private void ClearValue()
        {
            AlarmInformation = TempSenCommon.Localization.ThemResExt.GetThemeRes("Summary", "AlarmInformation") as string;
            GameCollection.Clear();
            DataPointsValue = "";
            FirmwareValue = "";
            LoggingCycleValue = "";
            LoggingIntervalValue = "";
            CurrentSatusValue = "";
            HAverageValue = "";
            HHighestValue = "";
            MKTValue = "";
            StrDeviceValue = "";
            StartConditionValue = "";
            StartModeValue = "";
            LoggingModeValue = "";
            SerialNumberValue = "";
            StartTimeValue = "";
            StopTimeValue = "";
            TAverageValue = "";
            THighestValue = "";
            TLowestValue = "";
            TripDescriptionValue = "";
            TripLengthValue = "";
            TripNumberValue = "";
            IsHumidity = Visibility.Hidden;
            HLowestValue = "";
        }

    }
}
