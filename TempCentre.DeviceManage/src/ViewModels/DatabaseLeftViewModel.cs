/*
 * Drives the left-hand history list of stored logger trips: it turns the three status check boxes,
 * the search text and a date preset into a SQL where fragment, loads the matching rows through the
 * BLL history record class, and flags the row shown on the right or the rows in the comparison
 * set. Grid commands open a record, delete it, rename it, add it to or remove it from a comparison
 * of at most 50 devices, and export one or many records as TPS, Excel, PDF or text. GetDevice
 * rebuilds a live device object from the device, log configuration, alarm and point tables for one
 * serial and trip number pair, and every open, compare and export path goes through it. The right
 * panel's view model is found by walking up from the stored user control on its dispatcher. Shared
 * state lives in GlobalCommon (tempDevice for single view, Devicelist and IsCompare for
 * comparison), and the isModify flag stops requeries while code sets several filter properties in
 * a row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using TempCentre.DeviceManage.Parts;
using TempCentre.Model;

using TempCentre.BLL;
using System.Windows.Input;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using System.Windows.Controls;

using DordaRelCommon;
using System.IO;
using Microsoft.Win32;
using TempCentre.DeviceManage.GraphHelper;
using ElroTia;
using C1.WPF.FlexGrid;
using System.Windows.Controls.Primitives;


using System.Windows.Forms;
using TempCentre.DeviceManage.ReportService;
using System.Windows.Threading;
using TempCentre.DeviceManage.Models;
using DordaRelCommon.Localization;

using HistoryRecordData = TempCentre.Model.HistoryRecordData;
using LogConfig = TempCentre.Model.LogConfig;
using AlarmConfig = TempCentre.Model.AlarmConfig;
using PointInfo = TempCentre.Model.PointInfo;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// 历史查询左侧视图
    /// </summary>
    public class DatabaseLeftViewModel : NotificationObject
    {
        #region 属性
        /// <summary>
        /// Page text for binding; no code in this class assigns it, so it only changes through the
        /// setter from outside.
        /// </summary>
        private string _StrPage;
        /// <summary>
        /// 页码
        /// </summary>
        public string StrPage
        {
            get
            {
                return _StrPage;
            }
            set
            {
                _StrPage = value;
                RaisePropertyChanged("StrPage");
            }
        }


        /// <summary>
        /// Counter text in the form "shown/total", built by concatenating two counts; for example
        /// 12 loaded rows out of 40 records gives "12/40".
        /// </summary>
        private string _whereRecords = "";
        /// <summary>
        /// 当前查询的结果
        /// </summary>
        public string whereRecords
        {
            get
            {
                return _whereRecords;
            }
            set
            {
                _whereRecords = value;
                RaisePropertyChanged("whereRecords");
            }
        }


        /// <summary>
        /// All three status boxes start checked, and with all three checked GetQuerySQL appends no
        /// status clause, so the first load lists every status.
        /// </summary>
        private bool _OKChecked = true;
        ///<summary>
        /// OK
        /// </summary>
        public bool OKChecked
        {
            get
            {
                return _OKChecked;
            }
            set
            {
                _OKChecked = value;
                // While isModify is true, toggling a box rebuilds the query and reloads the grid
                // without pushing rows to the right panel; reset code turns isModify off first, so
                // setting all three boxes in a row costs no queries.
                if (isModify)
                    GetChangData(false);
                RaisePropertyChanged("OKChecked");
            }
        }


        private bool _AlarmChecked = true;
        /// <summary>
        ///Alarm
        /// </summary>
        public bool AlarmChecked
        {
            get
            {
                return _AlarmChecked;
            }
            set
            {
                _AlarmChecked = value;
                // GetChangData reads all three flags together when it builds the clause, so the
                // order in which boxes are toggled does not change the final where fragment.
                if (isModify)
                    GetChangData(false);
                RaisePropertyChanged("AlarmChecked");
            }
        }

        private bool _NoAlarmSettingChecked = true;
        /// <summary>
        /// NoAlarmSetting
        /// </summary>
        public bool NoAlarmSettingChecked
        {
            get
            {
                return _NoAlarmSettingChecked;
            }
            set
            {
                _NoAlarmSettingChecked = value;
                // Clearing the last checked box makes GetQuerySQL append 1<>1, so the reload
                // returns no rows rather than failing.
                if (isModify)
                    GetChangData(false);
                RaisePropertyChanged("NoAlarmSettingChecked");
            }
        }


        /// <summary>
        /// Preset list for the period combo box. Each ID is the key that GetQuerySQL switches on:
        /// IDs 0 to 4 move the start back by 7, 15, 30, 60 or 180 days, ID 5 by one year, and ID 6
        /// takes the start from the stored date range. Display names are read from theme resources
        /// once, when the view model is built.
        /// </summary>
        private List<ComboBoxSource> _LastTimeFormat = new List<ComboBoxSource>() { 
            new ComboBoxSource(){ID =0 ,Name =ThemResExt.GetThemeRes("Rightdata", "Str7Days").ToString() },
             new ComboBoxSource(){ID =1,Name = ThemResExt.GetThemeRes("Rightdata", "Str15Days").ToString() },
               new ComboBoxSource(){ID =2 ,Name = ThemResExt.GetThemeRes("Rightdata", "Str30Days").ToString() },
                 new ComboBoxSource(){ID =3 ,Name = ThemResExt.GetThemeRes("Rightdata", "Str60Days").ToString()},
                   new ComboBoxSource(){ID =4 ,Name = ThemResExt.GetThemeRes("Rightdata", "Str180Days").ToString() },
                     new ComboBoxSource(){ID =5 ,Name = ThemResExt.GetThemeRes("Rightdata", "Str1Year").ToString() },
                       new ComboBoxSource(){ID =6 ,Name = ThemResExt.GetThemeRes("Rightdata", "StrAll").ToString() }};
        /// <summary>
        /// 搜索时间List
        /// </summary>
        public List<ComboBoxSource> LastTimeFormat
        {
            get
            {
                return _LastTimeFormat;
            }
            set
            {
                _LastTimeFormat = value;
                RaisePropertyChanged("LastTimeFormat");
            }
        }


        /// <summary>
        /// Null until CleaSelectData or OnLoadedData selects the ID 6 entry; while it is null,
        /// GetQuerySQL leaves the date pickers as they are.
        /// </summary>
        private ComboBoxSource _SelectedTimeCondition;

        /// <summary>
        /// 搜索条件选中的时间
        /// </summary>
        public ComboBoxSource SelectedTimeCondition
        {
            get
            {
                return _SelectedTimeCondition;
            }
            set
            {
                _SelectedTimeCondition = value;

                // Setting the preset only notifies; the list is reloaded when
                // LastTimeSelectionChanged runs GetChangData, which applies the preset to the
                // dates through GetQuerySQL.
                RaisePropertyChanged("SelectedTimeCondition");
            }
        }
        private void GetChangData(bool isloadRight)
        {
            // Rebuilds the where fragment from the search text, status boxes and date preset,
            // reloads the grid, and flags the row that matches GlobalCommon.tempDevice; with
            // isloadRight true it also pushes rows and counter to the right panel. Unlike
            // ChangData, this path matches the search text against RecordName only.
            if (StrQuery != "")
            {
                // Doubling single quotes keeps the search text inside the SQL string literal; a
                // search for ab'c becomes RecordName like '%ab''c%'.
                string query = (StrQuery ?? "").Replace("'", "''");
                strQuerySQL = GetQuerySQL(" RecordName like '%" + query + "%' ");
            }
            else
            {
                // An empty search uses the always-true 1=1 so GetQuerySQL can append its " and
                // ..." clauses without a special case.
                strQuerySQL = GetQuerySQL(" 1=1 ");
            }
            // GetData sends the date pickers as the condition's Start and End, and GetQuerySQL has
            // just moved them to the selected preset range.
            var llist = GetData();
            if (GlobalCommon.tempDevice != null)
            {
                // Only the single-view device is matched here; rows in a comparison set are not
                // re-flagged by this path.
                foreach (var d in llist)
                {
                    d.isSelected = false;
                    if (d.SerialNum == GlobalCommon.tempDevice.SerialNumber && d.TripNum == GlobalCommon.tempDevice.TripNumber)
                        d.isSelected = true;

                }
            }

            LieftRecordData = llist;
            // Counter is rows loaded over TotalCount, which OnLoadedData sets to the unfiltered
            // record count; 8 matching rows out of 40 records reads "8/40".
            whereRecords = LieftRecordData.Count + "/" + TotalCount;
            if (isloadRight)
                SetRightData(llist, whereRecords);
        }



        /// <summary>
        /// Grid source. Commands replace the whole collection instead of editing it, so the
        /// setter's notification makes the grid re-read every row, including isSelected flags
        /// changed in place.
        /// </summary>
        private ObservableCollection<HistoryRecordData> _RecordData = new ObservableCollection<HistoryRecordData>();
        /// <summary>
        /// 查询总数据
        /// </summary>
        public ObservableCollection<HistoryRecordData> LieftRecordData
        {
            get
            {
                return _RecordData;
            }
            set
            {
                _RecordData = value;

                RaisePropertyChanged("LieftRecordData");
            }
        }


        private SortedStatus _CurrentSort;
        /// <summary>
        /// 排序列表筛选条件
        /// </summary>
        public SortedStatus CurrentSort
        {
            get
            {
                return _CurrentSort;
            }
            set
            {
                // The equality check skips the notification when the same sort object, or null
                // again, is assigned, as CleaSelectData does on each reset.
                if (_CurrentSort != value)
                {
                    _CurrentSort = value;
                    RaisePropertyChanged(() => CurrentSort);
                }
            }
        }

        private SortedStatus _CurrentSortPop;
        /// <summary>
        /// 排序列表筛选条件（右键）
        /// </summary>
        public SortedStatus CurrentSortPop
        {
            get
            {
                return _CurrentSortPop;
            }
            set
            {
                if (_CurrentSortPop != value)
                {
                    _CurrentSortPop = value;
                    RaisePropertyChanged(() => CurrentSortPop);
                }
            }
        }


        /// <summary>
        /// 日期显示格式
        /// </summary>
        public string DataFormat
        {
            get
            {
                // Read from the global profile on every get, so a changed profile format is seen
                // on the next binding read; CustomFormatString below is copied only once.
                return GlobalCommon.GlobalProfile.DateTimeFormator;
            }
        }


        /// <summary>
        /// Defaults to one month back until OnLoadedData replaces it with the start of the stored
        /// date range.
        /// </summary>
        private DateTime _FromSelectedDate = DateTime.Now.AddMonths(-1);
        /// <summary>
        /// 搜索的开始时间
        /// </summary>
        public DateTime FromSelectedDate
        {
            get
            {
                return _FromSelectedDate;
            }
            set
            {
                _FromSelectedDate = value;

                RaisePropertyChanged("FromSelectedDate");
                // A date change requeries through ChangData, which takes the status boxes from the
                // right panel's view model; code that sets both dates turns isModify off first,
                // which avoids two reloads and keeps GetQuerySQL from re-entering ChangData.
                if (isModify)
                    ChangData();
            }
        }

        /// <summary>
        /// Copied from the profile when the view model is created; a later profile change reaches
        /// this property only if something sets it again.
        /// </summary>
        private string _CustomFormatString = GlobalCommon.GlobalProfile.DateTimeFormator;
        public string CustomFormatString
        {
            get
            {
                return _CustomFormatString;
            }
            set
            {
                _CustomFormatString = value;
                RaisePropertyChanged("CustomFormatString");
            }
        }
        private DateTime _ToSelectedDate = DateTime.Now;
        /// <summary>
        /// 搜索的结束时间
        /// </summary>
        public DateTime ToSelectedDate
        {
            get
            {
                return _ToSelectedDate;
            }
            set
            {
                _ToSelectedDate = value;

                RaisePropertyChanged("ToSelectedDate");
                if (isModify)
                    ChangData();
            }
        }


        private string _StrQuery = "";
        /// <summary>
        /// 检索条件
        /// </summary>
        public string StrQuery
        {
            get
            {
                return _StrQuery;
            }
            set
            {
                _StrQuery = value;
                RaisePropertyChanged("StrQuery");
                // Each change of the bound search text reloads through ChangData when isModify is
                // on, and that path matches RecordName, RecordNameID and DESCS, not only
                // RecordName.
                if (isModify)
                    ChangData();
            }
        }


        /// <summary>
        /// Collapsed while the expanded popup is open and made visible again when it closes, by
        /// ExpandDataCommand and SetExpandData.
        /// </summary>
        private System.Windows.Visibility _VisibilityClean = System.Windows.Visibility.Visible;
        /// <summary>
        /// 是否显示clean按钮
        /// </summary>
        public System.Windows.Visibility VisibilityClean
        {
            get
            {
                return _VisibilityClean;
            }
            set
            {
                _VisibilityClean = value;
                RaisePropertyChanged("VisibilityClean");
            }
        }


        /// <summary>
        /// Toggled by SearchSelectCommand and forced closed when the popup opens or SetExpandData
        /// runs, so the filter panel and the expanded grid are not open at the same time.
        /// </summary>
        private bool _SearchFilterIsOpen = false;

        /// <summary>
        /// 搜索筛选条件窗体加载关闭
        /// </summary>
        public bool SearchFilterIsOpen
        {
            get
            {
                return _SearchFilterIsOpen;
            }
            set
            {
                _SearchFilterIsOpen = value;

                RaisePropertyChanged("SearchFilterIsOpen");
            }
        }

        /// <summary>
        /// RecordName starts as the checked search field and CleaSelectData restores it; these
        /// three flags are stored and bound here, and neither query builder in this class reads
        /// them.
        /// </summary>
        private bool _IsCheckedRecordName = true;

        /// <summary>
        /// RecordName
        /// </summary>
        public bool IsCheckedRecordName
        {
            get
            {
                return _IsCheckedRecordName;
            }
            set
            {
                _IsCheckedRecordName = value;
                RaisePropertyChanged("IsCheckedRecordName");
            }
        }
        private bool _IsCheckedRecordID = false;

        /// <summary>
        /// RecordID
        /// </summary>
        public bool IsCheckedRecordID
        {
            get
            {
                return _IsCheckedRecordID;
            }
            set
            {
                _IsCheckedRecordID = value;

                RaisePropertyChanged("IsCheckedRecordID");
            }
        }
        private bool _IsCheckedTripDescription = false;

        /// <summary>
        /// TripDescription
        /// </summary>
        public bool IsCheckedTripDescription
        {
            get
            {
                return _IsCheckedTripDescription;
            }
            set
            {
                _IsCheckedTripDescription = value;

                RaisePropertyChanged("IsCheckedTripDescription");
            }
        }

        /// <summary>
        /// The four paging flags are written only by the CurrentPages setter, which recomputes all
        /// of them on each assignment.
        /// </summary>
        private bool _FirstEnabled;
        /// <summary>
        /// 第一页按钮是否启用
        /// </summary>
        public bool FirstEnabled
        {
            get
            {
                return _FirstEnabled;
            }
            set
            {
                _FirstEnabled = value;

                RaisePropertyChanged("FirstEnabled");
            }
        }

        private bool _PrevEnabled;
        /// <summary>
        /// 上一页按钮是否启用
        /// </summary>
        public bool PrevEnabled
        {
            get
            {
                return _PrevEnabled;
            }
            set
            {
                _PrevEnabled = value;

                RaisePropertyChanged("PrevEnabled");
            }
        }

        private bool _NextEnabled;
        /// <summary>
        /// 下一页按钮是否启用
        /// </summary>
        public bool NextEnabled
        {
            get
            {
                return _NextEnabled;
            }
            set
            {
                _NextEnabled = value;

                RaisePropertyChanged("NextEnabled");
            }
        }

        private bool _EndEnabled;
        /// <summary>
        /// 最后一页按钮是否启用
        /// </summary>
        public bool EndEnabled
        {
            get
            {
                return _EndEnabled;
            }
            set
            {
                _EndEnabled = value;

                RaisePropertyChanged("EndEnabled");
            }
        }

        /// <summary>
        /// The visibility flags from here on drive the items offered on right-click;
        /// MouseRightButtonDownCommandCommandExec sets them all to Visible and then collapses those
        /// that do not fit the selection and mode.
        /// </summary>
        private System.Windows.Visibility _ViewDataVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 查看数据按钮是否可用
        /// </summary>
        public System.Windows.Visibility ViewDataVisibility
        {
            get
            {
                return _ViewDataVisibility;
            }
            set
            {
                _ViewDataVisibility = value;
                RaisePropertyChanged("ViewDataVisibility");
            }
        }

        private System.Windows.Visibility _ExportDataVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 导出按钮是否可用
        /// </summary>
        public System.Windows.Visibility ExportDataVisibility
        {
            get
            {
                return _ExportDataVisibility;
            }
            set
            {
                _ExportDataVisibility = value;

                RaisePropertyChanged("ExportDataVisibility");
            }
        }


        private System.Windows.Visibility _ExportDataToTPSVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 导出tps按钮是否可用
        /// </summary>
        public System.Windows.Visibility ExportDataToTPSVisibility
        {
            get
            {
                return _ExportDataToTPSVisibility;
            }
            set
            {
                _ExportDataToTPSVisibility = value;

                RaisePropertyChanged("ExportDataToTPSVisibility");
            }
        }

        private System.Windows.Visibility _ExportDataToPDFVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 导出PDF按钮是否可用
        /// </summary>
        public System.Windows.Visibility ExportDataToPDFVisibility
        {
            get
            {
                return _ExportDataToPDFVisibility;
            }
            set
            {
                _ExportDataToPDFVisibility = value;
                RaisePropertyChanged("ExportDataToPDFVisibility");
            }
        }

        private System.Windows.Visibility _ExportDataToExcelVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 导出Excel按钮是否可用
        /// </summary>
        public System.Windows.Visibility ExportDataToExcelVisibility
        {
            get
            {
                return _ExportDataToExcelVisibility;
            }
            set
            {
                _ExportDataToExcelVisibility = value;

                RaisePropertyChanged("ExportDataToExcelVisibility");
            }
        }


        private System.Windows.Visibility _DeleDataVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 删除按钮是否可用
        /// </summary>
        public System.Windows.Visibility DeleDataVisibility
        {
            get
            {
                return _DeleDataVisibility;
            }
            set
            {
                _DeleDataVisibility = value;

                RaisePropertyChanged("DeleDataVisibility");
            }
        }

        private System.Windows.Visibility _ComparisonDataVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 数据比较按钮是否可用
        /// </summary>
        public System.Windows.Visibility ComparisonDataVisibility
        {
            get
            {
                return _ComparisonDataVisibility;
            }
            set
            {
                _ComparisonDataVisibility = value;

                RaisePropertyChanged("ComparisonDataVisibility");
            }
        }

        private System.Windows.Visibility _AddComparisonDataVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 增加数据比较按钮是否可用
        /// </summary>
        public System.Windows.Visibility AddComparisonDataVisibility
        {
            get
            {
                return _AddComparisonDataVisibility;
            }
            set
            {
                _AddComparisonDataVisibility = value;

                RaisePropertyChanged("AddComparisonDataVisibility");
            }
        }


        private System.Windows.Visibility _RemoveComparisonDataVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 移除数据比较按钮是否可用
        /// </summary>
        public System.Windows.Visibility RemoveComparisonDataVisibility
        {
            get
            {
                return _RemoveComparisonDataVisibility;
            }
            set
            {
                _RemoveComparisonDataVisibility = value;
                RaisePropertyChanged("RemoveComparisonDataVisibility");
            }
        }

        private System.Windows.Visibility _ExitComparisonDataVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 退出数据比较按钮是否可用
        /// </summary>
        public System.Windows.Visibility ExitComparisonDataVisibility
        {
            get
            {
                return _ExitComparisonDataVisibility;
            }
            set
            {
                _ExitComparisonDataVisibility = value;

                RaisePropertyChanged("ExitComparisonDataVisibility");
            }
        }

        private System.Windows.Visibility _EditRecordNameVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// RecordName编辑框是否可用
        /// </summary>
        public System.Windows.Visibility EditRecordNameVisibility
        {
            get
            {
                return _EditRecordNameVisibility;
            }
            set
            {
                _EditRecordNameVisibility = value;

                RaisePropertyChanged("EditRecordNameVisibility");
            }
        }

        /// <summary>
        /// AllCollapsed sets this together with the item flags when the right-click lands outside
        /// the grid or there is nothing to act on.
        /// </summary>
        private System.Windows.Visibility _AllVisibility = System.Windows.Visibility.Visible;
        /// <summary>
        /// 判断右键是否是全部收缩隐藏（当点击汇总时用到）
        /// </summary>
        public System.Windows.Visibility AllVisibility
        {
            get
            {
                return _AllVisibility;
            }
            set
            {
                _AllVisibility = value;

                RaisePropertyChanged("AllVisibility");
            }
        }

        #endregion  属性

        #region 变量

        private int _CurrentPages;
        public int CurrentPages
        {
            get
            {
                return _CurrentPages;
            }
            set
            {
                // Every paging button starts enabled and is then disabled by position. Trace with
                // TotalPages 5: value 1 disables First and Prev; value 5 disables Next and End;
                // value 3 keeps all four; value 7 re-enters the setter with 5, and the outer store
                // is skipped because 7 exceeds TotalPages.
                FirstEnabled = true;
                EndEnabled = true;
                NextEnabled = true;
                PrevEnabled = true;
                // A single page disables all four buttons whatever value is assigned.
                if (TotalPages == 1)
                {
                    FirstEnabled = false;
                    PrevEnabled = false;
                    NextEnabled = false;
                    EndEnabled = false;
                }
                else
                {

                    if (value == 1)
                    {
                        FirstEnabled = false;
                        PrevEnabled = false;
                    }
                    else if (value == TotalPages)
                    {
                        NextEnabled = false;
                        EndEnabled = false;
                    }

                    else if (value > TotalPages)
                    {
                        // Clamping works by recursion: the inner call stores TotalPages and raises
                        // its notification, then the outer call raises a second one without
                        // storing.
                        CurrentPages = TotalPages;
                    }

                    else
                    {
                        FirstEnabled = true;
                        PrevEnabled = true;
                        NextEnabled = true;
                        EndEnabled = true;
                    }
                }

                // Values above TotalPages never reach the field; with TotalPages 0, assigning 0
                // passes this check, and the value == TotalPages branch has already disabled Next
                // and End while First and Prev stay enabled.
                if (value <= TotalPages)
                    _CurrentPages = value;
                RaisePropertyChanged("CurrentPages");
            }
        }
        public int TotalPages { get; set; }

        public int TotalCount { get; set; }

        public int PageSize { get; set; }


        /// <summary>
        /// Re-entrancy switch: while false, the filter and date setters store values without
        /// requerying. GetQuerySQL turns it off while it assigns dates and back on before
        /// returning, so it is true on exit whatever it was on entry, and callers needing
        /// suppression must call GetQuerySQL outside their own false window.
        /// </summary>
        private bool isModify = true;


        /// <summary>
        /// Set when a record is opened by double-click and cleared when comparison is exited; it
        /// lets the right-click menu appear even when the grid has no selected row.
        /// </summary>
        private bool Dbselected = false;

        private string _strQuerySQL = "";
        /// <summary>
        /// Where fragment handed to the BLL paged query; each query path overwrites it before
        /// calling GetData.
        /// </summary>
        public string strQuerySQL
        {
            get
            {
                return _strQuerySQL;
            }
            set
            {
                _strQuerySQL = value;
            }
        }

        /// <summary>
        /// One BLL instance shared by GetData's paged query and GetRecordCount; the other methods
        /// create their own BLL objects per call.
        /// </summary>
        BLL.HistoryRecordData recordData = new BLL.HistoryRecordData();

        #endregion
        /// <summary>
        /// 历史查询列表页面视图模型
        /// </summary>
        public DatabaseLeftViewModel()
        {
            // Only this command is created in the constructor; the others are built on first get
            // and the same cached instance is returned afterwards.
            MouseRightButtonDownCommand = new DelegateCommand<System.Windows.RoutedEventArgs>(MouseRightButtonDownCommandCommandExec);
        }

        #region 事件绑定

        private ICommand _SearchSelectCommand;


        public ICommand SearchSelectCommand
        {
            get
            {
                if (_SearchSelectCommand == null)
                {
                    // Each invocation flips the filter panel between open and closed.
                    _SearchSelectCommand = new DelegateCommand(() =>
                    {
                        if (SearchFilterIsOpen)
                        {
                            SearchFilterIsOpen = false;
                        }
                        else
                        {
                            SearchFilterIsOpen = true;
                        }
                    });

                }
                return _SearchSelectCommand;
            }
        }
        private ICommand _SearchCheckedCommand;
        /// <summary>
        /// 搜索筛选条件选择
        /// </summary>
        public ICommand SearchCheckedCommand
        {
            get
            {
                if (_SearchCheckedCommand == null)
                {
                    _SearchCheckedCommand = new DelegateCommand(() =>
                    {
                        // A click on a search-field box reloads through ChangData unless a reset
                        // has isModify switched off.
                        if (isModify)
                            ChangData();
                    });
                }
                return _SearchCheckedCommand;
            }
        }
        private ICommand _ExpandDataCommand;
        /// <summary>
        /// 弹出或关闭右侧 expander
        /// </summary>
        public ICommand ExpandDataCommand
        {
            get
            {
                if (_ExpandDataCommand == null)
                    _ExpandDataCommand = new DelegateCommand<System.Windows.Controls.UserControl>((UserControl UC) =>
                    {

                        // Walks the layout by hand: the control's parent Border, that Border's
                        // Grid, the Border named DBRight inside it, and its Rightdata child; the
                        // direct casts assume exactly this nesting.
                        Border obj = UC.Parent as Border;

                        Grid g = (Grid)obj.Parent;
                        obj = (Border)g.FindName("DBRight");
                        Rightdata rd = (Rightdata)obj.Child;
                        Canvas c = (Canvas)rd.FindName("Tabular");
                        // The Tabular canvas on the right panel is hidden on every toggle, whether
                        // the popup is opening or closing.
                        c.Visibility = System.Windows.Visibility.Hidden;


                        Button btn = UC.FindName("ExpandImage") as Button;
                        Popup pop = (Popup)UC.FindName("pop");
                        RightdataViewModel ViewModel = rd.DataContext as RightdataViewModel;

                        C1FlexGrid lvPopup = UC.FindName("flexGridPop") as C1FlexGrid;
                        C1FlexGrid lv = UC.FindName("flexGrid") as C1FlexGrid;

                        // Open popup: restore the expand style, close it and show the clean button
                        // again. Closed popup: switch to the collapse style, open it, close the
                        // filter panel and hide the clean button.
                        if (pop.IsOpen)
                        {
                            btn.Style = UC.FindResource("ExpandBtn") as Style;
                            pop.IsOpen = false;
                            VisibilityClean = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            btn.Style = UC.FindResource("CollapseBtn") as Style;
                            pop.IsOpen = true;
                            SearchFilterIsOpen = false;
                            VisibilityClean = System.Windows.Visibility.Collapsed;
                        }
                    });

                return _ExpandDataCommand;

            }

        }

        private ICommand _LastTimeSelectionChanged;

        public ICommand LastTimeSelectionChanged
        {
            get
            {

                if (_LastTimeSelectionChanged == null)

                    _LastTimeSelectionChanged = new DelegateCommand(() =>
                    {
                        // A new period preset reloads the list; GetQuerySQL inside GetChangData
                        // moves the date pickers to the preset range before GetData reads them.
                        GetChangData(false);
                    });
                return _LastTimeSelectionChanged;
            }

        }
        private ICommand _CleanDataCommand;


        public ICommand CleanDataCommand
        {
            get
            {
                if (_CleanDataCommand == null)
                    _CleanDataCommand = new DelegateCommand<System.Windows.Controls.UserControl>((UserControl UC) =>
                    {
                        CleaSelectData();
                    });

                return _CleanDataCommand;

            }

        }
        public void CleaSelectData()
        {
            // Resets every filter to its default and reloads. isModify is off while the status
            // boxes, sorts and preset change, so none of their setters requery; the preset becomes
            // the ID 6 entry.
            isModify = false;
            OKChecked = true;
            AlarmChecked = true;
            NoAlarmSettingChecked = true;
            CurrentSort = null;
            CurrentSortPop = null;

            SelectedTimeCondition = _LastTimeFormat.Find(d => d.ID == 6);

            isModify = true;
            BLL.HistoryRecordData historyRecordData = new BLL.HistoryRecordData();

            // The total count and stored date range are read while isModify is on; only the two
            // date setters and the search text that follow need suppression.
            int allCount = GetRecordCount();
            List<DateTime> lastTime = historyRecordData.GetStartEndDate();

            isModify = false;
            // Index 1 of GetStartEndDate feeds the start picker and index 0 the end picker, the
            // same order OnLoadedData uses, so the list must hold at least two dates.
            FromSelectedDate = lastTime[1];

            StrQuery = "";
            IsCheckedRecordName = true;
            ToSelectedDate = lastTime[0];

            isModify = true;
            // Because the preset is now ID 6, GetQuerySQL sets the start from the stored range
            // again and the end to the current time, replacing the end date assigned just above.
            strQuerySQL = GetQuerySQL(" 1=1 ");
            // Page size is put back to 50, the same value OnLoadedCommand sets.
            PageSize = 50;
            LieftRecordData = GetData();
            // Counter here is TotalCount, last set by OnLoadedData, over the record count just
            // read.
            whereRecords = TotalCount + "/" + allCount;
            // In comparison mode every row whose serial and trip number pair appears in Devicelist
            // is flagged; otherwise only the row matching tempDevice is. Rows are reset to
            // unflagged before matching, so stale flags from an earlier selection do not survive.
            if (GlobalCommon.IsCompare)
            {
                foreach (var l in LieftRecordData)
                {
                    l.isSelected = false;
                    foreach (ISuperDevice d in GlobalCommon.Devicelist)
                    {
                        if (l.SerialNum == d.SerialNumber && l.TripNum == d.TripNumber)
                        {
                            l.isSelected = true;
                        }
                    }
                }
            }
            else
            {
                if (GlobalCommon.tempDevice != null)
                {
                    foreach (var d in LieftRecordData)
                    {
                        d.isSelected = false;
                        if (d.SerialNum == GlobalCommon.tempDevice.SerialNumber && d.TripNum == GlobalCommon.tempDevice.TripNumber)
                            d.isSelected = true;

                    }
                }
            }

            // Copying into a fresh collection and reassigning makes the LieftRecordData setter
            // notify, so the grid redraws the flags changed above.
            ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
            foreach (var d in LieftRecordData)
            {
                temp.Add(d);
            }
            LieftRecordData = temp;

        }

        private ICommand _OnLoadedCommand;
        /// <summary>
        /// 导航栏查询数据 Load事件
        /// </summary>
        public ICommand OnLoadedCommand
        {
            get
            {
                if (_OnLoadedCommand == null)
                {
                    _OnLoadedCommand = new DelegateCommand<System.Windows.Controls.UserControl>((UserControl UC) =>
                    {
                        // Stores the control so GetDataViewModel, ShowDBRinghtData and the
                        // dispatcher calls can reach the right panel; every command that touches
                        // the right panel depends on this load having run.
                        uc = UC;
                        PageSize = 50;
                        SetDateTimePickerDataFormat();
                        OnLoadedData();
                        C1FlexGrid flexgrid = uc.FindName("flexGrid") as C1FlexGrid;
                        // Clears the grid selection after the first load so no row appears chosen.
                        flexgrid.SelectedIndex = -1;
                    });
                }
                return _OnLoadedCommand;
            }
        }
        private UserControl uc;


        private ICommand _MouseDoubleClickCommand;
        /// <summary>
        /// 双击打开数据
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                if (_MouseDoubleClickCommand == null)
                {
                    _MouseDoubleClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Asks the right panel whether leaving its current record is allowed: a No
                        // answer still opens the new record but hides the cancel-trim control
                        // first, and Cancel stops the open.
                        var ViewModel = GetDataViewModel();
                        var result = ViewModel.DeviceManagerExitDialog(true);
                        if (result == System.Windows.Forms.DialogResult.No)
                        {
                            ViewModel.VisibilityCancelTrimData = Visibility.Collapsed;

                        }
                        if (result == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return;
                        }
                        // Opening a single record ends comparison mode and drops the comparison
                        // set.
                        if (GlobalCommon.IsCompare)
                        {
                            GlobalCommon.IsCompare = false;
                            GlobalCommon.Devicelist = null;
                        }


                        // Without a selected row nothing opens; the three checks cover index -1, a
                        // null selection list and an empty one.
                        if (lv.SelectedIndex == -1)//清空搜索结果
                            return;
                        if (lv.SelectedItems == null)
                            return;
                        if (lv.SelectedItems.Count == 0)
                            return;


                        HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;
                        // The device is built from the database before any row flag or tempDevice
                        // changes, so an exception from GetDevice leaves those as they were.
                        ISuperDevice Device = GetDevice(DataMode);

                        foreach (var d in LieftRecordData)
                        {
                            d.isSelected = false;
                            // Reference comparison: only the exact row object that was
                            // double-clicked gets the flag.
                            if (d == DataMode)
                                d.isSelected = true;

                        }

                        ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
                        foreach (var d in LieftRecordData)
                        {
                            temp.Add(d);
                        }
                        LieftRecordData = temp;


                        ShowDBRinghtData();

                        // tempDevice is what later reloads use to flag this row again, and
                        // Dbselected lets right-click offer the menu afterwards.
                        GlobalCommon.tempDevice = Device;
                        Dbselected = true;

                        // Dispatcher.Invoke runs these right panel updates synchronously on the
                        // control's thread; the panel leaves comparison mode and receives the
                        // single device.
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            ViewModel.IsCompare = false;
                            ViewModel.DataType = 0;
                            ViewModel.SetISuperDevice(Device, 1);
                        }));

                    });
                }
                return _MouseDoubleClickCommand;
            }
        }

        private void ShowDBRinghtData()
        {
            // Finds the hosting MainWindow by walking up from uc and switches its panels: the
            // empty placeholder collapses, the database right panel shows, and PDF export is
            // hidden while comparing.
            var MainWindow = UIHelper.FindVisualParent<Window>(uc) as MainWindow;
            var MainWindowViewModel = MainWindow.DataContext as MainWindowViewModel;

            MainWindowViewModel.VisibilityReadNull = Visibility.Collapsed;
            MainWindowViewModel.VisibilityDBRight = Visibility.Visible;

            if (GlobalCommon.IsCompare)
                MainWindowViewModel.VisibilityExportToPDF = Visibility.Collapsed;
            else
                MainWindowViewModel.VisibilityExportToPDF = Visibility.Visible;

        }
        private void ShowDBRightNull()
        {
            // Reverse of ShowDBRinghtData: shows the placeholder and hides the database right
            // panel, leaving the PDF export flag as it was.
            var MainWindow = UIHelper.FindVisualParent<Window>(uc) as MainWindow;
            var MainWindowViewModel = MainWindow.DataContext as MainWindowViewModel;

            MainWindowViewModel.VisibilityReadNull = Visibility.Visible;
            MainWindowViewModel.VisibilityDBRight = Visibility.Collapsed;


        }

        private ICommand _LoadedRowsCommand;
        /// <summary>
        /// 列表的LoadedRows事件
        /// </summary>
        public ICommand LoadedRowsCommand
        {
            get
            {
                if (_LoadedRowsCommand == null)
                {
                    _LoadedRowsCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                    });
                }
                return _LoadedRowsCommand;
            }
        }

        /// <summary>
        /// 右键按钮事件
        /// </summary>
        public ICommand MouseRightButtonDownCommand { get; set; }

        /// <summary>
        /// 右键按钮执行事件
        /// </summary>
        /// <param name="e"></param>
        private void MouseRightButtonDownCommandCommandExec(System.Windows.RoutedEventArgs e)
        {
            // Every item is made visible first, so each branch below only collapses items; without
            // this reset, items collapsed by an earlier right-click would stay hidden.
            ViewDataVisibility = System.Windows.Visibility.Visible;
            ExportDataVisibility = System.Windows.Visibility.Visible;
            DeleDataVisibility = System.Windows.Visibility.Visible;
            ComparisonDataVisibility = System.Windows.Visibility.Visible;
            AddComparisonDataVisibility = System.Windows.Visibility.Visible;
            RemoveComparisonDataVisibility = System.Windows.Visibility.Visible;
            ExitComparisonDataVisibility = System.Windows.Visibility.Visible;

            ExportDataToTPSVisibility = System.Windows.Visibility.Visible;
            ExportDataToPDFVisibility = System.Windows.Visibility.Visible;
            ExportDataToExcelVisibility = System.Windows.Visibility.Visible;
            AllVisibility = System.Windows.Visibility.Visible;
            EditRecordNameVisibility = Visibility.Visible;

            // Walks up from the clicked element to the nearest C1FlexGrid; a click outside any
            // grid collapses the whole menu.
            C1FlexGrid listbox = VisualUpwardSearch<C1FlexGrid>(e.OriginalSource as DependencyObject) as C1FlexGrid;

            if (listbox == null)
                AllCollapsed();
            else
            {
                // Focusing the grid and marking the routed event handled stops it from bubbling to
                // handlers further up.
                listbox.Focus();
                e.Handled = true;

                // No selection, no opened record and no comparison means there is nothing to act
                // on, so every item collapses.
                if (listbox.SelectedItems.Count == 0 && !Dbselected && !GlobalCommon.IsCompare)
                {
                    AllCollapsed();
                }
                else
                {
                    // In comparison mode view, delete, compare, export and rename are collapsed,
                    // leaving add, remove and exit comparison with the export sub-items.
                    if (GlobalCommon.IsCompare)
                    {
                        ViewDataVisibility = Visibility.Collapsed;
                        DeleDataVisibility = Visibility.Collapsed;
                        ComparisonDataVisibility = Visibility.Collapsed;
                        ExportDataVisibility = Visibility.Collapsed;
                        EditRecordNameVisibility = Visibility.Collapsed;
                    }
                    if (GlobalCommon.IsCompare)
                    {//比较模式有一个项是隐藏
                        ViewDataVisibility = Visibility.Collapsed;
                        DeleDataVisibility = Visibility.Collapsed;
                        ComparisonDataVisibility = Visibility.Collapsed;
                        ExportDataVisibility = Visibility.Collapsed;
                        EditRecordNameVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // Outside comparison, one selected row keeps view, export, delete, compare
                        // and rename but hides the three comparison-set items; any other count,
                        // including zero with an opened record, leaves only export, delete and
                        // compare.
                        if (listbox.SelectedItems.Count == 1)
                        {
                            AddComparisonDataVisibility = Visibility.Collapsed;
                            RemoveComparisonDataVisibility = Visibility.Collapsed;
                            ExitComparisonDataVisibility = Visibility.Collapsed;
                        }
                        else
                        {
                            ViewDataVisibility = Visibility.Collapsed;
                            RemoveComparisonDataVisibility = Visibility.Collapsed;
                            AddComparisonDataVisibility = Visibility.Collapsed;
                            ExitComparisonDataVisibility = Visibility.Collapsed;
                            EditRecordNameVisibility = Visibility.Collapsed;
                        }
                    }
                    // Delete stays visible only if the rules above left it visible and
                    // ISauthority("4") returns true; a false result collapses it in every case.
                    if (GlobalCommon.ISauthority("4"))
                    {
                        if (DeleDataVisibility == Visibility.Visible)
                        {
                            DeleDataVisibility = Visibility.Visible;
                        }
                        else
                        {
                            DeleDataVisibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        DeleDataVisibility = Visibility.Collapsed;
                    }


                }

            }
        }


        private ICommand _FirstMouseDownCommand;
        /// <summary>
        /// 第一页
        /// </summary>
        public ICommand FirstMouseDownCommand
        {
            get
            {
                if (_FirstMouseDownCommand == null)
                {
                    _FirstMouseDownCommand = new DelegateCommand(() =>
                    {

                    });

                }
                return _FirstMouseDownCommand;
            }
        }

        private ICommand _PrevMouseDownCommand;
        /// <summary>
        /// 上一页
        /// </summary>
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

        private ICommand _NextMouseDownCommand;
        /// <summary>
        /// 下一页
        /// </summary>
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

        private ICommand _EndMouseDownCommand;
        /// <summary>
        /// 最后一页
        /// </summary>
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

        private ICommand _ViewDataClickCommand;
        /// <summary>
        /// 查看数据
        /// </summary>
        public ICommand ViewDataClickCommand
        {
            get
            {
                if (_ViewDataClickCommand == null)
                {
                    _ViewDataClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Same flow as double-click with two differences: a No answer from the
                        // exit dialog stops here, and exactly one selected row is required,
                        // otherwise the view-data message is shown.
                        var ViewModel = GetDataViewModel();
                        if (ViewModel.DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;
                        if (GlobalCommon.IsCompare)
                        {
                            GlobalCommon.IsCompare = false;
                            GlobalCommon.Devicelist = null;
                        }
                        // Checked after comparison mode has been left, so a wrong selection count
                        // still ends any comparison in progress.
                        if (lv.SelectedItems.Count != 1)
                        {
                            System.Windows.MessageBox.Show(ThemResExt.GetThemeRes("DatabaseLeft", "ViewDataMessage").ToString());
                            return;
                        }

                        HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;
                        ISuperDevice Device = GetDevice(DataMode);


                        foreach (var d in LieftRecordData)
                        {
                            d.isSelected = false;
                            if (d == DataMode)
                                d.isSelected = true;

                        }

                        ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
                        foreach (var d in LieftRecordData)
                        {
                            temp.Add(d);
                        }
                        LieftRecordData = temp;
                        ShowDBRinghtData();
                        GlobalCommon.tempDevice = Device;
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            ViewModel.IsCompare = false;
                            ViewModel.DataType = 0;
                            ViewModel.SetISuperDevice(Device, 1);
                        }));

                    });
                }
                return _ViewDataClickCommand;
            }
        }



        private ICommand _ExportDataToTPSClickCommand;
        /// <summary>
        /// 导出Tps数据
        /// </summary>
        public ICommand ExportDataToTPSClickCommand
        {
            get
            {
                if (_ExportDataToTPSClickCommand == null)
                {
                    _ExportDataToTPSClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Outside comparison mode one selected row goes to the save-file export,
                        // and any other count, including zero, goes to the folder batch, where
                        // zero rows still opens the folder dialog and reports 0 files.
                        var ViewModel = GetDataViewModel();
                        if (ViewModel.DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;

                        if (GlobalCommon.IsCompare)
                        {
                        }
                        else
                        {
                            if (lv.SelectedItems.Count == 1)
                            {
                                HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;
                                ISuperDevice Device = GetDevice(DataMode);
                                ExportFile("tps", Device);
                            }
                            else
                            {
                                List<HistoryRecordData> list = new List<HistoryRecordData>();
                                foreach (var d in lv.SelectedItems)
                                {
                                    HistoryRecordData record = d as HistoryRecordData;
                                    list.Add(record);
                                }
                                ExportFile("tps", list);

                            }
                        }
                    });
                }
                return _ExportDataToTPSClickCommand;
            }
        }



        private ICommand _ExportDataToPDFClickCommand;
        /// <summary>
        /// 导出pdf数据
        /// </summary>
        public ICommand ExportDataToPDFClickCommand
        {
            get
            {
                if (_ExportDataToPDFClickCommand == null)
                {
                    _ExportDataToPDFClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // The "pdf" key selects PDFReportSingleExporter in both export paths, and
                        // it is given the signature list, report editor and event values along
                        // with the device and path.
                        var ViewModel = GetDataViewModel();
                        if (ViewModel.DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;

                        if (GlobalCommon.IsCompare)
                        {
                        }
                        else
                        {
                            if (lv.SelectedItems.Count == 1)
                            {
                                HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;
                                ISuperDevice Device = GetDevice(DataMode);
                                ExportFile("pdf", Device);
                            }
                            else
                            {
                                List<HistoryRecordData> list = new List<HistoryRecordData>();
                                foreach (var d in lv.SelectedItems)
                                {
                                    HistoryRecordData record = d as HistoryRecordData;
                                    list.Add(record);
                                }
                                ExportFile("pdf", list);
                            }
                        }
                    });
                }
                return _ExportDataToPDFClickCommand;
            }
        }
        private ICommand _ExportDataToTextClickCommand;
        /// <summary>
        /// 导出txt数据
        /// </summary>
        public ICommand ExportDataToTextClickCommand
        {
            get
            {
                if (_ExportDataToTextClickCommand == null)
                {
                    _ExportDataToTextClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // The "txt" key selects TextOutput, which receives only the device and the
                        // target path, with no signatures or events.
                        var ViewModel = GetDataViewModel();
                        if (ViewModel.DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;

                        if (GlobalCommon.IsCompare)
                        {
                        }
                        else
                        {
                            if (lv.SelectedItems.Count == 1)
                            {
                                HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;
                                ISuperDevice Device = GetDevice(DataMode);
                                ExportFile("txt", Device);
                            }
                            else
                            {
                                List<HistoryRecordData> list = new List<HistoryRecordData>();
                                foreach (var d in lv.SelectedItems)
                                {
                                    HistoryRecordData record = d as HistoryRecordData;
                                    list.Add(record);
                                }
                                ExportFile("txt", list);
                            }
                        }
                    });
                }
                return _ExportDataToTextClickCommand;
            }
        }
        private ICommand _ExportDataToExcelClickCommand;
        /// <summary>
        /// 导出excel数据
        /// </summary>
        public ICommand ExportDataToExcelClickCommand
        {
            get
            {
                if (_ExportDataToExcelClickCommand == null)
                {
                    _ExportDataToExcelClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // The "xls" key selects ExcelOutput, built with the device, the path and
                        // event values taken from the right panel, and the file is written with
                        // the .xls extension.
                        var ViewModel = GetDataViewModel();
                        if (ViewModel.DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;

                        if (GlobalCommon.IsCompare)
                        {
                        }
                        else
                        {
                            if (lv.SelectedItems.Count == 1)
                            {
                                HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;
                                ISuperDevice Device = GetDevice(DataMode);
                                ExportFile("xls", Device);

                            }
                            else
                            {
                                List<HistoryRecordData> list = new List<HistoryRecordData>();
                                foreach (var d in lv.SelectedItems)
                                {
                                    HistoryRecordData record = d as HistoryRecordData;
                                    list.Add(record);
                                }
                                ExportFile("xls", list);
                            }
                        }
                    });
                }
                return _ExportDataToExcelClickCommand;
            }
        }

        private ICommand _DeleDataClickCommand;
        /// <summary>
        /// 删除数据
        /// </summary>
        public ICommand DeleDataClickCommand
        {
            get
            {
                if (_DeleDataClickCommand == null)
                {
                    _DeleDataClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Nothing happens without a selection; the wait cursor is set before the
                        // confirmation box and cleared after it whether or not the user confirms.
                        if (lv.SelectedItems == null)
                            return;
                        if (lv.SelectedItems.Count == 0)
                            return;
                        lv.Cursor = System.Windows.Input.Cursors.Wait;
                        if (System.Windows.Forms.DialogResult.Yes == Utils.ShowMessageBox(ThemResExt.GetThemeRes("DatabaseLeft", "DelMessage").ToString(), MessageBoxIcon.Exclamation, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNo))
                        {
                            BLL.Device device = new BLL.Device();
                            bool isSelected = false;
                            // Each selected row is logged with the user's account and its record
                            // ID before its data is deleted by serial and trip number; isSelected
                            // records whether the row shown on the right is among them.
                            for (int i = 0; i < lv.SelectedItems.Count; i++)
                            {
                                HistoryRecordData record = lv.SelectedItems[i] as HistoryRecordData;
                                if (record.isSelected)
                                    isSelected = true;

                                BLL.OperationLog operationLog = new BLL.OperationLog();
                                operationLog.InsertDeleteRecordLog(GlobalCommon.User.Account, record.RecordNameID);
                                //删除数据
                                device.DelRecord(record.SerialNum, record.TripNum);

                            }
                            // Reload after the deletes resets the dates to the stored range,
                            // applies the ID 6 preset and flags selections again.
                            OnLoadedData();

                            // When the displayed record was deleted, tempDevice is cleared and the
                            // right panel receives a null device and a fresh counter.
                            if (isSelected)
                            {
                                RightdataViewModel rightViewModel = GetDataViewModel();
                                GlobalCommon.tempDevice = null;

                                var allCount = GetRecordCount();
                                rightViewModel.whereRecords = TotalCount + "/" + allCount;
                                rightViewModel.SetISuperDevice(null, 1);
                            }

                        }
                        lv.Cursor = null;
                    });

                }
                return _DeleDataClickCommand;
            }
        }
        private ICommand _ComparisonDataClickCommand;
        /// <summary>
        /// 数据比较
        /// </summary>
        public ICommand ComparisonDataClickCommand
        {
            get
            {
                if (_ComparisonDataClickCommand == null)
                {
                    _ComparisonDataClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Starts a new comparison from the current selection: the set is created
                        // or cleared, so the 50-item limit applies to the selection alone; 51
                        // selected rows show the exceed message and add nothing.
                        var ViewModel = GetDataViewModel();
                        if (ViewModel.DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;

                        if (lv.SelectedItems == null)
                            return;
                        if (lv.SelectedItems.Count == 0)
                            return;

                        GlobalCommon.IsCompare = true;
                        if (GlobalCommon.Devicelist == null)
                        {
                            GlobalCommon.Devicelist = new List<ISuperDevice>();
                        }
                        else
                        {
                            GlobalCommon.Devicelist.Clear();

                        }


                        if (GlobalCommon.Devicelist.Count + lv.SelectedItems.Count > 50)
                        {
                            Utils.ShowMessageBox(ThemResExt.GetThemeRes("DatabaseLeft", "ExceedMessage").ToString(), MessageBoxIcon.Exclamation, GlobalCommon.isPro);
                            return;
                        }
                        for (int i = 0; i < lv.SelectedItems.Count; i++)
                        {
                            HistoryRecordData DataMode = lv.SelectedItems[i] as HistoryRecordData;
                            // A serial and trip number pair identifies a record; a pair already in
                            // the set is skipped, so no record appears twice.
                            if (!GlobalCommon.Devicelist.Exists(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum))
                            {
                                ISuperDevice Device = GetDevice(DataMode);
                                // Devices whose TempUnit is not "C" are replaced with Clone(true)
                                // before joining the set.
                                if (Device.TempUnit != "C")
                                    Device = Device.Clone(true);
                                GlobalCommon.Devicelist.Add(Device);
                            }
                        }
                        foreach (var d in LieftRecordData)
                        {
                            d.isSelected = false;

                            foreach (ISuperDevice P in GlobalCommon.Devicelist)
                            {
                                if (d.SerialNum == P.SerialNumber && d.TripNum == P.TripNumber)
                                {
                                    d.isSelected = true;
                                }
                            }
                        }


                        ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
                        foreach (var d in LieftRecordData)
                        {
                            temp.Add(d);
                        }
                        LieftRecordData = temp;

                        ShowDBRinghtData();

                        // tempDevice is cleared because the right panel now shows the comparison
                        // set rather than one device.
                        GlobalCommon.tempDevice = null;

                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            ViewModel.IsCompare = true;
                            ViewModel.Device = null;
                            ViewModel.SetISuperDeviceList(GlobalCommon.Devicelist);
                        }));
                    });
                }
                return _ComparisonDataClickCommand;
            }
        }

        private ICommand _AddComparisonDataClickCommand;
        /// <summary>
        /// 增加数据比较
        /// </summary>
        public ICommand AddComparisonDataClickCommand
        {
            get
            {
                if (_AddComparisonDataClickCommand == null)
                {
                    _AddComparisonDataClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Unlike ComparisonDataClickCommand, this keeps the existing set and shows
                        // no exit dialog.
                        if (lv.SelectedIndex == -1)
                        {
                            return;
                        }
                        if (lv.SelectedItems == null)
                            return;
                        if (lv.SelectedItems.Count == 0)
                            return;
                        GlobalCommon.IsCompare = true;
                        if (GlobalCommon.Devicelist == null)
                        {
                            GlobalCommon.Devicelist = new List<ISuperDevice>();
                        }
                        // The limit adds existing and selected counts before duplicates are
                        // skipped, so 45 in the set plus 6 selected is refused even if some of the
                        // 6 are already present.
                        if (GlobalCommon.Devicelist.Count + lv.SelectedItems.Count > 50)
                        {
                            Utils.ShowMessageBox(ThemResExt.GetThemeRes("DatabaseLeft", "ExceedMessage").ToString(), MessageBoxIcon.Exclamation, GlobalCommon.isPro);
                            return;
                        }
                        for (int i = 0; i < lv.SelectedItems.Count; i++)
                        {
                            HistoryRecordData DataMode = lv.SelectedItems[i] as HistoryRecordData;
                            if (!GlobalCommon.Devicelist.Exists(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum))
                            {
                                ISuperDevice Device = GetDevice(DataMode);
                                if (Device.TempUnit != "C")
                                    Device = Device.Clone(true);
                                GlobalCommon.Devicelist.Add(Device);
                            }
                        }
                        foreach (var d in LieftRecordData)
                        {
                            d.isSelected = false;
                            foreach (ISuperDevice P in GlobalCommon.Devicelist)
                            {
                                if (d.SerialNum == P.SerialNumber && d.TripNum == P.TripNumber)
                                {
                                    d.isSelected = true;
                                }
                            }
                        }
                        ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
                        foreach (var d in LieftRecordData)
                        {
                            temp.Add(d);
                        }
                        LieftRecordData = temp;

                        GlobalCommon.tempDevice = null;

                        // Only the updated device list is pushed; the right panel's IsCompare is
                        // not set by this command.
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            RightdataViewModel rightViewModel = GetDataViewModel();
                            rightViewModel.SetISuperDeviceList(GlobalCommon.Devicelist);

                        }));


                    });
                }
                return _AddComparisonDataClickCommand;
            }
        }

        private ICommand _RemoveComparisonDataClickCommand;
        /// <summary>
        /// 移除比较数据 
        /// </summary>
        public ICommand RemoveComparisonDataClickCommand
        {
            get
            {
                if (_RemoveComparisonDataClickCommand == null)
                {
                    _RemoveComparisonDataClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Removes every set entry whose serial and trip pair matches a selected
                        // row; selected rows not in the set are ignored.
                        if (lv.SelectedIndex == -1)
                        {
                            return;
                        }
                        if (lv.SelectedItems == null)
                            return;
                        if (lv.SelectedItems.Count == 0)
                            return;
                        GlobalCommon.IsCompare = true;
                        if (GlobalCommon.Devicelist == null)
                        {
                            GlobalCommon.Devicelist = new List<ISuperDevice>();
                        }


                        for (int i = 0; i < lv.SelectedItems.Count; i++)
                        {
                            HistoryRecordData DataMode = lv.SelectedItems[i] as HistoryRecordData;
                            if (GlobalCommon.Devicelist.Exists(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum))
                            {
                                // ToList copies the matches first, so entries are removed from
                                // Devicelist after Where has finished enumerating it.
                                GlobalCommon.Devicelist.Where(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum).ToList().ForEach(x => { GlobalCommon.Devicelist.Remove(x); });
                            }
                        }
                        foreach (var d in LieftRecordData)
                        {
                            d.isSelected = false;
                            foreach (ISuperDevice P in GlobalCommon.Devicelist)
                            {
                                if (d.SerialNum == P.SerialNumber && d.TripNum == P.TripNumber)
                                {
                                    d.isSelected = true;
                                }
                            }
                        }
                        ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
                        foreach (var d in LieftRecordData)
                        {
                            temp.Add(d);
                        }
                        LieftRecordData = temp;

                        // An emptied set ends comparison: IsCompare turns false and Devicelist
                        // becomes null.
                        if (GlobalCommon.Devicelist.Count == 0)
                        {
                            GlobalCommon.IsCompare = false;
                            GlobalCommon.Devicelist = null;
                        }
                        GlobalCommon.tempDevice = null;

                        uc.Dispatcher.Invoke(new Action(() =>
                        {

                            RightdataViewModel rightViewModel = GetDataViewModel();

                            rightViewModel.SetISuperDeviceList(GlobalCommon.Devicelist);
                            // The right panel receives the list first and then leaves comparison
                            // mode when the list is null or empty.
                            if (GlobalCommon.Devicelist == null || GlobalCommon.Devicelist.Count == 0)
                            {
                                rightViewModel.IsCompare = false;
                            }
                        }));
                    });
                }
                return _RemoveComparisonDataClickCommand;
            }
        }


        private ICommand _ExitComparisonDataClickCommand;
        /// <summary>
        /// 退出比较
        /// </summary>
        public ICommand ExitComparisonDataClickCommand
        {
            get
            {
                if (_ExitComparisonDataClickCommand == null)
                {
                    _ExitComparisonDataClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Assumes comparison mode, where Devicelist is non-null, because Clear is
                        // called on it before it is dropped; then all flags are cleared, the grid
                        // selection is removed and the placeholder is shown.
                        GlobalCommon.Devicelist.Clear();
                        GlobalCommon.Devicelist = null;

                        foreach (var d in LieftRecordData)
                        {
                            d.isSelected = false;
                        }
                        ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
                        foreach (var d in LieftRecordData)
                        {
                            temp.Add(d);
                        }
                        LieftRecordData = temp;

                        Dbselected = false;
                        ShowDBRightNull();
                        lv.SelectedIndex = -1;
                        GlobalCommon.tempDevice = null;
                        GlobalCommon.IsCompare = false;
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            RightdataViewModel rightViewModel = GetDataViewModel();
                            // Devicelist is null by this point, so the right panel is given null
                            // for its list.
                            rightViewModel.SetISuperDeviceList(GlobalCommon.Devicelist);
                            rightViewModel.IsCompare = false;
                        }));

                    });
                }
                return _ExitComparisonDataClickCommand;
            }
        }
        /// <summary>
        /// 路由操作退出比较
        /// </summary>
        public void ExitCompara()
        {
            // Clears row flags and shows the placeholder only; Devicelist, IsCompare and
            // tempDevice are not changed here.
            foreach (var d in LieftRecordData)
            {
                d.isSelected = false;
            }
            ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
            foreach (var d in LieftRecordData)
            {
                temp.Add(d);
            }
            LieftRecordData = temp;
            ShowDBRightNull();
        }
        private ICommand _EditRecordNameClickCommand;
        /// <summary>
        /// 编辑记录名称
        /// </summary>
        public ICommand EditRecordNameClickCommand
        {
            get
            {
                if (_EditRecordNameClickCommand == null)
                {
                    _EditRecordNameClickCommand = new DelegateCommand<C1FlexGrid>((C1FlexGrid lv) =>
                    {
                        // Renaming needs exactly one selected row, and more than one shows the
                        // view-data message.
                        if (lv.SelectedIndex == -1)
                        {
                            return;
                        }
                        if (lv.SelectedItems == null)
                            return;
                        if (lv.SelectedItems.Count == 0)
                            return;
                        if (lv.SelectedItems.Count != 1)
                        {
                            System.Windows.MessageBox.Show(ThemResExt.GetThemeRes("DatabaseLeft", "ViewDataMessage").ToString());
                            return;
                        }
                        HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;

                        TempCentre.DeviceManage.Page.WEditRecordName w = new Page.WEditRecordName(DataMode.RecordName);
                        if (w.ShowDialog().Value)
                        {
                            // The row object takes the new name first and is then saved; the
                            // rename log entry is written only when UpdateRecordName returns true.
                            DataMode.RecordName = w.txtRecordName.Text;
                            BLL.Device device = new BLL.Device();
                            if (device.UpdateRecordName(DataMode))
                            {

                                BLL.OperationLog operationLog = new BLL.OperationLog();
                                operationLog.InsertEditRecordNameLog(GlobalCommon.User.Account, DataMode.RecordNameID, DataMode.RecordName);

                            }



                            ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
                            foreach (var d in LieftRecordData)
                            {
                                temp.Add(d);
                            }
                            LieftRecordData = temp;

                            var right = GetDataViewModel();
                            if (right.Device != null)
                            {
                                if (right.Device.SerialNumber == DataMode.SerialNum && right.Device.TripNumber == DataMode.TripNum)
                                {
                                    // If the right panel's name contains "*", the new name gets
                                    // "*" appended: a panel showing "Trip A*" for a record renamed
                                    // to "Trip B" shows "Trip B*".
                                    if (right.DataRecordName.IndexOf("*") > -1)
                                    {
                                        right.DataRecordName = DataMode.RecordName + "*";
                                    }
                                    else
                                    {
                                        right.DataRecordName = DataMode.RecordName;
                                    }
                                }
                            }

                            // The right panel's list is pointed at the same rebuilt collection the
                            // grid now uses.
                            right.RightRecordData = LieftRecordData;
                        }
                    });
                }
                return _EditRecordNameClickCommand;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<HistoryRecordData> GetData()
        {
            // Paged query: strQuerySQL is the where fragment, and the condition object carries the
            // two date pickers and the raw search text; the BLL list is copied into a new
            // ObservableCollection so callers can bind it directly.
            ObservableCollection<HistoryRecordData> historyRecordLst = new ObservableCollection<HistoryRecordData>();
            HistoryRecordDataCondition condition = new HistoryRecordDataCondition();

            condition.Start = FromSelectedDate;
            condition.End = ToSelectedDate;
            condition.RecordName = StrQuery;

            List<HistoryRecordData> historyRecordLstLst = recordData.GetModelListByPage(strQuerySQL, condition);
            historyRecordLstLst.ForEach(p =>
            {
                historyRecordLst.Add(p);
            });
            return historyRecordLst;
        }
        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <returns></returns>
        public List<HistoryRecordData> GetALLlist()
        {
            // Reads every history record with the always-true where 1=1, ignoring the filters,
            // dates and paging; ExportAllFile uses it.
            List<HistoryRecordData> historyRecordLst = new List<HistoryRecordData>();
            BLL.HistoryRecordData historyRecord = new BLL.HistoryRecordData();
            historyRecordLst = historyRecord.GetModelList(" 1=1 ");
            return historyRecordLst;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetRightData(ObservableCollection<HistoryRecordData> datalist, string whereRecords)
        {
            // Pushes rows and counter text to the right panel; GetDataViewModel returns null until
            // OnLoadedCommand has stored uc, so this needs the control loaded.
            RightdataViewModel rightViewModel = GetDataViewModel();
            rightViewModel.RightRecordData = datalist;
            rightViewModel.whereRecords = whereRecords;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void OnLoadedData()
        {
            // Full reload used on load and after deletes: reads the total count and stored date
            // range, sets both dates with isModify off, builds the where fragment and reloads.
            RightdataViewModel rightViewModel = GetDataViewModel();

            BLL.HistoryRecordData historyRecordData = new BLL.HistoryRecordData();

            int allCount = GetRecordCount();
            List<DateTime> lastTime = historyRecordData.GetStartEndDate();

            isModify = false;
            FromSelectedDate = lastTime[1];
            ToSelectedDate = lastTime[0];
            isModify = true;

            strQuerySQL = GetQuerySQL(" 1=1 ");
            // The preset is chosen after the where fragment is built; on first load it is still
            // null at that point, so GetQuerySQL left the dates from GetStartEndDate in place for
            // this GetData call.
            SelectedTimeCondition = _LastTimeFormat.Find(d => d.ID == 6);



            LieftRecordData = GetData();
            // TotalCount becomes the unfiltered count, so right after load the counter reads the
            // same number twice, e.g. "40/40".
            TotalCount = allCount;

            whereRecords = TotalCount + "/" + allCount;
            if (GlobalCommon.IsCompare)
            {
                foreach (var l in LieftRecordData)
                {
                    l.isSelected = false;
                    foreach (ISuperDevice d in GlobalCommon.Devicelist)
                    {
                        if (l.SerialNum == d.SerialNumber && l.TripNum == d.TripNumber)
                        {
                            l.isSelected = true;
                        }
                    }
                }
            }
            else
            {
                if (GlobalCommon.tempDevice != null)
                {
                    foreach (var d in LieftRecordData)
                    {
                        d.isSelected = false;
                        if (d.SerialNum == GlobalCommon.tempDevice.SerialNumber && d.TripNum == GlobalCommon.tempDevice.TripNumber)
                            d.isSelected = true;

                    }
                }
            }
            ObservableCollection<HistoryRecordData> temp = new ObservableCollection<HistoryRecordData>();
            foreach (var d in LieftRecordData)
            {
                temp.Add(d);
            }
            LieftRecordData = temp;

            // The right panel's page goes to 1, or to 0 when TotalPages is 0.
            if (TotalPages == 0)
                rightViewModel.CurrentPages = 0;
            else
                rightViewModel.CurrentPages = 1;
        }

        /// <summary>
        /// 获取总数据
        /// </summary>
        /// <returns></returns>
        public int GetRecordCount()
        {
            // Counts all records with where 1=1, so filters never affect this number.
            return recordData.GetRecordCount("1=1");
        }

        /// <summary>
        /// 设置日期显示格式
        /// </summary>
        private void SetDateTimePickerDataFormat()
        {
        }

        /// <summary>
        /// 折叠右键弹出项
        /// </summary>
        private void AllCollapsed()
        {
            // Collapses every item and the group flag; the TPS, PDF and Excel export items are not
            // set here.
            ViewDataVisibility = System.Windows.Visibility.Collapsed;
            ExportDataVisibility = System.Windows.Visibility.Collapsed;
            DeleDataVisibility = System.Windows.Visibility.Collapsed;
            ComparisonDataVisibility = System.Windows.Visibility.Collapsed;
            AddComparisonDataVisibility = System.Windows.Visibility.Collapsed;
            RemoveComparisonDataVisibility = System.Windows.Visibility.Collapsed;
            ExitComparisonDataVisibility = System.Windows.Visibility.Collapsed;
            EditRecordNameVisibility = System.Windows.Visibility.Collapsed;
            AllVisibility = System.Windows.Visibility.Collapsed;





        }

        /// <summary>
        /// 获取右边视图
        /// </summary>
        /// <returns></returns>
        private RightdataViewModel GetDataViewModel()
        {
            // Returns null until OnLoadedCommand stores uc. The tree walk runs through
            // Dispatcher.Invoke, which executes synchronously on the control's thread, so the
            // export worker threads can call this and still receive the view model.
            if (uc == null)
                return null;
            RightdataViewModel ViewModel = null;
            Action tm = new Action(() =>
            {
                var obj = uc.Parent as Border;

                // A control not hosted in a Border leaves ViewModel null, and that null is
                // returned.
                if (obj == null)
                    return;
                Grid g = (Grid)obj.Parent;

                obj = (Border)g.FindName("DBRight");
                Rightdata rd = (Rightdata)obj.Child;

                ViewModel = rd.DataContext as RightdataViewModel;
            });
            uc.Dispatcher.Invoke(tm);
            return ViewModel;
        }
        /// <summary>
        /// 筛选条件改变修改列表
        /// </summary>
        private void ChangData()
        {

            // Filter-change path: the same escaped text is matched against RecordName,
            // RecordNameID and DESCS, and the parentheses keep the status clause appended below
            // applied to all three alternatives.
            if (StrQuery != "")
            {
                string query = (StrQuery ?? "").Replace("'", "''");
                strQuerySQL = " (RecordName like '%" + query + "%' ";
                strQuerySQL += "or RecordNameID like '%" + query + "%' ";
                strQuerySQL += "or DESCS like '%" + query + "%') ";
            }
            else
            {
                strQuerySQL = " 1=1 ";
            }
            // Without a right panel the fragment is built but no reload happens.
            RightdataViewModel rightViewModel = GetDataViewModel();
            if (rightViewModel == null)
                return;
            rightViewModel.isModify = false;
            rightViewModel.SixMonthChecked = false;
            rightViewModel.ThreeMonthChecked = false;
            rightViewModel.OneMonthChecked = false;
            rightViewModel.OnWeekChecked = false;

            rightViewModel.isModify = true;
            // The status clause is built from the right panel's three check boxes, not this
            // class's OKChecked family, using the same mapping as GetQuerySQL.
            if (!rightViewModel.OKChecked && !rightViewModel.AlarmChecked && !rightViewModel.NoAlarmSettingChecked)
            {
                strQuerySQL += " and  1<>1 ";
            }
            else if (rightViewModel.OKChecked && !rightViewModel.AlarmChecked && !rightViewModel.NoAlarmSettingChecked)
            {
                strQuerySQL += " and AlarmStatus ='OK'";
            }
            else if (!rightViewModel.OKChecked && rightViewModel.AlarmChecked && !rightViewModel.NoAlarmSettingChecked)
            {
                strQuerySQL += " and AlarmStatus ='Alarm'";
            }
            else if (!rightViewModel.OKChecked && !rightViewModel.AlarmChecked && rightViewModel.NoAlarmSettingChecked)
            {
                strQuerySQL += " and AlarmStatus =''";
            }
            else if (rightViewModel.OKChecked && rightViewModel.AlarmChecked && !rightViewModel.NoAlarmSettingChecked)
            {
                strQuerySQL += " and AlarmStatus <>''";
            }
            else if (!rightViewModel.OKChecked && rightViewModel.AlarmChecked && rightViewModel.NoAlarmSettingChecked)
            {
                strQuerySQL += " and  AlarmStatus <>'OK'";
            }
            else if (rightViewModel.OKChecked && !rightViewModel.AlarmChecked && rightViewModel.NoAlarmSettingChecked)
            {
                strQuerySQL += " and AlarmStatus <>'Alarm'";
            }

            // No date preset is applied on this path, so GetData uses whatever the pickers
            // currently hold.
            LieftRecordData = GetData();
            if (GlobalCommon.IsCompare)
            {
                foreach (var d in LieftRecordData)
                {
                    d.isSelected = false;
                    foreach (ISuperDevice P in GlobalCommon.Devicelist)
                    {
                        if (d.SerialNum == P.SerialNumber && d.TripNum == P.TripNumber)
                        {
                            d.isSelected = true;
                        }
                    }
                }
            }
            else
            {
                if (GlobalCommon.tempDevice != null)
                {
                    foreach (var d in LieftRecordData)
                    {
                        d.isSelected = false;
                        if (d.SerialNum == GlobalCommon.tempDevice.SerialNumber && d.TripNum == GlobalCommon.tempDevice.TripNumber)
                        {
                            d.isSelected = true;
                        }

                    }
                }
            }

            // The right panel's counter is TotalCount over a fresh unfiltered count, not the
            // number of rows just loaded.
            rightViewModel.RightRecordData = LieftRecordData;
            rightViewModel.whereRecords = TotalCount + "/" + GetRecordCount();
        }
        /// <summary>
        /// 筛选的查询条件变换
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public string GetQuerySQL(string where)
        {
            // Appends one status clause for each mix of the three boxes: none gives 1<>1 and so no
            // rows, OK alone gives AlarmStatus ='OK', Alarm with no-alarm-setting gives <>'OK',
            // and all three append nothing. Example: " 1=1 " with only OK checked returns " 1=1
            // and AlarmStatus ='OK'".
            if (!OKChecked && !AlarmChecked && !NoAlarmSettingChecked)
            {
                where += " and  1<>1 ";
            }
            else if (OKChecked && !AlarmChecked && !NoAlarmSettingChecked)
            {
                where += " and AlarmStatus ='OK'";
            }
            else if (!OKChecked && AlarmChecked && !NoAlarmSettingChecked)
            {
                where += " and AlarmStatus ='Alarm'";
            }
            else if (!OKChecked && !AlarmChecked && NoAlarmSettingChecked)
            {
                where += " and AlarmStatus =''";
            }
            else if (OKChecked && AlarmChecked && !NoAlarmSettingChecked)
            {
                where += " and AlarmStatus <>''";
            }
            else if (!OKChecked && AlarmChecked && NoAlarmSettingChecked)
            {
                where += " and  AlarmStatus <>'OK'";
            }
            else if (OKChecked && !AlarmChecked && NoAlarmSettingChecked)
            {
                where += " and AlarmStatus <>'Alarm'";
            }

            // Dates are assigned with isModify off so the date setters do not call ChangData,
            // which would rebuild strQuerySQL while this call is still producing its result.
            isModify = false;

            if (SelectedTimeCondition != null)
            {
                // IDs 0 to 4 subtract days from now: ID 2 at noon on some day sets the start to
                // noon 30 days earlier and the end to the current time.
                if (SelectedTimeCondition.ID < 5)
                {
                    int days = 360;
                    switch (SelectedTimeCondition.ID)
                    {
                        case 0:
                            days = -7;
                            break;
                        case 1:
                            days = -15;
                            break;
                        case 2:
                            days = -30;
                            break;
                        case 3:
                            days = -60;
                            break;
                        case 4:
                            days = -180;
                            break;
                    }

                    FromSelectedDate = DateTime.Now.AddDays(days);
                    ToSelectedDate = DateTime.Now;
                }
                else if (SelectedTimeCondition.ID == 6)
                {
                    // ID 6 takes the start from index 1 of the stored date range and ends at the
                    // current time rather than at the stored end date.
                    BLL.HistoryRecordData historyRecordData = new BLL.HistoryRecordData();
                    List<DateTime> lastTime = historyRecordData.GetStartEndDate();
                    FromSelectedDate = lastTime[1];
                    ToSelectedDate = DateTime.Now;
                }
                else
                {
                    // The remaining ID in the preset list, 5, starts one year before now.
                    FromSelectedDate = DateTime.Now.AddYears(-1);
                    ToSelectedDate = DateTime.Now;
                }
            }

            isModify = true;

            return where;

        }
        #endregion

        /// <summary>
        /// Cancel flag read by the export worker threads before each record: true stops the loop
        /// and suppresses the final 100 percent notice. Both batch exports reset it to false before
        /// starting and after finishing.
        /// </summary>
        public static bool ExportPercentNoticBreak = false;
        public delegate void LoadingPercentNotic(int percent);
        /// <summary>
        /// Progress in whole percent, raised on the export worker thread.
        /// </summary>
        public static event LoadingPercentNotic OnLoadingPercentNotic;

        #region 数据导出

        #region ExportFile

        /// <summary>
        /// 数据导出
        /// </summary>
        public void ExportFile(string reportType, List<HistoryRecordData> list)
        {
            // Asks for a folder, remembers it as the nearest path, then exports each record on a
            // background thread while the Loading dialog is shown modally on the calling thread.
            System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog();
            string strOldPath = GlobalCommon.GlobalProfile != null ? GlobalCommon.GlobalProfile.DefaultPath : string.Empty;

            Common.SetDefaultPathForSaveFileDialog(Common.GetNearestPath(GlobalCommon.DataPach),
                folder, SavingFileType.TPS);

            if (folder.ShowDialog() != DialogResult.OK) return;
            IReportExportService exporter = null;
            Common.WriteNearestPath(GlobalCommon.DataPach, folder.SelectedPath);

            int cnt = list.Count;
            int cur = 0;
            // The first 0 percent notice is sent only for a non-empty list, which also keeps cur *
            // 100 / cnt from dividing by zero.
            if (OnLoadingPercentNotic != null && cnt > 0)
                OnLoadingPercentNotic(cur * 100 / cnt);
            ExportPercentNoticBreak = false;
            string strreportType = "";
            // Display name for the completion message; an unknown reportType leaves it empty.
            switch (reportType)
            {
                case "tps":
                    strreportType = "TPS";
                    break;
                case "xls":
                    strreportType = "Excel";
                    break;
                case "pdf":
                    strreportType = "PDF";
                    break;
                case "txt":
                    strreportType = "txt";
                    break;

            }


            int reportNum = 0;
            List<string> written = new List<string>();
            // Each record is built, named and exported inside its own try, so a failing record is
            // skipped and the loop continues; cur and reportNum advance only after a successful
            // export. With 4 records that all succeed, notices run 0, 25, 50, 75, 100, then 100
            // again after the loop.
            new System.Threading.Thread(() =>
            {
                foreach (HistoryRecordData p in list)
                {
                    try
                    {
                        if (ExportPercentNoticBreak)
                        {
                            break;
                        }
                        ISuperDevice device = GetDevice(p);
                        // Each file is named after its record name; a name already written in this
                        // batch gets "(2)", "(3)"... so no record's file replaces another's.
                        string file = device.RecordName + "." + reportType;
                        string pach = Path.Combine(folder.SelectedPath, file);
                        for (int n = 2; written.Contains(pach); n++)
                            pach = Path.Combine(folder.SelectedPath, device.RecordName + "(" + n + ")." + reportType);
                        written.Add(pach);
                        // exporter is passed in as null and replaced inside the call.
                        ExportFile(reportType, device, pach, exporter);
                        cur++;
                        reportNum++;
                        if (OnLoadingPercentNotic != null)
                        {

                            OnLoadingPercentNotic(cur * 100 / cnt);
                        }
                    }
                    catch { }
                    
                    
                }
                if (OnLoadingPercentNotic != null && !ExportPercentNoticBreak)
                    OnLoadingPercentNotic(100);
                // The completion message is shown from the worker thread with the number of
                // records exported and the display type.
                MessageBox.Show(string.Format(ThemResExt.GetThemeRes("DatabaseLeft", "SaveMessageOK").ToString(), reportNum, strreportType));
                ExportPercentNoticBreak = false;
            }).Start();
            // ShowDialog blocks here until the dialog closes; it runs a nested message loop, so
            // the worker's Dispatcher.Invoke calls through GetDataViewModel are still processed.
            TempCentre.DeviceManage.Page.Loading p1 = new TempCentre.DeviceManage.Page.Loading(ThemResExt.GetThemeRes("DatabaseLeft", "ExportingTo").ToString() + " " + strreportType);
            p1.ShowDialog();
        }

        private void ExportFile(string reportType, ISuperDevice device, string pach,IReportExportService exporter)
        {

            // Per-record export for the batch: loads the record's signatures, report editor and
            // marks, asks the right panel for event values, then writes one file at pach;
            // GenerateReport's result is not returned.
            BLL.DigitalSignature digitalSignature = new BLL.DigitalSignature();
            var signatureList = digitalSignature.GetModelList(string.Format(" SN='{0}' and TN='{1}'", EscapeSqlText(device.SerialNumber), EscapeSqlText(device.TripNumber)));

            TempCentre.BLL.ReportEditor reportEditorBll = new TempCentre.BLL.ReportEditor();

            var editor = reportEditorBll.GetModel(device.SerialNumber, device.TripNumber);


            BLL.MarkList markList = new BLL.MarkList();
            var cornerList = markList.GetModelList(string.Format(" SN='{0}' and TN='{1}'", EscapeSqlText(device.SerialNumber), EscapeSqlText(device.TripNumber)));
            RightdataViewModel cc = GetDataViewModel();
            // GetEventsValue returns the events directly, whereas the single export fills the
            // right panel's EventsTabCollection and reads it from there.
            var events = cc.GetEventsValue(device);

            switch (reportType)
            {
                case "tps":

                    // TPS format: the device is serialized, a signature object is created over
                    // those bytes, the signatures, editor and mark list are attached, and the
                    // whole signature object is serialized again and saved.
                    byte[] b = Utils.SerializeToBinary<ISuperDevice>(device);
                    DataSignature ds = SignatureHelper.CreateSignature(b);
                    ds.List = signatureList;
                    ds.Editor = editor;
                    ds.MarkList = cornerList;
                    byte[] c = Utils.SerializeToBinary<DataSignature>(ds);
                    Utils.SaveTheFile(c, pach);
                    break;
                case "xls":
                    exporter = new ExcelOutput(device, pach,events);
                    exporter.GenerateReport();
                    break;
                case "pdf":
                    exporter = new PDFReportSingleExporter( device, pach, signatureList, editor,events);
                    exporter.GenerateReport();
                    break;
                case "txt":
                    exporter = new TextOutput(device, pach);
                    exporter.GenerateReport();
                    break;

            }

        }
        /// <summary>
        /// 单条数据导出
        /// </summary>
        private void ExportFile(string reportType, ISuperDevice device)
        {
            // The filter comes from reportType; an unknown key leaves no filter, and the later
            // switch writes nothing for it.
            Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog();
            IReportExportService exporter = null;
            switch (reportType)
            {
                case "tps":
                    saveFile.Filter = "Tps Files(.tps)|*.tps";
                    break;
                case "xls":
                    saveFile.Filter = "Excel Files(.xls)|*.xls";
                    break;
                case "pdf":
                    saveFile.Filter = "PDF Files(.pdf)|*.pdf";
                    break;
                case "txt":
                    saveFile.Filter = "TEXT Files(.txt)|*.txt";
                    break;
            }
            Common.SetDefaultPathForSaveFileDialog(Common.GetNearestPath(GlobalCommon.DataPach),
                saveFile, SavingFileType.TPS);
            // The file name defaults to the record name.
            saveFile.FileName = device.RecordName;

            if (!saveFile.ShowDialog().Value) return;

            // Remembers the folder as the text before the last backslash, so C:\Data\Trip.tps
            // stores C:\Data.
            Common.WriteNearestPath(GlobalCommon.DataPach, saveFile.FileName.Substring(0, saveFile.FileName.LastIndexOf("\\")));
            string path = saveFile.FileName;

            TempCentre.BLL.ReportEditor reportEditorBll = new TempCentre.BLL.ReportEditor();

            var editor = reportEditorBll.GetModel(device.SerialNumber, device.TripNumber);

            BLL.MarkList markList = new BLL.MarkList();
            BLL.DigitalSignature digitalSignature = new BLL.DigitalSignature();
            var signatureList = digitalSignature.GetModelList(string.Format(" SN='{0}' and TN='{1}'", EscapeSqlText(device.SerialNumber), EscapeSqlText(device.TripNumber)));

            var cornerList = markList.GetModelList(string.Format(" SN='{0}' and TN='{1}'", EscapeSqlText(device.SerialNumber), EscapeSqlText(device.TripNumber)));

            bool isSuccess = false;
            string ShowReportName = "";
            RightdataViewModel cc = GetDataViewModel();
            // SetEvnetsTabValue fills the right panel's EventsTabCollection for this device, which
            // the Excel and PDF exporters below read.
            cc.SetEvnetsTabValue(device, true);

            switch (reportType)
            {
                case "tps":
                    ShowReportName = "TPS";
                    byte[] b = Utils.SerializeToBinary<ISuperDevice>(device);
                    DataSignature ds = SignatureHelper.CreateSignature(b);
                    ds.List = signatureList;
                    ds.Editor = editor;
                    ds.MarkList = cornerList;
                    byte[] c = Utils.SerializeToBinary<DataSignature>(ds);
                    Utils.SaveTheFile(c, path);
                    // TPS counts as success once SaveTheFile returns; the other formats use
                    // GenerateReport's result.
                    isSuccess = true;
                    break;
                case "xls":
                    ShowReportName = "Excel";
                    exporter = new ExcelOutput(device, path, cc.EventsTabCollection);
                    isSuccess = exporter.GenerateReport();
                    break;
                case "pdf":
                    ShowReportName = "PDF";
                    exporter = new PDFReportSingleExporter( device, path,signatureList, editor, cc.EventsTabCollection);
                    isSuccess = exporter.GenerateReport();
                    break;
                case "txt":
                    ShowReportName = "Text";
                    exporter = new TextOutput(device, path);
                    isSuccess = exporter.GenerateReport();
                    break;
            }

            // The success message reports one file; a false GenerateReport result shows no
            // message.
            if (isSuccess)
            {
                MessageBox.Show(string.Format(ThemResExt.GetThemeRes("DatabaseLeft", "SaveMessageOK").ToString(), 1, ShowReportName));
            }
        }

        #endregion
        /// <summary>
        /// 得到最近的控件
        /// </summary>
        private static DependencyObject VisualUpwardSearch<M>(DependencyObject source)
        {
            // Climbs parents until an object whose exact type is M, so subclasses of M do not
            // match. Visual and Visual3D nodes use the visual tree and others, such as text
            // content elements, use the logical tree, since VisualTreeHelper.GetParent accepts
            // only visual nodes. Reaching the root returns null.
            while (source != null && source.GetType() != typeof(M))
            {
                if (source is System.Windows.Media.Visual || source is System.Windows.Media.Media3D.Visual3D)
                    source = System.Windows.Media.VisualTreeHelper.GetParent(source);
                else
                    source = LogicalTreeHelper.GetParent(source);
            }
            return source;
        }

        /// <summary>
        /// 导出全部
        /// </summary>
        public void ExportAllFile(string reportType)
        {
            // Exports every stored record, not only the filtered rows, to the chosen folder on a
            // worker thread, with the same Loading dialog and cancel flag as the selection batch.
            System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog();
            Common.SetDefaultPathForSaveFileDialog(Common.GetNearestPath(GlobalCommon.DataPach),
            folder, SavingFileType.TPS);

            if (folder.ShowDialog() != DialogResult.OK) return;

            List<HistoryRecordData> list = GetALLlist();

            int cnt = list.Count;
            int cur = 0;
            if (OnLoadingPercentNotic != null && cnt > 0)
                OnLoadingPercentNotic(cur * 100 / cnt);
            ExportPercentNoticBreak = false;
            Common.WriteNearestPath(GlobalCommon.DataPach, folder.SelectedPath);
            string strreportType = "";
            switch (reportType)
            {
                case "tps":
                    strreportType = "TPS";
                    break;
                case "xls":
                    strreportType = "Excel";
                    break;
                case "pdf":
                    strreportType = "PDF";
                    break;
                case "txt":
                    strreportType = "Txt";
                    break;
            }
            int reportNum = 0;
            List<string> written = new List<string>();
            new System.Threading.Thread(() =>
            {
                foreach (HistoryRecordData p in list)
                {
                    try
                    {
                        if (ExportPercentNoticBreak)
                        {
                            break;
                        }
                        ISuperDevice device = GetDevice(p);
                        // Records with no device or a blank serial number are skipped, yet they
                        // still advance the progress because cur++ sits outside the try.
                        if (device != null && !string.IsNullOrWhiteSpace(device.SerialNumber))
                        {
                            IReportExportService exporter = null;
                            string file = device.RecordName + "." + reportType;
                            string pach = Path.Combine(folder.SelectedPath, file);
                            for (int n = 2; written.Contains(pach); n++)
                                pach = Path.Combine(folder.SelectedPath, device.RecordName + "(" + n + ")." + reportType);
                            written.Add(pach);
                            // Signatures and editor are loaded per record, and event values for
                            // Excel and PDF are fetched through GetDataViewModel, which marshals
                            // to the UI thread.
                            BLL.DigitalSignature digitalSignature = new BLL.DigitalSignature();
                            var signatureList = digitalSignature.GetModelList(string.Format(" SN='{0}' and TN='{1}'", EscapeSqlText(device.SerialNumber), EscapeSqlText(device.TripNumber)));

                            TempCentre.BLL.ReportEditor reportEditorBll = new TempCentre.BLL.ReportEditor();

                            var editor = reportEditorBll.GetModel(device.SerialNumber, device.TripNumber);
                            bool isSuccess = false;

                            switch (reportType)
                            {
                                case "tps":

                                    byte[] b = Utils.SerializeToBinary<ISuperDevice>(device);
                                    DataSignature ds = SignatureHelper.CreateSignature(b);

                                    ds.List = signatureList;
                                    ds.Editor = editor;
                                    byte[] c = Utils.SerializeToBinary<DataSignature>(ds);
                                    Utils.SaveTheFile(c, pach);

                                    isSuccess = true;
                                    break;
                                case "xls":
                                    exporter = new ExcelOutput(device, pach, GetDataViewModel().GetEventsValue(device));
                                    isSuccess = exporter.GenerateReport();
                                    break;
                                case "pdf":
                                    exporter = new PDFReportSingleExporter( device, pach,signatureList, editor, GetDataViewModel().GetEventsValue(device));
                                    isSuccess = exporter.GenerateReport();
                                    break;
                                case "txt":
                                    exporter = new TextOutput(device, pach);
                                    exporter.GenerateReport();
                                    break;
                            }
                            // reportNum counts each record that gets through the switch without an
                            // exception.
                            reportNum++;
                        }
                    }
                    catch { }
                    // Progress advances for every record, skipped or failed, so with 3 records the
                    // notices run 0, 33, 66, 100 and then 100 again.
                    cur++;
                    if (OnLoadingPercentNotic != null)
                    {
                        OnLoadingPercentNotic(cur * 100 / cnt);
                    }
                }
                if (OnLoadingPercentNotic != null && !ExportPercentNoticBreak)
                    OnLoadingPercentNotic(100);
                MessageBox.Show(string.Format(ThemResExt.GetThemeRes("DatabaseLeft", "SaveMessageOK").ToString(), reportNum, strreportType));

                ExportPercentNoticBreak = false;
            }).Start();
            TempCentre.DeviceManage.Page.Loading p1 = new TempCentre.DeviceManage.Page.Loading(ThemResExt.GetThemeRes("DatabaseLeft", "ExportingTo").ToString() + " " + strreportType);
            p1.ShowDialog();

        }


        /// <summary>
        /// 设置右侧面板显示
        /// </summary>
        public void SetExpandData()
        {
            // Same layout walk as ExpandDataCommand: hides the Tabular canvas, shows the clean
            // button and closes the filter panel, without touching the popup or the button style.
            Border obj = (Border)((System.Windows.Controls.UserControl)uc).Parent;

            Grid g = (Grid)obj.Parent;
            obj = (Border)g.FindName("DBRight");
            Rightdata rd = (Rightdata)obj.Child;
            Canvas c = (Canvas)rd.FindName("Tabular");
            c.Visibility = System.Windows.Visibility.Hidden;
            VisibilityClean = System.Windows.Visibility.Visible;
            SearchFilterIsOpen = false;
        }

        public ISuperDevice GetDevice(HistoryRecordData DataMode)
        {
            #region 获取设备

            // Builds a device from four tables keyed by serial and trip number: the device row
            // picks the concrete class, then log configuration, alarm configuration and point data
            // are copied in. IsSave is set to -1 on every device built here.
            ISuperDevice Device = GetDeviceType(DataMode);
            Device.IsSave = -1;
            LogConfig logConfig = GenerateLogConfigObject(DataMode);
            Device.LogInterval = logConfig.LogInterval;
            Device.StartModel = logConfig.StartMode;
            // The start mode text decides where StartDelay goes: "Manual Start" stores it as the
            // start delay, "Auto Start" parses it with Convert.ToDateTime into a start time, and
            // any other mode uses neither.
            if (Device.StartModel == "Manual Start")
            {
                Device.LogStartDelay = logConfig.StartDelay;
            }
            else if (Device.StartModel == "Auto Start")
            {
                Device.StartConditionTime = Convert.ToDateTime(logConfig.StartDelay);
            }

            Device.LogCycle = logConfig.LogCycle;
            // CurrentState and LoggingMode go through Convert.ToInt32, so a null value becomes 0
            // instead of throwing.
            Device.RunStatus = Convert.ToInt32(logConfig.CurrentState);

            // The language code is written as two digits, so 3 becomes "03".
            if (logConfig.Language != null)
                Device.Language = ((int)logConfig.Language).ToString("00");
            Device.RunMode = Convert.ToInt32(logConfig.LoggingMode);
            if (logConfig.RepeatStartFlag != null)
            {
                Device.RepeatStart = (int)logConfig.RepeatStartFlag;
                Device.RepeatStartFlag = (int)logConfig.RepeatStartFlag;

            }
            Device.OverTemperature = logConfig.OverTemperature;
            Device.PDFReportTitle = (string)logConfig.PDFReportTitle;
            Device.UnderTemperature = logConfig.UnderTemperature;
            // Only an AccessKeyOn value of 1 writes Ciphertext, and then it receives the text "1".
            if (logConfig.AccessKeyOn != null && logConfig.AccessKeyOn == 1)
                Device.Ciphertext = logConfig.AccessKeyOn.ToString();
            // StartConditionTemp is cast to int before mapping, so the column must have a value
            // here.
            Device.StartConditionTemp = GetStartConditionTemp((int)logConfig.StartConditionTemp);
            // A missing StopButton value is stored as 1.
            if (logConfig.StopButton == null)
                Device.DisableButtonStop = 1;
            else
                Device.DisableButtonStop = (int)logConfig.StopButton;


            List<AlarmConfig> list;
            // Alarm rows for this record are matched below by sensor and level names taken from
            // the CH1 and CH2 enums.
            list = GenerateAlarmConfig(DataMode);
            //湿度
            if (Device.IsHumidity)
            {
                // Humidity limits are copied only for humidity devices in the low/high mode: the
                // CH2 row at level A1 fills the low-humidity properties and the A6 row the
                // high-humidity ones; a missing row leaves those properties unset.
                if (Device.IsHumidity && Device.CH2AlarmMode == Convert.ToInt32(CH2AlarmSettingMode.LowHighAlarmMode))
                {
                    AlarmConfig logConfig1 = list.Find(T => T.Sensor == CH2AlarmSetting.CH2.ToString() && T.AlarmLevel == CH2AlarmSetting.A1.ToString());
                    if (logConfig1 != null)
                    {
                        Device.LowHumidityAlarmType = logConfig1.AlarmMode;
                        Device.AlarmLowHumidityLimit = logConfig1.AlarmTemp;
                        Device.AlarmLowHumidityDelay = logConfig1.AlarmDelay;
                        Device.AlarmLowHumidityStatus = logConfig1.IsAlarm;
                        Device.LowHumidityAlarmTotalTimeBelow = logConfig1.AlarmTotalTime;
                        Device.LowHumidityAlarmEvents = (int)logConfig1.AlarmNumbers;
                        Device.LowHumidityAlarmFirstTrigged = logConfig1.AlarmFirstTriggered;
                    }
                    logConfig1 = list.Find(T => T.Sensor == CH2AlarmSetting.CH2.ToString() && T.AlarmLevel == CH2AlarmSetting.A6.ToString());
                    if (logConfig1 != null)
                    {
                        Device.HighHumidityAlarmType = logConfig1.AlarmMode;
                        Device.AlarmHighHumidityLimit = logConfig1.AlarmTemp;
                        Device.AlarmHighHumidityDelay = logConfig1.AlarmDelay;
                        Device.AlarmHighHumidityStatus = logConfig1.IsAlarm;
                        Device.HighHumidityAlarmTotalTimeAbove = logConfig1.AlarmTotalTime;
                        Device.HighHumidityAlarmEvents = (int)logConfig1.AlarmNumbers;
                        Device.HighHumidityAlarmFirstTrigged = logConfig1.AlarmFirstTriggered;
                    }
                }
            }
            //温度
            if (Device.CH1AlarmMode == Convert.ToInt32(CH1AlarmSettingMode.LowHighAlarmMode))
            {
                // Temperature follows the same pattern for CH1 in low/high mode, with the A1 row
                // filling the low-temperature properties and the A6 row the high-temperature ones.
                AlarmConfig logConfig1 = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A1.ToString());
                if (logConfig1 != null)
                {
                    Device.LowTemperatureAlarmType = logConfig1.AlarmMode;
                    Device.AlarmLowTemperatureLimit = logConfig1.AlarmTemp;
                    Device.AlarmLowTemperatureDelay = logConfig1.AlarmDelay;
                    Device.AlarmLowTemperatureStatus = logConfig1.IsAlarm;
                    Device.LowTemperatureAlarmTotalTimeBelow = logConfig1.AlarmTotalTime;
                    Device.LowTemperatureAlarmEvents = (int)logConfig1.AlarmNumbers;
                    Device.LowTemperatureAlarmFirstTrigged = logConfig1.AlarmFirstTriggered;
                }
                logConfig1 = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A6.ToString());
                if (logConfig1 != null)
                {
                    Device.HighTemperatureAlarmType = logConfig1.AlarmMode;
                    Device.AlarmHighTemperatureLimit = logConfig1.AlarmTemp;
                    Device.AlarmHighTemperatureDelay = logConfig1.AlarmDelay;
                    Device.AlarmHighTemperatureStatus = logConfig1.IsAlarm;
                    Device.HighTemperatureAlarmTotalTimeAbove = logConfig1.AlarmTotalTime;
                    Device.HighTemperatureAlarmEvents = (int)logConfig1.AlarmNumbers;
                    Device.HighTemperatureAlarmFirstTrigged = logConfig1.AlarmFirstTriggered;
                }
            }

            if (Device.CH1AlarmMode == Convert.ToInt32(CH1AlarmSettingMode.ExtendedAlarmMode))
            {
                // Extended mode copies five levels, L3 and A5 down to A1, each into its same-named
                // properties; AlarmDelay goes through Convert.ToInt32 here, unlike the low/high
                // branches.
                AlarmConfig logConfig1 = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.L3.ToString());
                if (logConfig1 != null)
                {
                    Device.AlarmTypeL3 = logConfig1.AlarmMode;
                    Device.L3 = logConfig1.AlarmTemp;
                    Device.AlarmDelayL3 = Convert.ToInt32(logConfig1.AlarmDelay);
                    Device.AlarmL3Status = logConfig1.IsAlarm;
                    Device.AlarmTotalTimeL3 = logConfig1.AlarmTotalTime;
                    Device.AlarmNumL3 = (int)logConfig1.AlarmNumbers;
                    Device.AlarmL3First = logConfig1.AlarmFirstTriggered;
                }

                logConfig1 = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A5.ToString());
                if (logConfig1 != null)
                {
                    Device.AlarmTypeA5 = logConfig1.AlarmMode;
                    Device.A5 = logConfig1.AlarmTemp;
                    Device.AlarmDelayA5 = Convert.ToInt32(logConfig1.AlarmDelay);
                    Device.AlarmA5Status = logConfig1.IsAlarm;
                    Device.AlarmTotalTimeA5 = logConfig1.AlarmTotalTime;
                    Device.AlarmNumA5 = (int)logConfig1.AlarmNumbers;
                    Device.AlarmA5First = logConfig1.AlarmFirstTriggered;
                }
                logConfig1 = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A4.ToString());
                if (logConfig1 != null)
                {
                    Device.AlarmTypeA4 = logConfig1.AlarmMode;
                    Device.A4 = logConfig1.AlarmTemp;
                    Device.AlarmDelayA4 = Convert.ToInt32(logConfig1.AlarmDelay);
                    Device.AlarmA4Status = logConfig1.IsAlarm;
                    Device.AlarmTotalTimeA4 = logConfig1.AlarmTotalTime;
                    Device.AlarmNumA4 = (int)logConfig1.AlarmNumbers;
                    Device.AlarmA4First = logConfig1.AlarmFirstTriggered;
                }
                logConfig1 = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A3.ToString());
                if (logConfig1 != null)
                {
                    Device.AlarmTypeA3 = logConfig1.AlarmMode;
                    Device.A3 = logConfig1.AlarmTemp;
                    Device.AlarmDelayA3 = Convert.ToInt32(logConfig1.AlarmDelay);
                    Device.AlarmA3Status = logConfig1.IsAlarm;
                    Device.AlarmTotalTimeA3 = logConfig1.AlarmTotalTime;
                    Device.AlarmNumA3 = (int)logConfig1.AlarmNumbers;
                    Device.AlarmA3First = logConfig1.AlarmFirstTriggered;
                }
                logConfig1 = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A2.ToString());
                if (logConfig1 != null)
                {
                    Device.AlarmTypeA2 = logConfig1.AlarmMode;
                    Device.A2 = logConfig1.AlarmTemp;
                    Device.AlarmDelayA2 = Convert.ToInt32(logConfig1.AlarmDelay);
                    Device.AlarmA2Status = logConfig1.IsAlarm;
                    Device.AlarmTotalTimeA2 = logConfig1.AlarmTotalTime;
                    Device.AlarmNumA2 = (int)logConfig1.AlarmNumbers;
                    Device.AlarmA2First = logConfig1.AlarmFirstTriggered;
                }
                logConfig1 = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A1.ToString());
                if (logConfig1 != null)
                {
                    Device.AlarmTypeA1 = logConfig1.AlarmMode;
                    Device.A1 = logConfig1.AlarmTemp;
                    Device.AlarmDelayA1 = Convert.ToInt32(logConfig1.AlarmDelay);
                    Device.AlarmA1Status = logConfig1.IsAlarm;
                    Device.AlarmTotalTimeA1 = logConfig1.AlarmTotalTime;
                    Device.AlarmNumA1 = (int)logConfig1.AlarmNumbers;
                    Device.AlarmA1First = logConfig1.AlarmFirstTriggered;
                }
            }
            // The point row must have EndTime, FirstPoint and StartTime, since .Value is read on
            // each; ConfigTime is optional and only copied when present.
            PointInfo pointInfo = GeneratePointInfo(DataMode);
            Device.AverageH = pointInfo.AVGH;
            Device.CH2DataPoints = pointInfo.CH2DataPoints;
            if (pointInfo.ConfigTime.HasValue)
                Device.ConfigureTime = pointInfo.ConfigTime.Value;
            Device.Loop = pointInfo.LoopNume;
            Device.AverageC = pointInfo.AVGTemp;
            Device.LoggingEnd = pointInfo.EndTime.Value;
            Device.ErrorCodes = pointInfo.ErrorCodes;
            Device.LoggingStart = pointInfo.FirstPoint.Value;
            Device.HighestC = pointInfo.HighestC;
            Device.HighestH = pointInfo.HighestH;
            Device.LowestC = pointInfo.LowestC;
            Device.LowestH = pointInfo.LowestH;
            Device.MKT = pointInfo.MKT;
            Device.TempUnit = pointInfo.TempUnit;
            Device.TripLength = pointInfo.TripLength;

            // A second point object mirrors the values just set and adds the raw Points, Ps,
            // product name, serial and trip number; CH1DataPoints comes from GetDeviceType's
            // memory column.
            ElroTia.PointInfo po = new ElroTia.PointInfo();

            po.AverageH = Device.AverageH;
            po.AVGTemp = Device.AverageC;
            po.EndTime = Device.LoggingEnd;
            po.FirstPoint = Device.LoggingStart;
            po.HighestC = Device.HighestC;
            po.HighestH = Device.HighestH;
            po.LowestC = Device.LowestC;
            po.PIMemory = Device.PIMemory;
            po.LoopNume = Device.Loop;
            po.CH2DataPoints = Device.CH2DataPoints;
            po.CH1DataPoints = Device.CH1DataPoints;
            po.LowestH = Device.LowestH;
            po.MKT = Device.MKT;
            po.Points = pointInfo.Points;
            po.ProductName = pointInfo.ProductName;
            po.Ps = pointInfo.Ps;
            po.SN = pointInfo.SN;
            po.StartTime = pointInfo.StartTime.Value;
            po.TempUnit = pointInfo.TempUnit;
            po.TN = pointInfo.TN;
            po.TripLength = pointInfo.TripLength;

            Device.points = po;
            // Samples are decoded with LogInterval parsed as an integer, so LogInterval must
            // already hold the log configuration value set above; humidity devices also get RHList
            // from the same point object.
            List<PointKeyValue> plist = PointKeyValue.DeserializePointKeyValue(po, int.Parse(Device.LogInterval));
            Device.tempList = plist;
            if (Device.IsHumidity)
            {
                List<PointRHKeyValue> rplist = PointRHKeyValue.DeserializePointKeyValue(po, int.Parse(Device.LogInterval));
                Device.RHList = rplist;
            }
            #endregion
            return Device;
        }

        /// <summary>
        /// 得到Point数据
        /// </summary>
        /// <param name="DataMode"></param>
        private static PointInfo GeneratePointInfo(HistoryRecordData DataMode)
        {
            // Loads the point row by serial and trip number through the BLL.
            TempCentre.BLL.PointInfo data = new TempCentre.BLL.PointInfo();
            return data.GetModel(DataMode.SerialNum, DataMode.TripNum);

        }
        /// <summary>
        /// 获得告警数据
        /// </summary>
        /// <param name="DataMode"></param>
        private static List<AlarmConfig> GenerateAlarmConfig(HistoryRecordData DataMode)
        {
            TempCentre.BLL.AlarmConfig data = new TempCentre.BLL.AlarmConfig();
            // Builds the alarm where clause with both values escaped.
            return data.GetModelList(string.Format(" SN='{0}' and Tn='{1}'", EscapeSqlText(DataMode.SerialNum), EscapeSqlText(DataMode.TripNum)));
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            // Each single quote is doubled so the value stays inside a SQL string literal: ab'c
            // becomes ab''c, and null passes through Convert.ToString without throwing.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// 获取设备测压时开始条件
        /// </summary>
        /// <param name="StartConditionTemp"></param>
        /// <returns></returns>
        private string GetStartConditionTemp(int StartConditionTemp)
        {
            // Maps the stored start-condition code to text: 0 to Over, 1 to Under, 2 to Between,
            // and any other code to an empty string.
            if (StartConditionTemp == 0)
                return "Over";
            if (StartConditionTemp == 1)
                return "Under";
            if (StartConditionTemp == 2)
                return "Between";
            return "";
        }
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <param name="DataMode"></param>
        private static LogConfig GenerateLogConfigObject(HistoryRecordData DataMode)
        {
            // Loads the log configuration row by serial and trip number.
            TempCentre.BLL.LogConfig data = new TempCentre.BLL.LogConfig();
            return data.GetModel(DataMode.SerialNum, DataMode.TripNum);
        }
        /// <summary>
        /// 按设备ID创建设备对象
        /// </summary>
        /// <param name="DataMode"></param>
        private  ISuperDevice GetDeviceType(HistoryRecordData DataMode)
        {
            // Chooses the device class from DeviceID. IDs 100 to 102, 210 and 211, and 200 and 202
            // to 204 each share one class that receives the ID in its constructor; 205 and 215
            // both create Tempod30; every other listed ID has its own class. An unlisted ID leaves
            // Device null, so the copies below require a listed ID.
            TempCentre.BLL.Device DeviceData = new TempCentre.BLL.Device();
            TempCentre.Model.Device device = DeviceData.GetModel(DataMode.SerialNum, DataMode.TripNum);
            ISuperDevice Device = null;
            switch ((int)device.DeviceID)
        {
            case 100:
            case 101:
            case 102:
                Device = new ElroTia.ITAGPDF(device.DeviceID.Value);
                break;
            case 103:
                Device = new ElroTia.ITAG3Pro();
                break;
            case 104:
                Device = new ElroTia.ITAG3();
                break;
            case 105:
                Device = new ElroTia.ITAG4();
                break;
            case 106:
                Device = new ElroTia.ITAG4TH();
                break;
            case 107:
                Device = new ElroTia.ITAG4BIO();
                break;
            case 108:
                Device = new ElroTia.ITAG4SP();
                break;
            case 300:
            case 301:
                Device = new ElroTia.ELogTI();
                break;

            case 210:
            case 211:

                Device = new ElroTia.TempodS(device.DeviceID.Value);
                break;
            case 212:
                Device = new ElroTia.TempodSP();
                break;
            case 305:
                Device = new ElroTia.AlphaTD80();
                break;
            case 307:
                Device = new ElroTia.AlphaTH30();
                break;
            case 306:
                Device = new ElroTia.AlphaT30();
                break;
            case 308:
                Device = new ElroTia.AlphaT50X();
                break;
            case 309:
                Device = new ElroTia.AlphaTUX();
                break;

            case 310:
                Device = new ElroTia.AlphaTD80S();
                break;
            case 200:
            case 202:
            case 203:
            case 204:
                Device = new ElroTia.Tempod(device.DeviceID.Value);
                break;
            case 205:
                Device = new ElroTia.Tempod30();
                break;
            case 206:
                Device = new ElroTia.Tempod50XB();
                break;
            case 207:
                Device = new ElroTia.Tempod100XB();
                break;
            case 208:
                Device = new ElroTia.Tempod200XB();
                break;
            case 213:
                Device = new ElroTia.Tempod90S();
                break;
            case 215:
                Device = new ElroTia.Tempod30();
                break;
            case 216:
                Device = new ElroTia.Tempod50X();
                break;
            case 217:
                Device = new ElroTia.Tempod100X();
                break;
            case 218:
                Device = new ElroTia.Tempod200X();
                break;
        }
        // Common fields come from the device row; Battery, DeviceID and Memory are read with
        // .Value and must be present, and Memory goes through Convert.ToInt16, so it must fit in
        // -32768 to 32767 or OverflowException is thrown.
        Device.CH1AlarmMode = (int)device.AlarmMode;
        Device.Battery = device.Battery.Value.ToString();
        Device.CH2AlarmMode = (int)device.CH2AlarmMode;
        Device.Description = device.DESCS;
        Device.DeviceID = device.DeviceID.Value;
        Device.ProductName = device.ProductName;
        // DeviceName is given the product name, the same value as ProductName.
        Device.DeviceName = device.ProductName;
        Device.FirmwareVersion = device.FirmwareVersion;
        Device.LoggerRead = (device.LoggerReader);
        Device.CH1DataPoints = (int)Convert.ToInt16(device.Memory.Value);
        Device.Model = device.Model;
        Device.RecordName = (device.RecordName);
        Device.SerialNumber = (device.SerialNum);
        Device.TripNumber = (device.TripNum);
        Device.StopReason = (int)device.StopReason;
        return Device;
    }
        #endregion




    }
}
