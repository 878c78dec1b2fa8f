using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Commands;
using Xceed.Wpf.DataGrid;
using ElroTia;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.Parts;
using HistoryRecordData = TempCentre.Model.HistoryRecordData;
using MarkList = TempCentre.Model.MarkList;
using DigitalSignature = TempCentre.Model.DigitalSignature;
using DigitalSignatureView = TempCentre.Model.DigitalSignatureView;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// The state of the record screen (Parts/Rightdata): the backing fields of the commands and
    /// properties written in the other parts, the parts of the screen the view model works on, and
    /// the properties its XAML binds.
    /// </summary>
    public partial class RightdataViewModel : GraphViewModels
    {
        public RightdataViewModel()
        {
            MouseRightButtonDownCommand = new DelegateCommand<RoutedEventArgs>(MouseRightButtonDownCommandCommandExec);
        }

        #region Commands
        private ICommand _onLoaded;
        private ICommand _DataOptionCommand;
        private ICommand _IsHitTestVisibleChangedCommand;
        private ICommand _EditMakerCommand;
        private ICommand _CommentCommand;
        private ICommand _CommentCommandChart;
        private ICommand _HideTabCommand;
        private ICommand _TabChangedCommand;
        private ICommand _TrimDataCommand;
        private ICommand _CancelTrimDataCommand;
        private ICommand _ExportDataToTextClickCommand;
        private ICommand _ExportDataToExcelClickCommand;
        private ICommand _ExportDataToTPSClickCommand;
        private ICommand _ExportDataToPDFClickCommand;
        private ICommand _CleanDataCommand;
        private ICommand _SaveDataCommand;
        private ICommand _SignDataCommand;
        private ICommand _rbCCheckedCommand;
        private ICommand _rbFCheckedCommand;
        private ICommand _IsShowCHChanged;
        private ICommand _MouseDoubleClickCommand;
        private ICommand _ViewDataClickCommand;
        private ICommand _RightExportDataToTPSClickCommand;
        private ICommand _RightExportDataToPDFClickCommand;
        private ICommand _RightExportDataToExcelClickCommand;
        private ICommand _DeleDataClickCommand;
        private ICommand _ComparisonDataClickCommand;
        private ICommand _AddComparisonDataClickCommand;
        private ICommand _RemoveComparisonDataClickCommand;
        private ICommand _ExitComparisonDataClickCommand;
        private ICommand _EditRecordNameClickCommand;
        private ICommand _FirstMouseDownCommand;
        private ICommand _PrevMouseDownCommand;
        private ICommand _GOCommand;
        private ICommand _NextMouseDownCommand;
        private ICommand _EndMouseDownCommand;
        #endregion

        #region The screen
        /// <summary>
        /// The record screen, set when it has loaded; its dispatcher runs the loading steps.
        /// </summary>
        public UserControl uc;
        private DataGridControl datagr;
        private Summary summary;
        private CompareSummary compareSummary;
        private SummaryCompared summaryCompared;
        /// <summary>
        /// The list of readings of the record on screen.
        /// </summary>
        public DataTable dtList;
        private DataTableCompared dtComparedList;
        private ComparedGraphLegend compareGraph;
        /// <summary>
        /// The report of the record on screen (its title, comments and graphic marks are saved
        /// with the record).
        /// </summary>
        public Report report;

        /// <summary>
        /// The view model of the graph, the slider chart under it and the comparison legend.
        /// </summary>
        public GraphViewModels GraphModels { get; private set; } = new GraphViewModels();
        /// <summary>
        /// The view model of the summary.
        /// </summary>
        public SummaryViewModels SummaryModels { get; private set; } = new SummaryViewModels();
        /// <summary>
        /// The DataContext given to the report; the report binds nothing, it is built in code.
        /// </summary>
        public object ReportModels { get; set; }

        /// <summary>
        /// Height of a folded row of the screen: the strip that keeps its tab headers and arrow.
        /// </summary>
        private const double BottomRectangle = 25;
        /// <summary>
        /// The heights of the graph row (per, perHeight) and of the lower tab row (perTab,
        /// perTabHeight) before they were folded, as declared and as drawn.
        /// </summary>
        private GridLength per = new GridLength(1, GridUnitType.Star);
        private double perHeight;
        private GridLength perTab = new GridLength(188);
        private double perTabHeight;
        #endregion

        #region The record
        private bool _FilterIsOpen;
        /// <summary>
        /// Whether the filter pop-up (FilterPopup) is open; the main window closes it when it changes view.
        /// </summary>
        public bool FilterIsOpen
        {
            get { return _FilterIsOpen; }
            set { _FilterIsOpen = value; RaisePropertyChanged("FilterIsOpen"); }
        }

        private bool _ExpandIsOpen;
        /// <summary>
        /// Whether the records pop-up (PopupExpand) is open; the main window closes it when it changes view.
        /// </summary>
        public bool ExpandIsOpen
        {
            get { return _ExpandIsOpen; }
            set { _ExpandIsOpen = value; RaisePropertyChanged("ExpandIsOpen"); }
        }
        private ISuperDevice _Device;
        private List<ISuperDevice> _Devicelist;
        /// <summary>
        /// The record as it was before the first trimming, for Cancel trimming.
        /// </summary>
        public ISuperDevice tempdevice;
        /// <summary>
        /// What the record on screen is: 0 read or opened from the database, 1 trimmed, 2 passed in
        /// with its report data (SetData), 3 opened from a file, 4 with changed alarm settings.
        /// </summary>
        public int DataType { get; set; }
        /// <summary>
        /// Which screen this is: 0 the record read from the logger, 1 the database screen.
        /// </summary>
        public int FormType { get; set; }
        /// <summary>
        /// False while the code sets the screen's check boxes itself, so their commands do not redraw.
        /// </summary>
        public bool IsUiChanged { get; set; } = true;
        /// <summary>
        /// False while several record list filters are set together.
        /// </summary>
        public bool isModify = true;
        /// <summary>
        /// The report editor data passed in with the record (SetData).
        /// </summary>
        public TempCentre.Model.ReportEditor editor;
        private List<DigitalSignature> digitalSignatureList;
        private List<MarkList> marklists;
        /// <summary>
        /// False while the comments are filled in from the report, so that does not count as an edit.
        /// </summary>
        private bool isCommentsChang = true;
        private string _strComments = "";
        /// <summary>
        /// The last comments text that was accepted (under 256 characters).
        /// </summary>
        private string tempComments = "";
        private bool _IsEnabledComments;
        private Visibility _NOCompareVisibility = Visibility.Visible;
        private Visibility _AlarmTabVisibility = Visibility.Visible;
        private BitmapFrame _ViewOptionsImage;
        private string _AlarmInformation;
        private ObservableCollection<AlarmsModel> _AlarmsTabCollection = new ObservableCollection<AlarmsModel>();
        private ObservableCollection<EventsModel> _eventsTabCollection = new ObservableCollection<EventsModel>();

        /// <summary>
        /// The marks of the record on screen.
        /// </summary>
        public ObservableCollection<MarkList> MarkListCollection { get; private set; } = new ObservableCollection<MarkList>();
        /// <summary>
        /// The signatures passed in with the record (SetData), saved with it.
        /// </summary>
        public ObservableCollection<DigitalSignature> DigitalSignatureCollection { get; private set; } = new ObservableCollection<DigitalSignature>();
        /// <summary>
        /// The stored signatures of the record on screen.
        /// </summary>
        public ObservableCollection<DigitalSignature> SingaturesSource { get; private set; } = new ObservableCollection<DigitalSignature>();
        /// <summary>
        /// The stored signatures of the record on screen as the signature grid shows them.
        /// </summary>
        public ObservableCollection<DigitalSignatureView> SingaturesViewSource { get; private set; } = new ObservableCollection<DigitalSignatureView>();
        /// <summary>
        /// The violation events of the record on screen.
        /// </summary>
        public ObservableCollection<ViolationEventsModel> ViolationEventsSource { get; private set; } = new ObservableCollection<ViolationEventsModel>();
        #endregion

        /// <summary>
        /// Exports a record chosen in the record list (not the report on screen, so the exporter
        /// keeps its own data-list setting).
        /// </summary>
        public void ExportFile(string reportType, ISuperDevice device)
        {
            ExportFile(reportType, device, false);
        }

        #region Bound properties
        private Visibility _ViewDataVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: View.
        /// </summary>
        public Visibility ViewDataVisibility
        {
            get { return _ViewDataVisibility; }
            set { _ViewDataVisibility = value; RaisePropertyChanged("ViewDataVisibility"); }
        }

        private Visibility _ExportDataVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Export.
        /// </summary>
        public Visibility ExportDataVisibility
        {
            get { return _ExportDataVisibility; }
            set { _ExportDataVisibility = value; RaisePropertyChanged("ExportDataVisibility"); }
        }

        private Visibility _ExportDataToTPSVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Export, TPS.
        /// </summary>
        public Visibility ExportDataToTPSVisibility
        {
            get { return _ExportDataToTPSVisibility; }
            set { _ExportDataToTPSVisibility = value; RaisePropertyChanged("ExportDataToTPSVisibility"); }
        }

        private Visibility _ExportDataToPDFVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Export, PDF.
        /// </summary>
        public Visibility ExportDataToPDFVisibility
        {
            get { return _ExportDataToPDFVisibility; }
            set { _ExportDataToPDFVisibility = value; RaisePropertyChanged("ExportDataToPDFVisibility"); }
        }

        private Visibility _ExportDataToExcelVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Export, Excel.
        /// </summary>
        public Visibility ExportDataToExcelVisibility
        {
            get { return _ExportDataToExcelVisibility; }
            set { _ExportDataToExcelVisibility = value; RaisePropertyChanged("ExportDataToExcelVisibility"); }
        }

        private Visibility _DeleDataVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Delete.
        /// </summary>
        public Visibility DeleDataVisibility
        {
            get { return _DeleDataVisibility; }
            set { _DeleDataVisibility = value; RaisePropertyChanged("DeleDataVisibility"); }
        }

        private Visibility _ComparisonDataVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Compare.
        /// </summary>
        public Visibility ComparisonDataVisibility
        {
            get { return _ComparisonDataVisibility; }
            set { _ComparisonDataVisibility = value; RaisePropertyChanged("ComparisonDataVisibility"); }
        }

        private Visibility _AddComparisonDataVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Add to the comparison.
        /// </summary>
        public Visibility AddComparisonDataVisibility
        {
            get { return _AddComparisonDataVisibility; }
            set { _AddComparisonDataVisibility = value; RaisePropertyChanged("AddComparisonDataVisibility"); }
        }

        private Visibility _RemoveComparisonDataVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Remove from the comparison.
        /// </summary>
        public Visibility RemoveComparisonDataVisibility
        {
            get { return _RemoveComparisonDataVisibility; }
            set { _RemoveComparisonDataVisibility = value; RaisePropertyChanged("RemoveComparisonDataVisibility"); }
        }

        private Visibility _ExitComparisonDataVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Exit the comparison.
        /// </summary>
        public Visibility ExitComparisonDataVisibility
        {
            get { return _ExitComparisonDataVisibility; }
            set { _ExitComparisonDataVisibility = value; RaisePropertyChanged("ExitComparisonDataVisibility"); }
        }

        private Visibility _EditRecordNameVisibility = Visibility.Visible;
        /// <summary>
        /// Context menu of the record list: Edit record name.
        /// </summary>
        public Visibility EditRecordNameVisibility
        {
            get { return _EditRecordNameVisibility; }
            set { _EditRecordNameVisibility = value; RaisePropertyChanged("EditRecordNameVisibility"); }
        }

        private Visibility _AllVisibility = Visibility.Visible;
        /// <summary>
        /// The whole context menu of the record list.
        /// </summary>
        public Visibility AllVisibility
        {
            get { return _AllVisibility; }
            set { _AllVisibility = value; RaisePropertyChanged("AllVisibility"); }
        }

        private Visibility _CompareVisibility = Visibility.Collapsed;
        /// <summary>
        /// The comparison panels (summary, legend, data of all compared records).
        /// </summary>
        public Visibility CompareVisibility
        {
            get { return _CompareVisibility; }
            set { _CompareVisibility = value; RaisePropertyChanged("CompareVisibility"); }
        }

        private Visibility _SignDataVisibility = Visibility.Collapsed;
        /// <summary>
        /// The Sign data button (Pro edition and right "1").
        /// </summary>
        public Visibility SignDataVisibility
        {
            get { return _SignDataVisibility; }
            set { _SignDataVisibility = value; RaisePropertyChanged("SignDataVisibility"); }
        }

        private Visibility _VisibilityTrimData = Visibility.Visible;
        /// <summary>
        /// The Trim data button.
        /// </summary>
        public Visibility VisibilityTrimData
        {
            get { return _VisibilityTrimData; }
            set { _VisibilityTrimData = value; RaisePropertyChanged("VisibilityTrimData"); }
        }

        private Visibility _VisibilityCancelTrimData = Visibility.Collapsed;
        /// <summary>
        /// The Cancel trimming button, shown while trimmed data is on screen.
        /// </summary>
        public Visibility VisibilityCancelTrimData
        {
            get { return _VisibilityCancelTrimData; }
            set { _VisibilityCancelTrimData = value; RaisePropertyChanged("VisibilityCancelTrimData"); }
        }

        private Visibility _VisibilityChangeAlarms = Visibility.Visible;
        /// <summary>
        /// The Change alarms button (right "2").
        /// </summary>
        public Visibility VisibilityChangeAlarms
        {
            get { return _VisibilityChangeAlarms; }
            set { _VisibilityChangeAlarms = value; RaisePropertyChanged("VisibilityChangeAlarms"); }
        }

        private Visibility _VisibilitySave = Visibility.Visible;
        /// <summary>
        /// The Save button (not in a comparison).
        /// </summary>
        public Visibility VisibilitySave
        {
            get { return _VisibilitySave; }
            set { _VisibilitySave = value; RaisePropertyChanged("VisibilitySave"); }
        }

        private Visibility _VisibilityOperate = Visibility.Visible;
        /// <summary>
        /// The operation buttons of one record (not in a comparison).
        /// </summary>
        public Visibility VisibilityOperate
        {
            get { return _VisibilityOperate; }
            set { _VisibilityOperate = value; RaisePropertyChanged("VisibilityOperate"); }
        }

        private Visibility _VisibilityTPS = Visibility.Visible;
        /// <summary>
        /// The TPS export (not in a comparison).
        /// </summary>
        public Visibility VisibilityTPS
        {
            get { return _VisibilityTPS; }
            set { _VisibilityTPS = value; RaisePropertyChanged("VisibilityTPS"); }
        }

        private Visibility _VisibilityPDF = Visibility.Visible;
        /// <summary>
        /// The PDF export (not in a comparison).
        /// </summary>
        public Visibility VisibilityPDF
        {
            get { return _VisibilityPDF; }
            set { _VisibilityPDF = value; RaisePropertyChanged("VisibilityPDF"); }
        }

        private Visibility _VisibilityCH = Visibility.Visible;
        /// <summary>
        /// The channel boxes of one record.
        /// </summary>
        public Visibility VisibilityCH
        {
            get { return _VisibilityCH; }
            set { _VisibilityCH = value; RaisePropertyChanged("VisibilityCH"); }
        }

        private Visibility _VisibilityComparisonCH = Visibility.Collapsed;
        /// <summary>
        /// The channel boxes of a comparison.
        /// </summary>
        public Visibility VisibilityComparisonCH
        {
            get { return _VisibilityComparisonCH; }
            set { _VisibilityComparisonCH = value; RaisePropertyChanged("VisibilityComparisonCH"); }
        }

        private Visibility _DatetimeVisibility = Visibility.Visible;
        /// <summary>
        /// The X axis choice: date and time.
        /// </summary>
        public Visibility DatetimeVisibility
        {
            get { return _DatetimeVisibility; }
            set { _DatetimeVisibility = value; RaisePropertyChanged("DatetimeVisibility"); }
        }

        private Visibility _ElapseVisibility = Visibility.Visible;
        /// <summary>
        /// The X axis choice: elapsed time (not in a comparison).
        /// </summary>
        public Visibility ElapseVisibility
        {
            get { return _ElapseVisibility; }
            set { _ElapseVisibility = value; RaisePropertyChanged("ElapseVisibility"); }
        }

        private Visibility _DatepointsVisibility = Visibility.Visible;
        /// <summary>
        /// The X axis choice: data points.
        /// </summary>
        public Visibility DatepointsVisibility
        {
            get { return _DatepointsVisibility; }
            set { _DatepointsVisibility = value; RaisePropertyChanged("DatepointsVisibility"); }
        }

        private Visibility _ErrorCodesVisibility = Visibility.Collapsed;
        /// <summary>
        /// The error codes of the record, when it has any.
        /// </summary>
        public Visibility ErrorCodesVisibility
        {
            get { return _ErrorCodesVisibility; }
            set { _ErrorCodesVisibility = value; RaisePropertyChanged("ErrorCodesVisibility"); }
        }

        private bool _CIsChecked = true;
        /// <summary>
        /// The °C unit button.
        /// </summary>
        public bool CIsChecked
        {
            get { return _CIsChecked; }
            set { _CIsChecked = value; RaisePropertyChanged("CIsChecked"); }
        }

        private bool _FIsChecked = false;
        /// <summary>
        /// The °F unit button.
        /// </summary>
        public bool FIsChecked
        {
            get { return _FIsChecked; }
            set { _FIsChecked = value; RaisePropertyChanged("FIsChecked"); }
        }

        private bool _IsCH1Checked = true;
        /// <summary>
        /// The graph shows channel 1 (temperature).
        /// </summary>
        public bool IsCH1Checked
        {
            get { return _IsCH1Checked; }
            set { _IsCH1Checked = value; RaisePropertyChanged("IsCH1Checked"); }
        }

        private bool _IsCH2Checked = false;
        /// <summary>
        /// The graph shows channel 2 (humidity).
        /// </summary>
        public bool IsCH2Checked
        {
            get { return _IsCH2Checked; }
            set { _IsCH2Checked = value; RaisePropertyChanged("IsCH2Checked"); }
        }

        private bool _IsCH1Enabled = false;
        /// <summary>
        /// Channel 1 can be switched off (a record with humidity).
        /// </summary>
        public bool IsCH1Enabled
        {
            get { return _IsCH1Enabled; }
            set { _IsCH1Enabled = value; RaisePropertyChanged("IsCH1Enabled"); }
        }

        private bool _IsCH2Enabled = false;
        /// <summary>
        /// Channel 2 can be switched on (a record with humidity).
        /// </summary>
        public bool IsCH2Enabled
        {
            get { return _IsCH2Enabled; }
            set { _IsCH2Enabled = value; RaisePropertyChanged("IsCH2Enabled"); }
        }

        private bool _IsComparisonCH1Checked = true;
        /// <summary>
        /// The comparison graph shows channel 1 (temperature).
        /// </summary>
        public bool IsComparisonCH1Checked
        {
            get { return _IsComparisonCH1Checked; }
            set { _IsComparisonCH1Checked = value; RaisePropertyChanged("IsComparisonCH1Checked"); }
        }

        private bool _IsComparisonCH2Checked = false;
        /// <summary>
        /// The comparison graph shows channel 2 (humidity).
        /// </summary>
        public bool IsComparisonCH2Checked
        {
            get { return _IsComparisonCH2Checked; }
            set { _IsComparisonCH2Checked = value; RaisePropertyChanged("IsComparisonCH2Checked"); }
        }

        private bool _IsComparisonCH2Enabled = false;
        /// <summary>
        /// Channel 2 of the comparison can be switched on (a compared record has humidity).
        /// </summary>
        public bool IsComparisonCH2Enabled
        {
            get { return _IsComparisonCH2Enabled; }
            set { _IsComparisonCH2Enabled = value; RaisePropertyChanged("IsComparisonCH2Enabled"); }
        }

        private bool _DatetimeIsChecked = true;
        /// <summary>
        /// X axis: date and time.
        /// </summary>
        public bool DatetimeIsChecked
        {
            get { return _DatetimeIsChecked; }
            set { _DatetimeIsChecked = value; RaisePropertyChanged("DatetimeIsChecked"); }
        }

        private bool _ElapsedtimeIsChecked = false;
        /// <summary>
        /// X axis: time since the first reading.
        /// </summary>
        public bool ElapsedtimeIsChecked
        {
            get { return _ElapsedtimeIsChecked; }
            set { _ElapsedtimeIsChecked = value; RaisePropertyChanged("ElapsedtimeIsChecked"); }
        }

        private bool _DatepointsIsChecked = false;
        /// <summary>
        /// X axis: number of the reading.
        /// </summary>
        public bool DatepointsIsChecked
        {
            get { return _DatepointsIsChecked; }
            set { _DatepointsIsChecked = value; RaisePropertyChanged("DatepointsIsChecked"); }
        }

        private bool _IsShowAlarmLineChecked = true;
        /// <summary>
        /// The graph draws the alarm limits.
        /// </summary>
        public bool IsShowAlarmLineChecked
        {
            get { return _IsShowAlarmLineChecked; }
            set { _IsShowAlarmLineChecked = value; RaisePropertyChanged("IsShowAlarmLineChecked"); }
        }

        private bool _IsShowLimitLineLabelChecked = false;
        /// <summary>
        /// The graph writes the value on each alarm limit.
        /// </summary>
        public bool IsShowLimitLineLabelChecked
        {
            get { return _IsShowLimitLineLabelChecked; }
            set { _IsShowLimitLineLabelChecked = value; RaisePropertyChanged("IsShowLimitLineLabelChecked"); }
        }

        private bool _IsShowMarkerChecked = false;
        /// <summary>
        /// The graph draws the marks.
        /// </summary>
        public bool IsShowMarkerChecked
        {
            get { return _IsShowMarkerChecked; }
            set { _IsShowMarkerChecked = value; RaisePropertyChanged("IsShowMarkerChecked"); }
        }

        private bool _IsShowIdealRangeChecked = false;
        /// <summary>
        /// The graph shades the ideal range.
        /// </summary>
        public bool IsShowIdealRangeChecked
        {
            get { return _IsShowIdealRangeChecked; }
            set { _IsShowIdealRangeChecked = value; RaisePropertyChanged("IsShowIdealRangeChecked"); }
        }

        private bool _IsShowLimitLabelEnabled = true;
        /// <summary>
        /// The limit label box can be used (not in a comparison).
        /// </summary>
        public bool IsShowLimitLabelEnabled
        {
            get { return _IsShowLimitLabelEnabled; }
            set { _IsShowLimitLabelEnabled = value; RaisePropertyChanged("IsShowLimitLabelEnabled"); }
        }

        private bool _IsEnabledMarkers = false;
        /// <summary>
        /// The marks box can be used (the record has marks).
        /// </summary>
        public bool IsEnabledMarkers
        {
            get { return _IsEnabledMarkers; }
            set { _IsEnabledMarkers = value; RaisePropertyChanged("IsEnabledMarkers"); }
        }

        private bool _CompareIsEnabled = true;
        /// <summary>
        /// The graph options of one record can be used (not in a comparison).
        /// </summary>
        public bool CompareIsEnabled
        {
            get { return _CompareIsEnabled; }
            set { _CompareIsEnabled = value; RaisePropertyChanged("CompareIsEnabled"); }
        }

        private bool _IsEnabledArrow = true;
        /// <summary>
        /// The fold arrows of the screen can be used.
        /// </summary>
        public bool IsEnabledArrow
        {
            get { return _IsEnabledArrow; }
            set { _IsEnabledArrow = value; RaisePropertyChanged("IsEnabledArrow"); }
        }

        private bool _IsEnabledExport = false;
        /// <summary>
        /// The exports can be used.
        /// </summary>
        public bool IsEnabledExport
        {
            get { return _IsEnabledExport; }
            set { _IsEnabledExport = value; RaisePropertyChanged("IsEnabledExport"); }
        }

        private bool _IsEnabledOperate = false;
        /// <summary>
        /// The operations on the record can be used.
        /// </summary>
        public bool IsEnabledOperate
        {
            get { return _IsEnabledOperate; }
            set { _IsEnabledOperate = value; RaisePropertyChanged("IsEnabledOperate"); }
        }

        private bool _IsEnabledSave = false;
        /// <summary>
        /// The Save button can be used.
        /// </summary>
        public bool IsEnabledSave
        {
            get { return _IsEnabledSave; }
            set { _IsEnabledSave = value; RaisePropertyChanged("IsEnabledSave"); }
        }

        private bool _FirstEnabled = false;
        /// <summary>
        /// The pager's first-page button.
        /// </summary>
        public bool FirstEnabled
        {
            get { return _FirstEnabled; }
            set { _FirstEnabled = value; RaisePropertyChanged("FirstEnabled"); }
        }

        private bool _IsCompare = false;
        /// <summary>
        /// This screen shows a comparison.
        /// </summary>
        public bool IsCompare
        {
            get { return _IsCompare; }
            set { _IsCompare = value; RaisePropertyChanged("IsCompare"); }
        }

        private int _CurrentPages = 0;
        /// <summary>
        /// The pager's page.
        /// </summary>
        public int CurrentPages
        {
            get { return _CurrentPages; }
            set { _CurrentPages = value; RaisePropertyChanged("CurrentPages"); }
        }

        private int _Index = 0;
        /// <summary>
        /// The panels shown: 0 one record, 1 a comparison.
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set { _Index = value; RaisePropertyChanged("Index"); }
        }

        private string _StrPage = "";
        /// <summary>
        /// The pager's "/pages" text.
        /// </summary>
        public string StrPage
        {
            get { return _StrPage; }
            set { _StrPage = value; RaisePropertyChanged("StrPage"); }
        }

        private string _DataRecordName = "";
        /// <summary>
        /// The name of the record on screen, with "*" while it has unsaved changes.
        /// </summary>
        public string DataRecordName
        {
            get { return _DataRecordName; }
            set { _DataRecordName = value; RaisePropertyChanged("DataRecordName"); }
        }

        private string _ErrorCodes = "";
        /// <summary>
        /// The record's error codes.
        /// </summary>
        public string ErrorCodes
        {
            get { return _ErrorCodes; }
            set { _ErrorCodes = value; RaisePropertyChanged("ErrorCodes"); }
        }

        private string _LoggerRead = "";
        /// <summary>
        /// Who read the record from the logger, and when.
        /// </summary>
        public string LoggerRead
        {
            get { return _LoggerRead; }
            set { _LoggerRead = value; RaisePropertyChanged("LoggerRead"); }
        }

        private string _whereRecords = "";
        /// <summary>
        /// The record list's "found/stored" count.
        /// </summary>
        public string whereRecords
        {
            get { return _whereRecords; }
            set { _whereRecords = value; RaisePropertyChanged("whereRecords"); }
        }

        private BitmapFrame _DataAlarmStatusImage = null;
        /// <summary>
        /// The record's alarm state as a picture: a cross (alarm) or a tick (OK).
        /// </summary>
        public BitmapFrame DataAlarmStatusImage
        {
            get { return _DataAlarmStatusImage; }
            set { _DataAlarmStatusImage = value; RaisePropertyChanged("DataAlarmStatusImage"); }
        }

        private Brush _ErrorCodesColor = null;
        /// <summary>
        /// The colour of the error codes.
        /// </summary>
        public Brush ErrorCodesColor
        {
            get { return _ErrorCodesColor; }
            set { _ErrorCodesColor = value; RaisePropertyChanged("ErrorCodesColor"); }
        }

        private ObservableCollection<HistoryRecordData> _RightRecordData = new ObservableCollection<HistoryRecordData>();
        /// <summary>
        /// The record list of the drop-down at the top of the screen (the left list's rows).
        /// </summary>
        public ObservableCollection<HistoryRecordData> RightRecordData
        {
            get { return _RightRecordData; }
            set { _RightRecordData = value; RaisePropertyChanged("RightRecordData"); }
        }

        private bool _OKChecked = true;
        /// <summary>
        /// Record list filter: records without alarm (read by DatabaseLeftViewModel's search).
        /// </summary>
        public bool OKChecked
        {
            get { return _OKChecked; }
            set { _OKChecked = value; RaisePropertyChanged("OKChecked"); }
        }

        private bool _AlarmChecked = true;
        /// <summary>
        /// Record list filter: records in alarm.
        /// </summary>
        public bool AlarmChecked
        {
            get { return _AlarmChecked; }
            set { _AlarmChecked = value; RaisePropertyChanged("AlarmChecked"); }
        }

        private bool _NoAlarmSettingChecked = true;
        /// <summary>
        /// Record list filter: records without alarm settings.
        /// </summary>
        public bool NoAlarmSettingChecked
        {
            get { return _NoAlarmSettingChecked; }
            set { _NoAlarmSettingChecked = value; RaisePropertyChanged("NoAlarmSettingChecked"); }
        }

        private bool _SixMonthChecked = false;
        /// <summary>
        /// Record list filter: the last six months.
        /// </summary>
        public bool SixMonthChecked
        {
            get { return _SixMonthChecked; }
            set { _SixMonthChecked = value; RaisePropertyChanged("SixMonthChecked"); }
        }

        private bool _ThreeMonthChecked = false;
        /// <summary>
        /// Record list filter: the last three months.
        /// </summary>
        public bool ThreeMonthChecked
        {
            get { return _ThreeMonthChecked; }
            set { _ThreeMonthChecked = value; RaisePropertyChanged("ThreeMonthChecked"); }
        }

        private bool _OneMonthChecked = false;
        /// <summary>
        /// Record list filter: the last month.
        /// </summary>
        public bool OneMonthChecked
        {
            get { return _OneMonthChecked; }
            set { _OneMonthChecked = value; RaisePropertyChanged("OneMonthChecked"); }
        }

        private bool _OnWeekChecked = false;
        /// <summary>
        /// Record list filter: the last week.
        /// </summary>
        public bool OnWeekChecked
        {
            get { return _OnWeekChecked; }
            set { _OnWeekChecked = value; RaisePropertyChanged("OnWeekChecked"); }
        }

        #endregion
    }
}
