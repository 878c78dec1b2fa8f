/*
 * Fills a WPF data view from one device record or from several records being compared, and exports
 * records to TPS, Excel, PDF or text files. SetISuperDevice and SetISuperDeviceList set tab and
 * panel visibility on the calling thread. They then queue a thread-pool job that runs each loading
 * step on the UI thread through uc.Dispatcher.Invoke, reporting progress through
 * OnLoadingPercentNotic from 0 to 100. SetModelValue derives labels, check states and enable flags
 * from the device and ends with InitContrllor, so user rights have the last word on several flags.
 * The export methods ask for a path, query stored marks and signatures by the record's SN and TN,
 * and pass the data to report service classes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using DordaRelCommon;
using DordaRelCommon.Localization;
using ElroTia;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.Page;
using TempCentre.DeviceManage.Parts;
using TempCentre.DeviceManage.ReportService;
using TempCentre.Model;
using System.ComponentModel;
using Microsoft.Win32;
using System.IO;
using System.Linq;
using System;
namespace TempCentre.DeviceManage.ViewModels
{
    public partial class RightdataViewModel : GraphViewModels
    {
    #region 方法定义

        /// <summary>
        /// SQL条件值转义
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles every single quote so the value can sit inside the quoted SN/TN literals of
            // the filter strings below; for example a'b becomes a''b. Null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取标记列表
        /// </summary>
        private static List<MarkList> GenerateMarkList(ISuperDevice Tag, string TN)
        {
            // With no device or an empty temperature list, an empty list is returned and the
            // database is not queried.
            List<MarkList> _list = new List<MarkList>();
            if (Tag == null || Tag.tempList.Count == 0) return _list;
           
            // ToList runs once here and takes a snapshot, but the Where/OrderBy stays deferred.
            // Every Count() and ToList() below re-filters and re-sorts that snapshot.
            var varmarks = Tag.tempList.ToList().Where(T => T.IsMark == true).OrderBy(T => T.PointTime);
            TempCentre.BLL.MarkList bll = new TempCentre.BLL.MarkList();
           // Stored marks for the device's serial number and the given TN. Like varmarks, this
           // query is deferred and is re-evaluated by each Count() and foreach.
           var _msList = from g in bll.GetModelList(string.Format("SN='{0}' and TN='{1}' ", EscapeSqlValue(Tag.SerialNumber), EscapeSqlValue(TN))) orderby g.MarkTime select g;
           //从数据库情况，则无需比较
            if (varmarks.Count() == _msList.Count())
            {
                // When the counts match, the stored marks are used as they are. Their times are
                // not compared with the flagged points.
                _list = _msList.ToList();
            }
           //数据库存在的标记多于当前模式，则获取存在的标记
           else if (_msList.Count() > varmarks.Count())
            {
                // More stored marks than flagged points: only stored marks whose MarkTime, parsed
                // by Convert.ToDateTime, exactly equals a flagged PointTime are kept. Example: 3
                // stored and 2 flagged at 10:00 and 10:30 keep only the stored marks at those two
                // times.
                foreach (var varmark in _msList)
                    if (varmarks.ToList().Where(T => T.PointTime == Convert.ToDateTime(varmark.MarkTime)).Count() > 0)
                    {
                        _list.Add(varmark);
                    }
            }
          //数据库存在的标记少于当前模式，则增加新标记。
            else if (_msList.Count() < varmarks.Count())
            {
                // Fewer stored marks than flagged points: the stored marks that match a flagged
                // time are kept first, then the gaps are filled below.
                foreach (var varmark in _msList)
                    if (varmarks.ToList().Where(T => T.PointTime == Convert.ToDateTime(varmark.MarkTime)).Count() > 0)
                    {
                        _list.Add(varmark);
                    }
                // Each flagged point with no kept mark at the same time gets a new MarkList built
                // in memory. Nothing in this method writes it to the database.
                foreach (var markList in varmarks)
                {
                    if (_list.Where(T => Convert.ToDateTime(T.MarkTime) == markList.PointTime).ToList().Count > 0) continue;

                    MarkList vMark = new MarkList();
                    vMark.MarkID = Guid.NewGuid().ToString("N");
                    // The number comes from _list.Count + 1 at the moment of adding. With 2 stored
                    // marks kept, the first new mark is numbered 3 and its name is the localized
                    // mark text followed by 3.
                    vMark.MarkName = ((string)ThemResExt.GetThemeRes("DataTrim", "Mark")) + (_list.Count + 1).ToString();
                    vMark.MarkNume = (_list.Count + 1).ToString();
                    // The time is stored as text in the application's default date-time format.
                    // The matching above parses this same field back with Convert.ToDateTime.
                    vMark.MarkTime = markList.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat());
                    vMark.MsgStatus = 0;
                    vMark.SN = Tag.SerialNumber;
                    // TN is taken from the device's TripNumber, not from the TN parameter used in
                    // the query.
                    vMark.TN = Tag.TripNumber;
                    vMark.Sensor1MarkTemp = "";
                    vMark.Sensor2MarkTemp = "";
                    vMark.MarkUnit = "";
                    _list.Add(vMark);
                }
            }
            return _list;
        }

        //获取签名记录
        private static List<DigitalSignature> GenerateDigitalSignature(string SerialNumber, string TripNumber)
        {
            List<DigitalSignature> _list = new List<DigitalSignature>();
            TempCentre.BLL.DigitalSignature bllSignature = new TempCentre.BLL.DigitalSignature();
            // Returns every signature row whose SN and TN match; the list is empty when none are
            // stored.
            _list = bllSignature.GetModelList(string.Format("SN='{0}' and TN='{1}' ", EscapeSqlValue(SerialNumber), EscapeSqlValue(TripNumber)));
            return _list;
        }


        /// <summary>
        /// 设置数据显示
        /// </summary>
        public void SetISuperDevice(ElroTia.ISuperDevice _device, int FormType)
        {
            
            // The tab control is looked up by name in the view each call, because SelectedIndex is
            // changed directly below.
            TabControl tabs = uc.FindName("tabs") as TabControl;
            // Compare layout only applies when the form type is 1 and a comparison is active. It
            // selects tab 7, moves Index from 0 to 1, and hides the PDF option.
            if (FormType == 1 && GlobalCommon.IsCompare)
            {
                CompareVisibility = System.Windows.Visibility.Visible;
                NOCompareVisibility = System.Windows.Visibility.Collapsed;
                if (Index == 0) Index = 1;
                tabs.SelectedIndex = 7;
                VisibilityPDF = System.Windows.Visibility.Collapsed;
            }
            else
            {

                CompareVisibility = System.Windows.Visibility.Collapsed;
                NOCompareVisibility = System.Windows.Visibility.Visible;
                VisibilityPDF = System.Windows.Visibility.Visible;
                if (Index == 1) Index = 0;

                // Outside comparison, any selection on tab 7 or later is moved back to the first
                // tab.
                if (tabs.SelectedIndex >= 7)
                {
                    tabs.SelectedIndex = 0;
                }
                // With channel 1 alarms off, the alarm tab visibility is collapsed, so a selection
                // on tab 1 or 2 is first moved to tab 0.
                if (_device != null && _device.CH1AlarmMode==global::ElroTia.Enums.AlarmMode.Off)
                {
                    if (tabs.SelectedIndex == 1|| tabs.SelectedIndex == 2) tabs.SelectedIndex = 0;
                    AlarmTabVisibility = System.Windows.Visibility.Collapsed; 
                }
                else
                {
                    AlarmTabVisibility = System.Windows.Visibility.Visible;
          
                }
            }
            // Device is assigned before the background job starts, because its last step calls
            // SetModelValue(Device) rather than using _device.
            Device = _device;
            if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(0);
            // Dispatcher.Invoke blocks the pool thread until each step finishes, so the steps run
            // in order on the UI thread. The progress callbacks in between are raised from the
            // pool thread.
            ThreadPool.QueueUserWorkItem((s) =>
            {
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(10);
                Action action = () =>
                {
                    SummaryModels.SetSummaryValue(_device);//一览表数据
                };
                uc.Dispatcher.Invoke(action);
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(20);
                action = () =>
                {
                    if (dtList != null)
                {
                    dtList.SetData(_device);//数据列表表局部类
                }
                };
                uc.Dispatcher.Invoke(action);
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(30);
                // For DataType 2 the report and overview graph steps are skipped, and progress
                // goes from 30 straight to 90.
                if (DataType != 2)
                {
                    action = () =>
                    {
                        if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(40);
                        if (report != null)
                        {
                            report.SetData(_device, this, GlobalCommon.GlobalProfile.IsDatalist);//报表局部类
                        }
                    };
                    uc.Dispatcher.Invoke(action);
                    if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(50);
                    action = () =>
                    {
                        if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(70);
                        ISuperDevice _Sd = null;
                        if (_device != null)
                        {
                            // The graph is bound to the result of _device.Clone(false), not to the
                            // device object itself. A null device binds the graph with null.
                            _Sd = _device.Clone(false);
                            SetBindOverViewGraph(new List<ISuperDevice>() { _Sd });
                        }
                        else
                        {
                            SetBindOverViewGraph(null);
                        }
                    };
                    uc.Dispatcher.Invoke(action);
                    if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(80);
                }
                action = () =>
                {
                    SetModelValue(Device);
                    if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(90);
                };
                uc.Dispatcher.Invoke(action);
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(100);
            });
            // ShowDialog runs a nested message loop, so the dispatched steps of the background job
            // can still execute on this thread while the loading dialog is open.
            if (FormType == 1 && _device != null)
            {
                new Loading((String)ThemResExt.GetThemeRes("Rightdata", "Load")).ShowDialog();
            }
           // Alarms and events are filled on the calling thread after the dialog returns, or
           // immediately when no dialog is shown. This can happen before the background job has
           // finished.
           SetAlarmsTabValue(_device);
           SetEvnetsTabValue(_device, false);
 
        }
        /// <summary>
        /// 选中的设备数据
        /// </summary>
        public ElroTia.ISuperDevice Device
        {
            get { return _Device; }
            // Raises a change notification for Device. Devicelist below does not.
            set { _Device = value; RaisePropertyChanged("Device"); }
        }
        #region 对比数据显示
        /// <summary>
        /// 设置字段数据显示----对比
        /// </summary>
        public void SetISuperDeviceList(List<ISuperDevice> devicelist)
        {
            if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(0);
            Devicelist = devicelist;
            //不刷新报表信息
            IsUiChanged = false;
            DatetimeIsChecked = true;
            IsUiChanged = true;
            strComments = "";
            IsEnabledMarkers = false;
            IsEnabledComments = false;
            DatetimeVisibility = System.Windows.Visibility.Visible;
            ElapseVisibility = System.Windows.Visibility.Collapsed;
            DatepointsVisibility = System.Windows.Visibility.Visible;

            TabControl tabs = uc.FindName("tabs") as TabControl;
            TabControl Record = uc.FindName("Record") as TabControl;
            // Compare mode also hides the TPS option and moves the Record tab off index 3 to index
            // 1.
            if (GlobalCommon.IsCompare)
            {
                CompareVisibility = System.Windows.Visibility.Visible;
                NOCompareVisibility = System.Windows.Visibility.Collapsed;
                if (Index == 0) Index = 1;
                VisibilityTPS = System.Windows.Visibility.Collapsed;
                tabs.SelectedIndex = 7;
                VisibilityPDF = System.Windows.Visibility.Collapsed;
                if (Record.SelectedIndex == 3)
                    Record.SelectedIndex = 1;
            }
            else
            {

                CompareVisibility = System.Windows.Visibility.Collapsed;
                NOCompareVisibility = System.Windows.Visibility.Visible;
                VisibilityTPS = System.Windows.Visibility.Visible;
                if (Index == 1) Index = 0;
                // Unlike SetISuperDevice, the non-compare branch always resets the main tab
                // selection to 0.
                tabs.SelectedIndex = 0;
                VisibilityPDF = System.Windows.Visibility.Visible;
            }
            // The steps are compare model values, summary, data list, graph and report, each run
            // on the UI thread in that order, with progress at 5 through 100.
            ThreadPool.QueueUserWorkItem((s) =>
            {
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(5);
                Action action = () =>
                {
                    SetCompareModelValue(devicelist);
                };
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(10);
                uc.Dispatcher.Invoke(action);
                action = () =>
                {
                    summaryCompared.CompareSummaryDevice(devicelist);
                };


                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(20);
                uc.Dispatcher.Invoke(action);
                action = () =>
                {
                    dtComparedList.CompareDataList(devicelist);
                };
                uc.Dispatcher.Invoke(action);
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(60);
                // The mark collection is cleared before the comparison graph is bound. This call
                // runs on the pool thread itself, outside the dispatcher.
                MarkListCollection.Clear();
                action = () =>
                {
                    SetBindOverViewGraph(devicelist);
                };
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(80);
                uc.Dispatcher.Invoke(action);
                action = () =>
                {
                    if (report != null)
                    {
                        report.SetCompareData(devicelist);//报表局部类
                    }

                };
                uc.Dispatcher.Invoke(action);
                if (OnLoadingPercentNotic != null) OnLoadingPercentNotic(100);
            });
            // FormType here is the member value, since this method has no form type parameter.
            if (FormType == 1 && devicelist != null)
            {
                new Loading((String)ThemResExt.GetThemeRes("Rightdata", "Load")).ShowDialog();
            }
        }
        /// <summary>
        /// Removes the listed records from the global comparison list, then resyncs the left-hand
        /// record selection or leaves compare mode.
        /// </summary>
        public void UpdateLeftDataList(List<string> RemovedRecordIDlst)
        {
            if (GlobalCommon.Devicelist == null) return;
            //更新Device集合
            int i;
            for (i = 0; i < RemovedRecordIDlst.Count; i++)
            {
                // Each ID is read as serial_trip. The serial is the text before the first
                // underscore and the trip is everything after it, so "A1_3_2" gives serial "A1"
                // and trip "3_2". An ID with no underscore makes Substring fail.
                string[] strArray = RemovedRecordIDlst[i].Split(new char[] { '_' });
                String DataMode_SerialNum = strArray[0];
                String DataMode_TripNum = RemovedRecordIDlst[i].Substring(DataMode_SerialNum.Length + 1);
                if (GlobalCommon.Devicelist.Exists(P => P.SerialNumber == DataMode_SerialNum && P.TripNumber == DataMode_TripNum))
                {
                    // Matches are copied with ToList before removal, so Devicelist is not modified
                    // while it is being enumerated.
                    GlobalCommon.Devicelist.Where(P => P.SerialNumber == DataMode_SerialNum && P.TripNumber == DataMode_TripNum).ToList().ForEach(x =>
                    {
                        GlobalCommon.Devicelist.Remove(x);
                    });
                }
            }
            // Removing the last compared device ends compare mode and sets the list to null. The
            // null check below relies on this.
            if (GlobalCommon.Devicelist.Count == 0)
            {
                GlobalCommon.IsCompare = false;
                GlobalCommon.Devicelist = null;
            }
            // tempDevice is cleared on every call, whichever branch follows.
            GlobalCommon.tempDevice = null;
            DatabaseLeftViewModel ViewModel = GetLeftViewModel();
            if (GlobalCommon.Devicelist == null)//在对比情况下
            {
                // No devices left to compare, so the left view exits compare mode.
                ViewModel.ExitCompara();
               
            }
            else
                uc.Dispatcher.Invoke((Action)(() =>
                {
                    // On the UI thread, each left record is marked selected only if its serial and
                    // trip match a device still in Devicelist.
                    foreach (HistoryRecordData item in ViewModel.LieftRecordData)
                    {
                        item.isSelected = false;
                        foreach (ISuperDevice dev in GlobalCommon.Devicelist)
                        {
                            if (item.SerialNum == dev.SerialNumber && item.TripNum == dev.TripNumber)
                            {
                                item.isSelected = true;
                            }
                        }
                    }
           
                    // The record list is replaced with a new collection holding the same items,
                    // rather than changed in place.
                    ObservableCollection<HistoryRecordData> collectionres = new ObservableCollection<HistoryRecordData>();
                    foreach (HistoryRecordData item in ViewModel.LieftRecordData)
                    {
                        collectionres.Add(item);
                    }
                    ViewModel.LieftRecordData = collectionres;
                }));

            
        }
        /// <summary>
        /// 对比的选中的设备数据
        /// </summary>
        public List<ISuperDevice> Devicelist
        {
            get { return _Devicelist; }
            // No change notification is raised for this property.
            set { _Devicelist = value;}
        }
        #endregion

        #region Export项
        /// <summary>
        /// Exports the compared records. Only "xls" and "pdf" are handled, case-insensitively. Any
        /// other type leaves the filter empty, creates no report service and shows no message.
        /// </summary>
        public void ExportCompareFile(string reportType, List<ISuperDevice> devicelist)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            IReportExportService reportservice = null;
            switch (reportType.ToLower())
            {
                case "xls":
                    sfd.Filter = "Excel Files(.xls)|*.xls";
                    break;
                case "pdf":
                    sfd.Filter = "PDF Files(.pdf)|*.pdf";
                    break;
            }
            Common.SetDefaultPathForSaveFileDialog(Common.GetNearestPath(GlobalCommon.DataPach), sfd, SavingFileType.readAndWrite);
            // ?? binds looser than +, so a null ReportName gives "JR" followed by a 12-digit
            // yyMMddHHmmss timestamp.
            sfd.FileName = report.ReportName ?? "JR" + DateTime.Now.ToString("yyMMddHHmmss");
            // Cancelling the dialog returns before the editor data is built or any file is
            // written.
            if (sfd.ShowDialog() != true) return;

            string path = sfd.FileName;

            bool successed = false;
            // The editor is built for both types, but only the PDF export uses it.
            ReportEditor _Editor = report.GetCompareData(devicelist);//报表编辑器
            string instName1 = "";
            switch (reportType.ToLower())
            {
                case "xls":
                    instName1 = "Excel";
                    reportservice = new ExcelCompare(devicelist, path);
                    successed = reportservice.GenerateReport();
                    break;
                case "pdf":
                    instName1 = "PDF";
                    // The PDF export takes GlobalCommon.Devicelist, while the Excel export takes
                    // the devicelist parameter.
                    reportservice = new PDFReportMutipleExport(GlobalCommon.Devicelist, path, _Editor);//报表编辑器
                    successed = reportservice.GenerateReport();
                    break;
            }

            if (successed)
            {
                // The success message is formatted with a count of 1 and the export type name.
                MessageBox.Show(string.Format(((string)ThemResExt.GetThemeRes("DatabaseLeft", "SaveMessageOK")), 1, instName1));
            }
        }
        /// <summary>
        /// 数据导出
        /// </summary>
        /// <param name="reportType">导出类型</param>
        /// <param name="device">选中数据</param>
        public void ExportFile(string reportType, ISuperDevice device, bool isUI)
        {
            // Exports one record as tps, xls, pdf or txt, matched case-insensitively. device must
            // not be null, because its RecordName and serial number are read unconditionally.
            SaveFileDialog sfd = new SaveFileDialog();
            IReportExportService reportservice = null;
            switch (reportType.ToLower())
            {
                case "tps":
                    sfd.Filter = "Tps Files(.tps)|*.tps";
                    break;
                case "xls":
                    sfd.Filter = "Excel Files(.xls)|*.xls";
                    break;
                case "pdf":
                    sfd.Filter = "PDF Files(.pdf)|*.pdf";
                    break;
                case "txt":
                    sfd.Filter = "TEXT Files(.txt)|*.txt";
                    break;
            }
            DordaRelCommon.Common.SetDefaultPathForSaveFileDialog(DordaRelCommon.Common.GetNearestPath(GlobalCommon.DataPach), sfd, SavingFileType.readAndWrite);
            sfd.FileName = device.RecordName;
            if (sfd.ShowDialog() != true) return;

            string path = sfd.FileName;
            // The folder part of the chosen path, up to the last backslash, is stored as the
            // nearest path for the next dialog. For example C:\Data\rec.pdf stores C:\Data.
            Common.WriteNearestPath(GlobalCommon.DataPach, sfd.FileName.Substring(0, sfd.FileName.LastIndexOf("\\")));
            ReportEditor _Editor = GetData(device);//报表编辑器数据填充
            BLL.MarkList bllMarkList = new BLL.MarkList();
            BLL.DigitalSignature bllDigitalSignature = new BLL.DigitalSignature();
            // Signatures and marks are queried for every export type. Only TPS uses both, and PDF
            // uses only the signatures.
            List<DigitalSignature> itemsSignatures = bllDigitalSignature.GetModelList(string.Format(" SN='{0}' and TN='{1}'", EscapeSqlValue(device.SerialNumber), EscapeSqlValue(device.TripNumber))); ;
            List<MarkList> itemsMarkList = bllMarkList.GetModelList(string.Format(" SN='{0}' and TN='{1}'", EscapeSqlValue(device.SerialNumber), EscapeSqlValue(device.TripNumber)));
           
            bool successed = false;
            string instName1 = "";
            switch (reportType.ToLower())
            {
                case "tps":
                    instName1 = "TPS";
                    // TPS serializes the device to binary, creates a signature over those bytes,
                    // and attaches the stored signatures, the editor data and the marks. It then
                    // serializes that whole DataSignature and writes it to the path.
                    byte[] schecksumBuffer = Utils.SerializeToBinary<ISuperDevice>(device);
                    var dsdata = SignatureHelper.CreateSignature(schecksumBuffer);
                    dsdata.List = itemsSignatures;
                    dsdata.Editor = _Editor;


                    dsdata.MarkList = itemsMarkList;

                    byte[] schecksumBufferdata = Utils.SerializeToBinary<DataSignature>(dsdata);
                    Utils.SaveTheFile(schecksumBufferdata, path);
                    // Success is set as soon as SaveTheFile returns; there is no separate result
                    // check here.
                    successed = true;
                    break;
                case "xls":
                    instName1 = "Excel";
                    // The Excel export also receives the current events tab collection.
                    reportservice = new ExcelOutput(device, path, EventsTabCollection);
                    successed = reportservice.GenerateReport();
                    break;
                case "pdf":
                    instName1 = "PDF";
                    reportservice = new PDFReportSingleExporter(device, path, itemsSignatures, _Editor, EventsTabCollection);//报表编辑器
                    // The report's data-list setting is copied only when the export is started
                    // from the UI.
                    if (isUI) reportservice.IsDatalist = report.GetIsDatalist();
                    successed = reportservice.GenerateReport();
                    break;
                case "txt":
                    instName1 = "Text";
                    // The text export receives only the device and path, with no signatures,
                    // editor data or events.
                    reportservice = new TextOutput(device, path);
                    if (isUI) reportservice.IsDatalist = report.GetIsDatalist();
                    successed = reportservice.GenerateReport();
                    break;

            }
            if (successed)
            {
                MessageBox.Show(string.Format(((string)ThemResExt.GetThemeRes("DatabaseLeft", "SaveMessageOK")), 1, instName1));
            }
        }

        #endregion
        #region 显示更新


        /// <summary>
        /// 徽章样式控制器
        /// </summary>
        private void InitContrllor()
        {
            // Right "2" controls the change-alarm and trim-data menus and the save and comment
            // enable flags. Because this runs at the end of SetModelValue, it overrides the
            // IsEnabledSave and IsEnabledComments values set there.
            string strChangeAlarmRight = "2";
            if (GlobalCommon.GetUserRight(strChangeAlarmRight))
            {
                VisibilityChangeAlarms = System.Windows.Visibility.Visible;
                VisibilityTrimData = System.Windows.Visibility.Visible;
            }
            else
            {
                VisibilityChangeAlarms = System.Windows.Visibility.Collapsed;
                VisibilityTrimData = System.Windows.Visibility.Collapsed;
            }

            //是否启保存或Comment按钮
            IsEnabledSave = GlobalCommon.GetUserRight(strChangeAlarmRight);
            IsEnabledComments = GlobalCommon.GetUserRight(strChangeAlarmRight);

            //是否启动是否启用Data Signature菜单

            string strUserRight = "1";
            // The sign-data menu needs both right "1" and the isPro flag.
            if (GlobalCommon.GetUserRight(strUserRight) && GlobalCommon.isPro)
                SignDataVisibility = System.Windows.Visibility.Visible;
            else
                SignDataVisibility = System.Windows.Visibility.Collapsed;
        }


        /// <summary>
        /// 数据填充
        /// </summary>
        private void SetModelValue(ElroTia.ISuperDevice _Device)
        {
            //是否显示DS菜单
            VisibilitySave = System.Windows.Visibility.Visible; //操作菜单JMP
            // These menus and flags are set for every call, including a null device.
            VisibilityOperate = System.Windows.Visibility.Visible;
            VisibilityTPS = System.Windows.Visibility.Visible;
            VisibilityCH = System.Windows.Visibility.Visible;
            VisibilityComparisonCH = System.Windows.Visibility.Collapsed;
            IsEnabledComments = true;
            IsEnabledArrow = true;

            //Graph数据
            CompareIsEnabled = true;
            IsShowLimitLabelEnabled = true;

            // Signature loading, signature verification and violation events run before the null
            // check, so they also receive a null device.
            GetDigitalSignature(_Device);
            GetDigitalSignatureView(_Device);//签名验证
            SetViolationEvents(_Device);
            if (_Device != null)
            {
                //选择行的背景色
                if (FormType == 1 && DataType == 0)//当前连接类型为USB的
                {
                    // For USB-connected data on form type 1, only the right-hand row whose serial
                    // and trip match the device is flagged selected.
                    DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                    foreach (HistoryRecordData item in this.RightRecordData)
                    {
                        item.isSelected = false;
                        if (item.SerialNum == _Device.SerialNumber & item.TripNum == _Device.TripNumber)
                        {
                            item.isSelected = true;
                        }
                    }
                    // The rows are copied into a new collection and assigned back, rather than the
                    // existing collection being changed in place.
                    ObservableCollection<HistoryRecordData> collection = new ObservableCollection<HistoryRecordData>();
                    foreach (HistoryRecordData item in RightRecordData)
                    {
                        collection.Add(item);
                    }
                    RightRecordData = collection;
                }
                // For DataType 3 every right-hand row is deselected, and the collection is rebuilt
                // the same way.
                if (DataType == 3)
                {
                    DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                    foreach (HistoryRecordData item in this.RightRecordData)
                    {
                        item.isSelected = false;
                    }
                    ObservableCollection<HistoryRecordData> collection = new ObservableCollection<HistoryRecordData>();
                    foreach (HistoryRecordData item in RightRecordData)
                    {
                        collection.Add(item);
                    }
                    RightRecordData = collection;
                }

                #region 显示更新
                //radiobutton
               if(Device.TempUnit == "C")
                    CIsChecked = true;

                else 
                   FIsChecked = true;
                //Log 报警 
                DataAlarmStatus = _Device.AlarmStatus;
                // When error codes are present, a new TextBlock with the localized label and the
                // codes is appended to the infoInTabs panel on each such call.
                ErrorCodes = _Device.ErrorCodes;
                if (_Device.ErrorCodes != "")
                {
                    ErrorCodesVisibility = System.Windows.Visibility.Visible;
                    TextBlock _ErrorCodes = new TextBlock();
                    _ErrorCodes.Text = string.Format("- {0}: {1}", ((string)ThemResExt.GetThemeRes("Event", "ErrorCode")).ToString(),ErrorCodes);
                    _ErrorCodes.Margin = new Thickness(10, 10, 10, 10);
                    StackPanel _stProgram = uc.FindName("infoInTabs") as StackPanel;
                    _stProgram.Children.Add(_ErrorCodes);

                }else
                ErrorCodesVisibility = System.Windows.Visibility.Collapsed;
                // The logger-read time is formatted with the global profile's date-time format.
                LoggerRead = ((string)ThemResExt.GetThemeRes("Rightdata", "LogReadBy")).ToString() + ": " + DordaRelHelper.SetTempTimeFormat(_Device.LoggerRead, GlobalCommon.GlobalProfile.DateTimeFormator);
                //兼容ISUPPERDEVICE
                DataRecordName = Device.RecordName;

                //checkBox
                if (Device.IsHumidity)
                {
                    // A humidity record enables and checks both channel boxes. Otherwise both
                    // boxes are disabled and only channel 1 stays checked.
                    IsCH2Enabled = true;
                    IsCH1Enabled = true;
                    IsCH2Checked = true;
                    IsCH1Checked = true;
                }
                else
                {
                    IsCH2Enabled = false;
                    IsCH1Enabled = false;
                    IsCH2Checked = false;
                    IsCH1Checked = true;
                }

                // Same bracket as in SetISuperDeviceList: IsUiChanged is false only while the
                // date-time option is set.
                IsUiChanged = false;
                DatetimeIsChecked = true;
                IsUiChanged = true;

                //标志是否可显示图形标线
                if (_Device.tempList.ToList().Where(D => D.IsMark == true).Count() > 0)
                    IsEnabledMarkers = true;
                else
                    IsEnabledMarkers = false;
                //alarm 图像
                if (_Device.AlarmStatus == "Alarm")
                    DataAlarmStatusImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/Report_cross.gif"));
                else
                    if (_Device.AlarmStatus == "OK")
                        DataAlarmStatusImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/Report_ok.gif"));
                    else
                        DataAlarmStatusImage = null;

                // Date-time, elapsed and data-point options are all shown here, whereas comparison
                // hides the elapsed option.
                DatetimeVisibility = System.Windows.Visibility.Visible;
                ElapseVisibility = System.Windows.Visibility.Visible;
                DatepointsVisibility = System.Windows.Visibility.Visible;

                // isCommentsChang is false only while the comment text is loaded from the report's
                // tbReportComment content.
                isCommentsChang = false;
                strComments = report.GetContent("tbReportComment");
                isCommentsChang = true;

                //满足File文件的开启
                if (_Device.IsNewDevice)
                {
                    // New devices in any of the five statuses from NotStart to RecordEnd get
                    // operate, export and save disabled. The name assignments in this branch leave
                    // it unchanged.
                    if (_Device.RunStatus == (int)DeviceRunStatus.NotStart || _Device.RunStatus == (int)DeviceRunStatus.StartDelay || _Device.RunStatus == (int)DeviceRunStatus.Recording || _Device.RunStatus == (int)DeviceRunStatus.Paused || _Device.RunStatus == (int)DeviceRunStatus.RecordEnd)
                    {
                        IsEnabledOperate = false;
                        IsEnabledExport = false;
                        IsEnabledSave = false;
                        if (DataRecordName == null) DataRecordName = DataRecordName;
                        else if(_Device.IsSave!=-1 && DataRecordName.IndexOf("*") == -1) DataRecordName = DataRecordName ;
                    }
                    else
                    {
                        IsEnabledOperate = true;
                        IsEnabledExport = true;
                        IsEnabledSave = true;
                        // The asterisk is appended at most once. "Rec1" with IsSave other than -1
                        // becomes "Rec1*", and later calls see the * and leave it alone.
                        if (_Device.IsSave != -1 && DataRecordName.IndexOf("*") == -1) DataRecordName += "*";
                    }


                }
                else
                {
                    // Older devices are disabled only in the NotStart and StartDelay statuses.
                    if (_Device.RunStatus == (int)DeviceRunStatus.NotStart || _Device.RunStatus == (int)DeviceRunStatus.StartDelay)
                    {
                        IsEnabledOperate = false;
                        IsEnabledExport = false;
                        IsEnabledSave = false;
                        if (_Device.IsSave != -1 && DataRecordName.IndexOf("*") == -1) DataRecordName = DataRecordName;
                    }
                    else
                    {
                        IsEnabledOperate = true;
                        IsEnabledExport = true;
                        IsEnabledSave = true;
                        if (_Device.IsSave != -1 && DataRecordName.IndexOf("*") == -1) DataRecordName += "*";
                    }
                }
                // The prefix is added after any asterisk, so a trimmed record shows the localized
                // trimming text, a colon, then "Rec1*".
                if (DataType == 1)//编辑数据
                {
                    DataRecordName = ((string)ThemResExt.GetThemeRes("Rightdata", "Trimming")) + ": " + DataRecordName;

                }else if (DataType == 2 || DataType == 3)//open file
                    {
						DataRecordName = ((string)ThemResExt.GetThemeRes("Rightdata", "DataOpened")) + ": " + DataRecordName;
                    }
                #endregion
            }
            else
            {
                //radiobutton
                CIsChecked = true;
                //Log 报警 
                DataAlarmStatus = "";
                // With no device the labels are emptied and operate, export and save are disabled,
                // before InitContrllor runs.
                ErrorCodes = "";
                ErrorCodesColor = new SolidColorBrush();
                strComments = "";
                DataRecordName = "";
                IsEnabledOperate = false;
                IsEnabledExport = false;
                IsEnabledSave = false;
            }
            // Rights are applied last, so their results replace the save and comment flags set
            // above.
            InitContrllor();
        }
    #endregion
        #endregion
}
}
