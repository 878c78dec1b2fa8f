/*
 * Loads the current user's date format, alarm-limit display, data-list and temperature-unit
 * options from the shared global profile into backing fields, so the dialog opens on the saved
 * values. Save writes the edited values back into that same profile object, stores it through
 * BLL.UserProfile, logs the change for the current account and then calls RefreshPanel. Cancel
 * only closes the window passed as the command parameter, so edits are dropped and the profile is
 * left as it was.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// Options 窗口: the current user's date and time format, graph, report and temperature-unit options,
    /// saved into the user profile.
    /// </summary>
    public class OptionsViewModel : NotificationObject
    {
        /// <summary>
        /// Called after the options are saved: the main window shows them again and closes the dialog.
        /// </summary>
        public delegate void Refresh();
        /// <summary>
        /// Save calls this with no null check after storing the profile, so the owner sets it
        /// before the Save command can run.
        /// </summary>
        public Refresh RefreshPanel { get; set; }

        public OptionsViewModel()
        {
            Model.UserProfile profile = GlobalCommon.GlobalProfile;
            _DateTimeFormator = profile.DateTimeFormator;
            _IsShowAlarmLimit = profile.IsShowAlarmLimit;
            _IsShowAlarmLimitLabel = profile.IsShowAlarmLimitLabel;
            _IsDatalist = profile.IsDatalist;
            // Only the exact string "F" selects Fahrenheit; any other unit, such as "C" or "f",
            // loads as Celsius, and the two flags start out opposite.
            _TUnitF = profile.TempUnit.Equals("F");
            _TUnitC = !_TUnitF;
        }

        #region DateandTime
        /// <summary>
        /// The saved DateTimeFormator is not checked against this list, so a format outside it is
        /// kept and written back unchanged on save.
        /// </summary>
        private List<string> _DateTimeFormats = new List<string>()
        {
            "yyyy-MM-dd HH:mm:ss",
            "MM/dd/yyyy HH:mm:ss",
            "dd/MM/yyyy HH:mm:ss",
        };
        public List<string> DateTimeFormats
        {
            get { return _DateTimeFormats; }
            set { _DateTimeFormats = value; RaisePropertyChanged("DateTimeFormats"); }
        }

        private string _DateTimeFormator;
        public string DateTimeFormator
        {
            get { return _DateTimeFormator; }
            set { _DateTimeFormator = value; RaisePropertyChanged("DateTimeFormator"); }
        }
        #endregion

        #region Graph
        private bool _IsShowAlarmLimit;
        public bool IsShowAlarmLimit
        {
            get { return _IsShowAlarmLimit; }
            set { _IsShowAlarmLimit = value; RaisePropertyChanged("IsShowAlarmLimit"); }
        }

        private bool _IsShowAlarmLimitLabel;
        public bool IsShowAlarmLimitLabel
        {
            get { return _IsShowAlarmLimitLabel; }
            set { _IsShowAlarmLimitLabel = value; RaisePropertyChanged("IsShowAlarmLimitLabel"); }
        }
        #endregion

        #region ReportSetting
        private bool _IsDatalist;
        public bool IsDatalist
        {
            get { return _IsDatalist; }
            set { _IsDatalist = value; RaisePropertyChanged("IsDatalist"); }
        }
        #endregion

        #region OptionsUserPreference
        private bool _TUnitC;
        public bool TUnitC
        {
            get { return _TUnitC; }
            set { _TUnitC = value; RaisePropertyChanged("TUnitC"); }
        }

        private bool _TUnitF;
        public bool TUnitF
        {
            get { return _TUnitF; }
            set { _TUnitF = value; RaisePropertyChanged("TUnitF"); }
        }
        #endregion

        ICommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new DelegateCommand(() =>
                    {
                        // The fields of the shared GlobalProfile object are changed before Update
                        // is called, so code reading GlobalCommon.GlobalProfile sees the new
                        // options as soon as this runs.
                        Model.UserProfile profile = GlobalCommon.GlobalProfile;
                        profile.DateTimeFormator = DateTimeFormator;
                        profile.IsShowAlarmLimit = IsShowAlarmLimit;
                        profile.IsShowAlarmLimitLabel = IsShowAlarmLimitLabel;
                        profile.IsDatalist = IsDatalist;
                        // TUnitC decides the unit: "C" whenever it is set, even if TUnitF is set
                        // too; "F" only when TUnitC is false.
                        profile.TempUnit = TUnitC ? "C" : "F";
                        new BLL.UserProfile().Update(profile);
                        new BLL.OperationLog().InsertChangeOptionsLog(GlobalCommon.User.Account);
                        RefreshPanel();
                    });
                }
                return _SaveCommand;
            }
        }

        ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Closing without writing anything leaves GlobalProfile untouched; the values
                    // edited in this view model go away with the window.
                    _CancelCommand = new DelegateCommand<Window>(W =>
                    {
                        W.Close();
                    });
                }
                return _CancelCommand;
            }
        }
    }
}
