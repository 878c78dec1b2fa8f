/*
 * Lets the right-hand record list of the device-management database view drive comparison mode,
 * record renaming, first-page loading and saving of live or imported logger records. The
 * comparison commands all edit the shared GlobalCommon.Devicelist, using serial number plus trip
 * number as the key. Each one then re-flags the rows of RightRecordData, swaps in a fresh
 * collection, and pushes the rows back to the left panel's view model. That left view model is
 * located by walking the WPF layout from uc through GetLeftViewModel, so it needs the expected
 * Border/Grid arrangement. The save methods first screen a device by IsSave and RunStatus, and
 * only then write it through the BLL Device and ReportEditor classes and record an OperationLog
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TempCentre.BLL;
using TempCentre.DeviceManage.Page;
using TempCentre.DeviceManage.Parts;
using TempCentre.Model;
using DordaRelCommon;
using DordaRelCommon.Localization;
using ElroTia;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Microsoft.Practices.Prism.Commands;
using MarkList = TempCentre.Model.MarkList;
using DigitalSignature = TempCentre.Model.DigitalSignature;
using HistoryRecordData = TempCentre.Model.HistoryRecordData;
using Device = TempCentre.BLL.Device;
using OperationLog = TempCentre.BLL.OperationLog;
namespace TempCentre.DeviceManage.ViewModels
{
    public partial class RightdataViewModel : GraphViewModels
    {
        /// <summary>
        /// Adds the selected history rows to the shared comparison set. It stores at most 50
        /// devices in total, skips rows already present by serial and trip, and then refreshes both
        /// this list and the left panel.
        /// </summary>
        public ICommand AddComparisonDataClickCommand
        {
            get
            {
                // The command is built once on first access and cached in the backing field, so
                // every binding receives the same instance.
                if (_AddComparisonDataClickCommand == null)
                {
                    _AddComparisonDataClickCommand = new DelegateCommand<ListView>((lv) =>
                    {
                        // Both guards return silently, so nothing changes when the ListView has no
                        // selection.
                        if (lv.SelectedIndex == -1)
                            return;
                        if (lv.SelectedItems == null || lv.SelectedItems.Count == 0)
                            return;
                        // Comparison mode is switched on before the limit check, so it stays on
                        // even when the warning below aborts the add.
                        GlobalCommon.IsCompare = true;
                        if (GlobalCommon.Devicelist == null)
                        {
                            GlobalCommon.Devicelist = new List<ISuperDevice>();
                        }

                        // The limit counts every selected row, including rows already in the set.
                        // With 45 devices stored and 6 rows selected, 45 + 6 = 51 > 50, so the
                        // warning is shown and nothing is added.
                        if (GlobalCommon.Devicelist.Count + lv.SelectedItems.Count > 50)
                        {
                            Utils.ShowMessageBox(ThemResExt.GetThemeRes("DatabaseLeft", "ExceedMessage").ToString(), MessageBoxIcon.Warning, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                        }
                        else
                        {

                            // The left view model builds the ISuperDevice objects. It must be
                            // reachable here, because GetDevice is called on it without a null
                            // check.
                            var ViewModel = GetLeftViewModel();

                            for (int i = 0; i < lv.SelectedItems.Count; i++)
                            {
                                HistoryRecordData DataMode = lv.SelectedItems[i] as HistoryRecordData;
                                // Serial number plus trip number is the identity key, so re-adding
                                // a row that is already in the comparison set has no effect.
                                if (!GlobalCommon.Devicelist.Exists(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum))
                                {
                                    ISuperDevice SuperDevice = ViewModel.GetDevice(DataMode);
                                    // A device whose TempUnit is anything other than "C" is
                                    // replaced by Clone(true) before it is stored, so the set
                                    // holds the cloned form instead of the device the left view
                                    // model returned.
                                    if (SuperDevice.TempUnit != "C")
                                        SuperDevice = SuperDevice.Clone(true);
                                    GlobalCommon.Devicelist.Add(SuperDevice);
                                }
                            }

                            // Recomputes every row's isSelected flag from the whole comparison
                            // set, not only from the rows just added. This keeps the check marks
                            // consistent with devices added earlier.
                            foreach (HistoryRecordData Data in RightRecordData)
                            {
                                Data.isSelected = false;
                                foreach (ISuperDevice Super in GlobalCommon.Devicelist)
                                {
                                    if (Data.SerialNum == Super.SerialNumber && Data.TripNum == Super.TripNumber)
                                    {
                                        Data.isSelected = true;
                                    }
                                }
                            }
                            // Copies the same row objects into a new ObservableCollection and
                            // assigns that, so RightRecordData receives a different instance
                            // rather than the one whose items were just edited.
                            ObservableCollection<HistoryRecordData> tempData = new ObservableCollection<HistoryRecordData>();
                            foreach (HistoryRecordData Data in RightRecordData)
                            {
                                tempData.Add(Data);
                            }
                            RightRecordData = tempData;
                            // Clears the single-device selection, because the display now comes
                            // from the comparison set.
                            GlobalCommon.tempDevice = null;
                            // Dispatcher.Invoke runs the graph and list update on the UI thread
                            // and waits for it to finish before the command returns.
                            uc.Dispatcher.Invoke(new Action(() =>
                            {
                                SetISuperDeviceList(GlobalCommon.Devicelist);
                                ViewModel.LieftRecordData = RightRecordData;
                            }));

                        }
                    });
                }
                return _AddComparisonDataClickCommand;

            }
        }

        /// <summary>
        /// Removes the selected rows from the comparison set. When the set becomes empty, it leaves
        /// comparison mode entirely and sets GlobalCommon.Devicelist to null.
        /// </summary>
        public ICommand RemoveComparisonDataClickCommand
        {
            get
            {
                if (_RemoveComparisonDataClickCommand == null)
                {
                    _RemoveComparisonDataClickCommand = new DelegateCommand<ListView>((lv) =>
                    {
                        if (lv.SelectedIndex == -1)
                            return;
                        if (lv.SelectedItems == null || lv.SelectedItems.Count == 0)
                            return;
                        // Comparison mode is set on first and is only cleared further down, once
                        // the set is found to be empty.
                        GlobalCommon.IsCompare = true;
                        if (GlobalCommon.Devicelist == null)
                        {
                            GlobalCommon.Devicelist = new List<ISuperDevice>();
                        }

                        for (int i = 0; i < lv.SelectedItems.Count; i++)
                        {
                            HistoryRecordData DataMode = lv.SelectedItems[i] as HistoryRecordData;
                            // Every entry matching the serial and trip is removed. The matches are
                            // copied with ToList first, because List.Remove cannot run while the
                            // same list is being enumerated by Where.
                            if (GlobalCommon.Devicelist.Exists(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum))
                            {
                                GlobalCommon.Devicelist.Where(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum).ToList().ForEach(x =>
                                {
                                    GlobalCommon.Devicelist.Remove(x);
                                });
                            }

                        }

                        // Rows whose device is still in the set keep their check mark, and all
                        // other rows are cleared.
                        foreach (HistoryRecordData Data in RightRecordData)
                        {
                            Data.isSelected = false;
                            foreach (ISuperDevice Super in GlobalCommon.Devicelist)
                            {
                                if (Data.SerialNum == Super.SerialNumber && Data.TripNum == Super.TripNumber)
                                {
                                    Data.isSelected = true;
                                }
                            }
                        }

                        ObservableCollection<HistoryRecordData> tempData = new ObservableCollection<HistoryRecordData>();
                        foreach (HistoryRecordData Data in RightRecordData)
                        {
                            tempData.Add(Data);
                        }
                        RightRecordData = tempData;
                        // An empty set is turned back into null with IsCompare false, which is the
                        // same state ExitComparisonDataClickCommand leaves behind.
                        if (GlobalCommon.Devicelist.Count == 0)
                        {
                            GlobalCommon.IsCompare = false;
                            GlobalCommon.Devicelist = null;
                        }
                        GlobalCommon.tempDevice = null;
                        var ViewModel = GetLeftViewModel();
                        // SetISuperDeviceList may receive null here. The view model's own
                        // IsCompare flag is reset to match the global flag.
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            SetISuperDeviceList(GlobalCommon.Devicelist);
                            if (GlobalCommon.Devicelist == null || GlobalCommon.Devicelist.Count == 0)
                            {
                                IsCompare = false;
                            }
                            ViewModel.LieftRecordData = RightRecordData;
                        }));
                    });

                }
                return _RemoveComparisonDataClickCommand;
            }
        }

        /// <summary>
        /// Leaves comparison mode. It empties and drops the shared device list and clears every
        /// row's check mark.
        /// </summary>
        public ICommand ExitComparisonDataClickCommand
        {
            get
            {
                if (_ExitComparisonDataClickCommand == null)
                {
                    _ExitComparisonDataClickCommand = new DelegateCommand<ListView>((lv) =>
                    {
                        // A selected row is still required, even though the command clears all
                        // comparison devices whatever was selected.
                        if (lv.SelectedIndex == -1)
                            return;
                        if (lv.SelectedItems == null || lv.SelectedItems.Count == 0)
                            return;
                        // Devicelist is dereferenced without a null check, so this path needs an
                        // existing comparison set.
                        GlobalCommon.Devicelist.Clear();
                        GlobalCommon.Devicelist = null;
                        foreach (HistoryRecordData Data in RightRecordData)
                        {
                            Data.isSelected = false;
                        }

                        // As in the other commands, a new collection holding the same rows is
                        // assigned to RightRecordData.
                        ObservableCollection<HistoryRecordData> tempData = new ObservableCollection<HistoryRecordData>();
                        foreach (HistoryRecordData Data in RightRecordData)
                        {
                            tempData.Add(Data);
                        }
                        RightRecordData = tempData;
                        GlobalCommon.tempDevice = null;
                        GlobalCommon.IsCompare = false;
                        var ViewModel = GetLeftViewModel();
                        // Passes the now-null device list to SetISuperDeviceList on the UI thread
                        // and resets the view-model flag.
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            SetISuperDeviceList(GlobalCommon.Devicelist);
                            IsCompare = false;
                            ViewModel.LieftRecordData = RightRecordData;
                        }));
                    });
                }
                return _ExitComparisonDataClickCommand;
            }
        }

        /// <summary>
        /// Renames one history record through a dialog, saves the new name to the database, and
        /// logs the rename. If the renamed record is the one currently open, its title is updated
        /// as well.
        /// </summary>
        public ICommand EditRecordNameClickCommand
        {
            get
            {
                if (_EditRecordNameClickCommand == null)
                {
                    _EditRecordNameClickCommand = new DelegateCommand<ListView>((lv) =>
                    {
                        if (lv.SelectedIndex == -1)
                            return;
                        if (lv.SelectedItems == null || lv.SelectedItems.Count == 0)
                            return;

                        // Renaming works on exactly one row. Any multi-row selection shows the
                        // message and stops.
                        if (lv.SelectedItems.Count != 1)
                        {
                            MessageBox.Show(ThemResExt.GetThemeRes("DatabaseLeft", "ViewDataMessage").ToString());
                            return;

                        }

                        HistoryRecordData data = lv.SelectedItem as HistoryRecordData;

                        // The dialog opens with the current name. Only a true DialogResult, which
                        // means the user confirmed, applies the new text.
                        WEditRecordName wname = new WEditRecordName(data.RecordName);
                        if (wname.ShowDialog() == true)
                        {
                            // The row object takes the new name before the database write. If
                            // UpdateRecordName returns false the row still shows the new name, but
                            // no log entry is written.
                            data.RecordName = wname.txtRecordName.Text;
                            Device device = new Device();
                            if (device.UpdateRecordName(data))
                            {
                                OperationLog opLog = new OperationLog();
                                opLog.InsertEditRecordNameLog(GlobalCommon.User.Account, data.RecordNameID, data.RecordName);
                            }

                            ObservableCollection<HistoryRecordData> tempData = new ObservableCollection<HistoryRecordData>();
                            foreach (HistoryRecordData Data in RightRecordData)
                            {
                                tempData.Add(Data);
                            }
                            RightRecordData = tempData;
                            var ViewModel = GetLeftViewModel();
                            // Device here is the record currently loaded in this view, not the
                            // local variable device. The title is refreshed only when serial and
                            // trip both match the renamed row.
                            if (Device != null)
                            {
                                if (Device.SerialNumber == data.SerialNum && Device.TripNumber == data.TripNum)
                                {
                                    // A "*" anywhere in the current title is carried over as a
                                    // trailing marker. For example, "Run A*" renamed to "Run B"
                                    // becomes "Run B*", while "Run A" becomes plain "Run B".
                                    if (DataRecordName.IndexOf("*") > -1)
                                    {
                                        DataRecordName = data.RecordName + "*";
                                    }
                                    else
                                    {
                                        DataRecordName = data.RecordName;
                                    }

                                }
                            }
                            ViewModel.LieftRecordData = RightRecordData;


                        }

                    });
                }
                return _EditRecordNameClickCommand;
            }
        }

        /// <summary>
        /// Reloads the record list from the left view model and copies its paging state into this
        /// view. It then disables the first-page control, because the list is now showing the first
        /// page.
        /// </summary>
        public ICommand FirstMouseDownCommand
        {
            get
            {
                if (_FirstMouseDownCommand == null)
                {
                    _FirstMouseDownCommand = new DelegateCommand(() =>
                    {
                      
                        var ViewModel = GetLeftViewModel();
                        // GetData is called before TotalPages and CurrentPages are read, so the
                        // paging values describe the data just fetched.
                        RightRecordData = ViewModel.GetData();
                        this.TotalPages = ViewModel.TotalPages;
                        ViewModel.LieftRecordData = RightRecordData;
                        CurrentPages = ViewModel.CurrentPages;
                        // The label shows only the denominator. With 7 total pages StrPage becomes
                        // "/7", and the current page number is bound separately through
                        // CurrentPages.
                        StrPage = "/" + ViewModel.TotalPages;
                        FirstEnabled = false;
                    });
                }
                return _FirstMouseDownCommand;
            }
        }
        public ICommand PrevMouseDownCommand
        {
            get
            {
                if (_PrevMouseDownCommand == null)
                {
                    _PrevMouseDownCommand = new DelegateCommand(() =>
                    {

                    });
                }
                return _PrevMouseDownCommand;
            }
        }
        public ICommand GOCommand
        {
            get
            {
                if (_GOCommand == null)
                {
                    _GOCommand = new DelegateCommand(() =>
                    {

                    });
                }
                return _GOCommand;
            }
        }

        public ICommand NextMouseDownCommand
        {
            get
            {
                if (_NextMouseDownCommand == null)
                {
                    _NextMouseDownCommand = new DelegateCommand(() =>
                    {

                    });
                }
                return _NextMouseDownCommand;
            }
        }
        public ICommand EndMouseDownCommand
        {
            get
            {
                if (_EndMouseDownCommand == null)
                {
                    _EndMouseDownCommand = new DelegateCommand(() =>
                    {

                    });
                }
                return _EndMouseDownCommand;
            }
        }

        /// <summary>
        /// Filled from the left view model when the first page is loaded.
        /// </summary>
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageSize { get; set; }


        /// <summary>
        /// Hides all eight record-action controls at once, for example before the visibilities for
        /// a new state are chosen.
        /// </summary>
        private void AllCollapsed()
        {
            ViewDataVisibility = Visibility.Collapsed;
            ExportDataVisibility = Visibility.Collapsed;
            DeleDataVisibility = Visibility.Collapsed;
            ComparisonDataVisibility = Visibility.Collapsed;
            AddComparisonDataVisibility = Visibility.Collapsed;
            RemoveComparisonDataVisibility = Visibility.Collapsed;
            ExitComparisonDataVisibility = Visibility.Collapsed;
            AllVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Walks up from source until it reaches an element whose runtime type is exactly M. A
        /// subclass of M does not stop the search. It returns null when no such ancestor exists.
        /// </summary>
        private static DependencyObject VisualUpwardSearch<M>(DependencyObject source)
        {
            while (source != null && source.GetType() != typeof(M))
            {
                // VisualTreeHelper.GetParent only accepts Visual or Visual3D. Other elements, such
                // as content inside documents, are climbed through the logical tree instead.
                if (source is Visual || source is System.Windows.Media.Media3D.Visual3D)
                    source = VisualTreeHelper.GetParent(source);
                else
                    source = LogicalTreeHelper.GetParent(source);
            }
            return source;
        }


        /// <summary>
        /// The events are static, so handlers belong to the class and are shared by every
        /// RightdataViewModel instance.
        /// </summary>
        public static event LoadingPercentNotic OnLoadingPercentNotic;
        public static event AutomaticLoadingPercentNotic AutomaticOnLoadingPercentNotic;

        /// <summary>
        /// Rebuilds the left panel's query from its search text, reloads the rows, and restores the
        /// check mark of the single selected device. When isloadRight is true, it also pushes the
        /// rows and the count text back into the left view model.
        /// </summary>
        private void GetChangData(bool isloadRight)
        {
            DatabaseLeftViewModel ViewModel = GetLeftViewModel();
            // Returns quietly when the left panel cannot be found in the visual layout.
            if (ViewModel == null)
                return;
            // A null StrQuery also takes this branch, and ?? "" then turns it into "%%", which
            // matches every name.
            if (ViewModel.StrQuery != "")
            {
                // Single quotes are doubled so they stay inside the SQL literal. For example,
                // O'Brien becomes RecordName like '%O''Brien%'.
                ViewModel.strQuerySQL = ViewModel.GetQuerySQL(" RecordName like '%" + (ViewModel.StrQuery ?? "").Replace("'", "''") + "%' ");
            }
            else
            {

                // An empty search uses the always-true condition 1=1, so all records are listed.
                ViewModel.strQuerySQL = ViewModel.GetQuerySQL(" 1=1 ");
            }
            RightRecordData = ViewModel.GetData();
            // Only the row matching the single tempDevice gets isSelected. Comparison-set rows are
            // not re-flagged here.
            if (GlobalCommon.tempDevice != null)
            {
                foreach (HistoryRecordData data in RightRecordData)
                {
                    data.isSelected = false;
                    if (data.SerialNum == GlobalCommon.tempDevice.SerialNumber && data.TripNum == GlobalCommon.tempDevice.TripNumber)
                        data.isSelected = true;
                }
            }

            ViewModel.LieftRecordData = RightRecordData;
            // Shows filtered total over overall count. With 12 matching records out of 40,
            // whereRecords becomes "12/40".
            whereRecords = ViewModel.TotalCount + "/" + ViewModel.GetRecordCount();
            if (isloadRight)
                ViewModel.SetRightData(RightRecordData, whereRecords);
        }



        /// <summary>
        /// Finds the sibling DatabaseLeft view through the layout. This control's parent must be a
        /// Border inside a Grid that holds another Border named "DBLeft", and that Border's child
        /// must be a DatabaseLeft.
        /// </summary>
        private DatabaseLeftViewModel GetLeftViewModel()
        {
            // Null is returned only when uc is missing or its parent is not a Border. Past that
            // point, the direct casts throw InvalidCastException if the layout differs.
            if (this.uc == null)
                return null;
            Border rbo = this.uc.Parent as Border;
            if (rbo == null)
                return null;
            Grid gd = (Grid)rbo.Parent;
            rbo = (Border)gd.FindName("DBLeft");

            DatabaseLeft DBL = (DatabaseLeft)rbo.Child;
            // Null is returned when the DatabaseLeft's DataContext is not a DatabaseLeftViewModel.
            DatabaseLeftViewModel ViewModel = DBL.DataContext as DatabaseLeftViewModel;
            return ViewModel;
        }


        /// <summary>
        /// OverView温度历史视图图表的综合绑定
        /// </summary>
        private void SetBindOverViewGraph(List<ISuperDevice> devices)
        {
            // The X axis defaults to Date. The radio flags are checked in the order Date, elapsed
            // time, data points, so the first one that is set wins.
            int XAixsType = GraphHelper.XAxis.XAxisType.Date;
            bool IsIsVisible = true;
            bool IsCHVisible = true;
            if (DatetimeIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.Date;
            }
            else if (ElapsedtimeIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.ElapsedTime;
            }
            else if (DatepointsIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.DataPoints;
            }
            // With no devices the graph falls back to a Date axis, switches the Date option on,
            // and uses the single-record channel flags.
            if (devices == null)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.Date;
                DatetimeIsChecked = true;
                IsIsVisible = IsCH1Checked;
                IsCHVisible = IsCH2Checked;
            }
            else
            {
                // A non-null list must hold at least one device, because the single-device branch
                // below reads devices[0].
                if (devices.Count > 1)
                {
                    // Elapsed time is not used when several records are overlaid. It is switched
                    // to Date, and the Date option is checked so the UI matches the axis in use.
                    if (XAixsType == GraphHelper.XAxis.XAxisType.ElapsedTime)
                    {
                        XAixsType = GraphHelper.XAxis.XAxisType.Date;
                        DatetimeIsChecked = true;
                    }

                    // Overlaid records use the comparison channel checkboxes instead of the
                    // single-record ones.
                    IsIsVisible = IsComparisonCH1Checked;
                    IsCHVisible = IsComparisonCH2Checked;
                }
                else
                {
                    // The mark list is loaded only for a single device, before binding, so the
                    // graph receives MarkListCollection as it stands after that call.
                    GetMarkList(devices[0]);
                    IsIsVisible = IsCH1Checked;
                    IsCHVisible = IsCH2Checked;
                    // For FormType 1 while comparison mode is on, even one device uses the
                    // comparison channel flags.
                    if (FormType == 1 && GlobalCommon.IsCompare)
                    {
                        IsIsVisible = IsComparisonCH1Checked;
                        IsCHVisible = IsComparisonCH2Checked;
                    }
                }
            }

            GraphModels.BindOverViewGraph(devices, IsIsVisible, IsCHVisible, IsShowMarkerChecked,
                IsShowAlarmLineChecked, IsShowLimitLineLabelChecked, IsShowIdealRangeChecked, FormType, XAixsType, MarkListCollection.ToList());
        }


        /// <summary>
        /// Applies the same axis and channel rules as SetBindOverViewGraph without binding a graph.
        /// What persists afterwards is the forced Date option and the GetMarkList call for a single
        /// device.
        /// </summary>
        private void SetBindIsViewGraph(List<ISuperDevice> devices)
        {
            int XAixsType = GraphHelper.XAxis.XAxisType.Date;
            bool IsIsVisible = true;
            bool IsCHVisible = true;
            if (DatetimeIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.Date;
            }
            else if (ElapsedtimeIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.ElapsedTime;
            }
            else if (DatepointsIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.DataPoints;
            }
            if (devices == null)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.Date;
                DatetimeIsChecked = true;
                IsIsVisible = IsCH1Checked;
                IsCHVisible = IsCH2Checked;
            }
            else
            {
                if (devices.Count > 1)
                {
                    if (XAixsType == GraphHelper.XAxis.XAxisType.ElapsedTime)
                    {
                        XAixsType = GraphHelper.XAxis.XAxisType.Date;
                        DatetimeIsChecked = true;
                    }

                    IsIsVisible = IsComparisonCH1Checked;
                    IsCHVisible = IsComparisonCH2Checked;
                }
                else
                {
                    GetMarkList(devices[0]);
                    IsIsVisible = IsCH1Checked;
                    IsCHVisible = IsCH2Checked;
                    if (FormType == 1 && GlobalCommon.IsCompare)
                    {
                        IsIsVisible = IsComparisonCH1Checked;
                        IsCHVisible = IsComparisonCH2Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same axis and channel selection as SetBindIsViewGraph. Apart from switching the
        /// Date option on and loading marks for a single device, it changes nothing.
        /// </summary>
        private void SetBindIsCHViewGraph(List<ISuperDevice> devices)
        {
            int XAixsType = GraphHelper.XAxis.XAxisType.Date;
            bool IsIsVisible = true;
            bool IsCHVisible = true;
            if (DatetimeIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.Date;
            }
            else if (ElapsedtimeIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.ElapsedTime;
            }
            else if (DatepointsIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.DataPoints;
            }
            if (devices == null)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.Date;
                DatetimeIsChecked = true;
                IsIsVisible = IsCH1Checked;
                IsCHVisible = IsCH2Checked;
            }
            else
            {
                if (devices.Count > 1)
                {
                    if (XAixsType == GraphHelper.XAxis.XAxisType.ElapsedTime)
                    {
                        XAixsType = GraphHelper.XAxis.XAxisType.Date;
                        DatetimeIsChecked = true;
                    }

                    IsIsVisible = IsComparisonCH1Checked;
                    IsCHVisible = IsComparisonCH2Checked;
                }
                else
                {
                    GetMarkList(devices[0]);
                    IsIsVisible = IsCH1Checked;
                    IsCHVisible = IsCH2Checked;
                    if (FormType == 1 && GlobalCommon.IsCompare)
                    {
                        IsIsVisible = IsComparisonCH1Checked;
                        IsCHVisible = IsComparisonCH2Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Same selection steps again. With several devices and elapsed time chosen, it switches
        /// the Date option on, and with one device it loads that device's marks.
        /// </summary>
        private void SetBindChangeTimeGraph(List<ISuperDevice> devices)
        {
            int XAixsType = GraphHelper.XAxis.XAxisType.Date;
            bool IsIsVisible = true;
            bool IsCHVisible = true;
            if (DatetimeIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.Date;
            }
            else if (ElapsedtimeIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.ElapsedTime;
            }
            else if (DatepointsIsChecked)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.DataPoints;
            }
            if (devices == null)
            {
                XAixsType = GraphHelper.XAxis.XAxisType.Date;
                DatetimeIsChecked = true;
                IsIsVisible = IsCH1Checked;
                IsCHVisible = IsCH2Checked;
            }
            else
            {
                if (devices.Count > 1)
                {
                    if (XAixsType == GraphHelper.XAxis.XAxisType.ElapsedTime)
                    {
                        XAixsType = GraphHelper.XAxis.XAxisType.Date;
                        DatetimeIsChecked = true;
                    }

                    IsIsVisible = IsComparisonCH1Checked;
                    IsCHVisible = IsComparisonCH2Checked;
                }
                else
                {
                    GetMarkList(devices[0]);
                    IsIsVisible = IsCH1Checked;
                    IsCHVisible = IsCH2Checked;
                    if (FormType == 1 && GlobalCommon.IsCompare)
                    {
                        IsIsVisible = IsComparisonCH1Checked;
                        IsCHVisible = IsComparisonCH2Checked;
                    }
                }
            }
        }
        /// <summary>
        /// OverView温度历史视图图表的综合绑定
        /// </summary>
        private void SetBindOverViewGraph(List<ISuperDevice> devices, List<MarkList> markers, int XAixsType)
        {
            // Binds with the caller's axis type and markers, and always uses the single-record
            // channel flags. None of the comparison or elapsed-time adjustments apply here.
            GraphModels.BindOverViewGraph(devices, IsCH1Checked, IsCH2Checked, IsShowMarkerChecked,
                IsShowAlarmLineChecked, IsShowLimitLineLabelChecked, IsShowIdealRangeChecked, FormType, XAixsType, markers);
        }


        /// <summary>
        ///Save数据
        /// </summary>
        public bool SavaData()
        {
            // Returns true when nothing needs saving, so callers can treat skipped records as
            // successful.
            bool isSuccess = false;
            // Nothing is saved when no record is loaded or its tempList holds no readings.
            if (Device == null || Device.tempList.Count == 0)
                return isSuccess = true;

            ISuperDevice temp = null;

            // IsSave of -1 marks a record that is never saved.
            if (Device.IsSave == -1)
                return isSuccess = true;

            if (Device.IsNewDevice)
            {
                // A new device is skipped when RunStatus is 0, 1, 2, 3, 7 or 9. Only other status
                // values go on to be stored.
                if (!(Device.RunStatus != 0 && Device.RunStatus != 1 && Device.RunStatus != 2 && Device.RunStatus != 3 && Device.RunStatus != 9) || (Device.RunStatus == 7))
                    return isSuccess = true;
            }
            else
            {
                // An existing device is skipped only for RunStatus 0 or 1.
                if (Device.RunStatus == 0 || Device.RunStatus == 1)
                    return isSuccess = true;
            }

            temp = Device;
            // IsSave 0 inserts a new record. Any other value updates the stored report, unless
            // that report row has gone missing, in which case the record is re-inserted.
            if (temp.IsSave == 0)
            {
                isSuccess = SaveNewData(temp);
            }
            else
            {
                TempCentre.Model.ReportEditor Report = report.GetData(temp);
                TempCentre.BLL.ReportEditor reBLL = new TempCentre.BLL.ReportEditor();
                if (reBLL.HasTheModel(Report))
                    isSuccess = SaveChange(temp);
                else
                    isSuccess = SaveNewForDeletedData(temp);
            }

            return isSuccess;
        }


        /// <summary>
        /// Import数据保存(Tps格式)
        /// </summary>
        public bool SaveImportTPS(ISuperDevice Tag, List<DigitalSignature> Signaturelist, TempCentre.Model.ReportEditor editor, List<MarkList> markList, TempCentreMessageBoxType boxType)
        {
            // Uses the same IsSave and RunStatus screening as SavaData, returning true for skipped
            // records. The chosen boxType then decides whether the import is added under a new
            // trip number, overwrites the existing record, or is added as is.
            bool isSuccess = false;

            if (Tag.IsSave == -1)
                return true;

            if (Tag.IsNewDevice)
            {
                if (!(Tag.RunStatus != 0 && Tag.RunStatus != 1 && Tag.RunStatus != 2 && Tag.RunStatus != 3 && Tag.RunStatus != 9) || (Tag.RunStatus == 7))
                    return isSuccess = true;
            }
            else
            {
                if (Tag.RunStatus == 0 || Tag.RunStatus == 1)
                    return isSuccess = true;
            }

            // Tag is used above before this null test, so in practice the test is always true.
            string strTripNumber = Tag.TripNumber;
            if (Tag != null)
            {
                Device data = new Device();
                // FirstButtonAnother keeps both records. The import gets a new record name and a
                // renumbered trip number.
                if (boxType == TempCentreMessageBoxType.FirstButtonAnother)
                {
                    int count = 0;
                    Tag.RecordName = data.GetDeviceRecordName(Tag.SerialNumber, Tag.TripNumber, Tag.RecordName, false);
                    // A trip number containing "_X" keeps the part before it and appends the
                    // returned count. For example, "T5_X2" with count 3 becomes "T5_X3".
                    if (Tag.TripNumber.IndexOf("_X") > -1)
                    {
                        count = data.GetDeviceInfoNumber(Tag.SerialNumber, Tag.TripNumber);
                        Tag.TripNumber = Tag.TripNumber.Substring(0, Tag.TripNumber.IndexOf("_X")) + "_X" + count;
                    }
                    else
                    {
                        // Otherwise the count goes in brackets, replacing any existing bracket
                        // suffix. For example, "T5" with count 2 becomes "T5(2)", and "T5(1)" with
                        // count 2 becomes "T5(2)".
                        count = data.GetDeviceRenameNumber(Tag.SerialNumber, Tag.TripNumber);
                        if (Tag.TripNumber.IndexOf("(") > -1)
                        {
                            Tag.TripNumber = Tag.TripNumber.Substring(0, Tag.TripNumber.IndexOf("(")) + "(" + count + ")";
                        }
                        else
                        {
                            Tag.TripNumber = Tag.TripNumber + "(" + count + ")";
                        }
                    }
                    // Marks and signatures get new 32-character GUID ids (format "N", no hyphens)
                    // and the new trip number, so they cannot collide with the rows of the record
                    // being kept.
                    if (markList != null)
                        markList.ForEach(P =>
                        {
                            P.MarkID = Guid.NewGuid().ToString("N");
                            P.TN = Tag.TripNumber;
                        });

                    // Signaturelist is used without a null check, so TPS imports must always
                    // supply a list.
                    Signaturelist.ForEach(P => { P.SignatureID = Guid.NewGuid().ToString("N"); P.TN = Tag.TripNumber; });
                    isSuccess = data.SaveAddRecord(GenerateImportDevice(Tag), GenerateImportAlarmConfig(Tag), Signaturelist, GenerateImportLogConfigObject(Tag), editor, GenerateImportPointInfo(Tag), markList);
                    if (isSuccess)
                    {
                        OperationLog opLog = new OperationLog();
                        opLog.InsertImportRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                    }
                }
                else if (boxType == TempCentreMessageBoxType.Three)
                {
                    isSuccess = data.SavaOverlapRecord(GenerateDevice(Tag, true), GenerateAlarmConfig(Tag), Signaturelist,
                        GenerateLogConfigObject(Tag), editor, GeneratePointInfo(Tag), markList);
                    if (isSuccess)
                    {
                        OperationLog opLog = new OperationLog();
                        opLog.InsertImportRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                    }
                }
                else
                {
                    // Any other box type adds the record under its original trip number.
                    isSuccess = data.SaveAddRecord(GenerateDevice(Tag, true), GenerateAlarmConfig(Tag), Signaturelist, GenerateLogConfigObject(Tag), editor, GeneratePointInfo(Tag), markList);
                    if (isSuccess)
                    {
                        OperationLog opLog = new OperationLog();
                        opLog.InsertImportRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                    }
                }

            }
            return isSuccess;
        }

        public bool SaveImportPDF(ISuperDevice Tag, TempCentreMessageBoxType boxType)
        {
            bool isSuccess = false;

            if (Tag.IsSave == -1)
                return true;

            // Applies the same screening as SaveImportTPS. A PDF import carries no marks or
            // signatures, so these are rebuilt from the database when they are needed.
            if (Tag.IsNewDevice)
            {
                if (!(Tag.RunStatus != 0 && Tag.RunStatus != 1 && Tag.RunStatus != 2 && Tag.RunStatus != 3 && Tag.RunStatus != 9) || (Tag.RunStatus == 7))
                    return isSuccess = true;
            }
            else
            {
                if (Tag.RunStatus == 0 || Tag.RunStatus == 1)
                    return isSuccess = true;
            }

            // The original trip number is kept so that marks and signatures can be looked up under
            // the stored record before the rename.
            string strTripNumber = Tag.TripNumber;
            List<MarkList> markList = null;
            List<DigitalSignature> Signaturelist = null;
            if (Tag != null)
            {
    
                Device data = new Device();
                if (boxType == TempCentreMessageBoxType.FirstButtonAnother)
                {
                    int count = 0;
                    Tag.RecordName = data.GetDeviceRecordName(Tag.SerialNumber, Tag.TripNumber, Tag.RecordName, false);
                    if (Tag.TripNumber.IndexOf("_X") > -1)
                    {
                        count = data.GetDeviceInfoNumber(Tag.SerialNumber, Tag.TripNumber);
                        // Unlike the TPS path, the PDF path adds 1 to the returned count. For
                        // example, "T5_X2" with count 3 becomes "T5_X4".
                        Tag.TripNumber = Tag.TripNumber.Substring(0, Tag.TripNumber.IndexOf("_X")) + "_X" + (count + 1);
                    }
                    else
                    {
                        count = data.GetDeviceRenameNumber(Tag.SerialNumber, Tag.TripNumber);
                        if (Tag.TripNumber.IndexOf("(") > -1)
                        {
                            Tag.TripNumber = Tag.TripNumber.Substring(0, Tag.TripNumber.IndexOf("(")) + "(" + count + ")";
                        }
                        else
                        {
                            Tag.TripNumber = Tag.TripNumber + "(" + count + ")";
                        }
                    }


                    // Copies the existing record's marks and signatures, then re-keys them with
                    // new ids and the renamed trip number.
                    markList = GenerateMarkList(Tag, strTripNumber);
                    markList.ForEach(P =>
                    {
                        P.MarkID = Guid.NewGuid().ToString("N");
                        P.TN = Tag.TripNumber;
                    });

                    Signaturelist = GenerateDigitalSignature(Tag.SerialNumber, strTripNumber);
                    Signaturelist.ForEach(P => { P.SignatureID = Guid.NewGuid().ToString("N"); P.TN = Tag.TripNumber; });
                    isSuccess = data.SaveAddRecord(GenerateImportDevice(Tag), GenerateImportAlarmConfig(Tag), Signaturelist, GenerateImportLogConfigObject(Tag), report.GetData(Tag, false), GenerateImportPointInfo(Tag), markList);
                    if (isSuccess)
                    {
                        OperationLog opLog = new OperationLog();
                        opLog.InsertImportRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                    }
                }
                else if (boxType == TempCentreMessageBoxType.Three)
                {
                    // An overwrite reuses the marks and signatures stored under the same trip
                    // number.
                    Signaturelist = GenerateDigitalSignature(Tag.SerialNumber, strTripNumber);
                    markList = GenerateMarkList(Tag, strTripNumber);
                    isSuccess = data.SavaOverlapRecord(GenerateDevice(Tag, true), GenerateAlarmConfig(Tag), Signaturelist,
                        GenerateLogConfigObject(Tag), report.GetData(Tag, false), GeneratePointInfo(Tag), markList);
                    if (isSuccess)
                        if (isSuccess)
                        {
                            OperationLog opLog = new OperationLog();
                            opLog.InsertImportRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                        }
                }
                else
                {
                    // In this branch markList and Signaturelist are still null when they are
                    // passed to SaveAddRecord.
                    isSuccess = data.SaveAddRecord(GenerateDevice(Tag, true), GenerateAlarmConfig(Tag), Signaturelist, GenerateLogConfigObject(Tag), report.GetData(Tag, false), GeneratePointInfo(Tag), markList);
                    if (isSuccess)
                    {
                        OperationLog opLog = new OperationLog();
                        opLog.InsertImportRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                    }
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Updates the report editor row for a record that has already been saved, and logs a
        /// comment change only when the comments actually differ. AfterChangeSave is always called
        /// afterwards with the outcome.
        /// </summary>
        private bool SaveChange(ISuperDevice SuperDevice)
        {
            bool isSuccess = false;

            // The new report values come from the report part. The old ones are read from the
            // database by serial and trip.
            TempCentre.Model.ReportEditor editorNew = report.GetData(SuperDevice);
            TempCentre.BLL.ReportEditor reBLL = new TempCentre.BLL.ReportEditor();
            TempCentre.Model.ReportEditor editorOld = reBLL.GetModel(SuperDevice.SerialNumber, SuperDevice.TripNumber);

            bool isChange = false;
            // isChange tells Update whether the title changed. A missing stored row counts as a
            // change.
            if (editorOld != null)
            {
                if (editorOld.ReportTitle != editorNew.ReportTitle)
                    isChange = true;
            }
            else
                isChange = true;


            Device device = new Device();
            TempCentre.BLL.ReportEditor editor = new TempCentre.BLL.ReportEditor();
            // The record key is serial and trip joined by "_". For example, serial "A100" with
            // trip "7" gives "A100_7".
            isSuccess = editor.Update(GlobalCommon.User, SuperDevice.SerialNumber + "_" + SuperDevice.TripNumber, editorNew, isChange);
            if (isSuccess)
            {
                // A first save always logs the comments. Later saves log them only when the text
                // differs from the stored row.
                if (editorOld == null)
                {
                    OperationLog opLog = new OperationLog();
                    opLog.InsertEditCommentLog(GlobalCommon.User.Account, SuperDevice.SerialNumber + "_" + SuperDevice.TripNumber, editorNew.Comments);
                }
                else
                {
                    if (editorOld.Comments != editorNew.Comments)
                    {
                        OperationLog opLog = new OperationLog();
                        opLog.InsertEditCommentLog(GlobalCommon.User.Account, SuperDevice.SerialNumber + "_" + SuperDevice.TripNumber, editorNew.Comments);
                    }
                }
            }

            // Runs after both success and failure, so the follow-up step always learns the result.
            AfterChangeSave(isSuccess, SuperDevice.SerialNumber + "_" + SuperDevice.TripNumber);

            return isSuccess;
        }

    }
}
