/*
 * Backs an audit-trail screen: it builds a search request from the bound filters (date range,
 * action, user, free text and two log-type check boxes), runs it through the business-layer
 * OperationLog search and exposes one page of results plus the total count for binding. The
 * constructor fills the action and user pick lists before the first query, because every query
 * maps stored action IDs to display names through ActionSource. Print and export repeat the same
 * filter logic with page size 0. They hand the list either to ItextPdfTest, which lays the report
 * out twice so the footers can show a page total, or to ExportToXls for an .xls workbook. Focus
 * and text-changed commands swap a localized placeholder in and out of SearchText, and every query
 * treats that placeholder as an empty text filter.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using TempCentre.BLL;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.ReportService;
using TempCentre.Model;
using DordaRelCommon;
using PDFView;
using ComboBoxItem = TempCentre.DeviceManage.Models.ComboBoxItem;
using OperationLog = TempCentre.Model.OperationLog;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// All state lives in change-notifying properties; each command is created on its first get and
    /// cached in its backing field, so every later get returns the same instance.
    /// </summary>
    public class AuditTrialViewModels : NotificationObject
    {
        /// <summary>
        /// Starts at 0, so the constructor's first query is sent with page index 0; RefreshData,
        /// Reset and text-change searches set it to 1 before querying, while paging and the Search
        /// button use whatever value is set.
        /// </summary>
        private int _PageIndex;
        /// <summary>
        /// Page size for the grid query only; print and export ignore it and send 0.
        /// </summary>
        private int _PageSize = 50;
        private int _RecordCount;
        private IEnumerable<OperationLog> _OperationLogs;
        /// <summary>
        /// Both log-type filters start checked, so the first query asks for types 0 and 1.
        /// </summary>
        private bool _SystemAuditTrialState = true;
        private bool _anylasisAuditTrialState = true;
        /// <summary>
        /// The default range is the last month up to now; queries send only the date parts, with
        /// the end moved to the following midnight.
        /// </summary>
        private DateTime _StartDate = DateTime.Now.AddMonths(-1);
        private DateTime _EndDate = DateTime.Now;

        private List<ComboBoxItem> _ActionSource;
        private ComboBoxItem _SelectedActionSource;
        private List<ComboBoxItem> _UserSource;
        private ComboBoxItem _SelectedUserSource;
        private string _SearchText;
        private ICommand _ResetCommand;
        private ICommand _PrintCommand;
        private ICommand _ExportCommand;
        private ICommand _PageingCommand;
        private ICommand _SearchText_FocusCommand;
        private ICommand _SearchText_TextChangedCommand;
        private ICommand _SearchCommand;
        /// <summary>
        /// Localized hint shown in an empty search box. Queries compare SearchText against a fresh
        /// lookup of the same resource and send an empty detail filter when they match, so the hint
        /// itself is never searched for.
        /// </summary>
        private string _SearchText_PlaceHolder = (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "SearchTrails")).ToString();

        public AuditTrialViewModels()
        {
            // Order matters: the placeholder goes in first so the first query sends an empty
            // detail filter, and ActionSourceBind must run before QueryBind, which reads
            // ActionSource to rename actions and would fail on a null list.
            SearchText = _SearchText_PlaceHolder;
            ActionSourceBind();
            UserSourceBind();
            QueryBind();
        }

        /// <summary>
        /// Runs one paged search from the current filter properties and publishes the result
        /// through RecordCount and OperationLogs; other methods call it after changing PageIndex or
        /// the filters.
        /// </summary>
        public void QueryBind()
        {
            TempCentre.BLL.OperationLog operationLog = new TempCentre.BLL.OperationLog();
            // A null selection leaves Action and UserName null, while the blank first list entry
            // sends an empty string. EndDate.Date.AddDays(1) moves the end to the midnight after
            // the chosen day: an end of 15:30 on some day becomes 00:00 the next, so logs from the
            // whole end day fall inside. The user filter sends ID here, which equals Name for
            // every user item.
            SearchPagedListRequest searchPagedListRequest = new SearchPagedListRequest()
            {
                PageIndex = this.PageIndex,
                PageSize = this.PageSize,
                Action=SelectedActionSource==null?null:SelectedActionSource.ID,
                Detail=(SearchText==(DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "SearchTrails")).ToString()?"":SearchText),
                StartDate=this.StartDate.Date,
                EndDate=EndDate.Date.AddDays(1),
                UserName=SelectedUserSource==null?null:SelectedUserSource.ID
            };
            // Type 0 is the system trail and 1 the analysis trail, matching how ExportToXls and
            // ItextPdfTest label LogType; with both boxes checked the list is [0, 1].
            if(SystemAuditTrialState)
            {
                searchPagedListRequest.LogTypeList.Add(0);
            }
            if(AnylasisAuditTrialState)
            {
                searchPagedListRequest.LogTypeList.Add(1);
            }
            // With both type boxes cleared, log type 2 is sent so the query still carries a type
            // filter instead of an empty list.
            if(!AnylasisAuditTrialState&&!SystemAuditTrialState)
            {
                searchPagedListRequest.LogTypeList.Add(2);
            }
            SearchPagedListResponse searchPagedListResponse = operationLog.Search(searchPagedListRequest);
            // RecordCount takes the total across all pages from TotalItemCount, not the length of
            // the page just returned.
            if (searchPagedListResponse.IsSuccess())
            {
                RecordCount = searchPagedListResponse.TotalItemCount;
                // Rows come back with action IDs; each is replaced in place by the matching
                // ActionSource name, compared case-insensitively, so an ID stored in another
                // letter case still finds its entry, and an ID with no match stays as it is.
                foreach (var item in searchPagedListResponse.PagedList)
                {
                    var action = ActionSource.Where(q => q.ID.ToLower() == item.Action.ToLower()).FirstOrDefault();
                    item.Action = action == null ? item.Action : action.Name;
                }
                OperationLogs = searchPagedListResponse.PagedList;
            }
            else
            {
                // A failed search clears both the count and the list, so the grid shows nothing
                // rather than rows from the previous filter.
                RecordCount = 0;
                OperationLogs = new List<OperationLog>();
            }
        }

        /// <summary>
        /// Fills the action filter from LogAction.DictActionThemeInfo, keys as IDs and values as
        /// display names, behind a blank first entry for "no action". It writes the backing field
        /// directly, so no change notification is raised, and it is called only from the
        /// constructor.
        /// </summary>
        private void ActionSourceBind()
        {
            this._ActionSource = new List<ComboBoxItem>() { new ComboBoxItem() { ID = "", Name = string.Empty } };
            foreach (var item in LogAction.DictActionThemeInfo)
            {
                this._ActionSource.Add(new ComboBoxItem() { ID = item.Key, Name = item.Value });
            }
        }

        /// <summary>
        /// Loads every user account through the business layer into the user filter, behind a blank
        /// first entry; ID and Name both carry the account, so either can be sent as the user
        /// filter.
        /// </summary>
        private void UserSourceBind()
        {
            var olduser = new TempCentre.BLL.UserInfo();
            var userList = olduser.GetAll();
            this._UserSource = new List<ComboBoxItem>() { new ComboBoxItem() { ID = "", Name = string.Empty } };
            foreach (var item in userList)
            {
                this._UserSource.Add(new ComboBoxItem() { ID = item.Account, Name = item.Account });
            }
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefreshData()
        {
            // Returning to page 1 first keeps a refresh from asking for a page beyond the end when
            // the new result is shorter.
            this.PageIndex = 1;
            QueryBind();
        }


        public int PageIndex
        {
            get { return _PageIndex; }
            set
            {
                _PageIndex = value;
                RaisePropertyChanged("PageIndex");
            }
        }
        public int PageSize
        {
            get { return _PageSize; }
            set
            {
                _PageSize = value;
                RaisePropertyChanged("PageSize");
            }
        }

        public int RecordCount
        {
            get { return _RecordCount; }
            set
            {
                _RecordCount = value;
                RaisePropertyChanged("RecordCount");
            }
        }

        public IEnumerable<OperationLog> OperationLogs
        {
            get { return _OperationLogs; }
            set
            {
                _OperationLogs = value;
                RaisePropertyChanged("OperationLogs");
            }
        }
        /// <summary>
        /// Checked state of the system-trail box; read by every query and printed as yes or no in
        /// the PDF summary.
        /// </summary>
        public bool SystemAuditTrialState
        {
            get { return _SystemAuditTrialState; }
            set
            {
                _SystemAuditTrialState = value;
                RaisePropertyChanged("SystemAuditTrialState");
            }
        }
        /// <summary>
        /// Checked state of the analysis-trail box; used the same way as SystemAuditTrialState.
        /// </summary>
        public bool AnylasisAuditTrialState
        {
            get { return _anylasisAuditTrialState; }
            set
            {
                _anylasisAuditTrialState = value;
                RaisePropertyChanged("AnylasisAuditTrialState");
            }
        }

        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                _StartDate = value;
                RaisePropertyChanged("StartDate");
            }
        }

        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                _EndDate = value;
                RaisePropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Serves both as the combo-box source and as the lookup for action display names;
        /// QueryBind, ExportToXls and ItextPdfTest all search it, so replacing it changes how
        /// actions are named in the grid and in exports.
        /// </summary>
        public List<ComboBoxItem> ActionSource
        {
            get { return _ActionSource; }
            set
            {
                _ActionSource = value;
                RaisePropertyChanged("ActionSource");
            }
        }

        public ComboBoxItem SelectedActionSource
        {
            get { return _SelectedActionSource; }
            set
            {
                _SelectedActionSource = value;
                RaisePropertyChanged("SelectedActionSource");
            }
        }

        public List<ComboBoxItem> UserSource
        {
            get { return _UserSource; }
            set
            {
                _UserSource = value;
                RaisePropertyChanged("UserSource");
            }
        }

        /// <summary>
        /// Null when nothing is chosen; every reader checks for null before using ID or Name.
        /// </summary>
        public ComboBoxItem SelectedUserSource
        {
            get { return _SelectedUserSource; }
            set
            {
                _SelectedUserSource = value;
                RaisePropertyChanged("SelectedUserSource");
            }
        }

        /// <summary>
        /// Holds either real search text or the placeholder; the focus commands move between the
        /// two and queries treat the placeholder as empty.
        /// </summary>
        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                _SearchText = value;
                RaisePropertyChanged("SearchText");
            }
        }


        /// <summary>
        /// Puts the filters back to their constructor defaults and requeries from page 1.
        /// SearchText becomes an empty string rather than the placeholder; QueryBind treats both as
        /// no text filter, and the lost-focus handler can bring the placeholder back later.
        /// </summary>
        public ICommand ResetCommand
        {
            get
            {
                if (_ResetCommand == null)
                {
                    _ResetCommand = new DelegateCommand(() =>
                    {
                        //重置
                        SystemAuditTrialState = true;
                        // The date range is recomputed from the current time, not from when the
                        // view model was built.
                        AnylasisAuditTrialState = true;
                        this.PageIndex = 1;
                        this.StartDate = DateTime.Now.AddMonths(-1);
                        this.EndDate = DateTime.Now;
                        SelectedUserSource = null;
                        SelectedActionSource = null;
                        SearchText = "";
                        QueryBind();
                    });
                }
                return _ResetCommand;
            }
        }

        /// <summary>
        /// Takes a Border as its command parameter. Builds the same filter as QueryBind, fetches
        /// the list and writes it as a PDF to a timestamped .print file under the data folder's
        /// temp directory, then shows that file in a print preview dialog.
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    _PrintCommand = new DelegateCommand<Border>((Border C) =>
                    {
                        //打印
                        var strpath = System.IO.Path.Combine(GlobalCommon.DataPach, "temp", string.Format("{0}.print", "JR" + (DateTime.Now.ToString("yyMMddHHmmss"))));
                        //query数据
                        DordaRelHelper.DeleteTempFiles(GlobalCommon.DataPach, "print");
                        // DeleteTempFiles runs before the new PDF is written, so it cannot remove
                        // the file this run creates. The name is JR plus a yyMMddHHmmss stamp, so
                        // two prints within the same second share one path.
                        PrintPreviewDialog printDialog = Utils.GetPrintPreviewDialogue();
                        var operationLog = new TempCentre.BLL.OperationLog();
                        // PageSize 0 replaces the grid's page size for the printed list; the user
                        // filter sends Name, which for user items equals the ID that QueryBind
                        // sends.
                        SearchPagedListRequest searchPagedListRequest = new SearchPagedListRequest()
                        {
                            PageIndex = this.PageIndex,
                            PageSize = 0,
                            Action = SelectedActionSource == null ? null : SelectedActionSource.ID,
                            Detail = (SearchText== (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "SearchTrails")).ToString() ? "" : SearchText),
                            StartDate = this.StartDate.Date,
                            EndDate = EndDate.Date.AddDays(1),
                            UserName = SelectedUserSource == null ? null : SelectedUserSource.Name
                        };
                        // Same log-type rule as QueryBind: 0 and 1 for the checked boxes, 2 when
                        // neither is checked.
                        if(SystemAuditTrialState)
                        {
                            searchPagedListRequest.LogTypeList.Add(0);
                        }
                        if(AnylasisAuditTrialState)
                        {
                            searchPagedListRequest.LogTypeList.Add(1);
                        }
                        if (!AnylasisAuditTrialState && !SystemAuditTrialState) searchPagedListRequest.LogTypeList.Add(2);
                        SearchPagedListResponse searchPagedListResponse = operationLog.Search(searchPagedListRequest);
                        if (searchPagedListResponse.IsSuccess())
                        {
                            var dataList = searchPagedListResponse.PagedList.ToList();
                            // The PDF is written first and then read back by PDFReportPrinter,
                            // which feeds the preview dialog. If ItextPdfTest fails, it reports
                            // the error and removes the file, and printing does not go ahead.
                            ItextPdfTest(dataList,strpath);
                            if (!File.Exists(strpath))
                            {
                                return;
                            }
                            try
                            {
                                PDFReportPrinter pDFReportPrinter = new PDFReportPrinter(strpath);
                                // VirtualScreen spans all monitors, so the preview opens at the
                                // size of the whole desktop area rather than one screen.
                                System.Drawing.Rectangle rectangle = SystemInformation.VirtualScreen;
                                printDialog.Document = pDFReportPrinter.PrintDocument;
                                printDialog.Height = rectangle.Height;
                                printDialog.Width = rectangle.Width;
                                printDialog.ShowDialog();
                            }
                            catch (InvalidPrinterException)
                            {
                            }
                            catch (Exception)
                            {

                            }
                        }
                    });
                }
                return _PrintCommand;
            }
        }


        /// <summary>
        /// Fetches the filtered list with page size 0 like printing, then asks for a target file
        /// whose default name follows the yyyy_MM_dd_HH_mm_ss pattern. The file format depends on
        /// the chosen name.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new DelegateCommand(() =>
                        {
                            //导出
                            var operationLog = new TempCentre.BLL.OperationLog();
                            SearchPagedListRequest searchPagedListRequest = new SearchPagedListRequest()
                            {
                                PageIndex = this.PageIndex,
                                PageSize = 0,
                                Action = SelectedActionSource == null ? null : SelectedActionSource.ID,
                                Detail = (SearchText== (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "SearchTrails")).ToString() ? "" : SearchText),
                                StartDate = this.StartDate.Date,
                                EndDate = EndDate.Date.AddDays(1),
                                UserName = SelectedUserSource == null ? null : SelectedUserSource.Name
                            };
                            if(SystemAuditTrialState)
                            {
                                searchPagedListRequest.LogTypeList.Add(0);
                            }
                            if(AnylasisAuditTrialState)
                            {
                                searchPagedListRequest.LogTypeList.Add(1);
                            }
                            if (!AnylasisAuditTrialState && !SystemAuditTrialState) searchPagedListRequest.LogTypeList.Add(2);
                            SearchPagedListResponse searchPagedListResponse = operationLog.Search(searchPagedListRequest);
                            if (searchPagedListResponse.IsSuccess())
                            {
                                List<OperationLog> operationLogList = searchPagedListResponse.PagedList.ToList();
                                SaveFileDialog dialog = new SaveFileDialog();
                                // The dialog offers PDF and .xls filters; cancelling the dialog
                                // ends the command without writing anything.
                                dialog.FileName = System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
                                dialog.Filter = @"PDF Files(.pdf)|*.pdf|Office 2003(*.xls)|*.xls";
                                if (dialog.ShowDialog() == DialogResult.OK)
                                {
                                    var filePath = dialog.FileName;
                                    // The format follows only the file name's ending, compared
                                    // without regard to case, so a name ending in .PDF is also
                                    // written as a PDF; every other name goes to ExportToXls.
                                    if(filePath.EndsWith(".pdf",StringComparison.OrdinalIgnoreCase))
                                    {
                                        // The PDF is not opened afterwards; on failure
                                        // ItextPdfTest shows the message and deletes the partial
                                        // file.
                                        ItextPdfTest(operationLogList,filePath);
                                    }
                                    else
                                    {
                                        ExportToXls(operationLogList, filePath);
                                        // Opens the workbook through the shell with whatever
                                        // program is registered for its extension; if the launch
                                        // throws, the exception is dropped and the file stays on
                                        // disk.
                                        try { Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true }); }
                                        catch { }
                                    }
                                }
                            }
                        });
                }
                return _ExportCommand;
            }
        }

        /// <summary>
        /// 导出 .xls: writes the logs into a legacy Excel workbook at filePath, one row a log.
        /// </summary>
        public void ExportToXls(List<OperationLog> operationLogList, string filePath)
        {
            // Builds an HSSF (.xls) workbook with one sheet: a centred header row of five
            // localized column titles, then one row per log at row index i + 1. Action IDs in the
            // list are replaced by their ActionSource names in place, so the caller's list changes
            // too.
            HSSFWorkbook workBook = new HSSFWorkbook();
            ISheet sheet = workBook.CreateSheet("导出的数据");

            // 设置表格宽度
            sheet.SetColumnWidth(0, 25 * 102);
            // NPOI widths are in 1/256 of a character: columns 0 and 1 get 25 * 102 = 2550, about
            // 10 characters, and the detail column gets 25 * 306 = 7650, about 30.
            sheet.SetColumnWidth(1, 25 * 102);
            sheet.SetColumnWidth(2, 25 * 153);
            sheet.SetColumnWidth(3, 25 * 306);
            sheet.SetColumnWidth(4, 25 * 204);

            // One style and one font are shared by all five header cells; data cells keep the
            // workbook's default style.
            HSSFCellStyle headerStyle = workBook.CreateCellStyle() as HSSFCellStyle;
            headerStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            IFont font = workBook.CreateFont();
            font.Boldweight = short.MaxValue;
            font.Color = 60;
            headerStyle.SetFont(font);

            IRow headerRow = sheet.CreateRow(0);
            ICell cell = headerRow.CreateCell(0);
            cell.CellStyle = headerStyle;
            cell.SetCellValue((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strType")).ToString());

            cell = headerRow.CreateCell(1);
            cell.CellStyle = headerStyle;
            cell.SetCellValue((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strAction")).ToString());

            cell = headerRow.CreateCell(2);
            cell.CellStyle = headerStyle;
            cell.SetCellValue((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strUser")).ToString());

            cell = headerRow.CreateCell(3);
            cell.CellStyle = headerStyle;
            cell.SetCellValue((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strDetail")).ToString());

            cell = headerRow.CreateCell(4);
            cell.CellStyle = headerStyle;
            cell.SetCellValue((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strDateTime")).ToString());
            // The two type labels are looked up once before the loop instead of once per row.
            string strSystemAuditTrial = (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "SystemAuditTrial")).ToString();
            string strAnylasisAuditTrial = (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "AnylasisAuditTrial")).ToString();
            // Any LogType other than 0 gets the analysis-trail label, including the type 2 that is
            // sent when both boxes are cleared.
            for (int i = 0; i < operationLogList.Count; i++)
            {
                var item = operationLogList[i];
                var action = ActionSource.Where(q => q.ID.ToLower() == item.Action.ToLower()).FirstOrDefault();
                item.Action = action == null ? item.Action : action.Name;
                var type = item.LogType == 0 ? strSystemAuditTrial : strAnylasisAuditTrial;
                IRow dataRow = sheet.CreateRow(i + 1);
                cell = dataRow.CreateCell(0);
                cell.SetCellValue(type);

                cell = dataRow.CreateCell(1);
                cell.SetCellValue(item.Action);

                cell = dataRow.CreateCell(2);
                cell.SetCellValue(item.UserName);

                cell = dataRow.CreateCell(3);
                cell.SetCellValue(item.Detail);

                cell = dataRow.CreateCell(4);
                // The time uses the profile's configured format, while the PDF writes OperateTime
                // with the default ToString().
                cell.SetCellValue(item.OperateTime.ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
            }

            // FileMode.Create truncates any existing file at filePath before the workbook is
            // written.
            FileStream fileStream = new FileStream(filePath, FileMode.Create);
            workBook.Write(fileStream);
            fileStream.Close();
            workBook = null;
        }

        /// <summary>
        /// Divides a pixel value by 1.5294118; for example, 153 becomes 100.
        /// </summary>
        private float PixToPang(float pix)
        {
            float mu = 1.5294118f;
            return pix / mu;
        }

        /// <summary>
        /// Renders the filtered logs as an A4 PDF at path in two passes that share one
        /// ATPdfPageEventHelper. The first pass lays every element out into a memory stream only so
        /// the helper's OnCloseDocument can store Pages. The second pass adds the same element
        /// objects in the same order to the real file, where each footer can then print that page
        /// total. Any exception deletes the partial file and shows its message.
        /// </summary>
        private void ItextPdfTest(List<OperationLog> list,string path)
        {
            try
            {
                ATPdfPageEventHelper iTextSharpTestPdfPageEventHelper = new ATPdfPageEventHelper();
                #region 暂存器
                //暂存器
                List<IElement> cachList = new List<IElement>(); ;
                // cachList records each element as it goes into the memory pass and the main pass
                // replays it. An element added to only one of the two documents would make the
                // counted pages differ from the written ones.
                using (MemoryStream mem = new MemoryStream())
                {
                    // A4 with no side margins and 30 points top and bottom; the main pass repeats
                    // these values so both passes paginate alike.
                    using (Document cachDoc = new Document(iTextSharp.text.PageSize.A4, 0f, 0f, 30, 30))
                    {
                        using (PdfWriter cachWriter = PdfWriter.GetInstance(cachDoc, mem))
                        {
                            cachWriter.PageEvent = iTextSharpTestPdfPageEventHelper;
                            cachWriter.UserProperties = true;
                            cachDoc.Open();
                            // A one-column table followed by 30 points of spacing opens the
                            // content ahead of the summary rows.
                            var clTable = PdfElementGenerator.createTable(new float[] { 0.2f }, false, true);
                            clTable.SpacingAfter = 30;
                            cachDoc.Add(clTable);
                            cachList.Add(clTable);
                            // First summary row, four columns at 18/20/46/16 percent: whether the
                            // system trail was included, the start date, the selected action or
                            // N/A, and a fixed label.
                            var clTable3 = PdfElementGenerator.createTable(new float[] { 0.18f, 0.2f, 0.46f, 0.16f }, true, true);
                            var clRow1 = clTable3.Rows[0].GetCells();
                            clRow1[0].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Format("{0}:{1}",
                                (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "SystemAuditTrial")).ToString(),
                                SystemAuditTrialState ? (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strBooleanIsTrue")).ToString() :
                                (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strBooleanIsFalse")).ToString()));
                            clRow1[1].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Format("{0}:{1}",
                                (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "Start")).ToString(), this.StartDate.ToString()));
                            clRow1[2].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Format("{0}:{1}",
                                (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "strAction")).ToString(),
                                 string.IsNullOrWhiteSpace(SelectedActionSource == null ? string.Empty : SelectedActionSource.Name)
                                ? "N/A" : SelectedActionSource.Name));
                            clRow1[3].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Format("DordaRel"));
                            cachDoc.Add(clTable3);
                            cachList.Add(clTable3);

                            // Second summary row with the same widths: analysis trail yes or no,
                            // the end date, the user or N/A, and the local UTC offset. The printed
                            // dates are the raw StartDate and EndDate values, not the adjusted
                            // range the query used.
                            var cbTable3 = PdfElementGenerator.createTable(new float[] { 0.18f, 0.2f, 0.46f, 0.16f }, true, true);
                            var cbRow1 = cbTable3.Rows[0].GetCells();
                            cbRow1[0].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Format("{0}:{1}",
                                (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "AnylasisAuditTrial")).ToString(),
                                AnylasisAuditTrialState
                                ? (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strBooleanIsTrue")).ToString() :
                                (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strBooleanIsFalse")).ToString()));
                            cbRow1[1].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Format("{0}:{1}",
                                (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "End")).ToString(), this.EndDate.ToString()));
                            cbRow1[2].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Format("{0}:{1}",
                                (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "strUser")).ToString(),
                                                           string.IsNullOrWhiteSpace(SelectedUserSource == null ? string.Empty : SelectedUserSource.Name)
                                                           ? "N/A" : SelectedUserSource.Name));
                            cbRow1[3].Phrase = PdfElementGenerator.createTableHeaderPhrase(GetLocalTimeZoneString());
                            // Search-text row split 18/82 percent; it is built here but added
                            // after cbTable3, so the rows appear in summary order.
                            var cdTable3 = PdfElementGenerator.createTable(new float[] { 0.18f, 0.82f }, true, true);
                            cdTable3.SpacingAfter = 5;
                            cachDoc.Add(cbTable3);
                            cachList.Add(cbTable3);
                            var ccRow1 = cdTable3.Rows[0].GetCells();
                            ccRow1[0].Phrase = PdfElementGenerator.createTableHeaderPhrase((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "strSearch")).ToString());
                            // The placeholder prints as an empty cell, matching how the query
                            // ignores it.
                            ccRow1[1].Phrase = PdfElementGenerator.createTableHeaderPhrase(SearchText== (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "SearchTrails")).ToString()?"":SearchText);
                            cachDoc.Add(cdTable3);
                            cachList.Add(cdTable3);

                            //列头
                            var c1WidAT = new float[] { 0.18f, 0.2f, 0.2f, 0.26f, 0.16f };
                            // Column titles and data rows share the five widths 18/20/20/26/16
                            // percent so their columns line up; titles use createPhrase style 3
                            // and data cells style 1.
                            var ctabHeaderAT = PdfElementGenerator.createTable(c1WidAT, true, true);
                            var cellsHeaderAT = ctabHeaderAT.Rows[0].GetCells();
                            cellsHeaderAT[0].Phrase = PdfElementGenerator.createPhrase((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strType")).ToString(), 3);
                            cellsHeaderAT[1].Phrase = PdfElementGenerator.createPhrase((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strAction")).ToString(), 3);
                            cellsHeaderAT[2].Phrase = PdfElementGenerator.createPhrase((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strUser")).ToString(), 3);
                            cellsHeaderAT[3].Phrase = PdfElementGenerator.createPhrase((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strDetail")).ToString(), 3);
                            cellsHeaderAT[4].Phrase = PdfElementGenerator.createPhrase((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "strDateTime")).ToString(), 3);
                            cachDoc.Add(ctabHeaderAT);
                            cachList.Add(ctabHeaderAT);
                            var ctab2 = PdfElementGenerator.createTable(c1WidAT, true, true);
                            // SplitLate moves a row that does not fit to the next page instead of
                            // breaking it, and SplitRows still lets a row taller than a whole page
                            // be split, so a very long detail text can still be laid out.
                            ctab2.SplitLate = true;
                            ctab2.SplitRows = true;
                            #region 列表
                            // An empty result still gets a row from AddEmptyRowToTable, so the
                            // table is never only a header.
                            if (list.Count == 0)
                            {
                                PdfElementGenerator.AddEmptyRowToTable(ctab2, true);
                            }
                            string strSystemAuditTrial = (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "SystemAuditTrial")).ToString();
                            string strAnylasisAuditTrial = (DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrialLeft", "AnylasisAuditTrial")).ToString();
                            // Five cells per log fill one row of the five-column table. Action IDs
                            // are swapped for ActionSource names in place, as in QueryBind,
                            // because this list comes from a fresh search.
                            for (int i = 0; i < list.Count; i++)
                            {
                                var item = list[i];
                                var action = ActionSource.Where(q => q.ID.ToLower() == item.Action.ToLower()).FirstOrDefault();
                                item.Action = action == null ? item.Action : action.Name;
                                var type = item.LogType == 0 ? strSystemAuditTrial : strAnylasisAuditTrial;
                                ctab2.AddCell(PdfElementGenerator.createPhrase(type, 1));
                                ctab2.AddCell(PdfElementGenerator.createPhrase(item.Action.ToString(), 1));
                                ctab2.AddCell(PdfElementGenerator.createPhrase(item.UserName.ToString(), 1));
                                ctab2.AddCell(PdfElementGenerator.createPhrase(item.Detail.ToString(), 1));
                                ctab2.AddCell(PdfElementGenerator.createPhrase(item.OperateTime.ToString(), 1));
                            }
                            #endregion
                            cachDoc.Add(ctab2);
                            cachList.Add(ctab2);
                            // Closing the cached document fires OnCloseDocument, which stores the
                            // page count in the shared helper before the main pass starts.
                            cachDoc.Close();
                        }
                    }
                    mem.Close();
                }
                #endregion
                #region 主文件
                // FileMode.Create replaces any existing file at path.
                using (FileStream mfs = new FileStream(path, FileMode.Create))
                {
                    using (Document doc = new Document(iTextSharp.text.PageSize.A4, 0f, 0f, 30f, 30f))
                    {
                        using (PdfWriter writer = PdfWriter.GetInstance(doc, mfs))
                        {
                            // This is the same helper instance as in the first pass, so OnEndPage
                            // here reads the Pages value left by the cached run.
                            writer.PageEvent = iTextSharpTestPdfPageEventHelper;
                            writer.UserProperties = true;
                            doc.Open();
                            //将计算好总页数重新写入此文件。
                            foreach (var item in cachList)
                            {
                                doc.Add(item);
                            }
                            doc.Close();
                        }

                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Removing the partial file is what lets PrintCommand detect the failure through
                // File.Exists. IO and access errors during the delete are ignored, so the original
                // exception's message is still shown.
                if (File.Exists(path))
                {
                    try { File.Delete(path); }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
                System.Windows.MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 得到本地电脑的时区
        /// </summary>
        /// <returns>本地时区</returns>
        public static string GetLocalTimeZoneString()
        {
            // Formats the current offset from UTC as GMT ±hh:mm, including any daylight-saving
            // shift in effect now. For +5:45, hours 5 become "+05" and minutes 45 become "45",
            // giving "GMT +05:45"; -5:00 gives "GMT -05:00", and UTC gives "GMT +00:00".
            string localtimeZone = string.Empty;
            //获取正负小时数，如果小时数小于0，字符已经存在一个负号，如果值大于0，要补正号
            int hours = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
            int minute = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes;
            string stime = string.Empty;
            if (hours < 0)
            {
                stime = hours.ToString("00");
            }
            else
            {
                stime += string.Format("+{0}", hours.ToString("00"));
            }
            // The sign is on the hours; for -3:30 Minutes is -30, written as "30".
            stime += ":" + string.Format("{0}", Math.Abs(minute).ToString("00"));
            localtimeZone = string.Format("GMT {0}", stime);
            return localtimeZone;
        }


        /// <summary>
        /// Reruns the query without touching PageIndex, so it fetches whichever page is currently
        /// set.
        /// </summary>
        public ICommand PageingCommand
        {
            get
            {
                if (_PageingCommand == null)
                    _PageingCommand = new DelegateCommand(() =>
                    {
                        QueryBind();
                    });
                return _PageingCommand;
            }
        }

        /// <summary>
        /// Takes "GotFocus" or "LostFocus" in any letter case, and ignores other values. Focus
        /// clears the box only when it holds the placeholder, and leaving restores the placeholder
        /// only when the box is empty or whitespace, so typed text is never overwritten.
        /// </summary>
        public ICommand SearchText_FocusCommand
        {
            get
            {
                if (_SearchText_FocusCommand == null)
                {
                    _SearchText_FocusCommand = new DelegateCommand<string>((commandType) =>
                    {
                        switch (commandType.ToLower())
                        {
                            case "gotfocus":
                                if (SearchText.Trim() == _SearchText_PlaceHolder.Trim())
                                {
                                    SearchText = string.Empty;
                                }
                                break;
                            case "lostfocus":
                                if (string.IsNullOrWhiteSpace(SearchText))
                                {
                                    SearchText = _SearchText_PlaceHolder;
                                }
                                break;

                            default:
                                break;
                        }
                    });

                }
                return _SearchText_FocusCommand;
            }
        }

        public ICommand SearchText_TextChangedCommand
        {
            get
            {
                if (_SearchText_TextChangedCommand == null)
                {
                    // Requeries from page 1 only when neither the new text nor SearchText equals
                    // the placeholder, both trimmed. Restoring the hint on focus loss therefore
                    // starts no search, while clearing it on focus does and returns the first page
                    // without a text filter.
                    _SearchText_TextChangedCommand = new DelegateCommand<string>((text) =>
                    {
                        if (text.Trim() != _SearchText_PlaceHolder.Trim() && SearchText.Trim() != _SearchText_PlaceHolder.Trim())
                        {
                            this.PageIndex = 1;
                            QueryBind();
                        }

                    });
                }
                return _SearchText_TextChangedCommand;
            }
        }

        /// <summary>
        /// Reruns the query with the current filters and PageIndex; unlike the text-change search,
        /// it does not go back to page 1.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new DelegateCommand(() =>
                    {
                        QueryBind();
                    });
                }
                return _SearchCommand;
            }
        }

        /// <summary>
        /// Page events shared by both PDF passes: a title and logo header when the document opens,
        /// a footer on every page and the page count captured at close.
        /// </summary>
        private class ATPdfPageEventHelper : PdfPageEventHelper
        {
            /// <summary>
            /// Stays 0 until the first pass closes, so footers drawn in the memory pass read n/0;
            /// those bytes are discarded.
            /// </summary>
            public int Pages { get; set; }
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                // PageNumber minus one is stored as the page total that the second pass prints.
                Pages = writer.PageNumber - 1;
            }

            #region tabheader
            /// <summary>
            /// 表格头
            /// </summary>
            /// <param name="writer"></param>
            /// <param name="document"></param>
            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                // Draws a three-column table with the localized title and the profile logo, 60
                // points from the left and 20 points below the top edge. Its width is the page
                // width minus 120, so it leaves equal 60-point gaps on both sides.
                var Width = new float[] { 0.2f, 0.6f, 0.2f };
                var tables = PdfElementGenerator.createTable(Width, false, true);
                tables.SpacingAfter = 5;
                tables.TotalWidth = document.PageSize.Width - 120f;
                PdfContentByte cb = writer.DirectContent;
                var cells = tables.Rows[0].GetCells();
                cells[0].Phrase = PdfElementGenerator.createPhrase((DordaRelCommon.Localization.ThemResExt.GetThemeRes("AuditTrial", "AuditTrials")).ToString(), 3);
                cells[2].Image = PdfElementGenerator.getImage(GlobalCommon.GlobalProfile.Logo);
                tables.WriteSelectedRows(0, -1, 60, document.PageSize.Height - 20, writer.DirectContent);
                base.OnStartPage(writer, document);
            }
            #endregion

            /// <summary>
            /// 表格尾
            /// </summary>
            /// <param name="writer"></param>
            /// <param name="document"></param>
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                //creating the footer text "File created by TempCentre 2.1.1 @<time>"
                var Width = new float[] { 0.75f, 0.25f };
                // The footer is drawn at 55 points from the left and 20 above the bottom edge,
                // inside the 30-point bottom margin. The left cell shows the creation text with
                // the current time and the right cell the current page over Pages, for example
                // "Pager 2/5" in a five-page report.
                var tables = PdfElementGenerator.createTable(Width, false, true);
                tables.TotalWidth = document.PageSize.Width;
                var cells = tables.Rows[0].GetCells();
                cells[0].Phrase = PdfElementGenerator.createPhrase(string.Format("File created by TempCentre 2.1.1 @{0}", DateTime.Now.ToString()), 1);
                cells[1].Phrase = PdfElementGenerator.createPhrase(string.Format("Pager {0}/{1}", writer.PageNumber, Pages), 1);
                tables.WriteSelectedRows(0, -1, 55f, 20f, writer.DirectContent);
            }
        }
    }
}
