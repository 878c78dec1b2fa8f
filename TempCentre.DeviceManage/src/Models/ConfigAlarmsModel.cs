/*
 * Holds the bindable state of an alarm configuration page: unit and symbol text, status image text
 * and visibility, check and enable flags for each alarm level, the alarm mode choices, combo
 * selections and nullable limit values. The constructor fills every field with defaults for a
 * temperature-only device in high/low mode, and each public setter then raises PropertyChanged
 * through the Prism NotificationObject base. SetConfigAlarmsModelValue(ConnectedInfo) stores the
 * connected device and switches the humidity, channel, multiple-alarm and L3 controls to match it.
 * ChangUnit rewrites the non-null temperature limits through DordaRelHelper.TransferTemp, choosing
 * its unit letter from whatever StrUnit holds when it is called. Three row properties share one
 * backing field, so setting a row through any of them moves all three.
 */
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;
using TempCentre.Model;
using ElroTia;
using DordaRelCommon;
using DordaRelCommon.Localization;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// Bindable state for the alarm configuration page. Every setter assigns and raises
    /// PropertyChanged without comparing to the old value, so assigning the same value still
    /// notifies the view.
    /// </summary>
    public class ConfigAlarmsModel : NotificationObject
    {
        /// <summary>
        /// Defaults describe a temperature-only device in high/low mode. Humidity parts
        /// (VisibilityH, VisibilityCH) start collapsed, the multiple-alarm panel starts hidden, and
        /// all status images start collapsed until device info is applied.
        /// </summary>
        public ConfigAlarmsModel()
        {
            // Fields are assigned directly rather than through the properties, so construction
            // raises no PropertyChanged; a view that binds afterwards simply reads these starting
            // values.
            _StrUnit = "C";
            _StrImgTHigh = "11111111111";
            _StrImgTLow = "";
            _StrImgHHigh = "";
            _StrImgHLow = "aaaaa";
            _StrImgA1 = "";
            _StrImgA2 = "";
            _StrImgA3 = "";
            _StrImgA5 = "";
            _StrImgA6 = "";
            _StrImgL3 = "";
            // MultipleAlarmsVisibility and VisibilityMultipleAlarms are separate fields with
            // separate defaults, Visible and Hidden, and nothing in this class ties one to the
            // other.
            _MultipleAlarmsVisibility = Visibility.Visible;
            // Hidden keeps the panel's layout space while not drawing it. Collapsed, used
            // elsewhere here, releases that space.
            _VisibilityMultipleAlarms = Visibility.Hidden;
            // The high/low area starts visible, matching HighLowIsChecked below; no code here
            // switches the two together, so a caller that changes the mode has to set both.
            _VisibilityHighLowAlarm = Visibility.Visible;
            _VisibilityChecked = Visibility.Collapsed;
            // These are the "greater or equal" and "less or equal" signs shown beside the limits.
            _GtSymbol = "≧";
            _LtSymbol = "≦";
            // Humidity parts start Collapsed, but SetConfigAlarmsModelValue only ever sets them to
            // Hidden or Visible, so once any device info is applied they keep their layout space
            // even when not drawn.
            _VisibilityH = Visibility.Collapsed;
            _VisibilityT = Visibility.Visible;
            _VisibilityChannelT = Visibility.Visible;
            _VisibilityCH = Visibility.Collapsed;
            _VisibilityChannelH = Visibility.Visible;
            // All ten status image visibilities start Collapsed, and no method in this class makes
            // them visible, so whatever shows an image must set the matching property from
            // outside.
            _ImgTHighVisibility = Visibility.Collapsed;
            _ImgTLowVisibility = Visibility.Collapsed;
            _ImgHHighVisibility = Visibility.Collapsed;
            _ImgHLowVisibility = Visibility.Collapsed;
            _ImgA1Visibility = Visibility.Collapsed;
            _ImgA2Visibility = Visibility.Collapsed;
            _ImgA3Visibility = Visibility.Collapsed;
            _ImgA5Visibility = Visibility.Collapsed;
            _ImgA6Visibility = Visibility.Collapsed;
            _ImgL3Visibility = Visibility.Collapsed;
            // Both channels start checked; SetConfigAlarmsModelValue checks them again for null
            // info or a humidity device and leaves them as they are for a temperature-only one.
            _CH2IsChecked = true;
            _CH1IsChecked = true;
            _A1IsChecked = true;
            _A2IsChecked = true;
            _A6IsChecked = true;
            // L3 starts unchecked, unlike the other levels, which start checked.
            _L3IsChecked = false;
            // A1 has two independent enable flags, A1IsEnabled and A1CheckedIsEnabled; both start
            // true and nothing here changes either of them.
            _A1IsEnabled = true;
            _A1CheckedIsEnabled = true;
            _A2IsEnabled = true;
            _A6IsEnabled = true;
            _L3IsEnabled = true;
            // Every high/low level for both temperature and humidity starts checked and enabled,
            // and SetConfigAlarmsModelValue never touches these eight flags.
            _HLowIsChecked = true;
            _HLowIsEnabled = true;
            _HHighIsChecked = true;
            _HHighIsEnabled = true;
            _TLowIsChecked = true;
            _TLowIsEnabled = true;
            _THighIsChecked = true;
            _THighIsEnabled = true;
            // Starts true; SetConfigAlarmsModelValue overwrites it from the device's
            // MutiAlarmEnable flag whenever non-null info is passed.
            _MultipleAlarmsIsEnabled = true;
            // Exactly one of the three alarm mode choices starts checked: high/low.
            _NoAlarmSettingIsChecked = false;
            _HighLowIsChecked = true;
            _MultipleIsChecked = false;
            // Row 4 gives HUpRow 4, LineRow 5 and HDownRow 6.
            _Hrow = 4;
            // The mode list and every combo selection below come from the same "SingleEvent"
            // resource. Because of that, each initial selection matches an item in this list. A
            // selection built from any other text would not match an item.
            _ConfigAlarmsItemsSource = new List<string>() { ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString(), ((string)ThemResExt.GetThemeRes("Config", "CumulativeAlarm")).ToString() };
            // Each combo defaults to single event. The other available choice is the cumulative
            // alarm entry above.
            _CobHightTSelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobLowTSelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobHightHSelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobLowHSelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobA1SelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobA2SelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobA3SelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobA5SelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobA6SelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            _CobL3SelectedValue = ((string)ThemResExt.GetThemeRes("Config", "SingleEvent")).ToString();
            // These are the only alarm values given a start value. The remaining limit values stay
            // null until set.
            _TotalSecHightT = 0;
            _A3Value = 8;
            _A5Value = 2;
        }

        /// <summary>
        /// ChangUnit reads this to pick the unit letter it passes on but never writes it, so the
        /// displayed unit has to be updated by the caller around a unit switch.
        /// </summary>
        private string _StrUnit;
        public string StrUnit
        {
            get
            {
                return _StrUnit;
            }
            set
            {
                _StrUnit = value;
                this.RaisePropertyChanged("StrUnit");
            }
        }

        /// <summary>
        /// The StrImg strings are bound text only; no method here reads or derives them, and each
        /// setter stores any value, null included.
        /// </summary>
        private string _StrImgTHigh;
        public string StrImgTHigh
        {
            get
            {
                return _StrImgTHigh;
            }
            set
            {
                _StrImgTHigh = value;
                this.RaisePropertyChanged("StrImgTHigh");
            }
        }

        /// <summary>
        /// Same pattern as StrImgTHigh: stored as given and raised under its own name, with no link
        /// to ImgTLowVisibility.
        /// </summary>
        private string _StrImgTLow;
        public string StrImgTLow
        {
            get
            {
                return _StrImgTLow;
            }
            set
            {
                _StrImgTLow = value;
                this.RaisePropertyChanged("StrImgTLow");
            }
        }

        /// <summary>
        /// Humidity image text; it is kept even when SetConfigAlarmsModelValue hides the humidity
        /// parts, since nothing there clears it.
        /// </summary>
        private string _StrImgHHigh;
        public string StrImgHHigh
        {
            get
            {
                return _StrImgHHigh;
            }
            set
            {
                _StrImgHHigh = value;
                this.RaisePropertyChanged("StrImgHHigh");
            }
        }

        private string _StrImgHLow;
        public string StrImgHLow
        {
            get
            {
                return _StrImgHLow;
            }
            set
            {
                _StrImgHLow = value;
                this.RaisePropertyChanged("StrImgHLow");
            }
        }

        /// <summary>
        /// The A-level image strings follow the same rules as the high/low ones; there is no A4
        /// entry, so code looping over levels cannot assume a continuous numbering.
        /// </summary>
        private string _StrImgA1;
        public string StrImgA1
        {
            get
            {
                return _StrImgA1;
            }
            set
            {
                _StrImgA1 = value;
                this.RaisePropertyChanged("StrImgA1");
            }
        }

        private string _StrImgA2;
        public string StrImgA2
        {
            get
            {
                return _StrImgA2;
            }
            set
            {
                _StrImgA2 = value;
                this.RaisePropertyChanged("StrImgA2");
            }
        }

        private string _StrImgA3;
        public string StrImgA3
        {
            get
            {
                return _StrImgA3;
            }
            set
            {
                _StrImgA3 = value;
                this.RaisePropertyChanged("StrImgA3");
            }
        }

        private string _StrImgA5;
        public string StrImgA5
        {
            get
            {
                return _StrImgA5;
            }
            set
            {
                _StrImgA5 = value;
                this.RaisePropertyChanged("StrImgA5");
            }
        }

        private string _StrImgA6;
        public string StrImgA6
        {
            get
            {
                return _StrImgA6;
            }
            set
            {
                _StrImgA6 = value;
                this.RaisePropertyChanged("StrImgA6");
            }
        }

        private string _StrImgL3;
        public string StrImgL3
        {
            get
            {
                return _StrImgL3;
            }
            set
            {
                _StrImgL3 = value;
                this.RaisePropertyChanged("StrImgL3");
            }
        }

        /// <summary>
        /// Setting this raises only its own name, so bindings on VisibilityMultipleAlarms, a
        /// separate field, are not refreshed by it.
        /// </summary>
        private Visibility _MultipleAlarmsVisibility;
        public Visibility MultipleAlarmsVisibility
        {
            get
            {
                return _MultipleAlarmsVisibility;
            }
            set
            {
                _MultipleAlarmsVisibility = value;
                this.RaisePropertyChanged("MultipleAlarmsVisibility");
            }
        }

        private Visibility _VisibilityMultipleAlarms;
        public Visibility VisibilityMultipleAlarms
        {
            get
            {
                return _VisibilityMultipleAlarms;
            }
            set
            {
                _VisibilityMultipleAlarms = value;
                this.RaisePropertyChanged("VisibilityMultipleAlarms");
            }
        }

        /// <summary>
        /// Independent of HighLowIsChecked; the view can show this area while another mode flag is
        /// checked unless the caller keeps them in step.
        /// </summary>
        private Visibility _VisibilityHighLowAlarm;
        public Visibility VisibilityHighLowAlarm
        {
            get
            {
                return _VisibilityHighLowAlarm;
            }
            set
            {
                _VisibilityHighLowAlarm = value;
                this.RaisePropertyChanged("VisibilityHighLowAlarm");
            }
        }

        /// <summary>
        /// Starts Collapsed and no method here changes it, so it only becomes visible when a caller
        /// assigns it.
        /// </summary>
        private Visibility _VisibilityChecked;
        public Visibility VisibilityChecked
        {
            get
            {
                return _VisibilityChecked;
            }
            set
            {
                _VisibilityChecked = value;
                this.RaisePropertyChanged("VisibilityChecked");
            }
        }

        /// <summary>
        /// Holds the sign shown beside high limits; the setter lets another sign be bound, though
        /// no method here changes it.
        /// </summary>
        private string _GtSymbol;
        public string GtSymbol
        {
            get
            {
                return _GtSymbol;
            }
            set
            {
                _GtSymbol = value;
                this.RaisePropertyChanged("GtSymbol");
            }
        }

        /// <summary>
        /// Counterpart of GtSymbol for low limits, likewise only changed from outside this class.
        /// </summary>
        private string _LtSymbol;
        public string LtSymbol
        {
            get
            {
                return _LtSymbol;
            }
            set
            {
                _LtSymbol = value;
                this.RaisePropertyChanged("LtSymbol");
            }
        }

        /// <summary>
        /// Collapsed at construction, then Visible for a humidity device and Hidden for a
        /// temperature-only device or null info, as assigned by SetConfigAlarmsModelValue.
        /// </summary>
        private Visibility _VisibilityH;
        public Visibility VisibilityH
        {
            get
            {
                return _VisibilityH;
            }
            set
            {
                _VisibilityH = value;
                this.RaisePropertyChanged("VisibilityH");
            }
        }

        /// <summary>
        /// Starts Visible and no method here changes it, so the temperature section stays shown for
        /// every device type unless a caller hides it.
        /// </summary>
        private Visibility _VisibilityT;
        public Visibility VisibilityT
        {
            get
            {
                return _VisibilityT;
            }
            set
            {
                _VisibilityT = value;
                this.RaisePropertyChanged("VisibilityT");
            }
        }

        /// <summary>
        /// Set Visible for a humidity device and Hidden for a temperature-only one; null info
        /// leaves its previous value in place.
        /// </summary>
        private Visibility _VisibilityChannelT;
        public Visibility VisibilityChannelT
        {
            get
            {
                return _VisibilityChannelT;
            }
            set
            {
                _VisibilityChannelT = value;
                this.RaisePropertyChanged("VisibilityChannelT");
            }
        }

        /// <summary>
        /// Assigned together with VisibilityH in every branch of SetConfigAlarmsModelValue, and
        /// each branch gives the two the same value.
        /// </summary>
        private Visibility _VisibilityCH;
        public Visibility VisibilityCH
        {
            get
            {
                return _VisibilityCH;
            }
            set
            {
                _VisibilityCH = value;
                this.RaisePropertyChanged("VisibilityCH");
            }
        }

        /// <summary>
        /// Starts Visible even though the humidity parts start Collapsed; SetConfigAlarmsModelValue
        /// pairs it with VisibilityChannelT, and null info leaves both unchanged.
        /// </summary>
        private Visibility _VisibilityChannelH;
        public Visibility VisibilityChannelH
        {
            get
            {
                return _VisibilityChannelH;
            }
            set
            {
                _VisibilityChannelH = value;
                this.RaisePropertyChanged("VisibilityChannelH");
            }
        }

        /// <summary>
        /// Like the other image visibilities, this changes only when a caller assigns it; the class
        /// keeps no link between it and StrImgTHigh.
        /// </summary>
        private Visibility _ImgTHighVisibility;
        public Visibility ImgTHighVisibility
        {
            get
            {
                return _ImgTHighVisibility;
            }
            set
            {
                _ImgTHighVisibility = value;
                this.RaisePropertyChanged("ImgTHighVisibility");
            }
        }

        /// <summary>
        /// Same rules as ImgTHighVisibility; showing it does not require StrImgTLow to hold any
        /// text.
        /// </summary>
        private Visibility _ImgTLowVisibility;
        public Visibility ImgTLowVisibility
        {
            get
            {
                return _ImgTLowVisibility;
            }
            set
            {
                _ImgTLowVisibility = value;
                this.RaisePropertyChanged("ImgTLowVisibility");
            }
        }

        private Visibility _ImgHHighVisibility;
        public Visibility ImgHHighVisibility
        {
            get
            {
                return _ImgHHighVisibility;
            }
            set
            {
                _ImgHHighVisibility = value;
                this.RaisePropertyChanged("ImgHHighVisibility");
            }
        }

        private Visibility _ImgHLowVisibility;
        public Visibility ImgHLowVisibility
        {
            get
            {
                return _ImgHLowVisibility;
            }
            set
            {
                _ImgHLowVisibility = value;
                this.RaisePropertyChanged("ImgHLowVisibility");
            }
        }

        private Visibility _ImgA1Visibility;
        public Visibility ImgA1Visibility
        {
            get
            {
                return _ImgA1Visibility;
            }
            set
            {
                _ImgA1Visibility = value;
                this.RaisePropertyChanged("ImgA1Visibility");
            }
        }

        private Visibility _ImgA2Visibility;
        public Visibility ImgA2Visibility
        {
            get
            {
                return _ImgA2Visibility;
            }
            set
            {
                _ImgA2Visibility = value;
                this.RaisePropertyChanged("ImgA2Visibility");
            }
        }

        private Visibility _ImgA3Visibility;
        public Visibility ImgA3Visibility
        {
            get
            {
                return _ImgA3Visibility;
            }
            set
            {
                _ImgA3Visibility = value;
                this.RaisePropertyChanged("ImgA3Visibility");
            }
        }

        private Visibility _ImgA5Visibility;
        public Visibility ImgA5Visibility
        {
            get
            {
                return _ImgA5Visibility;
            }
            set
            {
                _ImgA5Visibility = value;
                this.RaisePropertyChanged("ImgA5Visibility");
            }
        }

        private Visibility _ImgA6Visibility;
        public Visibility ImgA6Visibility
        {
            get
            {
                return _ImgA6Visibility;
            }
            set
            {
                _ImgA6Visibility = value;
                this.RaisePropertyChanged("ImgA6Visibility");
            }
        }

        private Visibility _ImgL3Visibility;
        public Visibility ImgL3Visibility
        {
            get
            {
                return _ImgL3Visibility;
            }
            set
            {
                _ImgL3Visibility = value;
                this.RaisePropertyChanged("ImgL3Visibility");
            }
        }

        /// <summary>
        /// Checked by SetConfigAlarmsModelValue for null info and humidity devices; a
        /// temperature-only device keeps whatever value it had.
        /// </summary>
        private bool _CH2IsChecked;
        public bool CH2IsChecked
        {
            get
            {
                return _CH2IsChecked;
            }
            set
            {
                _CH2IsChecked = value;
                this.RaisePropertyChanged("CH2IsChecked");
            }
        }

        /// <summary>
        /// Same rules as CH2IsChecked; SetConfigAlarmsModelValue always assigns the two together
        /// and to the same value.
        /// </summary>
        private bool _CH1IsChecked;
        public bool CH1IsChecked
        {
            get
            {
                return _CH1IsChecked;
            }
            set
            {
                _CH1IsChecked = value;
                this.RaisePropertyChanged("CH1IsChecked");
            }
        }

        /// <summary>
        /// Check states do not gate ChangUnit: A1Value is converted whenever it is non-null,
        /// checked or not.
        /// </summary>
        private bool _A1IsChecked;
        public bool A1IsChecked
        {
            get
            {
                return _A1IsChecked;
            }
            set
            {
                _A1IsChecked = value;
                this.RaisePropertyChanged("A1IsChecked");
            }
        }

        /// <summary>
        /// Starts true and is never changed by SetConfigAlarmsModelValue, whatever device is
        /// applied.
        /// </summary>
        private bool _A2IsChecked;
        public bool A2IsChecked
        {
            get
            {
                return _A2IsChecked;
            }
            set
            {
                _A2IsChecked = value;
                this.RaisePropertyChanged("A2IsChecked");
            }
        }

        private bool _A6IsChecked;
        public bool A6IsChecked
        {
            get
            {
                return _A6IsChecked;
            }
            set
            {
                _A6IsChecked = value;
                this.RaisePropertyChanged("A6IsChecked");
            }
        }

        /// <summary>
        /// The only check flag SetConfigAlarmsModelValue clears, which it does when the device
        /// lacks the L3 feature; having the feature does not check it again.
        /// </summary>
        private bool _L3IsChecked;
        public bool L3IsChecked
        {
            get
            {
                return _L3IsChecked;
            }
            set
            {
                _L3IsChecked = value;
                this.RaisePropertyChanged("L3IsChecked");
            }
        }

        /// <summary>
        /// Separate from A1CheckedIsEnabled; setting one leaves the other as it was, so a view
        /// binding both needs both assigned.
        /// </summary>
        private bool _A1IsEnabled;
        public bool A1IsEnabled
        {
            get
            {
                return _A1IsEnabled;
            }
            set
            {
                _A1IsEnabled = value;
                this.RaisePropertyChanged("A1IsEnabled");
            }
        }

        private bool _A1CheckedIsEnabled;
        public bool A1CheckedIsEnabled
        {
            get
            {
                return _A1CheckedIsEnabled;
            }
            set
            {
                _A1CheckedIsEnabled = value;
                this.RaisePropertyChanged("A1CheckedIsEnabled");
            }
        }

        private bool _A2IsEnabled;
        public bool A2IsEnabled
        {
            get
            {
                return _A2IsEnabled;
            }
            set
            {
                _A2IsEnabled = value;
                this.RaisePropertyChanged("A2IsEnabled");
            }
        }

        private bool _A6IsEnabled;
        public bool A6IsEnabled
        {
            get
            {
                return _A6IsEnabled;
            }
            set
            {
                _A6IsEnabled = value;
                this.RaisePropertyChanged("A6IsEnabled");
            }
        }

        /// <summary>
        /// Left as it was when the device lacks the L3 feature; only L3LimitVisbility and
        /// L3IsChecked change in that case.
        /// </summary>
        private bool _L3IsEnabled;
        public bool L3IsEnabled
        {
            get
            {
                return _L3IsEnabled;
            }
            set
            {
                _L3IsEnabled = value;
                this.RaisePropertyChanged("L3IsEnabled");
            }
        }

        /// <summary>
        /// The humidity level flags keep their values whatever device is applied; only the humidity
        /// visibilities follow the device.
        /// </summary>
        private bool _HLowIsChecked;
        public bool HLowIsChecked
        {
            get
            {
                return _HLowIsChecked;
            }
            set
            {
                _HLowIsChecked = value;
                this.RaisePropertyChanged("HLowIsChecked");
            }
        }

        private bool _HLowIsEnabled;
        public bool HLowIsEnabled
        {
            get
            {
                return _HLowIsEnabled;
            }
            set
            {
                _HLowIsEnabled = value;
                this.RaisePropertyChanged("HLowIsEnabled");
            }
        }

        private bool _HHighIsChecked;
        public bool HHighIsChecked
        {
            get
            {
                return _HHighIsChecked;
            }
            set
            {
                _HHighIsChecked = value;
                this.RaisePropertyChanged("HHighIsChecked");
            }
        }

        private bool _HHighIsEnabled;
        public bool HHighIsEnabled
        {
            get
            {
                return _HHighIsEnabled;
            }
            set
            {
                _HHighIsEnabled = value;
                this.RaisePropertyChanged("HHighIsEnabled");
            }
        }

        /// <summary>
        /// Temperature low and high flags, checked and enabled, start true and are changed only by
        /// callers.
        /// </summary>
        private bool _TLowIsChecked;
        public bool TLowIsChecked
        {
            get
            {
                return _TLowIsChecked;
            }
            set
            {
                _TLowIsChecked = value;
                this.RaisePropertyChanged("TLowIsChecked");
            }
        }

        private bool _TLowIsEnabled;
        public bool TLowIsEnabled
        {
            get
            {
                return _TLowIsEnabled;
            }
            set
            {
                _TLowIsEnabled = value;
                this.RaisePropertyChanged("TLowIsEnabled");
            }
        }

        private bool _THighIsChecked;
        public bool THighIsChecked
        {
            get
            {
                return _THighIsChecked;
            }
            set
            {
                _THighIsChecked = value;
                this.RaisePropertyChanged("THighIsChecked");
            }
        }

        private bool _THighIsEnabled;
        public bool THighIsEnabled
        {
            get
            {
                return _THighIsEnabled;
            }
            set
            {
                _THighIsEnabled = value;
                this.RaisePropertyChanged("THighIsEnabled");
            }
        }

        /// <summary>
        /// Overwritten from Info.MutiAlarmEnable on each non-null call of SetConfigAlarmsModelValue
        /// and kept as it is for null info; MultipleIsChecked is left unchanged when this becomes
        /// false.
        /// </summary>
        private bool _MultipleAlarmsIsEnabled;
        public bool MultipleAlarmsIsEnabled
        {
            get
            {
                return _MultipleAlarmsIsEnabled;
            }
            set
            {
                _MultipleAlarmsIsEnabled = value;
                this.RaisePropertyChanged("MultipleAlarmsIsEnabled");
            }
        }

        /// <summary>
        /// The three mode flags are plain independent booleans; setting one does not clear the
        /// others, so keeping exactly one true is up to the caller or the view.
        /// </summary>
        private bool _NoAlarmSettingIsChecked;
        public bool NoAlarmSettingIsChecked
        {
            get
            {
                return _NoAlarmSettingIsChecked;
            }
            set
            {
                _NoAlarmSettingIsChecked = value;
                this.RaisePropertyChanged("NoAlarmSettingIsChecked");
            }
        }

        private bool _HighLowIsChecked;
        public bool HighLowIsChecked
        {
            get
            {
                return _HighLowIsChecked;
            }
            set
            {
                _HighLowIsChecked = value;
                this.RaisePropertyChanged("HighLowIsChecked");
            }
        }

        private bool _MultipleIsChecked;
        public bool MultipleIsChecked
        {
            get
            {
                return _MultipleIsChecked;
            }
            set
            {
                _MultipleIsChecked = value;
                this.RaisePropertyChanged("MultipleIsChecked");
            }
        }

        /// <summary>
        /// This one backing field drives three bound rows: HUpRow = _Hrow, LineRow = _Hrow + 1 and
        /// HDownRow = _Hrow + 2. All three always stay one row apart, whichever of them is set.
        /// </summary>
        private int _Hrow;

        /// <summary>
        /// With the default _Hrow of 4 this reads 4; setting it to 7 makes LineRow read 8 and
        /// HDownRow read 9.
        /// </summary>
        public int HUpRow
        {
            get
            {
                return _Hrow;
            }
            set
            {
                // Only "HUpRow" is raised, although LineRow and HDownRow read the same field.
                _Hrow = value;
                this.RaisePropertyChanged("HUpRow");
            }
        }
        /// <summary>
        /// LineRow has no field of its own: it reads and writes the shared _Hrow with an offset of
        /// 1. With the default _Hrow of 4 it reads 5, and setting it to 5 stores 4 back.
        /// </summary>
        public int LineRow
        {
            get
            {
                return _Hrow + 1;
            }
            set
            {
                // Only "LineRow" is raised here. HUpRow and HDownRow move with it, but bindings on
                // them are not notified.
                _Hrow = value - 1;
                this.RaisePropertyChanged("LineRow");
            }
        }
        /// <summary>
        /// HDownRow is _Hrow + 2, so the default _Hrow of 4 gives 6. Setting it to 6 stores 4.
        /// </summary>
        public int HDownRow
        {
            get
            {
                return _Hrow + 2;
            }
            set
            {
                // Only "HDownRow" is raised. The other two row properties shift with _Hrow but are
                // not notified.
                _Hrow = value - 2;
                this.RaisePropertyChanged("HDownRow");
            }
        }

        /// <summary>
        /// Replacing the list through the setter notifies the view, but adding to or removing from
        /// the current list raises nothing, since a plain List&lt;string&gt; has no change
        /// notification.
        /// </summary>
        private List<string> _ConfigAlarmsItemsSource;
        public List<string> ConfigAlarmsItemsSource
        {
            get
            {
                return _ConfigAlarmsItemsSource;
            }
            set
            {
                _ConfigAlarmsItemsSource = value;
                this.RaisePropertyChanged("ConfigAlarmsItemsSource");
            }
        }

        /// <summary>
        /// Stores the selected entry's text rather than an index, so code comparing it must use the
        /// same themed resource strings that fill ConfigAlarmsItemsSource.
        /// </summary>
        private string _CobHightTSelectedValue;
        public string CobHightTSelectedValue
        {
            get
            {
                return _CobHightTSelectedValue;
            }
            set
            {
                _CobHightTSelectedValue = value;
                this.RaisePropertyChanged("CobHightTSelectedValue");
            }
        }

        private string _CobLowTSelectedValue;
        public string CobLowTSelectedValue
        {
            get
            {
                return _CobLowTSelectedValue;
            }
            set
            {
                _CobLowTSelectedValue = value;
                this.RaisePropertyChanged("CobLowTSelectedValue");
            }
        }

        private string _CobHightHSelectedValue;
        public string CobHightHSelectedValue
        {
            get
            {
                return _CobHightHSelectedValue;
            }
            set
            {
                _CobHightHSelectedValue = value;
                this.RaisePropertyChanged("CobHightHSelectedValue");
            }
        }

        private string _CobLowHSelectedValue;
        public string CobLowHSelectedValue
        {
            get
            {
                return _CobLowHSelectedValue;
            }
            set
            {
                _CobLowHSelectedValue = value;
                this.RaisePropertyChanged("CobLowHSelectedValue");
            }
        }

        /// <summary>
        /// The A-level and L3 combos follow the same rules as the high/low ones; each setter raises
        /// only its own name.
        /// </summary>
        private string _CobA1SelectedValue;
        public string CobA1SelectedValue
        {
            get
            {
                return _CobA1SelectedValue;
            }
            set
            {
                _CobA1SelectedValue = value;
                this.RaisePropertyChanged("CobA1SelectedValue");
            }
        }

        private string _CobA2SelectedValue;
        public string CobA2SelectedValue
        {
            get
            {
                return _CobA2SelectedValue;
            }
            set
            {
                _CobA2SelectedValue = value;
                this.RaisePropertyChanged("CobA2SelectedValue");
            }
        }

        private string _CobA3SelectedValue;
        public string CobA3SelectedValue
        {
            get
            {
                return _CobA3SelectedValue;
            }
            set
            {
                _CobA3SelectedValue = value;
                this.RaisePropertyChanged("CobA3SelectedValue");
            }
        }

        private string _CobA5SelectedValue;
        public string CobA5SelectedValue
        {
            get
            {
                return _CobA5SelectedValue;
            }
            set
            {
                _CobA5SelectedValue = value;
                this.RaisePropertyChanged("CobA5SelectedValue");
            }
        }

        private string _CobA6SelectedValue;
        public string CobA6SelectedValue
        {
            get
            {
                return _CobA6SelectedValue;
            }
            set
            {
                _CobA6SelectedValue = value;
                this.RaisePropertyChanged("CobA6SelectedValue");
            }
        }

        private string _CobL3SelectedValue;
        public string CobL3SelectedValue
        {
            get
            {
                return _CobL3SelectedValue;
            }
            set
            {
                _CobL3SelectedValue = value;
                this.RaisePropertyChanged("CobL3SelectedValue");
            }
        }

        /// <summary>
        /// Starts at 0 and is an int rather than a nullable decimal; ChangUnit leaves it untouched.
        /// </summary>
        private int _TotalSecHightT;
        public int TotalSecHightT
        {
            get
            {
                return _TotalSecHightT;
            }
            set
            {
                _TotalSecHightT = value;
                this.RaisePropertyChanged("TotalSecHightT");
            }
        }

        /// <summary>
        /// Null means no limit was entered. ChangUnit relies on this and leaves null values
        /// untouched.
        /// </summary>
        private Nullable<decimal> _THighIsValue;
        public Nullable<decimal> THighIsValue
        {
            get
            {
                return _THighIsValue;
            }
            set
            {
                _THighIsValue = value;
                this.RaisePropertyChanged("THighIsValue");
            }
        }

        /// <summary>
        /// Converted by ChangUnit only when non-null, exactly like THighIsValue.
        /// </summary>
        private Nullable<decimal> _TLowIsValue;
        public Nullable<decimal> TLowIsValue
        {
            get
            {
                return _TLowIsValue;
            }
            set
            {
                _TLowIsValue = value;
                this.RaisePropertyChanged("TLowIsValue");
            }
        }

        /// <summary>
        /// HHighValue and HLowValue are not part of ChangUnit, so they keep their numbers when the
        /// temperature unit switches.
        /// </summary>
        private Nullable<decimal> _HHighValue;
        public Nullable<decimal> HHighValue
        {
            get
            {
                return _HHighValue;
            }
            set
            {
                _HHighValue = value;
                this.RaisePropertyChanged("HHighValue");
            }
        }

        private Nullable<decimal> _HLowValue;
        public Nullable<decimal> HLowValue
        {
            get
            {
                return _HLowValue;
            }
            set
            {
                _HLowValue = value;
                this.RaisePropertyChanged("HLowValue");
            }
        }

        /// <summary>
        /// Null until set, so a ChangUnit call made before a value is entered skips it.
        /// </summary>
        private Nullable<decimal> _A1Value;
        public Nullable<decimal> A1Value
        {
            get
            {
                return _A1Value;
            }
            set
            {
                _A1Value = value;
                this.RaisePropertyChanged("A1Value");
            }
        }

        private Nullable<decimal> _A2Value;
        public Nullable<decimal> A2Value
        {
            get
            {
                return _A2Value;
            }
            set
            {
                _A2Value = value;
                this.RaisePropertyChanged("A2Value");
            }
        }

        /// <summary>
        /// Starts at 8, so unlike most limits it is non-null from construction and the first
        /// ChangUnit call converts it.
        /// </summary>
        private Nullable<decimal> _A3Value;
        public Nullable<decimal> A3Value
        {
            get
            {
                return _A3Value;
            }
            set
            {
                _A3Value = value;
                this.RaisePropertyChanged("A3Value");
            }
        }

        /// <summary>
        /// Starts at 2, with the same effect on ChangUnit as A3Value.
        /// </summary>
        private Nullable<decimal> _A5Value;
        public Nullable<decimal> A5Value
        {
            get
            {
                return _A5Value;
            }
            set
            {
                _A5Value = value;
                this.RaisePropertyChanged("A5Value");
            }
        }

        private Nullable<decimal> _A6Value;
        public Nullable<decimal> A6Value
        {
            get
            {
                return _A6Value;
            }
            set
            {
                _A6Value = value;
                this.RaisePropertyChanged("A6Value");
            }
        }

        /// <summary>
        /// Converted by ChangUnit regardless of L3LimitVisbility or L3IsChecked.
        /// </summary>
        private Nullable<decimal> _L3Value;
        public Nullable<decimal> L3Value
        {
            get
            {
                return _L3Value;
            }
            set
            {
                _L3Value = value;
                this.RaisePropertyChanged("L3Value");
            }
        }

        /// <summary>
        /// This is shown or hidden only by SetConfigAlarmsModelValue, according to the device's L3
        /// feature.
        /// </summary>
        private Visibility _L3LimitVisbility;
        /// <summary>
        /// Not assigned in the constructor, so until SetConfigAlarmsModelValue receives non-null
        /// info it holds the enum default, Visible.
        /// </summary>
        public Visibility L3LimitVisbility
        {
            get { return _L3LimitVisbility; }
            set
            {
                _L3LimitVisbility = value;
                RaisePropertyChanged("L3LimitVisbility");
            }
        }


        /// <summary>
        /// 点击&lt;&gt;的切换按钮更改单位
        /// </summary>
        public void ChangUnit()
        {
            // If StrUnit equals the themed StrUnitC text, the letter C is passed on; any other
            // text, null included, gives F. Each non-null temperature limit is then turned into a
            // string, passed with that letter to DordaRelHelper.TransferTemp, converted back to
            // decimal and assigned through its setter, which raises its PropertyChanged; null
            // limits are skipped.
            string strUnit = "";
            // The comparison uses the localized resource text, not a fixed letter, so StrUnit has
            // to hold the themed string for the Celsius branch to be taken.
            if (StrUnit == ((string)ThemResExt.GetThemeRes("Config", "StrUnitC")).ToString())
            {
                // Only the letters C and F are ever passed on, and the choice depends solely on
                // StrUnit's text, not on any stored unit state.
                strUnit = "C";
            }
            else
            {
                strUnit = "F";
            }
            //DordaRelHelper.TransferTemp共用方法修改单位
            //THigh
            if (THighIsValue != null)
                THighIsValue = Convert.ToDecimal(DordaRelHelper.TransferTemp(strUnit, THighIsValue.Value.ToString()));
            //TLow
            if (TLowIsValue != null)
                TLowIsValue = Convert.ToDecimal(DordaRelHelper.TransferTemp(strUnit, TLowIsValue.Value.ToString()));
            //A1
            if (A1Value != null)
                A1Value = Convert.ToDecimal(DordaRelHelper.TransferTemp(strUnit, A1Value.Value.ToString()));
            //A2
            if (A2Value != null)
                A2Value = Convert.ToDecimal(DordaRelHelper.TransferTemp(strUnit, A2Value.Value.ToString()));
            //A3
            if (A3Value != null)
                A3Value = Convert.ToDecimal(DordaRelHelper.TransferTemp(strUnit, A3Value.Value.ToString()));
            //A5
            if (A5Value != null)
                A5Value = Convert.ToDecimal(DordaRelHelper.TransferTemp(strUnit, A5Value.Value.ToString()));
            //A6
            if (A6Value != null)
                A6Value = Convert.ToDecimal(DordaRelHelper.TransferTemp(strUnit, A6Value.Value.ToString()));
            //L3
            if (L3Value != null)
                L3Value = Convert.ToDecimal(DordaRelHelper.TransferTemp(strUnit, L3Value.Value.ToString()));
        }

        /// <summary>
        /// This is true only when device info reports humidity. Null info and temperature-only
        /// devices set it false.
        /// </summary>
        public bool isHAisle { get; set; }



        /// <summary>
        /// This holds the last info passed to SetConfigAlarmsModelValue, including null.
        /// </summary>
        public ConnectedInfo conInfo { get; set; }
        /// <summary>
        /// Adapts the visible and enabled controls to the connected device. It is stored first, so
        /// passing null also clears the previously held info.
        /// </summary>
        public void SetConfigAlarmsModelValue(ConnectedInfo Info)
        {
            // Stored before any branch, so code reading conInfo during the notifications raised
            // below already sees the new info.
            conInfo = Info;
            // With no device, the humidity parts are hidden but both channels stay checked.
            // Multiple-alarm enabling, L3 visibility and channel visibility keep whatever they
            // held before.
            if (Info == null)
            {
                // Hidden rather than Collapsed, so after null info the humidity parts keep their
                // layout space, unlike the start state.
                VisibilityCH = Visibility.Hidden;
                VisibilityH = Visibility.Hidden;
                CH1IsChecked = true;
                CH2IsChecked = true;
                isHAisle = false;
            }
            else
            {
                // A humidity device shows both channel selectors and checks both channels, so
                // temperature and humidity alarms are both active by default.
                if (Info.IsHumidity)
                {
                    VisibilityCH = Visibility.Visible;
                    VisibilityH = Visibility.Visible;
                    isHAisle = true;
                    CH1IsChecked = true;
                    CH2IsChecked = true;
                    // Both channel selectors become visible again, undoing any Hidden set by an
                    // earlier temperature-only device.
                    VisibilityChannelT = Visibility.Visible;
                    VisibilityChannelH = Visibility.Visible;
                }
                else
                {
                    // A temperature-only device hides both channel selectors. The channel check
                    // states are left as they were.
                    VisibilityCH = Visibility.Hidden;
                    VisibilityH = Visibility.Hidden;
                    VisibilityChannelT = Visibility.Hidden;
                    VisibilityChannelH = Visibility.Hidden;
                    // A temperature-only device clears isHAisle, the same as null info does.
                    isHAisle = false;
                }
                // Whether the multiple-alarm mode can be chosen follows the device capability
                // directly.
                if (Info.MutiAlarmEnable)
                {
                    MultipleAlarmsIsEnabled = true;
                }
                else
                {
                    MultipleAlarmsIsEnabled = false;
                }

                // The L3 feature flag decides the visibility and, when absent, the check state;
                // L3IsEnabled and L3Value are left as they are in both branches.
                if (Info.L3AlarmFeature)// 添加L3阀值
                {
                    // Showing the L3 limit does not check L3IsChecked; it keeps its previous
                    // value, which is false by default.
                    this.L3LimitVisbility = Visibility.Visible;
                }
                else
                {
                    // The L3 level is unchecked as well as hidden, so a level the device lacks
                    // cannot stay selected out of sight.
                    this.L3LimitVisbility = Visibility.Hidden;
                    L3IsChecked = false;
                }
            }
        }

        public void SetConfigAlarmsModelValue(ConfigurationAlarm ConAlarm)
        {
        }
    }

}
