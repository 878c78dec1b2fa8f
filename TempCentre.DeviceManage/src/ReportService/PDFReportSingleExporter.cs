/*
 * Builds a one-device PDF report with iTextSharp and writes it to the path given to the
 * constructor. GenerateReport creates an A4 document and writer and attaches a footer page-event
 * helper that receives annotation marks, a page count and a title icon status. It then calls the
 * section builders in a fixed order. Most sections are tables drawn at absolute positions on the
 * writer's direct content, measured down from the page top and scaled by PoundTime. Device events
 * start a new page, and the optional data list flows through document.Add in two-column blocks of
 * up to 180 readings. The constructor works out the icon status from the device's alarm status
 * strings beforehand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using iTextSharp.text;
using TempCentre.DeviceManage.GraphHelper;
using TempCentre.DeviceManage.Models;
using iTextSharp.text.pdf;
using Size = System.Windows.Size;
using ElroTia;
using DordaRelCommon;
using TempCentre.Model;
using TempCentre.DeviceManage.Properties;
using System.Drawing;
namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Used for generating and save PDF Reports.
    /// </summary>
    public class PDFReportSingleExporter : IReportExportService
    {
        #region Data Members
        /// <summary>
        /// Created in GenerateReport and used by every section method, which read its page size and
        /// Top edge and add the logo and data-list tables to it; it is also closed in the finally
        /// block there.
        /// </summary>
        private Document document;//PDF文档
        /// <summary>
        /// Set from the local writer in GenerateReport so the section methods can draw on its
        /// DirectContent; every section call comes after document.Open in that method.
        /// </summary>
        PdfWriter _writer;
        /// <summary>
        /// Source of every value printed in the report; GetDataList also sorts the device's
        /// tempList and RHList in place.
        /// </summary>
        ISuperDevice _device;
        /// <summary>
        /// The directory part is taken up to the last backslash and created if missing, so the path
        /// is expected to contain at least one backslash.
        /// </summary>
        private string fileNameWithFullPath;//根据设备序列号和叁数号组成的报表名称
        /// <summary>
        /// 是否显示报警区域
        /// </summary>
        protected bool isAlarmShown;
        /// <summary>
        /// 是否显示描述区域
        /// </summary>
        protected bool isCommentShown;
        /// <summary>
        /// Enumerated in its own order by GenerateEvents, one table row per entry, using Index,
        /// EventDesc and StampTimeStr.
        /// </summary>
        ObservableCollection<EventsModel> _eventlst;
        /// <summary>
        /// 是否显示标记
        /// </summary>
        protected bool isSignatureShown;
        /// <summary>
        /// May be null, and then the report gets no annotation marks, no custom title and an empty
        /// comments box.
        /// </summary>
        public ReportEditor ReEditor { get; set; }
        /// <summary>
        /// Filled from the global profile in the constructor; a caller can still change it before
        /// GenerateReport, which uses it for the footer page count and to decide whether data-list
        /// pages are added.
        /// </summary>
        public bool IsDatalist {get;set;}
        #endregion

        /// <summary>
        /// PixTime is 1, so dividing by it leaves values unchanged, e.g. the top margin 30 - 10/1 =
        /// 20. PoundTime below is 595/910 ≈ 0.6538 and scales layout numbers into PDF units: 829 →
        /// about 542, 40 → about 26.15, 20 → about 13.08.
        /// </summary>
        private float PixTime = 1f;
        //磅值和像素的对比标准
        private float PoundTime = (Convert.ToSingle(595)/Convert.ToSingle(910));

        public System.Drawing.Image reportCrossSmall = Resources.Report_cross;
        public System.Drawing.Image reportOkSmall = Resources.Report_ok;

        #region Properties
        /// <summary>
        /// 对于报表的生成设备报告报警信息
        /// </summary>
        private ReportTitleIconStatus reportTitleIconStatus = ReportTitleIconStatus.None;
        /// <summary>
        /// 设备表头的描述，Pro Logo，单个Lib的版本
        /// </summary>
        protected bool isDescriptionShown = true;
        /// <summary>
        /// 每行显示的 Data List rows
        /// </summary>
        private float dataListContentCellHeight = 7.8f;
        /// <summary>
        /// 签名显示的高度
        /// </summary>
        private int rowsInfectedBySignature = 0;
        /// <summary>
        /// 报告标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 报表描述
        /// </summary>
        public string CurrentComment { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="device">device information</param>
        /// <param name="savePath">FileName with full path</param>
        /// <param name="signatuers"></param>
        /// <param name="reportEditor"></param>
        /// <param name="eventlst"></param>
        public PDFReportSingleExporter(ISuperDevice device, string savePath, List<DigitalSignature> signatuers, ReportEditor reportEditor, ObservableCollection<EventsModel> eventlst)
        {
            // Assigned before checkWhetherSectionShouldBeShown runs, because that call reads
            // _device to set reportTitleIconStatus and isDescriptionShown; a null device skips
            // those steps.
            _device = device;
            fileNameWithFullPath = savePath;
            ReEditor = reportEditor;//来显示报表备注，签名等
            IsDatalist = GlobalCommon.GlobalProfile.IsDatalist;//是否显示 Datalist
            _eventlst = eventlst;
            // Must stay after the field assignments; the icon status it computes is later handed
            // to the footer in GenerateReport.
            checkWhetherSectionShouldBeShown();
        }
        #endregion

        #region Controls
        /// <summary>
        /// Generates report
        /// </summary>
        /// <returns></returns>
        public bool GenerateReport()
        {
            // Only ever returned as true: both catch blocks set false and then rethrow, so a
            // caller sees either true or an exception.
            bool status = true;
            PdfWriter writer = null;
            List<List<AnnotationsMark>> marks = new List<List<AnnotationsMark>>();
            try
            {
                // Without an editor, marks becomes null and the footer helper receives null
                // instead of an empty list.
                if (ReEditor == null)
                {
                    marks = null;
                }
                else
                {
                    // Annotation marks are read from the editor's annotation data and passed to
                    // the footer helper.
                    marks = AnnotationsMark.GetPeportmarks(ReEditor.Annot);
                }
                // Ceiling of readings / 180, the number of readings one data-list page holds; e.g.
                // 400 readings: 400 % 180 = 40 > 0, so 400 / 180 + 1 = 3.
                int totalPageCount = _device.tempList.Count % 180 > 0 ? ((_device.tempList.Count / 180) + 1) : (_device.tempList.Count / 180);
                // With the data list, two more pages are added to the data-list pages (400
                // readings → 5). Without it the count is set to 2 whatever the reading count.
                if (IsDatalist)
                    totalPageCount += 2;
                else
                    totalPageCount = 2;
                // The footer helper receives the logger-read value, a name of serial and trip
                // numbers joined by an underscore (serial "A1", trip "3" gives "A1_3"), the marks,
                // the page count and the icon status.
                PdfPageEventHelperForFooter footer = new PdfPageEventHelperForFooter(_device.LoggerRead, _device.SerialNumber + "_" + _device.TripNumber, marks, totalPageCount, reportTitleIconStatus);
                // Left and right margins are 0, top is 30 - 10/PixTime = 20 and bottom 19. Only
                // document.Add content (logo, data list) flows inside them; document.Top is 842 -
                // 20 = 822 on A4.
                document = new Document(PageSize.A4, 0, 0, (30) - (10 / PixTime), 19);
                // LastIndexOf finds the final backslash and +1 keeps it, so "C:\\r\\a.pdf" yields
                // "C:\\r\\". A path with no backslash gives an empty directory string.
                DirectoryInfo di = new DirectoryInfo(fileNameWithFullPath.Substring(0, fileNameWithFullPath.LastIndexOf("\\") + 1));
                if (!di.Exists)
                {
                    di.Create();
                }
                // FileMode.Create replaces an existing file of the same name; the stream is handed
                // to the writer, which closes it when the writer is closed.
                writer = PdfWriter.GetInstance(document, new FileStream(fileNameWithFullPath, FileMode.Create));
                writer.UserProperties = true;
               
                // Copies the device's error codes onto the footer before the footer is attached
                // and the document opens.
                GenerationReportStopError(footer);
                
                // Attached before document.Open so the footer helper also receives the events of
                // the first page.
                writer.PageEvent = footer;
                _writer = writer;
                document.Open();
                document.AddAuthor("TempCentre2.0." + GlobalCommon.User.UserName);
                document.AddCreator("TempCentre2.0." + GlobalCommon.User.UserName);
                // The logo is drawn first, while the document still reports page number 0, which
                // GenerateReportTitle checks.
                GenerateReportTitle();
                #region  title
                GenerationPDFTitle();
                #endregion
                // These sections all draw on the first page at fixed coordinates, so their call
                // order does not change where they appear. GenerateEvents and GenerateDataList
                // start new pages and must come after them.
                GenerateTripInfomation();//TripInformation
                GenerateDeviceInformation();//Device Information
                GenerateAdvacnedSettings();
                GenerateLoggingSummary();//Logging Summary
                GenerateAlarms();//Alarms
                GenerateDataGraph();//Data Graph
                GenerateComments();
                GenerateEvents();
                //添加Datalist
                if (IsDatalist)
                {
                    // Added after the events page, so data-list pages follow it.
                    GenerateDataList();//Generate Data List
                }
                // Closing the document completes and writes the PDF. On success the finally block
                // then finds it no longer open.
                document.Close();
            }
            catch (IOException ex)
            {
                // The flag is set but the exception is rethrown, so the false value never reaches
                // a caller.
                status = false;
                throw ex;
            }
            catch (Exception ex)
            {
                status = false;
                throw ex;
            }
            finally
            {
                // On the failure path this closes whatever was opened so the output file is
                // released; the writer is closed after the document.
                if (document.IsOpen()) document.Close();
                if (writer != null)
                {
                    writer.Close();
                }
            }
            return status;
        }
        /// <summary>
        /// Lays out readings as pages of two side-by-side columns of 90 rows. Each page is an outer
        /// two-cell table: a header row holds a nested column-header table per column, and a
        /// content row holds one column table per slot. The first loop fills the first page with up
        /// to (90 - rowsInfectedBySignature) × 2 readings. That field is 0 here, so the first page
        /// holds 180. The second loop handles the rest in blocks of 180 and adds each finished page
        /// with document.Add.
        /// </summary>
        protected void GenerateDataList()
        {
            PdfPTable table = null;
            PdfPCell[] contentTableLstCell = null;
            int _index = 0;
            // Relative widths of the humidity columns: point number, temperature, humidity and
            // date-time, which gets the widest share.
            float[] widthRH = { 0.2f, 0.2f, 0.2f, 0.4f };//RH屏幕位置 175 58 70 70 
            // Relative widths of the temperature-only columns: point number, temperature and
            // date-time.
            float[] widthT = { 0.3f, 0.3f, 0.4f };//T屏幕位置 175 58 140 
            // The outer table splits the page into two equal halves, one per column of readings.
            float[] headLstWidth = { 0.5f, 0.5f };//大的总框架，左右两边数据大小相同；
            PdfPTable contentLstTable = null;
            // count is the rows per column, row is the number of side-by-side columns and number =
            // 180 is the readings per page table.
            int count = 90;//每一个小的框框中的contentTable 的行数
            int row = 2;//contentTable右边的并列数量
            int number = count * row;
            // Only an exact "F" in TempUnit gives the Fahrenheit header; any other value,
            // including null, shows Celsius.
            string symbol = "°C";
            if ("F".Equals(this._device.TempUnit, StringComparison.Ordinal))
            {
                symbol = "°F";
            }
            string dateTimeFormator = GlobalCommon.GetCurrentUserProfile().DateTimeFormator.Trim();
            // Built in the same order as tempList, including mark entries, so
            // tempCenterDataList[i] belongs to tempList[i]; the call also sorts the device lists
            // by time.
            List<TempCentreData> tempCenterDataList = GetDataList(_device);
            // The data list always begins on a fresh page after the events page.
            document.NewPage();
            // The first column table exists before the loop, so the first reading has a table to
            // go into.
            if (_device.IsHumidity) contentLstTable = PdfElementGenerator.createTable(widthRH, false, true);
            else contentLstTable = PdfElementGenerator.createTable(widthT, false, true);
            // Bound = min(180, readings). With 120 readings the loop covers 0..119 and ends at the
            // break below; with 500 it stops at 179 and the second loop continues at 180.
            for (int i = 0; i < (Math.Min((count - rowsInfectedBySignature) * row, _device.tempList.Count)); i++)
            {
                // Every 90 readings the finished column table goes into its slot and a new one
                // starts; e.g. at i = 90 column 0 is stored and writing moves to column 1.
                if (i != 0 && (i % (count - rowsInfectedBySignature) == 0))//换行
                {
                    if (contentLstTable != null)
                    {
                        contentTableLstCell[_index] = new PdfPCell(contentLstTable);
                    }
                    if (_device.IsHumidity) contentLstTable = PdfElementGenerator.createTable(widthRH, false, true);
                    else contentLstTable = PdfElementGenerator.createTable(widthT, false, true);
                    // Slot for the new column: (90 / 90) % 2 = 1; the modulo wraps back to slot 0
                    // on the next page.
                    _index = (i / (count - rowsInfectedBySignature)) % row;

                }
                // Only i = 0 reaches this within the first loop, because the loop stops before
                // 180.
                if (i % number == 0)
                {
                    table = PdfElementGenerator.createTable(headLstWidth, true);
                    // About 542 units wide. The comment below notes that this overrides the
                    // widths' default total.
                    table.TotalWidth = 829 * PoundTime;
                    //TotalWidth默认widths的总和，如果小于这个值将警告：当前宽度超过用户定义的宽度
                    PdfPCell[] cells = table.Rows[0].GetCells();
                    // Each outer header cell gets its own nested header table, so both halves
                    // carry the same column titles.
                    for (int cellIndex = 0; cellIndex < cells.Length; cellIndex++)
                    {
                        PdfPTable _table = null;
                        if (_device.IsHumidity) _table = PdfElementGenerator.createTable(widthRH, false, true);
                        else _table = PdfElementGenerator.createTable(widthT, false, true);
                        PdfPCell[] cells_2 = _table.Rows[0].GetCells();
                        if (_device.IsHumidity)
                        {
                            cells_2[0].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("Point") ?? "");
                            cells_2[1].Phrase = PdfElementGenerator.createTableHeaderPhrase(symbol);
                            cells_2[2].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("RH"));
                            cells_2[3].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("DateTime"));
                        }
                        else
                        {
                            cells_2[0].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("Point") ?? "");
                            cells_2[1].Phrase = PdfElementGenerator.createTableHeaderPhrase(symbol);
                            cells_2[2].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("DateTime"));
                        }
                        foreach (PdfPCell _cell in cells_2)
                        {
                            // Header cells are about 13.08 units high.
                            _cell.FixedHeight = 20 * PoundTime;
                            _cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                            _cell.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                        }
                        cells[cellIndex] = new PdfPCell(_table);
                    }
                    // Adds the outer table's content row; its returned cells are the slots the
                    // column tables are placed into by index.
                    contentTableLstCell = PdfElementGenerator.AddEmptyRowToTable(table, true, true);

                }
                // Every reading adds a row to the current column, including mark entries.
                PdfPCell[] ceslLstRow = PdfElementGenerator.AddEmptyRowToTable(contentLstTable, false, false);
                // Mark entries keep an empty row. Only data points are numbered, so point numbers
                // skip marks.
                if (tempCenterDataList[i].IsMark)
                {
                }
                else
                {
                    if (_device.IsHumidity)
                    {
                        // Humidity reuses the temperature formatter. PointRH is only filled for
                        // humidity devices in GetDataList, which is why .Value is read only in
                        // this branch.
                        ceslLstRow[0].Phrase = PdfElementGenerator.createDataListContentPhrase(tempCenterDataList[i].DataNamu.Value.ToString(), false);
                        ceslLstRow[1].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedTemperature(tempCenterDataList[i].PointTemp, GlobalCommon.GlobalProfile.symbol), false);
                        ceslLstRow[2].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedTemperature(tempCenterDataList[i].PointRH.Value, GlobalCommon.GlobalProfile.symbol), false);
                        // Stored times are converted to local time and formatted with the current
                        // user's pattern, trimmed of surrounding spaces above.
                        ceslLstRow[3].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedDateTime(tempCenterDataList[i].PointTime.ToLocalTime(), dateTimeFormator), false);
                    }
                    else
                    {
                        ceslLstRow[0].Phrase = PdfElementGenerator.createDataListContentPhrase(tempCenterDataList[i].DataNamu.Value.ToString(), false);
                        ceslLstRow[1].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedTemperature(tempCenterDataList[i].PointTemp, GlobalCommon.GlobalProfile.symbol), false);
                        ceslLstRow[2].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedDateTime(tempCenterDataList[i].PointTime.ToLocalTime(), dateTimeFormator), false);

                    }

                }
                foreach (PdfPCell cell in ceslLstRow)
                {
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.PaddingLeft = 0;
                    cell.PaddingRight = 0;
                    cell.PaddingTop = 0;
                    // Bottom padding is 0.8 + 0.4 / 1 = 1.2, with no padding on the other sides,
                    // to keep the 90 rows compact.
                    cell.PaddingBottom = (0.8f) + (0.4f / PixTime);
                }
                // The last reading of the first page closes the page: the current column goes into
                // its slot and the table is added.
                if (i == (Math.Min((count - rowsInfectedBySignature) * row, _device.tempList.Count)) - 1)//最后 合并
                {
                    contentTableLstCell[_index] = new PdfPCell(contentLstTable);
                    // Columns after the last filled slot lose their header; with 50 readings
                    // _index is 0, so slot 1's header is replaced by an empty phrase.
                    for (int x = row - 1; x > _index; x--)//没有内容的表格标题框框设置为空白
                    {
                        table.Rows[0].GetCells()[x].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Empty);
                    }
                    // Wrapped in a section frame and added through document.Add, so it flows with
                    // the document rather than sitting at fixed coordinates.
                    document.Add(PdfElementGenerator.createSectionFrameTable(table, false));

                    // Resetting table to null stops the second loop from adding this page again
                    // when its own first page boundary comes.
                    contentLstTable = null;
                    table = null;
                    _index = 0;
                    break;
                }
            }
            #region 从选择的下一个数量开始填全余下的数据
            // Starts after the readings shown on the first page; with 180 or fewer readings it
            // does not run.
            for (int i = (count - rowsInfectedBySignature) * row; i < _device.tempList.Count; i++)
            {
                // Position relative to the start of this loop; it drives column and page changes.
                // E.g. i = 270 gives ItemIndex 90.
                int ItemIndex = i - (count - rowsInfectedBySignature) * row;
                //start fill the device tempCenterDataList
                if (ItemIndex == 0)
                {
                    //初始化
                    if (_device.IsHumidity) contentLstTable = PdfElementGenerator.createTable(widthRH, false, true);
                    else contentLstTable = PdfElementGenerator.createTable(widthT, false, true);
                }
                // Column change every 90 readings, as on the first page. Here count is used
                // without the rowsInfectedBySignature offset.
                if (ItemIndex != 0 && ItemIndex % (count) == 0)//换行
                {
                    if (contentLstTable != null)
                    {
                        contentTableLstCell[_index] = new PdfPCell(contentLstTable);
                    }
                    if (_device.IsHumidity) contentLstTable = PdfElementGenerator.createTable(widthRH, false, true);
                    else contentLstTable = PdfElementGenerator.createTable(widthT, false, true);
                    // E.g. ItemIndex 180 gives (180 / 90) % 2 = 0, back to the left slot of a new
                    // page.
                    _index = (ItemIndex / (count)) % row;

                }
                // Page boundary at ItemIndex 0, 180, 360 and so on. The previous page table is
                // added first, except at 0, where table is null.
                if (ItemIndex % (number) == 0)//进入新的页面，新的表格
                {
                    if (table != null)
                    {
                        document.Add(PdfElementGenerator.createSectionFrameTable(table, false));
                    }
                    table = PdfElementGenerator.createTable(headLstWidth, true);
                    table.TotalWidth = 829 * PoundTime;
                    //TotalWidth默认widths的总和，如果小于这个值将警告：当前宽度超过用户定义的宽度
                    PdfPCell[] cells = table.Rows[0].GetCells();
                    
                    for (int cellIndex = 0; cellIndex < cells.Length; cellIndex++)
                    {
                        PdfPTable _table = null;
                        if (_device.IsHumidity) _table = PdfElementGenerator.createTable(widthRH, false, true);
                        else _table = PdfElementGenerator.createTable(widthT, false, true);

                        PdfPCell[] cells_2 = _table.Rows[0].GetCells();
                        if (_device.IsHumidity)
                        {
                            cells_2[0].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("Point") ?? "");
                            cells_2[1].Phrase = PdfElementGenerator.createTableHeaderPhrase(symbol);
                            cells_2[2].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("RH"));
                            cells_2[3].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("DateTime"));
                        }
                        else
                        {
                            cells_2[0].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("Point") ?? "");
                            cells_2[1].Phrase = PdfElementGenerator.createTableHeaderPhrase(symbol);
                            cells_2[2].Phrase = PdfElementGenerator.createTableHeaderPhrase(PdfElementGenerator.Translate("DateTime"));
                        }
                        foreach (PdfPCell _cell in cells_2)
                        {
                            _cell.FixedHeight = 20 * PoundTime;
                            _cell.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                            _cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                        }
                        cells[cellIndex] = new PdfPCell(_table);
                    }
                    // Fresh content row whose slots receive this page's column tables.
                    contentTableLstCell = PdfElementGenerator.AddEmptyRowToTable(table, true, true);
                }
                PdfPCell[] ceslLstRow = PdfElementGenerator.AddEmptyRowToTable(contentLstTable, false, false);
                // As on the first page, marks leave an empty row.
                if (tempCenterDataList[i].IsMark)
                {

                }
                else
                {
                    if (_device.IsHumidity)
                    {
                        ceslLstRow[0].Phrase = PdfElementGenerator.createDataListContentPhrase(tempCenterDataList[i].DataNamu.Value.ToString(), false);
                        ceslLstRow[1].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedTemperature(tempCenterDataList[i].PointTemp, GlobalCommon.GlobalProfile.symbol), false);
                        ceslLstRow[2].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedTemperature(tempCenterDataList[i].PointRH.Value, GlobalCommon.GlobalProfile.symbol), false);
                        ceslLstRow[3].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedDateTime(tempCenterDataList[i].PointTime.ToLocalTime(), dateTimeFormator), false);
                    }
                    else
                    {
                        ceslLstRow[0].Phrase = PdfElementGenerator.createDataListContentPhrase(tempCenterDataList[i].DataNamu.Value.ToString(), false);
                        ceslLstRow[1].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedTemperature(tempCenterDataList[i].PointTemp, GlobalCommon.GlobalProfile.symbol), false);
                        ceslLstRow[2].Phrase = PdfElementGenerator.createDataListContentPhrase(DordaRelHelper.GetFormattedDateTime(tempCenterDataList[i].PointTime.ToLocalTime(), dateTimeFormator), false);

                    }
                }
                foreach (PdfPCell cell in ceslLstRow)
                {
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.PaddingLeft = 0;
                    cell.PaddingRight = 0;
                    cell.PaddingTop = 0;
                    cell.PaddingBottom = (0.8f) + (0.4f / PixTime);
                }
                // The final reading closes the last, possibly partial page. E.g. 400 readings end
                // at ItemIndex 219, in slot 0, so slot 1's header is blanked.
                if (i == _device.tempList.Count - 1)//最后 合并
                {
                    contentTableLstCell[_index] = new PdfPCell(contentLstTable);
                    for (int x = row - 1; x > _index; x--)//没有内容的表格标题框框设置为空白
                    {
                        table.Rows[0].GetCells()[x].Phrase = PdfElementGenerator.createTableHeaderPhrase(string.Empty);
                    }

                    document.Add(PdfElementGenerator.createSectionFrameTable(table, false));
                    // Returns here because this branch has already added the last page.
                    return;
                }
            }
            #endregion

        }

        /// <summary>
        /// Puts the device events on a new page. A title, a header row and the event rows are each
        /// drawn at fixed positions from the page top through the direct content.
        /// </summary>
        protected void GenerateEvents()
        {
            document.NewPage(); //开始新的一页
            PdfContentByte content = _writer.DirectContent;

            Phrase phEventTitle = PdfElementGenerator.createPhrase("Device Events", 3);
            // Title at x ≈ 26.15 and y ≈ 842 - 62.1 ≈ 779.9 on A4, left aligned.
            ColumnText.ShowTextAligned(content, Element.ALIGN_LEFT, phEventTitle, 40 * PoundTime, (float)document.PageSize.Height - 95 * PoundTime, 0);

            // Relative widths for index, description and time. They add up to 1.05, so each column
            // gets its share of that total.
            PdfPTable reportEvents = PdfElementGenerator.createTable(new float[] { 0.05f, 0.85f,0.15f }, true);
            reportEvents.TotalWidth = 829 * PoundTime;
            PdfPCell[] eventtableHeaders = new PdfPCell[3];
            eventtableHeaders[0] = GetCell(DordaRelCommon.Localization.ThemResExt.GetThemeRes("Event", "PoundSign").ToString(),3);
            eventtableHeaders[1] = GetCell(DordaRelCommon.Localization.ThemResExt.GetThemeRes("Event", "Description").ToString(), 3);
            eventtableHeaders[2] = GetCell(DordaRelCommon.Localization.ThemResExt.GetThemeRes("Event", "DateTime").ToString(), 3);
            foreach (PdfPCell cell in eventtableHeaders)
            {
                // Alignment 0 is left and 6 is bottom in iTextSharp's Element constants.
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                cell.PaddingBottom = 3 * PoundTime;
                reportEvents.AddCell(cell);
            }
            // Header row drawn about 65.4 units below the top edge (y ≈ 776.6).
            reportEvents.WriteSelectedRows(0, -1, 40 * PoundTime, document.PageSize.Height - 100 * PoundTime, _writer.DirectContent);
            // A plain table for the rows, so only the rows from _eventlst are written below the
            // header.
            PdfPTable reportEvents1 = new PdfPTable (new float[] { 0.05f, 0.85f, 0.15f });
            reportEvents1.TotalWidth = 829 * PoundTime;
            int num = 0;
            // One row per event, in list order; num marks the first row.
            foreach (EventsModel devevent in _eventlst)
            {
                PdfPCell[] tableContent = new PdfPCell[3];
                tableContent[0] = GetCell(devevent.Index.ToString(), 0);
                // Full-width comparison signs in the description are turned into two-character
                // ASCII forms before printing.
                tableContent[1] = GetCell(GtLtSymbolReplace(devevent.EventDesc), 0);
                tableContent[2] = GetCell(devevent.StampTimeStr, 0);
                foreach (PdfPCell cell in tableContent)
                {
                    // Border value 1 is iTextSharp's top border, so only the first row draws a
                    // line under the header; later rows have no border.
                    if (num == 0)
                        cell.Border = 1;
                    else
                        cell.Border = 0;
                    cell.HorizontalAlignment = 0;
                    cell.FixedHeight = 20 * PoundTime;
                    cell.VerticalAlignment = 6;
                    reportEvents1.AddCell(cell);
                }
                num++;
            }
            // All event rows are written in one call starting about 81.1 units below the top (y ≈
            // 760.9) on this page.
            reportEvents1.WriteSelectedRows(0, -1, 40 * PoundTime, document.PageSize.Height - 124 * PoundTime, _writer.DirectContent);
        }
        

        /// <summary>
        /// 获取Datalist列表值
        /// </summary>
        /// <returns></returns>
        public List<TempCentreData> GetDataList(ISuperDevice Device)
        {
            // Builds the data-list entries from the device's readings in time order. Mark entries
            // keep only their time, and data points get a running number and the elapsed time
            // since the first point.
            List<TempCentreData> tempcentrelist = new List<TempCentreData>();
            // Returns null for a missing or empty list. GenerateDataList only indexes the result
            // when the loop bounds show readings exist.
            if (Device.tempList == null || Device.tempList.Count == 0) return null;
            PointKeyValue p1 = new PointKeyValue();
            Reverser<PointKeyValue> r1 = new Reverser<PointKeyValue>(p1.GetType(), "PointTime", ReverserInfo.Direction.Ascending);
            // The comparer is set up on PointTime in ascending direction and sorts the device's
            // own list in place, so later users of tempList also see it in this order.
            Device.tempList.Sort(r1);//升序
            if (Device.IsHumidity)
            {
                PointRHKeyValue p2 = new PointRHKeyValue();
                Reverser<PointRHKeyValue> r2 = new Reverser<PointRHKeyValue>(p2.GetType(), "PointTime", ReverserInfo.Direction.Ascending);
                // The humidity list is sorted the same way because the RHList[i] lookup below
                // pairs it with tempList by position. RHList must therefore be at least as long as
                // tempList.
                Device.RHList.Sort(r2);//升序
            }
            // Counts data points only, starting at 1; marks do not advance it.
            int index = 1;
            // The logging interval in seconds as a double, used for the elapsed-time values.
            double logIntervalInSec = Convert.ToDouble(Device.LogInterval);
            for (int i = 0; i < Device.tempList.Count; i++)
            {
                TempCentreData newPoint = new TempCentreData();
                // A mark carries just its time and is added to the list without a point number.
                if (Device.tempList[i].IsMark)
                {
                    newPoint.IsMark = true;
                    newPoint.PointTime = Device.tempList[i].PointTime;
                }
                else
                {
                    newPoint.DataNamu = index;
                    newPoint.IsMark = false;
                    // Elapsed time of the point; e.g. a 60 s interval gives 0, 60 and 120 for
                    // points 1, 2 and 3.
                    newPoint.TimeInterval = (index - 1) * logIntervalInSec;
                    newPoint.PointTime = Device.tempList[i].PointTime;
                    newPoint.PointTemp = Device.tempList[i].PointTemp;
                    if (Device.IsHumidity) newPoint.PointRH = Device.RHList[i].PointRH;
                    index += 1;
                }
                tempcentrelist.Add(newPoint);
            }
            return tempcentrelist;
        }
        /// <summary>
        /// Generates comments report section
        /// </summary>
        private void GenerateComments()
        {
            // An empty string is used when there is no editor, so the box is still drawn.
            string comments = string.Empty;
            if (ReEditor != null)
            {
                comments = ReEditor.Comments;
            }
            PdfPTable commentsheadertable = PdfElementGenerator.createTable(new float[] { 1 }, false);
            commentsheadertable.TotalWidth = 829 * PoundTime;
            PdfPCell[] commentsheaderList = new PdfPCell[1];
            // Font type 3 is passed for section headers, as in the other sections.
            commentsheaderList[0] = GetCell(PdfElementGenerator.Translate("Comments"), 3);
            commentsheaderList[0].HorizontalAlignment = 0;
            foreach (PdfPCell cell in commentsheaderList)
            {
                commentsheadertable.AddCell(cell);
            }
            // On A4, document.Top is 822, so the header row sits at y ≈ 106.6. x = 26.14 is close
            // to the 40 × PoundTime ≈ 26.15 used elsewhere.
            commentsheadertable.WriteSelectedRows(0, -1, 26.14f, (document.Top) - 715.36f, _writer.DirectContent);

            PdfPTable commentsTable = PdfElementGenerator.createTable(new float[] { 1 }, true);
            commentsTable.TotalWidth = 829 * PoundTime;
            PdfPCell[] commentsList = commentsTable.GetRow(0).GetCells();
            // The text goes into the cell of the row that createTable already provides in this
            // table.
            commentsList[0].Phrase = PdfElementGenerator.createPhrase(comments, 0);
            foreach (PdfPCell cell in commentsList)
            {
                // Fixed height of about 39.2 units, so the box does not grow with a longer
                // comment.
                cell.FixedHeight = 60 * PoundTime;
                cell.HorizontalAlignment = 0;
            }
            commentsTable.CalculateHeights(true);
            // Body written at y ≈ 822 - 729.36 = 92.6 on A4.
            commentsTable.WriteSelectedRows(0, -1, 40 * PoundTime, (document.Top) - 729.36f, _writer.DirectContent);
        }

        /// <summary>
        /// Generates data report section
        /// </summary>
        public void GenerateDataGraph()
        {
            // The graph is one image in a one-cell table drawn at an absolute spot near the page
            // bottom.
            PdfPTable graphDataHeaderTable = PdfElementGenerator.createTable(new float[] { 1 }, false);
            PdfPCell cell = graphDataHeaderTable.Rows[0].GetCells()[0];
            cell.Padding = 0;
            // A 310-unit cell with no padding, so the image fills it edge to edge.
            cell.FixedHeight = 310;
            Graph graph = new Graph();
            TempCentre.BLL.MarkList bllDevice = new TempCentre.BLL.MarkList();
            // Marks are loaded with a text filter on serial and trip number; EscapeSqlValue
            // doubles any single quote inside each value first.
            List<TempCentre.Model.MarkList> Marklist = bllDevice.GetModelList("SN='" + EscapeSqlValue(_device.SerialNumber) + "' and TN='" + EscapeSqlValue(_device.TripNumber) + "'");
            // Graph options: date x-axis with elapsed time, humidity curve only for humidity
            // devices, limit lines without labels, and no markers or ideal range.
            graph.XAxisType = XAxis.XAxisType.Date;
            graph.IsShowElpasedTime = true;
            graph.IsShowHumidity = _device.IsHumidity;
            graph.IsShowIdealRange = false;
            graph.IsShowLimitLine = true;
            graph.IsShowLimitLineLabel = false;
            graph.IsShowMarkers = false;
            graph.IsShowTemperature = true;
            // Dispatcher.Invoke runs the rendering on the WPF application thread and waits for it,
            // so cell.Image is set before the table is written. Application.Current must exist.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Rendered at 829 × 270 pixels from the marks and this one device.
                byte[] graphImage = graph.GenerateImage(829, 270, Marklist, new ISuperDevice[] { _device });
                cell.Image=PdfElementGenerator.getImage(graphImage);
            }));

            // 541.83 is about 829 × PoundTime, matching the width of the other sections.
            graphDataHeaderTable.SetTotalWidth(new float[] { 541.83f });
            // Here y = 310 is measured from the page bottom, not from the top as in most sections,
            // so the 310-high cell spans the lower part of the page.
            graphDataHeaderTable.WriteSelectedRows(0, -1, 26.14f, 310, _writer.DirectContent);
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote, e.g. "ab'c" becomes "ab''c"; null is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Generates Alarms report section
        /// </summary>
        public void GenerateAlarms()
        {
            // Draws the alarm header and a six-column alarm table whose rows depend on the two
            // channels' alarm modes.
            PdfPTable AlarmsheaderTable = PdfElementGenerator.createTable(new float[] { 1 }, false);
            AlarmsheaderTable.TotalWidth = 829 * PoundTime;
            PdfPCell[] alarmsHeaderList = new PdfPCell[1];
            // The title comes from the theme resources through GetAlarmSectionTitle.
            alarmsHeaderList[0] = GetCell(GetAlarmSectionTitle(), 3);
            alarmsHeaderList[0].HorizontalAlignment = 0;
            foreach (PdfPCell cell in alarmsHeaderList)
            {
                AlarmsheaderTable.AddCell(cell);
            }
            // Header at y = 842 - 624 × PoundTime = 842 - 408 = 434 on A4.
            AlarmsheaderTable.WriteSelectedRows(0, -1, 40 * PoundTime, (document.PageSize.Height) - 624 * PoundTime, _writer.DirectContent);

            // Columns: zone, delay, total time, violation count, first trigger and status; the
            // widths add up to 1.
            PdfPTable AlarmsTable = PdfElementGenerator.createTable(new float[] { 0.18f, 0.19f, 0.17f, 0.14f, 0.19f, 0.13f }, true);
            AlarmsTable.TotalWidth = 829 * PoundTime;
            // Every key read below is added by GetAlarmRowContents, which fills the arrays
            // according to the channel modes.
            IDictionary<string, string[]> resulList = GetAlarmRowContents(_device);
            string[] highRowContents = resulList["highRowContents"];
            string[] lowRowContents = resulList["lowRowContents"];
            string[] highHRowContents = resulList["highHRowContents"];
            string[] lowHRowContents = resulList["lowHRowContents"];
            string[] a1RowContents = resulList["a1RowContents"];
            string[] a2RowContents = resulList["a2RowContents"];
            string[] a3RowContents = resulList["a3RowContents"];
            string[] a4RowContents = resulList["a4RowContents"];
            string[] a5RowContents = resulList["a5RowContents"];
            string[] a6RowContents = resulList["a6RowContents"];
            string[] l3RowContents = resulList["l3RowContents"];
            // A missing translation becomes an empty header cell instead of null.
            string[] alarmsHeaderstr = new string[]{PdfElementGenerator.Translate("AlarmZones") ?? "",
                 PdfElementGenerator.Translate("AlarmDelay") ?? "", 
              PdfElementGenerator.Translate("TotalTime") ?? "",PdfElementGenerator.Translate("ViolationEvents") ?? "",PdfElementGenerator.Translate("FirstTriggered") ?? "",PdfElementGenerator.Translate("AlarmStatus") ?? ""};

            // Channel 1 switched off adds no channel-1 rows and no header here.
            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Off)
            {
            }
            else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {
                // In high/low mode the header comes first, then the high and low rows.
                SetPdfPCellValue(alarmsHeaderstr, AlarmsTable, true);
                // A row whose limit is unset still holds a whitespace label, which counts as
                // content, so it is printed as an otherwise blank row.
                if (IsStringArrayNotEmpty(highRowContents))
                {
                    SetPdfPCellValue(highRowContents, AlarmsTable, false);
                }
                if (IsStringArrayNotEmpty(lowRowContents))
                {
                    SetPdfPCellValue(lowRowContents, AlarmsTable, false);
                }
            }
            else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
            {          
                // In multi-zone mode the rows go in the order A1, A2, A3, A4, A5, A6, L3, each
                // skipped only if all six entries are null or empty.
                SetPdfPCellValue(alarmsHeaderstr, AlarmsTable, true);
                if (IsStringArrayNotEmpty(a1RowContents))
                {
                    SetPdfPCellValue(a1RowContents, AlarmsTable, false);
                }
                if (IsStringArrayNotEmpty(a2RowContents))
                {
                    SetPdfPCellValue(a2RowContents, AlarmsTable, false);
                }
                if (IsStringArrayNotEmpty(a3RowContents))
                {
                    SetPdfPCellValue(a3RowContents, AlarmsTable, false);
                }
                if (IsStringArrayNotEmpty(a4RowContents))
                {
                    SetPdfPCellValue(a4RowContents, AlarmsTable, false);
                }
                if (IsStringArrayNotEmpty(a5RowContents))
                {
                    SetPdfPCellValue(a5RowContents, AlarmsTable, false);
                }
                if (IsStringArrayNotEmpty(a6RowContents))
                {
                    SetPdfPCellValue(a6RowContents, AlarmsTable, false);
                }
                if (IsStringArrayNotEmpty(l3RowContents))
                {
                    SetPdfPCellValue(l3RowContents, AlarmsTable, false);
                }
            }
            // Humidity rows are appended for humidity devices with channel 2 in high/low mode. The
            // header is added here only when channel 1 is off, so that case still gets one header
            // row.
            if (_device.IsHumidity && (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow))
            {
                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Off)
                    SetPdfPCellValue(alarmsHeaderstr, AlarmsTable, true);
                if (IsStringArrayNotEmpty(highHRowContents))
                {
                    SetPdfPCellValue(highHRowContents, AlarmsTable, false);
                }
                if (IsStringArrayNotEmpty(lowHRowContents))
                {
                    SetPdfPCellValue(lowHRowContents, AlarmsTable, false);
                }
            }
            // Rows at y ≈ 842 - 423.7 ≈ 418.3. If no row was added, nothing is drawn.
            AlarmsTable.WriteSelectedRows(0, -1, 40 * PoundTime, (document.PageSize.Height) - 648 * PoundTime, _writer.DirectContent);

        }

        public bool IsStringArrayNotEmpty(string[] array)
        {
            // True when at least one entry is neither null nor empty; whitespace counts as
            // content. An empty array gives false.
            bool flag = false;
            foreach (string _s in array)
            {
                if (!string.IsNullOrEmpty(_s))
                {
                    flag = true;
                }
            }
            return flag;
        }
        /// <summary>
        /// 设置pdfpcell的值
        /// </summary>
        /// <param name="strlist">存储值的数组</param>
        /// <param name="AlarmsTable">PdfPTable</param>
        /// <param name="isbold">是否加粗</param>
        public void SetPdfPCellValue(string[] strlist, PdfPTable AlarmsTable,bool isbold)
        {
            // One cell per table column (six for the alarm table), so strlist needs at least that
            // many entries; null entries become empty text in GetCell.
            PdfPCell[] tableRowContents = new PdfPCell[AlarmsTable.NumberOfColumns];
            for (int j = 0; j < tableRowContents.Length; j++)
            {
                // Font type 1 is used for header rows and type 0 for data rows.
                if (isbold)
                    tableRowContents[j] = GetCell(strlist[j], 1);
                else
                {
                    tableRowContents[j] = GetCell(strlist[j], 0);
                }
                // Each cell is about 13.08 units high with bottom vertical alignment (6).
                tableRowContents[j].FixedHeight = 20 * PoundTime;
                tableRowContents[j].VerticalAlignment = 6;
                // Alignment values 0, 1 and 2 are left, centre and right: zone and delay left, the
                // three middle columns centred, status right.
                if (j < 2)
                    tableRowContents[j].HorizontalAlignment = 0;
                else if (j >= 2 && j < 5)
                    tableRowContents[j].HorizontalAlignment = 1;
                else
                    tableRowContents[j].HorizontalAlignment = 2;
                AlarmsTable.AddCell(tableRowContents[j]);
            }
        }
        /// <summary>
        /// 获取温度报警打印数据
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public IDictionary<string, string[]> GetAlarmRowContents(ISuperDevice device)
        {
            // The eleven six-column arrays go into the dictionary before they are filled. Later
            // writes go through the same references, so the dictionary sees them.
            IDictionary<string, string[]> resultDic = new Dictionary<string, string[]>();
            // Columns are label with limit, delay with alarm type, total time, event count, first
            // trigger and status.
            string[] highRowContents = new string[6];
            string[] lowRowContents = new string[6];
            string[] highHRowContents = new string[6];
            string[] lowHRowContents = new string[6];
            string[] a1RowContents = new string[6];
            string[] a2RowContents = new string[6];
            string[] a3RowContents = new string[6];
            string[] a4RowContents = new string[6];
            string[] a5RowContents = new string[6];
            string[] a6RowContents = new string[6];
            string[] l3RowContents = new string[6];
            //添加到字典
            resultDic.Add("highRowContents", highRowContents);
            resultDic.Add("lowRowContents", lowRowContents);
            resultDic.Add("highHRowContents", highHRowContents);
            resultDic.Add("lowHRowContents", lowHRowContents);
            resultDic.Add("a1RowContents", a1RowContents);
            resultDic.Add("a2RowContents", a2RowContents);
            resultDic.Add("a3RowContents", a3RowContents);
            resultDic.Add("a4RowContents", a4RowContents);
            resultDic.Add("a5RowContents", a5RowContents);
            resultDic.Add("a6RowContents", a6RowContents);
            resultDic.Add("l3RowContents", l3RowContents);

            #region 如果有128H的设备，而且启用了Humidity
            // Humidity rows are filled only for humidity devices whose channel 2 is in high/low
            // mode; otherwise both humidity arrays stay all null.
            if (device.IsHumidity&&device.CH2AlarmMode==ElroTia.Enums.AlarmMode.HighLow)//显示湿度
            {
                if (!string.IsNullOrEmpty(device.AlarmLowHumidityLimit))
                {
                    // Label built from the translated prefix, the formatted limit and a percent
                    // sign.
                    lowHRowContents[0] = string.Format(PdfElementGenerator.Translate("HLow") + " {0}%", DordaRelHelper.SetSymbol(device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol));
                    // Delay followed by the alarm type in brackets.
                    lowHRowContents[1] = string.Format("{0}({1})", device.AlarmLowHumidityDelay, ReportDataGenerator.strAlarmType(device.LowHumidityAlarmType));
                    // Total time, event count and status stay empty while no humidity readings
                    // exist.
                    lowHRowContents[2] = string.Format("{0}", device.RHList.Count == 0 ? string.Empty : device.LowHumidityAlarmTotalTimeBelow);
                    lowHRowContents[3] = string.Format("{0}", device.RHList.Count == 0 ? string.Empty : device.LowHumidityAlarmEvents.ToString());
                    if (device.LowHumidityAlarmEvents > 0)
                    {
                        // A null time also passes this check, and Convert.ToDateTime(null) returns
                        // DateTime.MinValue, which gives an empty cell. Text that cannot be parsed
                        // throws FormatException.
                        if(device.LowHumidityAlarmFirstTrigged!= "")
                        lowHRowContents[4] = string.Format("{0}", device.LowHumidityAlarmFirstTrigged == string.Empty || Convert.ToDateTime(device.LowHumidityAlarmFirstTrigged) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.LowHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            lowHRowContents[4] = string.Empty;
                        
                    }
                    else
                    {
                        lowHRowContents[4] = string.Empty;
                    }
                    lowHRowContents[5] = string.Format("{0}", device.RHList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmLowHumidityStatus));
                }
                else
                {
                    // With no limit set, a whitespace label keeps the row non-empty for
                    // IsStringArrayNotEmpty.
                    lowHRowContents[0] = "  ";
                }
                if (!string.IsNullOrEmpty(device.AlarmHighHumidityLimit))
                {
                    highHRowContents[0] = string.Format(PdfElementGenerator.Translate("HHigh") + " {0}%", DordaRelHelper.SetSymbol(device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol));
                    highHRowContents[1] = string.Format("{0}({1})", device.AlarmHighHumidityDelay, ReportDataGenerator.strAlarmType(device.HighHumidityAlarmType));
                    highHRowContents[2] = string.Format("{0}", device.RHList.Count == 0 ? string.Empty : device.HighHumidityAlarmTotalTimeAbove);
                    highHRowContents[3] = string.Format("{0}", device.RHList.Count == 0 ? string.Empty : device.HighHumidityAlarmEvents.ToString());
                    if (device.HighHumidityAlarmEvents > 0)
                    {
                        if(device.HighHumidityAlarmFirstTrigged != "")
                        highHRowContents[4] = string.Format("{0}", device.HighHumidityAlarmFirstTrigged == string.Empty || Convert.ToDateTime(device.HighHumidityAlarmFirstTrigged) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.HighHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            highHRowContents[4] = string.Empty;
                        }
                    else
                    {
                        highHRowContents[4] = string.Empty;
                    }
                    highHRowContents[5] = string.Format("{0}", device.RHList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmHighHumidityStatus));
                }
                else
                {
                    highHRowContents[0] = " ";
                }
            }
            #endregion


            // Channel 1 fills either the high/low rows or the multi-zone rows, depending on its
            // mode.
            if (device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {
                #region Low
                if (!string.IsNullOrEmpty(device.AlarmLowTemperatureLimit))
                {
                    // Humidity devices get the "TLow" prefix so temperature rows stand apart from
                    // humidity rows; other devices use "Low".
                    if (device.IsHumidity)
                        lowRowContents[0] = string.Format(PdfElementGenerator.Translate("TLow") + " {0}°{1}", DordaRelHelper.SetSymbol(device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    else
                        lowRowContents[0] = string.Format(PdfElementGenerator.Translate("Low") + " {0}°{1}", DordaRelHelper.SetSymbol(device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    lowRowContents[1] = string.Format("{0}({1})", device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(device.LowTemperatureAlarmType));
                    // Time, count and status columns stay empty while no temperature readings
                    // exist.
                    lowRowContents[2] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.LowTemperatureAlarmTotalTimeBelow);
                    lowRowContents[3] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.LowTemperatureAlarmEvents.ToString());
                    if (device.LowTemperatureAlarmEvents > 0)
                    {
                        // Same first-trigger rule as for humidity: only when events > 0, empty or
                        // MinValue times print nothing, and the time is converted to local time.
                        if (device.LowTemperatureAlarmFirstTrigged != "")
                        lowRowContents[4] = string.Format("{0}", device.LowTemperatureAlarmFirstTrigged == string.Empty || Convert.ToDateTime(device.LowTemperatureAlarmFirstTrigged) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            lowRowContents[4] = string.Empty;
                    }
                    else
                    {
                        lowRowContents[4] = string.Empty;
                    }
                    lowRowContents[5] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmLowTemperatureStatus));
                }
                else
                {
                    // Both branches store the same single-space label.
                    if (device.IsHumidity) lowRowContents[0] = " ";
                    else lowRowContents[0] = " ";

                }
                #endregion

                #region Hihg
                if (!string.IsNullOrEmpty(device.AlarmHighTemperatureLimit))
                {
                    if (device.IsHumidity)
                        highRowContents[0] = string.Format(PdfElementGenerator.Translate("THigh") + " {0}°{1}", DordaRelHelper.SetSymbol(device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    else
                        highRowContents[0] = string.Format(PdfElementGenerator.Translate("High") + " {0}°{1}", DordaRelHelper.SetSymbol(device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);

                    highRowContents[1] = string.Format("{0}({1})", device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(device.HighTemperatureAlarmType));
                    highRowContents[2] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.HighTemperatureAlarmTotalTimeAbove);
                    highRowContents[3] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.HighTemperatureAlarmEvents.ToString());
                    if (device.HighTemperatureAlarmEvents > 0)
                    {
                        if(device.HighTemperatureAlarmFirstTrigged!="")
                        highRowContents[4] = string.Format("{0}", device.HighTemperatureAlarmFirstTrigged == string.Empty || Convert.ToDateTime(device.HighTemperatureAlarmFirstTrigged) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            highRowContents[4] = string.Empty;
                    }
                    else
                    {
                        highRowContents[4] = string.Empty;
                    }
                    highRowContents[5] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmHighTemperatureStatus));
                }
                else
                {
                    highRowContents[0] = " ";
                }
                #endregion

            }
            else if (device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
            {
                #region a1
                // Multi-zone mode: each zone row is filled only when its limit text is non-empty.
                if (!string.IsNullOrEmpty(device.A1))
                {
                    a1RowContents[0] = string.Format(PdfElementGenerator.Translate("A1") + " {0}°{1}", DordaRelHelper.SetSymbol(device.A1, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    // In this mode the delay is stored in seconds and formatted into a time string
                    // first.
                    a1RowContents[1] = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(device.AlarmTypeA1));
                    a1RowContents[2] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmTotalTimeA1);
                    a1RowContents[3] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmNumA1.ToString());
                    if (device.AlarmNumA1 > 0)
                    {
                        if(device.AlarmA1First!="")
                        a1RowContents[4] = string.Format("{0}", device.AlarmA1First == string.Empty || Convert.ToDateTime(device.AlarmA1First) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.AlarmA1First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            a1RowContents[4] = string.Empty;
                    }
                    else
                    {
                        a1RowContents[4] = string.Empty;
                    }
                    a1RowContents[5] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmA1Status));
                }
                else
                {
                    // Unlike the other zones, an unset A1 keeps a visible "A1: " label.
                    a1RowContents[0] = "A1: ";
                }
                #endregion
                #region a2
                if (!string.IsNullOrEmpty(device.A2))
                {
                    a2RowContents[0] = string.Format(PdfElementGenerator.Translate("A2") + " {0}°{1}", DordaRelHelper.SetSymbol(device.A2, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    a2RowContents[1] = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(device.AlarmTypeA2));
                    a2RowContents[2] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmTotalTimeA2);
                    a2RowContents[3] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmNumA2.ToString());
                    if (device.AlarmNumA2 > 0)
                    {
                        if(device.AlarmA2First!="")
                        a2RowContents[4] = string.Format("{0}", device.AlarmA2First == string.Empty || Convert.ToDateTime(device.AlarmA2First) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.AlarmA2First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            a2RowContents[4] = string.Empty;
                    }
                    else
                    {
                        a2RowContents[4] = string.Empty;
                    }
                    a2RowContents[5] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmA2Status));
                }
                else
                {
                    a2RowContents[0] ="  ";
                }
                #endregion
                #region a3
                if (!string.IsNullOrEmpty(device.A3))
                {
                    a3RowContents[0] = string.Format(PdfElementGenerator.Translate("A3")+" {0}°{1}", DordaRelHelper.SetSymbol(device.A3, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    a3RowContents[1] = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(device.AlarmTypeA3));
                    a3RowContents[2] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmTotalTimeA3);
                    a3RowContents[3] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmNumA3.ToString());
                    if (device.AlarmNumA3 > 0)
                    {
                        if(device.AlarmA3First!="")
                        a3RowContents[4] = string.Format("{0}", device.AlarmA3First == string.Empty || Convert.ToDateTime(device.AlarmA3First) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.AlarmA3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            a3RowContents[4] = string.Empty;
                    }
                    else
                    {
                        a3RowContents[4] = string.Empty;
                    }
                    a3RowContents[5] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmA3Status));
                }
                else
                {
                    a3RowContents[0] = "  ";
                }
                #endregion
                #region a4
                // The A4 row is always built in multi-zone mode: a range from the A4 to the A3
                // limit, delay "Unlimited", and the other columns left null. Its label is never
                // empty, so it is always printed.
                a4RowContents[0] = string.Format("A4: {0} to {1}°{2}", DordaRelHelper.SetSymbol(device.A4, false, GlobalCommon.GlobalProfile.symbol), DordaRelHelper.SetSymbol(device.A3, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                a4RowContents[1] = string.Format("{0}", "Unlimited");
                a4RowContents[2] = string.Format("");

                // The row labelled A5 is built from the device's A4 limit, delay, counts and
                // status.
                if (!string.IsNullOrEmpty(device.A4))
                {
                    a5RowContents[0] = string.Format(PdfElementGenerator.Translate("A5") + " {0}°{1}", DordaRelHelper.SetSymbol(device.A4, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    a5RowContents[1] = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(device.AlarmTypeA4));
                    a5RowContents[2] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmTotalTimeA4);
                    a5RowContents[3] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmNumA4.ToString());
                    if (device.AlarmNumA4 > 0)
                    {
                        if(device.AlarmA4First!="")
                        a5RowContents[4] = string.Format("{0}", device.AlarmA4First == string.Empty || Convert.ToDateTime(device.AlarmA4First) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.AlarmA4First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            a5RowContents[4] = string.Empty;
                    }
                    else
                    {
                        a5RowContents[4] = string.Empty;
                    }
                    a5RowContents[5] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmA4Status));
                }
                else
                {
                    a5RowContents[0] = "  ";
                }
                #endregion
                #region a5
                // The row labelled A6 is built from the device's A5 limit and statistics.
                if (!string.IsNullOrEmpty(device.A5))
                {
                    a6RowContents[0] = string.Format(PdfElementGenerator.Translate("A6") + " {0}°{1}", DordaRelHelper.SetSymbol(device.A5, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    a6RowContents[1] = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(device.AlarmTypeA5));
                    a6RowContents[2] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmTotalTimeA5);
                    a6RowContents[3] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmNumA5.ToString());
                    if (device.AlarmNumA5 > 0)
                    {
                        if (device.AlarmA5First != "")
                        a6RowContents[4] = string.Format("{0}", device.AlarmA5First == string.Empty || Convert.ToDateTime(device.AlarmA5First) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.AlarmA5First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            a6RowContents[4] = string.Empty;
                    }
                    else
                    {
                        a6RowContents[4] = string.Empty;
                    }
                    a6RowContents[5] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmA5Status));
                }
                else
                {
                    a6RowContents[0] = "  ";
                }
                #endregion
                #region l3
                // L3 follows the same pattern with its own limit, delay, counts and status.
                if (!string.IsNullOrEmpty(device.L3))
                {
                    l3RowContents[0] = string.Format(PdfElementGenerator.Translate("L3") + " {0}°{1}", DordaRelHelper.SetSymbol(device.L3, false, GlobalCommon.GlobalProfile.symbol), device.TempUnit);
                    l3RowContents[1] = string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(device.AlarmDelayL3.ToString()), ReportDataGenerator.strAlarmType(device.AlarmTypeL3));
                    l3RowContents[2] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmTotalTimeL3);
                    l3RowContents[3] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : device.AlarmNumL3.ToString());
                    if (device.AlarmNumL3 > 0)
                    {
                        if(device.AlarmL3First!="")
                        l3RowContents[4] = string.Format("{0}", device.AlarmL3First == string.Empty || Convert.ToDateTime(device.AlarmL3First) == DateTime.MinValue ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(device.AlarmL3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                        else
                            l3RowContents[4] = string.Empty;
                    }
                    else
                    {
                        l3RowContents[4] = string.Empty;
                    }
                    l3RowContents[5] = string.Format("{0}", device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(device.AlarmL3Status));
                }
                else
                {
                    l3RowContents[0] = "  ";
                }
                #endregion
            }
            // Comparison signs in the labels are adjusted last, after every row is built.
            GtLtSymbolFun(resultDic, device);
            return resultDic;
        }
        private void GtLtSymbolFun(IDictionary<string, string[]> result, ISuperDevice _device)
        {
           
            // Only when the global rule applies to this device; then the "or equal" part is
            // dropped from each label's comparison sign.
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                // Only the label column is changed; e.g. a label containing ">=5" becomes ">5".
                // Null or empty labels are skipped.
                if (!string.IsNullOrEmpty(result["highRowContents"][0])) result["highRowContents"][0] = result["highRowContents"][0].Replace(">=", ">");
                if (!string.IsNullOrEmpty(result["lowRowContents"][0])) result["lowRowContents"][0] = result["lowRowContents"][0].Replace("<=", "<");
                if (!string.IsNullOrEmpty(result["highHRowContents"][0])) result["highHRowContents"][0] = result["highHRowContents"][0].Replace(">=", ">");
                if (!string.IsNullOrEmpty(result["lowHRowContents"][0])) result["lowHRowContents"][0] = result["lowHRowContents"][0].Replace("<=", "<");

                // Full-width signs are replaced for A2 through A6, e.g. "≧" becomes ">".
                if (!string.IsNullOrEmpty(result["a2RowContents"][0])) result["a2RowContents"][0] = result["a2RowContents"][0].Replace("≧", ">");
                if (!string.IsNullOrEmpty(result["a3RowContents"][0])) result["a3RowContents"][0] = result["a3RowContents"][0].Replace("≧", ">");
                if (!string.IsNullOrEmpty(result["a4RowContents"][0])) result["a4RowContents"][0] = result["a4RowContents"][0].Replace("≦", "<");
                if (!string.IsNullOrEmpty(result["a5RowContents"][0])) result["a5RowContents"][0] = result["a5RowContents"][0].Replace("≦", "<");
                if (!string.IsNullOrEmpty(result["a6RowContents"][0])) result["a6RowContents"][0] = result["a6RowContents"][0].Replace("≦", "<");

                // The ASCII ">=" form is handled for A1 to A3 and "<=" for A4 to A6 and L3.
                if (!string.IsNullOrEmpty(result["a1RowContents"][0])) result["a1RowContents"][0] = result["a1RowContents"][0].Replace(">=", ">");
                if (!string.IsNullOrEmpty(result["a2RowContents"][0])) result["a2RowContents"][0] = result["a2RowContents"][0].Replace(">=", ">");
                if (!string.IsNullOrEmpty(result["a3RowContents"][0])) result["a3RowContents"][0] = result["a3RowContents"][0].Replace(">=", ">");

                if (!string.IsNullOrEmpty(result["a4RowContents"][0])) result["a4RowContents"][0] = result["a4RowContents"][0].Replace("<=", "<");
                if (!string.IsNullOrEmpty(result["a5RowContents"][0])) result["a5RowContents"][0] = result["a5RowContents"][0].Replace("<=", "<");
                if (!string.IsNullOrEmpty(result["a6RowContents"][0])) result["a6RowContents"][0] = result["a6RowContents"][0].Replace("<=", "<");
                if (!string.IsNullOrEmpty(result["l3RowContents"][0])) result["l3RowContents"][0] = result["l3RowContents"][0].Replace("<=", "<");
            }
        }
        private string GtLtSymbolReplace(string result)
        {
            // The opposite direction for event text: full-width "≧" and "≦" become ">=" and "<=".
            // Null or empty text is returned unchanged.
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Replace("≧", ">=");
                result = result.Replace("≦", "<=");
            }
            return result;
        }

        /// <summary>
        /// 设置打印标题行的内容
        /// </summary>
        /// <returns></returns>
        public string GetAlarmSectionTitle()
        {
            // This throws if the resource is missing and null comes back.
            return DordaRelCommon.Localization.ThemResExt.GetThemeRes("Report", "AlarmSetting").ToString();
        }

        /// <summary>
        /// Generates AdvacnedSettings report section
        /// </summary>
        private void GenerateAdvacnedSettings()
        {
            #region Generate AdvacnedSettings
            // Title at y ≈ 842 - 241.3 ≈ 600.7; the table follows just below it.
            PdfContentByte directContent = _writer.DirectContent;
            ColumnText.ShowTextAligned(directContent, 0,
                PdfElementGenerator.createPhrase(ReportDataGenerator.Translate("AdvacnedSettings"), 3), 40 * PoundTime, (float)document.PageSize.Height - 369 * PoundTime, 0);
            // Three columns with relative widths 0.25, 0.25 and 0.5; only the first cell of each
            // row carries text.
            PdfPTable advanceSettingsTable = PdfElementGenerator.createTable(new float[] {0.25f,0.25f,0.5f }, true);
            advanceSettingsTable.TotalWidth = 829 * PoundTime;
            PdfPCell[] advanceSettingsArray1 = new PdfPCell[3];
            string str = "";
            // A DisableButtonStop value of 0 prints the stop-button "Disabled" text; any other
            // value leaves the cell empty.
            if (_device.DisableButtonStop==0)
            {
                str = string.Format("{0}: {1}", PdfElementGenerator.Translate("StopButton"), PdfElementGenerator.Translate("Disabled"));
            }
            advanceSettingsArray1[0] = GetCell(str,0);
            advanceSettingsArray1[1] = GetCell(" ",0);
            advanceSettingsArray1[2] = GetCell(" ",0);
            foreach (PdfPCell cell in advanceSettingsArray1)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight=20*PoundTime;
                cell.VerticalAlignment = 6;
                advanceSettingsTable.AddCell(cell);
            }

            PdfPCell[] advanceSettingsArray2 = new PdfPCell[3];
            string str2 = string.Empty;
            // The access-key line appears only when Ciphertext is not blank and does not contain
            // the all-F literal checked here.
            if (!string.IsNullOrWhiteSpace(_device.Ciphertext) && !_device.Ciphertext.Contains("FFFFFFFFFFFFFFFF"))
            {
                str2 = string.Format("{0}: {1}", ReportDataGenerator.Translate("AccessKey"), ReportDataGenerator.Translate("AccessKeyOn"));
            }
            advanceSettingsArray2[0] = GetCell(str2,0);
            advanceSettingsArray2[1] = GetCell(" ",0);
            advanceSettingsArray2[2] = GetCell(" ",0);
            foreach (PdfPCell cell in advanceSettingsArray2)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20*PoundTime;
                cell.VerticalAlignment = 6;
                advanceSettingsTable.AddCell(cell);
            }

            // Two rows of blank cells at the same 13.08 height complete the four-row table.
            PdfPCell[] advanceSettingsArray3 = new PdfPCell[3];
            advanceSettingsArray3[0] = GetCell(" ",0);
            advanceSettingsArray3[1] = GetCell(" ",0);
            advanceSettingsArray3[2] = GetCell(" ",0);
            foreach (PdfPCell cell in advanceSettingsArray3)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                advanceSettingsTable.AddCell(cell);
            }

            PdfPCell[] advanceSettingsArray4 = new PdfPCell[3];
            advanceSettingsArray4[0] = GetCell(" ", 0);
            advanceSettingsArray4[1] = GetCell(" ", 0);
            advanceSettingsArray4[2] = GetCell(" ", 0);
            foreach (PdfPCell cell in advanceSettingsArray4)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                advanceSettingsTable.AddCell(cell);
            }
            // Table written at y ≈ 842 - 245.2 ≈ 596.8 on A4.
            advanceSettingsTable.WriteSelectedRows(0, -1, 40 * PoundTime, (document.PageSize.Height) - 375 * PoundTime, _writer.DirectContent);
            #endregion
        }

        public string ReplaceHanZ(string timeStr)
        {
            // Replaces the Chinese morning and afternoon markers with AM and PM, e.g. "下午 3:10"
            // becomes "PM 3:10". A null argument throws.
            timeStr = timeStr.Replace("上午", "AM");
            timeStr = timeStr.Replace("下午", "PM");
            return timeStr;
        }
        /// <summary>
        /// Generates LoggingSummary report section
        /// </summary>
        private void GenerateLoggingSummary()
        {
            #region Generate LoggingSummary
            // Three equal columns: logging times, temperature figures and humidity figures. The
            // humidity column is left blank for devices without humidity.
            PdfPTable LoggingSummaryTable = PdfElementGenerator.createTable(new float[] { 1f / 3, 1f / 3, 1f / 3 }, false);
            LoggingSummaryTable.TotalWidth = 829 * PoundTime;
            PdfPCell[] LoggingSummaryttableHeaders = new PdfPCell[3];
            LoggingSummaryttableHeaders[0] = GetCell(PdfElementGenerator.Translate("LoggingSummary"), 3);
            LoggingSummaryttableHeaders[1] = GetCell(PdfElementGenerator.Translate("Temperature"), 3);
            if (_device.IsHumidity)
                LoggingSummaryttableHeaders[2] = GetCell(PdfElementGenerator.Translate("RelativeHumidity"), 3);
            else
                LoggingSummaryttableHeaders[2] = GetCell("", 3);
            foreach (PdfPCell cell in LoggingSummaryttableHeaders)
            {
                cell.HorizontalAlignment = 0;
                // Header cells are about 16.35 units high, taller than the 13.08 of the data rows.
                cell.FixedHeight = 25*PoundTime;
                cell.VerticalAlignment = 6;
                cell.PaddingBottom = 3 * PoundTime;
                LoggingSummaryTable.AddCell(cell);
            }
            // Header at y ≈ 842 - 307.3 ≈ 534.7; the figures table follows at about 515.1.
            LoggingSummaryTable.WriteSelectedRows(0, -1, 40 * PoundTime, document.PageSize.Height - 470 * PoundTime, _writer.DirectContent);
            PdfPTable TempreatureTable = new PdfPTable( new float[] { 1f / 3, 1f / 3, 1f / 3 });
            TempreatureTable.TotalWidth = 829 * PoundTime;
            PdfPCell[] TempreatureTableContent_first = new PdfPCell[3];
            // The start time is converted to local time, formatted with the current user's
            // pattern, then has its Chinese AM/PM markers replaced.
            string start1 = string.Format("{0}: {1}", PdfElementGenerator.Translate("StartTime"), _device.LoggingStart.ToLocalTime().ToString(GlobalCommon.GetCurrentUserProfile().DateTimeFormator));
            start1 = ReplaceHanZ(start1);
            TempreatureTableContent_first[0] = GetCell(start1,0);
            // The maximum temperature and its time are formatted together by SetTempTimeFormat
            // with the global date-time pattern and symbol.
            string TampreatureInitial = string.Format("{0}: {1}", PdfElementGenerator.Translate("TMax"), DordaRelHelper.SetTempTimeFormat(_device.HighestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));
            TempreatureTableContent_first[1] = GetCell(TampreatureInitial,0);
            if (_device.IsHumidity)
            {
                string HumidityInitial = string.Format("{0}: {1}", PdfElementGenerator.Translate("HMax"), DordaRelHelper.SetTempTimeFormat(_device.HighestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));
                TempreatureTableContent_first[2] = GetCell(HumidityInitial,0);
            }
            else
            {
                TempreatureTableContent_first[2] = GetCell("", 0);
            }
            foreach (PdfPCell cell in TempreatureTableContent_first)
            {
                // Border value 1 draws a top line on the first row only, separating the figures
                // from the header.
                cell.Border = 1;
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20*PoundTime;
                cell.VerticalAlignment = 6;
                TempreatureTable.AddCell(cell);
            }

            PdfPCell[] TempreatureTableContent_second = new PdfPCell[3];
            string stopstr = string.Format("{0}: {1}", PdfElementGenerator.Translate("StopTime"), _device.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GetCurrentUserProfile().DateTimeFormator));
            stopstr = ReplaceHanZ(stopstr);
            TempreatureTableContent_second[0] = GetCell(stopstr,0);
            string TampreatureMin = string.Format("{0}: {1}", PdfElementGenerator.Translate("TMin"), DordaRelHelper.SetTempTimeFormat(_device.LowestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));
            TempreatureTableContent_second[1] = GetCell(TampreatureMin,0);
            if (_device.IsHumidity)
            {
                string HumidityMin = string.Format("{0}: {1}", PdfElementGenerator.Translate("HMin"), DordaRelHelper.SetTempTimeFormat(_device.LowestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));
                TempreatureTableContent_second[2] = GetCell(HumidityMin,0);
            }
            else
            {
                TempreatureTableContent_second[2] = GetCell("", 0);
            }
            foreach (PdfPCell cell in TempreatureTableContent_second)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                TempreatureTable.AddCell(cell);
            }
            PdfPCell[] TempreatureTableContent_three = new PdfPCell[3];
            // The data-point count comes from the device's CH1DataPoints value, not from the list
            // length.
            string DataPointsStr = string.Format("{0}: {1}", PdfElementGenerator.Translate("DataPoints"), _device.CH1DataPoints);
            TempreatureTableContent_three[0] = GetCell(DataPointsStr,0);
            // The average is formatted and followed by a degree sign and the device's unit letter.
            string ave = string.Format("{0}: {1}°{2}", PdfElementGenerator.Translate("TAverage"), DordaRelHelper.SetSymbol(_device.AverageC, false, GlobalCommon.GlobalProfile.symbol), this._device.TempUnit);
            TempreatureTableContent_three[1] = GetCell(ave,0);
            if (_device.IsHumidity)
            {
                // The humidity average is shown with a percent sign; the label uses the same
                // "TAverage" translation key as temperature.
                string HumidityMax = string.Format("{0}: {1} %", PdfElementGenerator.Translate("TAverage"), DordaRelHelper.SetSymbol(_device.AverageH, true, GlobalCommon.GlobalProfile.symbol));
                TempreatureTableContent_three[2] = GetCell(HumidityMax,0);
            }
            else
            {
                TempreatureTableContent_three[2] = GetCell("", 0);
            }
            foreach (PdfPCell cell in TempreatureTableContent_three)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                TempreatureTable.AddCell(cell);
            }
            PdfPCell[] TempreatureTableContent_four = new PdfPCell[3];
            string TripLengthStr = string.Format("{0}: {1}", PdfElementGenerator.Translate("TripLength"), _device.TripLength);
            TempreatureTableContent_four[0] = GetCell(TripLengthStr,0);
            // MKT is printed with the same degree and unit suffix as the temperature average.
            string MKTStr = string.Format("{0}: {1}°{2}", PdfElementGenerator.Translate("MKT"),DordaRelHelper.SetSymbol(_device.MKT, false, GlobalCommon.GlobalProfile.symbol), this._device.TempUnit);
            TempreatureTableContent_four[1] = GetCell(MKTStr,0);
          
            TempreatureTableContent_four[2] = GetCell("",0);
          
            foreach (PdfPCell cell in TempreatureTableContent_four)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20*PoundTime;
                cell.VerticalAlignment = 6;
                TempreatureTable.AddCell(cell);
            }
            // The four figure rows start at y ≈ 515.1.
            TempreatureTable.WriteSelectedRows(0, -1, 40 * PoundTime, document.PageSize.Height - 500 * PoundTime, _writer.DirectContent);
            #endregion
        }

       
        /// <summary>
        /// Generates DeviceInformation report section
        /// </summary>
        private void GenerateDeviceInformation()
        {
            #region Generate DeviceInformation
            PdfContentByte directContent = _writer.DirectContent;
            // Title at x = 26.14 and y = 822 - 127.06 ≈ 694.9 on A4.
            ColumnText.ShowTextAligned(directContent, 0, PdfElementGenerator.createPhrase(PdfElementGenerator.Translate("DeviceInformation"), 3), 26.14f, (float)document.Top - 127.06f, 0);

            // Four equal columns; each row below fills them with label-value texts.
            PdfPTable trendLengthTable = PdfElementGenerator.createTable(new float[] { 1f/4,1f/4,1f/4,1f/4 }, true);
            trendLengthTable.TotalWidth = 829 * PoundTime;
            PdfPCell[] trendLengthArray1 = new PdfPCell[4];
            string str = string.Format("{0}: {1}", PdfElementGenerator.Translate("Device"), _device.DeviceName);
            trendLengthArray1[0] = GetCell( str,0);
            // The logging interval is formatted from seconds into a time string.
            string str2 = string.Format("{0}: {1}", PdfElementGenerator.Translate("LoggingInterval"), DordaRelHelper.ConvertSencondToFormmatedTime(_device.LogInterval));
            trendLengthArray1[1] = GetCell(str2,0);
            string str3 = string.Format("{0}: {1}", PdfElementGenerator.Translate("StartMode"), ReportDataGenerator.GetStartModel(_device));
            trendLengthArray1[2] = GetCell( str3,0);
            string str4 = "";
            // The stop reason is added in brackets, e.g. status "Stopped" with reason "X" gives
            // "Stopped[X]". New devices add it when stopped; older ones add it on a USB stop.
            if (_device.IsNewDevice)
            {
                if (_device.RunStatus == DeviceStatus.Stopped)
                {
                    if (_device.StopReasonString != "")
                        str4 = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                    else
                        str4 = _device.CurrentStatus;
                }
                else
                {
                    str4 = _device.CurrentStatus;
                }
            }
            else
            {
                if (_device.RunStatus == DeviceStatus.USBStop)
                {
                    if (_device.StopReasonString != "")
                        str4 = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                    else
                        str4 = _device.CurrentStatus;
                }
                else
                {
                    str4 = _device.CurrentStatus;
                }
            }
            // The chosen status text is prefixed with the translated "CurrentState" label.
            str4 = string.Format("{0}: {1}", PdfElementGenerator.Translate("CurrentState"), str4);
            trendLengthArray1[3] = GetCell(str4,0);
            foreach (PdfPCell cell in trendLengthArray1)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                trendLengthTable.AddCell(cell);
            }

            PdfPCell[] trendLengthArray2 = new PdfPCell[4];
            string str5 = string.Format("{0}: {1}", PdfElementGenerator.Translate("SN"), _device.SerialNumber);
            trendLengthArray2[0] = GetCell(str5,0);
            string str6 = string.Format("{0}: {1}", PdfElementGenerator.Translate("LoggingCycle"), _device.LogCycle);
            trendLengthArray2[1] = GetCell(str6,0);
            string str7 = "";
            string str8 = "";
            // The start model is matched against exact English strings; any other value leaves the
            // start cell empty.
            if (_device.StartModel == "Manual Start")
            {
                str8 = _device.LogStartDelay;
                str7 = string.Format("{0}: {1}", PdfElementGenerator.Translate("StartDelay"), str8);
            }
            else if (_device.StartModel == "Auto Start")
            {
                // Auto start prints the start-condition time converted to local time with the
                // global pattern.
                str8 = _device.StartConditionTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator);
                str7 = string.Format("{0}: {1}", PdfElementGenerator.Translate("StartCondition"), str8);
            } 
            else if (_device.StartModel == "Temperature Start" )
            {
                // Temperature start: "Over" prints " T >=" and the over limit, "Under" prints "T
                // =<" and the under limit, and any other value prints a range between the two.
                if(_device.StartConditionTemp == "Over")
                {
                    str8 = " T >=" + DordaRelHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                }
                else if(_device.StartConditionTemp == "Under")
                {
                    str8 = "T =<" + DordaRelHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                }
                else
                {
                    str8 = DordaRelHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) +
                        "°" + _device.TempUnit + " =< T =< " +
                        DordaRelHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) +
                        "°" + _device.TempUnit;
                }
                str7 = string.Format("{0}: {1}", PdfElementGenerator.Translate("StartCondition"), str8);
            }
            trendLengthArray2[2] = GetCell(str7,0);
            string str9 = string.Empty;
            // The fourth cell of this row stays empty.
            trendLengthArray2[3] = GetCell(str9,0);
            foreach (PdfPCell cell in trendLengthArray2)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                trendLengthTable.AddCell(cell);
            }

            PdfPCell[] trendLengthArray4 = new PdfPCell[4];
            string str14 = string.Format("{0}: {1}", PdfElementGenerator.Translate("Firmware"), _device.FirmwareVersion);
            trendLengthArray4[0] = GetCell( str14,0);

            // The logging mode is taken from the device's strRunMode text.
            string str15 = string.Format("{0}: {1}", PdfElementGenerator.Translate("LoggingMode"), _device.strRunMode);
            trendLengthArray4[1] = GetCell( str15,0);

            trendLengthArray4[2] = GetCell("",0);

            string str17 = string.Empty;
            trendLengthArray4[3] = GetCell(str17,0);
            foreach (PdfPCell cell in trendLengthArray4)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                trendLengthTable.AddCell(cell);
            }
            //128h没有按钮停止
            PdfPCell[] trendLengthArray5 = new PdfPCell[3];
            trendLengthArray5[0] = GetCell("",0);
            trendLengthArray5[1] = GetCell("",0);
            string jpn_stopStr = "";
            // Same rule as in the advanced settings: a value of 0 prints the stop-button
            // "Disabled" text.
            if (_device.DisableButtonStop == 0)
            {
                jpn_stopStr = string.Format("{0}: {1}", PdfElementGenerator.Translate("StopButton"), PdfElementGenerator.Translate("Disabled"));
            }
            trendLengthArray5[2] = GetCell(jpn_stopStr,0);
            foreach (PdfPCell cell in trendLengthArray5)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = 20 * PoundTime;
                cell.VerticalAlignment = 6;
                trendLengthTable.AddCell(cell);
            }
            // The table is drawn at y ≈ 842 - 152.3 ≈ 689.7, below the section title.
            trendLengthTable.WriteSelectedRows(0, -1, 40 * PoundTime, document.PageSize.Height - 233 * PoundTime, _writer.DirectContent);
            #endregion
        }

        /// <summary>
        /// Generates trip report section
        /// </summary>
        private void GenerateTripInfomation()
        {
            // The device description goes into a single full-width cell at y ≈ 760.9; a null
            // description prints as empty text.
            PdfPTable descriptionTable = PdfElementGenerator.createTable(new float[] { 1 }, true);
            descriptionTable.TotalWidth = 829 * PoundTime;
            PdfPCell[] descriptionArray = new PdfPCell[1];
            descriptionArray[0] = GetCell(_device.Description, 0);
            foreach (PdfPCell cell in descriptionArray)
            {
                cell.HorizontalAlignment = 0;
                cell.VerticalAlignment = 0;
                descriptionTable.AddCell(cell);
            }
            descriptionTable.WriteSelectedRows(0, -1, 40 * PoundTime, document.PageSize.Height - 124 * PoundTime, _writer.DirectContent);

        }

        /// <summary>
        /// Generate Report Cell
        /// </summary>
        /// <param name="content"></param>
        /// <param name="fontType"></param>
        /// <returns></returns>
        private PdfPCell GetCell(string content, int fontType)
        {
            // Null content becomes an empty string. Border 0 means no borders unless the caller
            // sets some, and fontType selects the generator's font.
            PdfPCell cell = null;
            if (content == null) content = "";
            cell = new PdfPCell(PdfElementGenerator.createPhrase(content, fontType));
            cell.Border = 0;
            return cell;
        }

        /// <summary>
        /// 判断是否设置了湿度报警
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool IsDeviceRHAlarming(ISuperDevice arg)
        {
            // True when the high or low humidity status equals "Alarm" (any case); a null device
            // or null statuses give false.
            bool flag = false;
            
            if (arg != null)
            {
                string[] warningRHList = { arg.AlarmHighHumidityStatus, arg.AlarmLowHumidityStatus };
                foreach (string _s in warningRHList)
                {
                    if (ConvertAlarmStringToBool(_s))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// 判断是否设置了报警
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool IsDeviceAlarming(ISuperDevice arg)
        {
            // Checks the high, low and A1–A5 temperature statuses and stops at the first one equal
            // to "Alarm".
            bool flag = false;
            if (arg != null)
            {
               
                string[] warningTemperatureList = 
                { 
                    arg.AlarmHighTemperatureStatus , arg.AlarmLowTemperatureStatus, 
                    arg.AlarmA1Status,arg.AlarmA2Status,  arg.AlarmA3Status,
                    arg.AlarmA4Status, arg.AlarmA5Status };
                if (warningTemperatureList != null && warningTemperatureList.Length > 0)
                {
                    foreach (string _s in warningTemperatureList)
                    {
                        if (ConvertAlarmStringToBool(_s))
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// 将设备的报警状态，转化成bool型
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool ConvertAlarmStringToBool(string arg)
        {
            bool flag = false;
            string alarmStr = "Alarm";
            // Case-insensitive comparison: "alarm" and "ALARM" give true, while null or any other
            // text gives false.
            if (alarmStr.Equals(arg, StringComparison.InvariantCultureIgnoreCase))
            {
                flag = true;
            }
            return flag;
        }
        /// <summary>
        /// 检车一些section是否应该显示 
        /// </summary>
        protected void checkWhetherSectionShouldBeShown()
        {
            // A null device leaves the defaults: no alarm section flag, description shown and icon
            // status None.
            if (_device != null)
            {
                if (_device.CH1AlarmMode != ElroTia.Enums.AlarmMode.Off && _device.CH2AlarmMode != ElroTia.Enums.AlarmMode.Off)
                {
                    isAlarmShown = true;
                }
                // Devices with an ID below 200 have the description flag turned off.
                if (_device.DeviceID < 200)
                {
                    isDescriptionShown = false;
                }

                //如果温度报警开启，报表要么第一页是绿色方框，要么是红色的方框
                if (_device.CH1AlarmMode >0  && _device.tempList.Count > 0)//如果没有达到设备已经开始记录，可以展示绿色，或者红色图标
                {
                    if (IsDeviceAlarming(_device))
                    {
                        this.reportTitleIconStatus = ReportTitleIconStatus.Alarm;
                    }
                    else
                    {
                        this.reportTitleIconStatus = ReportTitleIconStatus.OK;
                    }
                }
                // Humidity can only raise the result: it is skipped once Alarm is set. E.g.
                // temperature OK and humidity alarming gives Alarm; channel 1 off and humidity
                // fine gives OK.
                if (_device.CH2AlarmMode>0  && _device.RHList.Count > 0)//如果没有达到设备已经开始记录，可以展示绿色，或者红色图标
                {
                    if(this.reportTitleIconStatus != ReportTitleIconStatus.Alarm)
                    {
                        if (IsDeviceRHAlarming(_device))
                        {
                            this.reportTitleIconStatus = ReportTitleIconStatus.Alarm;
                        }
                        else
                        {
                            this.reportTitleIconStatus = ReportTitleIconStatus.OK;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 生成设备表头
        /// </summary>
        private void GenerateReportTitle()
        {
            // The logo is drawn only when a logo is set in the global profile and the document
            // reports page number 0.
            if(GlobalCommon.GlobalProfile.Logo != null && document.PageNumber == 0)
            {
                iTextSharp.text.Image g2 = PdfElementGenerator.getImage(GlobalCommon.GlobalProfile.Logo);
                // A logo within 240 × 40 keeps its size, scaled by PoundTime. Its y position moves
                // down as it grows taller, e.g. height 40 gives 842 - 70 × 0.6538 ≈ 796.2.
                if(g2.Width<=240&&g2.Height<=40)
                {
                    g2.ScaleAbsoluteWidth(g2.Width * PoundTime);
                    g2.ScaleAbsoluteHeight(g2.Height * PoundTime);
                    g2.SetAbsolutePosition(document.Left + 42*PoundTime, (document.PageSize.Height - (50 +(g2.Height - 20)) * PoundTime));
                    document.Add(g2);
                }
                else
                {
                    // Otherwise it is fitted into 240 × 40 with the smaller factor so the aspect
                    // ratio holds. E.g. 480 × 40: factors 0.5 and 1, so it becomes 240 × 20; 300 ×
                    // 100 becomes 120 × 40.
                    double factorx = Convert.ToDouble(240)/ Convert.ToDouble(g2.Width);
                    double factory = Convert.ToDouble(40) / Convert.ToDouble(g2.Height);

                    int newheight = 0;
                    int newwidth = 0;
                    if(factory <= factorx)
                    {
                        newheight = (int)Math.Ceiling(g2.Height * factory);
                        newwidth = (int)Math.Ceiling(g2.Width * factory);
                    }
                    else
                    {
                        newheight = (int)Math.Ceiling(g2.Height * factorx);
                        newwidth = (int)Math.Ceiling(g2.Width * factorx);
                    }

                    // The original logo bytes are decoded into a bitmap and resized to the
                    // computed size before being turned into a PDF image.
                    Bitmap bitmap = new Bitmap(new MemoryStream(GlobalCommon.GlobalProfile.Logo));

                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(DordaRelCommon.Common.KiBitmapResizebyte(bitmap, newwidth, newheight));
                    image.ScaleAbsoluteWidth(image.Width * PoundTime);
                    image.ScaleAbsoluteHeight(image.Height * PoundTime);
                    // The resized logo is placed at x ≈ 27.5 and y ≈ 842 - 39.2 ≈ 802.8 on A4.
                    image.SetAbsolutePosition(document.Left + 42*PoundTime, document.PageSize.Height - (60*PoundTime));
                    document.Add(image);
                }
            }
        }

        /// <summary>
        /// 描述生成故障提示
        /// </summary>
        /// <param name="footer"></param>
        private void GenerationReportStopError(PdfPageEventHelperForFooter footer)
        {
            // Any value other than the empty string is copied to the footer; a null value also
            // passes this check.
            if (_device.ErrorCodes != "" && _device.ErrorCodes != "")
            {
                footer.errorCode = _device.ErrorCodes;
            }
        }

        /// <summary>
        /// 生成画报title
        /// </summary>
        private void GenerationPDFTitle()
        {
            // The custom title is drawn only when an editor exists and its title is neither null
            // nor empty.
            if (ReEditor != null && ReEditor.ReportTitle != null && ReEditor.ReportTitle != "")
            {
                PdfContentByte directContent = _writer.DirectContent;
                Phrase phEventTitle = PdfElementGenerator.createPhrase(ReEditor.ReportTitle, 5);
                // Drawn with font type 5 at x ≈ 26.15 and y ≈ 842 - 71.9 ≈ 770.1.
                ColumnText.ShowTextAligned(directContent, Element.ALIGN_LEFT, phEventTitle, 40 * PoundTime, (float)document.PageSize.Height - 110 * PoundTime, 0);
            }
        }
        #endregion
    }

}
