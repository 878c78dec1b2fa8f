/*
 * Builds an HSSF (.xls) workbook with NPOI for one logger device trip and writes it to the path
 * given to the constructor. GenerateReport creates a summary sheet, a readings sheet and an events
 * sheet. When CurrentVersion.xml enables it, it also adds a sheet that lays readings out in two
 * side-by-side blocks, whose values are formulas pointing back into the readings sheet. The
 * summary sheet is filled top to bottom by ReportInfo, DeviceInformation, LoggingSummary, Alarms
 * and Others, which share the RowIndex field as the next free row, so that call order must hold
 * before SetGridStyle borders the table. Every style comes from GetStyle, which adds a new font
 * and style to workBook, so workBook must be assigned before any sheet method runs.
 */
namespace TempCentre.DeviceManage.ReportService
{
    using System;
    using TempSenCommon;
    using ElroTia;
    using TempSenCommon.Localization;
    using TempCentre.DeviceManage;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Windows.Media;
    using System.Xml.Linq;
    using TempCentre.Model;
    using NPOI.HSSF.Util;
    using NPOI.POIFS.FileSystem;
    using NPOI.HPSF;
    using NPOI.SS.UserModel;
    using NPOI.HSSF.UserModel;
    using TempCentre.DeviceManage.Models;
    using TempCentre.BLL;
    using Xceed.Wpf.DataGrid;


    /// <summary>
    /// 数据信息操作到 Excel 表格
    /// </summary>
    public class ExcelOutput : IReportExportService
    {
        /// <summary>
        /// Events written one per row by CreateEventSheet. The constructor stores the caller's
        /// collection reference, so changes made to that collection before GenerateReport runs show
        /// up in the report.
        /// </summary>
        ObservableCollection<EventsModel> _eventlst;
        /// <summary>
        /// Target file path. It is opened with FileMode.Create at the start of GenerateReport.
        /// </summary>
        private string _savePath = string.Empty;
        /// <summary>
        /// Assigned anew on each GenerateReport call. GetStyle, AlarmStatus and GenerateGraphSheet
        /// all read this field, so they work only after GenerateReport has set it.
        /// </summary>
        private HSSFWorkbook workBook;
        /// <summary>
        /// Source of every value in the report: identity, configuration, statistics, alarm settings
        /// and the tempList and RHList readings.
        /// </summary>
        ISuperDevice _device;
        /// <summary>
        /// Next free row on the summary sheet. DeviceInformation assigns it outright (18 or 19), so
        /// each run starts the chain afresh. LoggingSummary, Alarms and Others each start at it and
        /// leave it just past their last row, and SetGridStyle stops before it.
        /// </summary>
        int RowIndex = 0;


        /// <summary>
        /// Only stores its arguments. Nothing is read from the device, from disk or from resources
        /// until GenerateReport runs.
        /// </summary>
        public ExcelOutput(ISuperDevice device, string savePath, ObservableCollection<EventsModel> evntlst)
        {
            this._device = device;
            this._savePath = savePath;
            this._eventlst = evntlst;
        }

        /// <summary>
        /// 获得或设置标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 获得或设置当前批注
        /// </summary>
        public string CurrentComment { get; set; }

        /// <summary>
        /// 获取或设置 是否将数据表格内容显示在 EXCEL 文件中， true：显示， false：不显示
        /// </summary>
        public bool IsDatalist { get; set; }

        /// <summary>
        /// 生成报表
        /// </summary>
        /// <returns>是否成功</returns>
        public bool GenerateReport()
        {
            // Both catch blocks turn a failure into a false return. An IOException, including a
            // missing CurrentVersion.xml because FileNotFoundException derives from it, also shows
            // a warning box. Any other exception, such as a FormatException from a non-numeric
            // alarm limit, is only written to the console.
            try
            {
                // FileMode.Create creates the file, or truncates an existing one, before any sheet
                // is built. A report already at that path is therefore replaced even when
                // generation later fails.
                using (FileStream fs = new FileStream(this._savePath, FileMode.Create))
                {

                    workBook = new HSSFWorkbook();
                    // Sheet order in the file is summary, readings, events, then the optional
                    // two-block sheet. The readings sheet is named from the strDataTabular
                    // resource, which Channel also puts inside its formulas, so both lookups must
                    // yield the same text.
                    HSSFSheet sheetSummary = workBook.CreateSheet(ThemResExt.GetThemeRes("ExcelReport", "strDataSummary").ToString()) as HSSFSheet;
                    HSSFSheet sheetTabular = workBook.CreateSheet(ThemResExt.GetThemeRes("ExcelReport", "strDataTabular").ToString()) as HSSFSheet;
                    HSSFSheet sheetEvent = workBook.CreateSheet(ThemResExt.GetThemeRes("ExcelReport", "StrEvent").ToString()) as HSSFSheet;

                    // NPOI column widths are in 1/256 of a character: 5888 is 23 characters, 6400
                    // is 25 and 5980 is about 23.4.
                    sheetSummary.SetColumnWidth(0, 5888);
                    sheetSummary.SetColumnWidth(1, 6400);
                    sheetSummary.SetColumnWidth(2, 5888);
                    sheetSummary.SetColumnWidth(3, 5980);

                    // The readings sheet has up to four equal columns: point number, date-time,
                    // temperature and humidity.
                    sheetTabular.SetColumnWidth(0, 5888);
                    sheetTabular.SetColumnWidth(1, 5888);
                    sheetTabular.SetColumnWidth(2, 5888);
                    sheetTabular.SetColumnWidth(3, 5888);

                    // The events sheet has up to four columns; the extra one is the user column
                    // when GlobalCommon.isPro is set.
                    sheetEvent.SetColumnWidth(0, 5888);
                    sheetEvent.SetColumnWidth(1, 5888);
                    sheetEvent.SetColumnWidth(2, 5888);
                    sheetEvent.SetColumnWidth(3, 5888);

                    TempCentre.BLL.ReportEditor _bllReportEditor = new TempCentre.BLL.ReportEditor();
                    // A saved report-editor entry for this serial and trip number supplies the
                    // title. Without one, the device's PDF report title is used, and without that
                    // the record ID, so serial ABC with trip 7 gives ABC_7. The saved comments are
                    // read into rptComments.
                    TempCentre.Model.ReportEditor _model = _bllReportEditor.GetModel(this._device.SerialNumber, this._device.TripNumber);
                    string rptTitle = "";
                    string rptComments = "";
                    if (_model != null)
                    {
                        rptTitle = _model.ReportTitle;
                        rptComments = _model.Comments;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_device.PDFReportTitle))
                        {
                            rptTitle = _device.PDFReportTitle;
                        }
                        else rptTitle = _device.SerialNumber + "_" + _device.TripNumber;
                    }
                    // ReportInfo fills rows 0 to 4 and DeviceInformation sets RowIndex; each later
                    // section starts where the previous one ended. Alarms receives RowIndex as an
                    // argument but still writes the advanced value back to the field. SetGridStyle
                    // must come after all of them because it borders every row from 6 up to the
                    // final RowIndex.
                    ReportInfo(sheetSummary, rptTitle);
                    DeviceInformation(sheetSummary);
                    LoggingSummary(sheetSummary);
                    Alarms(sheetSummary, RowIndex);
                    Others(sheetSummary);
                    SetGridStyle(sheetSummary);
                    // Tabular numbers the readings rows in tempList's current order. Channel, run
                    // later through DoubleColDataList, builds formulas that point at those rows.
                    Tabular(sheetTabular);
                    CreateEventSheet(sheetEvent);

                    // Summary and readings sheets print at 100 percent, A4 portrait, without
                    // colour and with gridlines. The events sheet keeps NPOI's default print
                    // setup.
                    sheetSummary.FitToPage = false;
                    sheetSummary.PrintSetup.Scale = 100;
                    sheetSummary.PrintSetup.NoColor = true;
                    sheetSummary.PrintSetup.Landscape = false;
                    sheetSummary.PrintSetup.PaperSize = (short)9;//A4
                    sheetSummary.IsPrintGridlines = true;
                    sheetTabular.FitToPage = false;
                    sheetTabular.PrintSetup.Scale = 100;
                    sheetTabular.PrintSetup.NoColor = true;
                    sheetTabular.PrintSetup.Landscape = false;
                    sheetTabular.PrintSetup.PaperSize = (short)9;//A4
                    sheetTabular.IsPrintGridlines = true;

                    // The setting is read from disk on every report. A missing file or element
                    // throws before workBook.Write, so nothing is written to the file and false is
                    // returned through a catch block.
                    if (GetIsMutipleTabular() == true)
                    {
                        DoubleColDataList(workBook);//判断是双列数据列表
                    }
                    // Nothing reaches the stream until this single write, after every sheet is
                    // complete. The using block then closes the file.
                    workBook.Write(fs);


                }
                return true;
            }
            catch (IOException ex)
            {
                TempSenCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "ExportError").ToString(), System.Windows.Forms.MessageBoxIcon.Warning, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 设置单元格边框
        /// </summary>
        /// <param name="sheetSummary"></param>
        private void SetGridStyle(HSSFSheet sheetSummary)
        {
            // One style with thin borders on all four sides is created once and given to every
            // blank cell the loop fills, so the workbook gains a single style however many rows
            // there are.
            HSSFCellStyle cellStyle = workBook.CreateCellStyle() as HSSFCellStyle;
            cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

            // Starts at row 6, so the ReportInfo rows 0 to 4 stay borderless. It stops before
            // RowIndex, so the blank row and footer that Others writes after it also stay
            // borderless. With the call order in GenerateReport, every row in this range has been
            // created, because each section writes contiguous rows.
            for (int i = 6; i < RowIndex; i++)
            {
                IRow row = sheetSummary.GetRow(i);
                // Only columns A to D are checked, matching the four-column summary layout. For
                // example, row 7 holds only the bold subheading in column B, so A, C and D get
                // empty bordered cells and the table forms a closed grid.
                for (int j = 0; j < 4; j++)
                {
                    ICell cell = row.GetCell(j);
                    if (cell == null)
                    {
                        // A missing cell is created with the border style; the console line only
                        // traces which cells were filled.
                        ICell cell2 = row.CreateCell(j);
                        cell2.CellStyle = cellStyle;
                        System.Console.WriteLine("row: " + i + " col: " + j + " is null");
                    }
                    else
                    {
                        // A cell that holds only whitespace is also treated as blank. This
                        // includes an empty value from AddCellContent, or the two spaces
                        // DeviceInformation writes for an unknown start mode. A new cell with the
                        // border style is then created at that column.
                        if (string.IsNullOrWhiteSpace(cell.ToString()))
                        {
                            ICell cell2 = row.CreateCell(j);
                            cell2.CellStyle = cellStyle;
                            System.Console.WriteLine("row: " + i + " col: " + j + " is null too!");
                        }
                        else
                            System.Console.WriteLine("row: " + i + " col: " + j + " is " + cell.ToString());
                    }

                }
            }

        }


        /// <summary>
        /// 列数据显示在同一张表上设置
        /// </summary>
        /// <param name="workBook"></param>
        private void DoubleColDataList(HSSFWorkbook workBook)
        {
            // Created without a name argument and appended after the events sheet. Its column
            // widths depend on whether the device records humidity.
            HSSFSheet sheet = workBook.CreateSheet() as HSSFSheet;




            // Each block is a narrow point-number column, one or two value columns and a date
            // column: four columns per block with humidity, three without. 2304 units is 9
            // characters and 5120 is 20. The second block starts at column 4 or 3, the same offset
            // Channel uses as tmpcolumns.
            if (_device.IsHumidity)
            {
                sheet.SetColumnWidth(0, 2304);
                sheet.SetColumnWidth(1, 5120);
                sheet.SetColumnWidth(2, 5120);
                sheet.SetColumnWidth(3, 5120);

                sheet.SetColumnWidth(4, 2304);
                sheet.SetColumnWidth(5, 5120);
                sheet.SetColumnWidth(6, 5120);
                sheet.SetColumnWidth(7, 5120);
            }
            else
            {
                sheet.SetColumnWidth(0, 2304);
                sheet.SetColumnWidth(1, 5120);
                sheet.SetColumnWidth(2, 5120);

                sheet.SetColumnWidth(3, 2304);
                sheet.SetColumnWidth(4, 5120);
                sheet.SetColumnWidth(5, 5120);
            }

            // Row height is in twips (1/20 point), so 266 is about 13.3 points.
            sheet.DefaultRowHeight = 266;


            // Channel writes the data first. The sheet then prints at 59 percent on A4 portrait,
            // in colour so the alarm and mark font colours survive printing, and without gridlines
            // because Channel draws its own borders around each block.
            Channel(sheet);
            sheet.FitToPage = false;
            sheet.PrintSetup.Scale = 59;
            sheet.PrintSetup.NoColor = false;
            sheet.PrintSetup.Landscape = false;
            sheet.PrintSetup.PaperSize = (short)9;//A4
            sheet.IsPrintGridlines = false;
        }

        /// <summary>
        /// 生成Graph
        /// </summary>
        /// <param name="workBook"></param>
        private void GenerateGraphSheet(HSSFWorkbook workBook)
        {
            // Reads a prepared JPEG from a fixed absolute path, adds it to the workbook's picture
            // store and places it on a new sheet named from the StrGraph resource. A missing file
            // makes ReadAllBytes throw.
            byte[] bytes = File.ReadAllBytes("D:\\TempCentre2.1.1C1\\bin\\Debug\\temp\\Graph.jpg");
            int pictureIdx = workBook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
            HSSFSheet sheetGraph = workBook.CreateSheet(ThemResExt.GetThemeRes("ExcelReport", "StrGraph").ToString()) as HSSFSheet;
            HSSFPatriarch patri = (HSSFPatriarch)sheetGraph.CreateDrawingPatriarch();
            // The anchor starts at the top-left of A1. Resize then sets the picture's extent from
            // its own pixel size, so the end cell given here only matters until that call.
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 0, 1, 3);
            HSSFPicture picture = (HSSFPicture)patri.CreatePicture(anchor, pictureIdx);
            picture.Resize();//取原始大小
        }


        /// <summary>
        /// 获取是否是双列数据列表
        /// </summary>
        /// <returns></returns>
        public static bool GetIsMutipleTabular()
        {
            bool _IsMutipleTabular = false;
            // Environment.CurrentDirectory is the process's working directory, which need not be
            // the folder of the executable. The path therefore depends on how the application was
            // started.
            string xmlPath = Environment.CurrentDirectory + "/CurrentVersion.xml";
            XDocument xmlDoc = XDocument.Load(xmlPath);
            XElement _rootElement = xmlDoc.Element("TempCentreInfo");
            // Expects a TempCentreInfo root with an IsMutipleTabular child. Convert.ToBoolean
            // accepts True or False in any letter case and throws FormatException on other text. A
            // missing root or child makes the chained Element call throw NullReferenceException.
            _IsMutipleTabular = Convert.ToBoolean(_rootElement.Element("IsMutipleTabular").Value);
            return _IsMutipleTabular;
        }

        /// <summary>
        /// 报告信息
        /// </summary>
        /// <param name="sheet"></param>
        private void ReportInfo(HSSFSheet sheet, string ReportTitle)
        {
            // Rows 0 to 4 are label/value pairs: a bold label in column A and a plain value in
            // column B, both without borders. The record ID joins serial and trip number with an
            // underscore, the same form GenerateReport uses as the fallback title.
            HSSFRow rowTripID = sheet.CreateRow(0) as HSSFRow;
            ICell cellTripID = rowTripID.CreateCell(0);
            cellTripID.CellStyle = GetStyle(true, false, 1);
            cellTripID.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strRecordID").ToString());

            cellTripID = rowTripID.CreateCell(1);
            cellTripID.CellStyle = GetStyle(false, false, 1);
            cellTripID.SetCellValue(this._device.SerialNumber + "_" + this._device.TripNumber);

            HSSFRow rowTitle = sheet.CreateRow(1) as HSSFRow;
            ICell cellTitle = rowTitle.CreateCell(0);
            cellTitle.CellStyle = GetStyle(true, false, 1);
            cellTitle.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strReportTitle").ToString());

            cellTitle = rowTitle.CreateCell(1);
            cellTitle.CellStyle = GetStyle(false, false, 1);
            // ReportTitle is the value GenerateReport chose from the editor entry, the PDF title
            // or the record ID.
            cellTitle.SetCellValue(ReportTitle);

            HSSFRow rowDescription = sheet.CreateRow(2) as HSSFRow;
            ICell cellDescription = rowDescription.CreateCell(0);
            cellDescription.CellStyle = GetStyle(true, false, 1);
            cellDescription.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strTripDescription").ToString());

            cellDescription = rowDescription.CreateCell(1);
            cellDescription.CellStyle = GetStyle(false, false, 1);
            cellDescription.SetCellValue(this._device.Description);


            HSSFRow rowTripNumber = sheet.CreateRow(3) as HSSFRow;
            ICell cellTripNumber = rowTripNumber.CreateCell(0);
            cellTripNumber.CellStyle = GetStyle(true, false, 1);
            cellTripNumber.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strTripNumber").ToString());

            cellTripNumber = rowTripNumber.CreateCell(1);
            cellTripNumber.CellStyle = GetStyle(false, false, 1);
            cellTripNumber.SetCellValue(this._device.TripNumber);

            HSSFRow rowTmeZone = sheet.CreateRow(4) as HSSFRow;
            ICell cellTmeZone = rowTmeZone.CreateCell(0);
            cellTmeZone.CellStyle = GetStyle(true, false, 1);
            cellTmeZone.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strTimeBase").ToString());

            cellTmeZone = rowTmeZone.CreateCell(1);
            cellTmeZone.CellStyle = GetStyle(false, false, 1);
            // The time base is the machine's UTC offset, a DST marker and the user's date-time
            // format text, as built by GetTimeBase.
            var strZone = GetTimeBase();
            cellTmeZone.SetCellValue(strZone);
        }

        /// <summary>
        /// 获取TimeBase
        /// </summary>
        /// <returns></returns>
        private string GetTimeBase()
        {
            // Offset and DST are read from DateTime.Now at call time, so each call reflects the
            // machine's current zone. Tabular and CreateEventSheet call this again for their
            // headers.
            string _strZone = string.Empty;
            int _hours = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
            int _minute = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes;
            string _shour = string.Empty;
            // UTC+8 gives hours 8, written as +08, and minutes 0 append :00, giving +08:00. For a
            // negative offset such as UTC-5:30, both parts are negative: the hour prints as -05,
            // the minutes test fails, and the result is -05.
            if (_hours < 0)
            {
                _shour = _hours.ToString("00");
            }
            else
            {
                _shour = string.Format("+{0}", _hours.ToString("00"));
            }

            if (_minute >= 0)
            {
                _shour = _shour + ":" + string.Format("{0}", _minute.ToString("00"));
            }


            // Placeholders are used out of order: {0} is the offset, {2} is DST or empty, and {1}
            // is the current user's DateTimeFormator. When DST is off, two spaces separate the
            // offset from the format text.
            _strZone = string.Format("GMT{0} {2} {1}", _shour, GlobalCommon.GetCurrentUserProfile().DateTimeFormator, TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? "DST" : "");
            return _strZone;
        }

        /// <summary>
        /// 设备信息
        /// </summary>
        /// <param name="sheet"></param>
        private void DeviceInformation(HSSFSheet sheet)
        {
            
            // From row 6 the section uses three shapes: a bold bordered heading in column A, a
            // bold bordered subheading in column B, and a label in C with its value in D.
            // AddCellContent types 0, 1 and 2 produce the same three shapes.
            IRow rowDeviceInfo = sheet.CreateRow(6);
            ICell cellDeviceInfo = rowDeviceInfo.CreateCell(0);
            cellDeviceInfo.CellStyle = GetStyle(true, true, 1);
            cellDeviceInfo.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strDeviceInformation").ToString());

            // Row 7 holds only a column B subheading; SetGridStyle later fills its empty columns
            // with bordered cells.
            rowDeviceInfo = sheet.CreateRow(7);
            cellDeviceInfo = rowDeviceInfo.CreateCell(1);
            cellDeviceInfo.CellStyle = GetStyle(true, true, 1);
            cellDeviceInfo.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strDevice").ToString());

            rowDeviceInfo = sheet.CreateRow(8);
            cellDeviceInfo = rowDeviceInfo.CreateCell(2);
            cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
            cellDeviceInfo.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strDevice").ToString());
            cellDeviceInfo = rowDeviceInfo.CreateCell(3);
            cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
            cellDeviceInfo.SetCellValue(this._device.DeviceName);

            rowDeviceInfo = sheet.CreateRow(9);
            cellDeviceInfo = rowDeviceInfo.CreateCell(2);
            cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
            cellDeviceInfo.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strSN").ToString());
            cellDeviceInfo = rowDeviceInfo.CreateCell(3);
            cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
            cellDeviceInfo.SetCellValue(this._device.SerialNumber);

            rowDeviceInfo = sheet.CreateRow(10);
            cellDeviceInfo = rowDeviceInfo.CreateCell(2);
            cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
            cellDeviceInfo.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strFirmware").ToString());
            cellDeviceInfo = rowDeviceInfo.CreateCell(3);
            cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
            cellDeviceInfo.SetCellValue(this._device.FirmwareVersion);
            string _currentStatus = "";
            // The status gets the stop reason in brackets only when the device counts as stopped,
            // so status Stopped with reason X gives Stopped[X]. New devices count as stopped at
            // DeviceStatus.Stopped, older ones at DeviceStatus.USBStop.
            if (_device.IsNewDevice ==true)
            {
                if (this._device.RunStatus == DeviceStatus.Stopped)
                {
                    if (_device.StopReasonString != "") _currentStatus = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                    else _currentStatus = _device.CurrentStatus;
                }
                else
                {
                    _currentStatus = _device.CurrentStatus;
                }
            }
            else
            {
                if (this._device.RunStatus == DeviceStatus.USBStop)
                {
                    if (_device.StopReasonString != "") _currentStatus = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                    else _currentStatus = _device.CurrentStatus;
                }
                else
                {
                    _currentStatus = _device.CurrentStatus;
                }
            }
            // Current state goes on row 11 as a label/value pair. Rows 12 to 16 follow through
            // AddCellContent at fixed indices.
            AddCellContent(sheet, 11, ThemResExt.GetThemeRes("ExcelReport", "strCurrentState"), _currentStatus, 2);


            // Type 1 writes only the key as a subheading; the empty value is ignored.
            AddCellContent(sheet, 12, ThemResExt.GetThemeRes("ExcelReport", "strConfiguration"), "", 1);
            // LogInterval passes through ConvertSencondToFormmatedTime for display, while LogCycle
            // and strRunMode are shown as stored.
            AddCellContent(sheet, 13, ThemResExt.GetThemeRes("ExcelReport", "strLoggingInterval"), TempSenHelper.ConvertSencondToFormmatedTime(this._device.LogInterval), 2);
            AddCellContent(sheet, 14, ThemResExt.GetThemeRes("ExcelReport", "strLoggingCycle"), this._device.LogCycle, 2);
            AddCellContent(sheet, 15, ThemResExt.GetThemeRes("ExcelReport", "strLoggingMode"), this._device.strRunMode, 2);
            string _strStartMode = "";
            // StartModel is compared with fixed English texts and mapped to localized captions.
            // Any other value leaves the caption empty apart from a repeat-start reason.
            if (this._device.StartModel == "Manual Start")
            {
                _strStartMode = ((ThemResExt.GetThemeRes("ShowDevice", "ManualStart") as string).ToString());
            }
            else if (this._device.StartModel == "Auto Start")
            {
                _strStartMode = (ThemResExt.GetThemeRes("ShowDevice", "AutoStart") as string).ToString();
            }
            else if (this._device.StartModel == "Temperature Start")
            {
                _strStartMode = (ThemResExt.GetThemeRes("ShowDevice", "TemperatureStart") as string).ToString();
            }

            // A non-zero RepeatStartFlag appends RepeatStartReason directly to the caption, with
            // no separator.
            if (this._device.RepeatStartFlag != 0)
                _strStartMode += _device.RepeatStartReason;
            AddCellContent(sheet, 16, ThemResExt.GetThemeRes("ExcelReport", "strStartMode"), _strStartMode, 2);

            rowDeviceInfo = sheet.CreateRow(17);
            cellDeviceInfo = rowDeviceInfo.CreateCell(2);
            cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
            // The row 17 label depends on the start mode: the start-delay caption for manual start
            // and the start-condition caption for every other mode.
            if (this._device.StartModel == "Manual Start")
                cellDeviceInfo.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "strStartDelay")).ToString());
            else
            {
                cellDeviceInfo.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "strStartCondition")).ToString());
            }

            cellDeviceInfo = rowDeviceInfo.CreateCell(3);
            cellDeviceInfo.CellStyle = GetStyle(false, true, 1);

            // Manual start shows the configured delay text and auto start shows the local start
            // time. Temperature start shows a threshold: Over gives T ≧ limit, Under gives T ≦
            // limit, and any other condition gives a range. In the range, OverTemperature is on
            // the left and UnderTemperature on the right, so 2 and 8 in C read 2°C≦T≦8°C when
            // SetSymbol returns them unchanged.
            string strLogStartDelay = "";
            if (this._device.StartModel == "Manual Start")
            {
                strLogStartDelay = _device.LogStartDelay;
            }
            else if (this._device.StartModel == "Auto Start")
            {
                strLogStartDelay = TempSenHelper.GetFormattedDateTime(this._device.StartConditionTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
            }
            else if (this._device.StartModel == "Temperature Start")
            {
                if (_device.StartConditionTemp == "Over")
                {
                    strLogStartDelay = " T ≧" + TempSenHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                }
                else if (_device.StartConditionTemp == "Under")
                {
                    strLogStartDelay = " T≦ " + TempSenHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                }
                else
                {
                    strLogStartDelay = string.Format("{0}°{1}≦T≦{2}°{1}", TempSenHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit, TempSenHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol));
                }
            }
            // The value is padded with a space on each side. An unknown start mode therefore
            // yields a cell of two spaces, which SetGridStyle treats as blank and replaces with a
            // bordered empty cell.
            cellDeviceInfo.SetCellValue(" " + strLogStartDelay + " ");

            // Rows 6 to 17 are fixed, so the next section starts at 18, or at 19 when the
            // stop-button row is written. That row appears only when DisableButtonStop is 0.
            RowIndex = 18;
            if (this._device.DisableButtonStop == 0)
            {
                rowDeviceInfo = sheet.CreateRow(18);
                cellDeviceInfo = rowDeviceInfo.CreateCell(2);
                cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
                cellDeviceInfo.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strStopButton").ToString());
                cellDeviceInfo = rowDeviceInfo.CreateCell(3);
                cellDeviceInfo.CellStyle = GetStyle(false, true, 1);
                cellDeviceInfo.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strDisabled").ToString());

                RowIndex++;
            }
        }

        /// <summary>
        /// 增加单元格内容
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowIndex"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="type">0：style 1, 1: style 2, 2: style3</param>
        private void AddCellContent(HSSFSheet sheet, int rowIndex, object key, string value, int type)
        {
            // Creates the row at rowIndex and fills only the columns the type uses: type 0 puts
            // the key in A, type 1 in B, and type 2 puts the key in C and the value in D. value is
            // read only for type 2, and any other type leaves an empty row. key is an object so
            // resource lookups pass straight in; its ToString is called, so a null key throws.
            IRow row = sheet.CreateRow(rowIndex);
            ICell cell = row.CreateCell(0);
            switch (type)
            {
                case 0:
                    cell.CellStyle = GetStyle(true, true, 1);
                    cell.SetCellValue(key.ToString());
                    break;
                case 1:
                    cell = row.CreateCell(1);
                    cell.CellStyle = GetStyle(true, true, 1);
                    cell.SetCellValue(key.ToString());
                    break;
                case 2:
                    cell = row.CreateCell(2);
                    cell.CellStyle = GetStyle(false, true, 1);
                    cell.SetCellValue(key.ToString());
                    cell = row.CreateCell(3);
                    cell.CellStyle = GetStyle(false, true, 1);
                    cell.SetCellValue(value);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 完成时的统计信息
        /// </summary>
        /// <param name="sheet"></param>
        private void LoggingSummary(HSSFSheet sheet)
        {
            // Writes six rows of headings and trip figures, five primary-sensor rows, and four
            // secondary rows on humidity devices. Starting at 19: headings take 19 and 20, times,
            // points and length take 21 to 24, temperature 25 to 29 and humidity 30 to 33, and
            // RowIndex ends at 34.
            int rowIndexTmp = RowIndex;
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strSummary"), "", 0);
            rowIndexTmp++;
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strLoggingSummary"), "", 1);
            rowIndexTmp++;
            // Start and stop are the stored point times converted to local time, so they follow
            // the machine's time zone like the time-base text.
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strStartTime"), TempSenHelper.GetFormattedDateTime(this._device.points.StartTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator), 2);
            rowIndexTmp++;
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strStopTime"), TempSenHelper.GetFormattedDateTime(this._device.points.EndTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator), 2);
            rowIndexTmp++;
            // The point count shown is the device's CH1DataPoints figure, not a count of tempList.
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strDataPoints"), this._device.CH1DataPoints.ToString(), 2);
            rowIndexTmp++;
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTripLength"), this._device.TripLength, 2);
            rowIndexTmp++;

            // The increments 5 and 4 must match the rows PrimarySensor and SecondarySensor write
            // (a subheading plus four or three values). Otherwise later sections overlap them or
            // leave gaps that SetGridStyle would hit.
            PrimarySensor(sheet, rowIndexTmp);
            rowIndexTmp += 5;

            if (_device.IsHumidity)
            {
                SecondarySensor(sheet, rowIndexTmp);
                rowIndexTmp += 4;
            }

            // Stores the row after the last sensor row, where Alarms starts.
            RowIndex = rowIndexTmp;

        }

        /// <summary>
        /// 第一传感器
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowIndex"></param>
        private void PrimarySensor(HSSFSheet sheet, int rowIndex)
        {
            // The subheading joins two localized words with a space. Maximum and minimum go
            // through SetTempTimeFormat with the date format; only average and MKT get a degree
            // sign and the unit appended here.
            string str = string.Format("{0} {1}", (ThemResExt.GetThemeRes("ExcelReport", "strPrimarySensor") as string).ToString(), (ThemResExt.GetThemeRes("ExcelReport", "strTemperature") as string).ToString());
            AddCellContent(sheet, rowIndex, str, "", 1);
            AddCellContent(sheet, rowIndex + 1, ThemResExt.GetThemeRes("ExcelReport", "strTMax"), TempSenHelper.SetTempTimeFormat(this._device.HighestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol), 2);
            AddCellContent(sheet, rowIndex + 2, ThemResExt.GetThemeRes("ExcelReport", "strTMin"), TempSenHelper.SetTempTimeFormat(this._device.LowestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol), 2);
            AddCellContent(sheet, rowIndex + 3, ThemResExt.GetThemeRes("ExcelReport", "strTAverage"), TempSenHelper.SetTempTimeFormat(this._device.AverageC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit, 2);
            AddCellContent(sheet, rowIndex + 4, ThemResExt.GetThemeRes("ExcelReport", "strMKT"), TempSenHelper.SetTempTimeFormat(this._device.MKT, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit, 2);
        }

        /// <summary>
        /// 添加第二路传感器
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowIndex"></param>
        private void SecondarySensor(HSSFSheet sheet, int rowIndex)
        {
            // Uses the same layout as PrimarySensor but with one fewer value row. Average humidity
            // uses SetSymbol and a literal percent sign instead of SetTempTimeFormat.
            string str = string.Format("{0} {1}", (ThemResExt.GetThemeRes("ExcelReport", "strSecondarySensor") as string).ToString(), (ThemResExt.GetThemeRes("ExcelReport", "strRelativeHumidity") as string).ToString());
            AddCellContent(sheet, rowIndex, str, "", 1);
            AddCellContent(sheet, rowIndex + 1, ThemResExt.GetThemeRes("ExcelReport", "strHMax"), TempSenHelper.SetTempTimeFormat(this._device.HighestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol), 2);
            AddCellContent(sheet, rowIndex + 2, ThemResExt.GetThemeRes("ExcelReport", "strHMin"), TempSenHelper.SetTempTimeFormat(this._device.LowestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol), 2);
            AddCellContent(sheet, rowIndex + 3, ThemResExt.GetThemeRes("ExcelReport", "strHAverage"), TempSenHelper.SetSymbol(this._device.AverageH, false, GlobalCommon.GlobalProfile.symbol) + "%", 2);
        }

        /// <summary>
        /// 报警设置
        /// </summary>
        /// <param name="sheet"></param>
        private void Alarms(HSSFSheet sheet, int rowIndex)
        {
            // With CH1 alarms off, the method returns before writing and RowIndex stays unchanged,
            // so Others starts right after the logging summary. Otherwise it writes a bold heading
            // and a six-row block per limit: limit, delay with alarm type, violation count, total
            // time, first trigger time and status.
            int rowIndexTmp = rowIndex;
            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Off)
            {
                Console.WriteLine("no alarm");
                return;
            }
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarms"), "", 0);
            rowIndexTmp++;

            // Both styles are created once and shared by all limit rows; CellValue2 is built with
            // colour index 2.
            HSSFCellStyle CellValue1 = GetStyle(false, true, 1);
            HSSFCellStyle CellValue2 = GetStyle(false, true, 2);

            // strTime carries the first-trigger text between blocks, so each later block clears it
            // before parsing. The first block relies on this initial empty value.
            string strTime = string.Empty;
            // HighLow mode writes a temperature block for each high or low limit that is not null
            // or empty. On humidity devices it then does the same for the humidity limits under
            // their own subheading.
            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {

                string name = string.Format("{0} {1}", (ThemResExt.GetThemeRes("ExcelReport", "strPrimarySensor") as string).ToString(), (ThemResExt.GetThemeRes("ExcelReport", "strTemperature") as string).ToString());
                AddCellContent(sheet, rowIndexTmp, name, "", 1);
                rowIndexTmp++;

                if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit))
                {
                    IRow row = sheet.CreateRow(rowIndexTmp);
                    ICell cell = row.CreateCell(2);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "strHigh") as string).ToString());
                    cell = row.CreateCell(3);
                    cell.CellStyle = CellValue1;
                    // The limit text starts with the localized greater-than word; GtLtSymbolFun
                    // may then rewrite comparison symbols in the text just stored.
                    cell.SetCellValue(string.Format("{0} {1}°{2}", (ThemResExt.GetThemeRes("ExcelReport", "strGrantThan") as string).ToString(), TempSenHelper.SetSymbol(_device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cell, _device);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", _device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(_device.HighTemperatureAlarmType)), 2);
                    rowIndexTmp++;
                    // Counts, totals and statuses are left empty when tempList has no readings, so
                    // a device with alarms configured but no data shows blank values.
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighTemperatureAlarmEvents.ToString()), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighTemperatureAlarmTotalTimeAbove), 2);
                    rowIndexTmp++;
                    // A stored DateTime.MinValue gives an empty cell. A string that is not a date
                    // throws FormatException, which GenerateReport's generic catch turns into
                    // false.
                    if (!string.IsNullOrWhiteSpace(_device.HighTemperatureAlarmFirstTrigged))
                    {
                        strTime = Convert.ToDateTime(_device.HighTemperatureAlarmFirstTrigged) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                    }
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmHighTemperatureStatus)), 2);
                    rowIndexTmp++;
                }

                if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit))
                {
                    IRow row = sheet.CreateRow(rowIndexTmp);
                    ICell cell = row.CreateCell(2);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "strLow") as string).ToString());
                    cell = row.CreateCell(3);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue(string.Format("{0} {1}°{2}", (ThemResExt.GetThemeRes("ExcelReport", "strLessThan") as string).ToString(), TempSenHelper.SetSymbol(_device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cell, _device);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", _device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(_device.LowTemperatureAlarmType)), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowTemperatureAlarmEvents.ToString()), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowTemperatureAlarmTotalTimeBelow), 2);
                    rowIndexTmp++;

                    // Cleared so a high-limit first-trigger time is not repeated when the low
                    // limit has none.
                    strTime = string.Empty;
                    if (!string.IsNullOrWhiteSpace(_device.LowTemperatureAlarmFirstTrigged))
                    {
                        strTime = Convert.ToDateTime(_device.LowTemperatureAlarmFirstTrigged) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                    }
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmLowTemperatureStatus)), 2);
                    rowIndexTmp++;
                }

                // Humidity blocks pass true to SetSymbol and use a percent sign where temperature
                // blocks use a degree sign and unit.
                if (_device.IsHumidity)
                {
                    string str = string.Format("{0} {1}", (ThemResExt.GetThemeRes("ExcelReport", "strSecondarySensor") as string).ToString(), (ThemResExt.GetThemeRes("ExcelReport", "strRelativeHumidity") as string).ToString());
                    AddCellContent(sheet, rowIndexTmp, str, "", 1);
                    rowIndexTmp++;

                    if (!string.IsNullOrEmpty(_device.AlarmHighHumidityLimit))
                    {
                        IRow row = sheet.CreateRow(rowIndexTmp);
                        ICell cell = row.CreateCell(2);
                        cell.CellStyle = CellValue1;
                        cell.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "strHigh") as string).ToString());
                        cell = row.CreateCell(3);
                        cell.CellStyle = CellValue1;
                        cell.SetCellValue(string.Format("{0} {1} {2}", (ThemResExt.GetThemeRes("ExcelReport", "strGrantThan") as string).ToString(), TempSenHelper.SetSymbol(_device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol), "%"));
                        GtLtSymbolFun(cell, _device);
                        rowIndexTmp++;
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", _device.AlarmHighHumidityDelay, ReportDataGenerator.strAlarmType(_device.HighHumidityAlarmType)), 2);
                        rowIndexTmp++;
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighHumidityAlarmEvents.ToString()), 2);
                        rowIndexTmp++;
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighHumidityAlarmTotalTimeAbove), 2);
                        rowIndexTmp++;
                        strTime = string.Empty;
                        if (!string.IsNullOrWhiteSpace(_device.HighHumidityAlarmFirstTrigged))
                        {
                            strTime = Convert.ToDateTime(_device.HighHumidityAlarmFirstTrigged) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.HighHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                        }
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                        rowIndexTmp++;
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmHighHumidityStatus)), 2);
                        rowIndexTmp++;
                    }

                    if (!string.IsNullOrEmpty(_device.AlarmLowHumidityLimit))
                    {
                        IRow row = sheet.CreateRow(rowIndexTmp);
                        ICell cell = row.CreateCell(2);
                        cell.CellStyle = CellValue1;
                        cell.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "strLow") as string).ToString());
                        cell = row.CreateCell(3);
                        cell.CellStyle = CellValue1;
                        cell.SetCellValue(string.Format("{0} {1} {2}", (ThemResExt.GetThemeRes("ExcelReport", "strLessThan") as string).ToString(), TempSenHelper.SetSymbol(_device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol), "%"));
                        GtLtSymbolFun(cell, _device);
                        rowIndexTmp++;
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", _device.AlarmLowHumidityDelay, ReportDataGenerator.strAlarmType(_device.LowHumidityAlarmType)), 2);
                        rowIndexTmp++;
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowHumidityAlarmEvents.ToString()), 2);
                        rowIndexTmp++;
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowHumidityAlarmTotalTimeBelow), 2);
                        rowIndexTmp++;
                        strTime = string.Empty;
                        if (!string.IsNullOrWhiteSpace(_device.LowHumidityAlarmFirstTrigged))
                        {
                            strTime = Convert.ToDateTime(_device.LowHumidityAlarmFirstTrigged) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.LowHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                        }
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                        rowIndexTmp++;
                        AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmLowHumidityStatus)), 2);
                        rowIndexTmp++;
                    }
                }

            }
            else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
            {
                // Multiple mode: A1, A2, A5 and L3 blocks appear only when their limits are set,
                // while A3 and A4 are always written. A1, A2 and A3 use the greater-than word; A4,
                // A5 and L3 use the less-than word. Delays are seconds passed through
                // ConvertSencondToFormmatedTime.
                string name = string.Format("{0} {1}", (ThemResExt.GetThemeRes("ExcelReport", "strPrimarySensor") as string).ToString(), (ThemResExt.GetThemeRes("ExcelReport", "strTemperature") as string).ToString());
                AddCellContent(sheet, rowIndexTmp, name, "", 1);
                rowIndexTmp++;

                if (!string.IsNullOrEmpty(_device.A1))
                {
                    IRow row = sheet.CreateRow(rowIndexTmp);
                    ICell cell = row.CreateCell(2);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue(string.Format((ThemResExt.GetThemeRes("ExcelReport", "strA1") as string).ToString()));
                    cell = row.CreateCell(3);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue(string.Format("{0} {1}°{2}", (ThemResExt.GetThemeRes("ExcelReport", "strGrantThan") as string).ToString(), TempSenHelper.SetSymbol(_device.A1, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cell, _device);
                    rowIndexTmp++;
                    // The delay is converted to text first, then formatted, with the alarm type in
                    // parentheses after it.
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA1)), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA1.ToString()), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA1), 2);
                    rowIndexTmp++;
                    strTime = string.Empty;
                    if (!string.IsNullOrWhiteSpace(_device.AlarmA1First))
                    {
                        strTime = Convert.ToDateTime(_device.AlarmA1First) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA1First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                    }
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA1Status)), 2);
                    rowIndexTmp++;

                }

                if (!string.IsNullOrEmpty(_device.A2))
                {
                    IRow row = sheet.CreateRow(rowIndexTmp);
                    ICell cell = row.CreateCell(2);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue(string.Format((ThemResExt.GetThemeRes("ExcelReport", "strA2") as string).ToString()));
                    cell = row.CreateCell(3);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue(string.Format("{0} {1}°{2}", (ThemResExt.GetThemeRes("ExcelReport", "strGrantThan") as string).ToString(), TempSenHelper.SetSymbol(_device.A2, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cell, _device);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA2)), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA2.ToString()), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA2), 2);
                    rowIndexTmp++;

                    strTime = string.Empty;
                    // Here the test is against the empty string only. A null value still reaches
                    // Convert.ToDateTime, which returns DateTime.MinValue for null and so also
                    // yields an empty cell.
                    if (_device.AlarmA2First != "")
                    {
                        strTime = Convert.ToDateTime(_device.AlarmA2First) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA2First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                    }
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA2Status)), 2);
                    rowIndexTmp++;

                }

                // The A3 and A4 rows are written without checking their limits; SetSymbol receives
                // whatever those fields hold.
                IRow rowA3 = sheet.CreateRow(rowIndexTmp);

                ICell cellA3 = rowA3.CreateCell(2);
                cellA3.CellStyle = CellValue1;
                cellA3.SetCellValue(string.Format((ThemResExt.GetThemeRes("ExcelReport", "strA3") as string).ToString()));
                cellA3 = rowA3.CreateCell(3);
                cellA3.CellStyle = CellValue1;
                cellA3.SetCellValue(string.Format("{0} {1}°{2}", (ThemResExt.GetThemeRes("ExcelReport", "strGrantThan") as string).ToString(), TempSenHelper.SetSymbol(_device.A3, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                GtLtSymbolFun(cellA3, _device);
                rowIndexTmp++;
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA3)), 2);
                rowIndexTmp++;
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA3.ToString()), 2);
                rowIndexTmp++;
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA3), 2);
                rowIndexTmp++;

                strTime = string.Empty;
                if (_device.AlarmA3First != "")
                {
                    strTime = Convert.ToDateTime(_device.AlarmA3First) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                }
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                rowIndexTmp++;
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA3Status)), 2);
                rowIndexTmp++;

                IRow rowA4 = sheet.CreateRow(rowIndexTmp);

                ICell cellA4 = rowA4.CreateCell(2);
                cellA4.CellStyle = CellValue1;
                cellA4.SetCellValue(string.Format((ThemResExt.GetThemeRes("ExcelReport", "strA4") as string).ToString()));
                cellA4 = rowA4.CreateCell(3);
                cellA4.CellStyle = CellValue1;
                cellA4.SetCellValue(string.Format("{0} {1}°{2}", (ThemResExt.GetThemeRes("ExcelReport", "strLessThan") as string).ToString(), TempSenHelper.SetSymbol(_device.A4, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                GtLtSymbolFun(cellA4, _device);
                rowIndexTmp++;
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA4)), 2);
                rowIndexTmp++;
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA4.ToString()), 2);
                rowIndexTmp++;
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA4), 2);
                rowIndexTmp++;

                strTime = string.Empty;
                if (_device.AlarmA4First != "")
                {
                    strTime = Convert.ToDateTime(_device.AlarmA4First) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA4First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                }
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                rowIndexTmp++;
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA4Status)), 2);
                rowIndexTmp++;
                // A5 and L3 follow A4 and share the less-than wording.
                if (!string.IsNullOrEmpty(_device.A5))
                {
                    IRow rowA5 = sheet.CreateRow(rowIndexTmp);
                    ICell cellA5 = rowA5.CreateCell(2);
                    cellA5.CellStyle = CellValue1;
                    cellA5.SetCellValue(string.Format((ThemResExt.GetThemeRes("ExcelReport", "strA5") as string).ToString()));
                    cellA5 = rowA5.CreateCell(3);
                    cellA5.CellStyle = CellValue1;
                    cellA5.SetCellValue(string.Format("{0} {1}°{2}", (ThemResExt.GetThemeRes("ExcelReport", "strLessThan") as string).ToString(), TempSenHelper.SetSymbol(_device.A5, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cellA5, _device);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA5)), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA5.ToString()), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA5), 2);
                    rowIndexTmp++;

                    strTime = string.Empty;
                    if (_device.AlarmA5First != "")
                    {
                        strTime = Convert.ToDateTime(_device.AlarmA5First) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA5First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                    }
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA5Status)), 2);
                    rowIndexTmp++;
                }
                if (!string.IsNullOrEmpty(_device.L3))
                {
                    IRow row = sheet.CreateRow(rowIndexTmp);
                    ICell cell = row.CreateCell(2);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue(string.Format((ThemResExt.GetThemeRes("ExcelReport", "strL3") as string).ToString()));
                    cell = row.CreateCell(3);
                    cell.CellStyle = CellValue1;
                    cell.SetCellValue(string.Format("{0} {1}°{2}", (ThemResExt.GetThemeRes("ExcelReport", "strLessThan") as string).ToString(), TempSenHelper.SetSymbol(_device.L3, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cell, _device);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"), string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayL3.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeL3)), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumL3.ToString()), 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeL3), 2);
                    rowIndexTmp++;

                    strTime = string.Empty;
                    if (_device.AlarmL3First != "")
                    {
                        strTime = Convert.ToDateTime(_device.AlarmL3First) == DateTime.MinValue ? string.Empty : TempSenHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmL3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator);
                    }
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"), strTime, 2);
                    rowIndexTmp++;
                    AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"), string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmL3Status)), 2);
                    rowIndexTmp++;
                }
            }

            // Writes the row after the last alarm block back to the shared index for Others.
            RowIndex = rowIndexTmp;

        }

        /// <summary>
        /// When GlobalCommon.ifReplaceGtSymbol holds for the device, rewrites the cell text so
        /// inclusive symbols become strict: &gt;= to &gt;, &lt;= to &lt;, ≧ to &gt; and ≦ to &lt;.
        /// Each replacement reads back what the previous one stored, so all four apply in turn.
        /// This matches the strict comparisons GtLtEqualFun uses under the same condition.
        /// </summary>
        private void GtLtSymbolFun(ICell cell, ISuperDevice _device)
        {
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                cell.SetCellValue(cell.StringCellValue.Replace(">=", ">"));
                cell.SetCellValue(cell.StringCellValue.Replace("<=", "<"));
                cell.SetCellValue(cell.StringCellValue.Replace("≧", ">"));
                cell.SetCellValue(cell.StringCellValue.Replace("≦", "<"));
            }
        }

        /// <summary>
        /// 报警状态
        /// </summary>
        /// <param name="sheet"></param>
        private void AlarmStatus(HSSFSheet sheet)
        {
            // Writes an overall status in F1 and error codes in F2, so rows 0 and 1 must already
            // exist, as ReportInfo creates them. Row 0 is raised to 300 twips (15 points) to fit
            // the larger font.
            IRow status = sheet.GetRow(0);
            status.Height = 300;
            ICell cell = sheet.GetRow(0).CreateCell(5);
            cell.CellStyle = GetStyle(true, false, 1);
            // Alignment and font are set on the style GetStyle just returned for this cell, so no
            // other cell is affected.
            cell.CellStyle.Alignment = HorizontalAlignment.Right;
            HSSFFont font = workBook.CreateFont() as HSSFFont;
            font.FontHeightInPoints = 12;
            font.Boldweight = 700;
            font.FontName = "Arial";
            cell.CellStyle.SetFont(font);

            // An empty or null status leaves the cell blank and adds no picture. Ok in any letter
            // case shows OK and anything else shows Alarm; the cross picture is used only when the
            // status is alarm in any case.
            if (_device.AlarmStatus == "" || _device.AlarmStatus == null)
            {
                cell.SetCellValue("");
            }
            else
            {
                if (_device.AlarmStatus.ToLower().Equals("ok"))
                    cell.SetCellValue("OK");
                else
                    cell.SetCellValue("Alarm");
                // add picture
                Uri uri = new Uri((_device.AlarmStatus.ToLower().Equals("alarm") ? "/Images/Report_cross.jpg" : "/Images/Report_ok.jpg"), UriKind.Relative);
                // The image comes from the WPF application's resources through a relative URI, so
                // a running Application whose resources include those images is needed. The whole
                // stream is read into one array for NPOI.
                var imageInfo = System.Windows.Application.GetResourceStream(uri);
                byte[] bytes = new byte[imageInfo.Stream.Length];
                imageInfo.Stream.Read(bytes, 0, bytes.Length);
                int pictureIdx = workBook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
                IDrawing patri = sheet.CreateDrawingPatriarch();
                // Both ends sit in column F of row 0. HSSF offsets run to 1023 across a cell and
                // 255 down it, so 120 and 230 give a small picture at the cell's left edge that
                // fills most of its height.
                IClientAnchor anchor = new HSSFClientAnchor(0, 0, 120, 230, 5, 0, 5, 0);
                IPicture picture = patri.CreatePicture(anchor, pictureIdx);

            }

            // Error codes use colour index 3 and are centred in F2.
            if (_device.ErrorCodes != "" && _device.ErrorCodes != null)
            {
                IRow errorCode = sheet.GetRow(1);
                ICell cellCommnetContext = errorCode.CreateCell(5);
                cellCommnetContext.CellStyle = GetStyle(true, false, 3);
                cellCommnetContext.CellStyle.Alignment = HorizontalAlignment.Center;
                cellCommnetContext.SetCellValue(_device.ErrorCodes);
            }
        }

        /// <summary>
        /// 备注信息
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="strComments"></param>
        private void Comments(HSSFSheet sheet, string strComments)
        {
            // Merges D5:F7 for the comment text and puts the Comments label above it in D4. It
            // reads rows 3 to 6 with GetRow, so those rows must already exist; it only adds cells
            // and styles to them.
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(4/*起始行号*/, 6/*结束行号*/, 3/*起始列号*/, 5/*结束列号*/));

            IRow rowComments = sheet.GetRow(3) as HSSFRow;
            ICell cell = rowComments.CreateCell(3);
            cell.CellStyle = GetStyle(true, false, 1);
            cell.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "strComments") as string).ToString());

            rowComments = sheet.GetRow(4) as HSSFRow;
            cell = rowComments.CreateCell(3);
            // Every cell of the merged area gets a bordered style, so the outline of the merged
            // block is drawn.
            cell.CellStyle = GetStyle(false, true, 1);
            cell.SetCellValue(strComments);
            cell = rowComments.CreateCell(4);
            cell.CellStyle = GetStyle(false, true, 1);
            cell = rowComments.CreateCell(5);
            cell.CellStyle = GetStyle(false, true, 1);


            rowComments = sheet.GetRow(5) as HSSFRow;
            cell = rowComments.CreateCell(3);
            cell.CellStyle = GetStyle(false, true, 1);
            cell = rowComments.CreateCell(5);
            cell.CellStyle = GetStyle(false, true, 1);

            rowComments = sheet.GetRow(6) as HSSFRow;
            cell = rowComments.CreateCell(3);
            cell.CellStyle = GetStyle(false, true, 1);
            cell = rowComments.CreateCell(4);
            cell.CellStyle = GetStyle(false, true, 1);
            cell = rowComments.CreateCell(5);
            cell.CellStyle = GetStyle(false, true, 1);
        }

        #region 填写附加信息
        /// <summary>
        /// 填写附加信息
        /// </summary>
        /// <param name="sheet"></param>
        private void Others(HSSFSheet sheet)
        {
            // Writes the additional-information block at RowIndex: heading, file subheading, a
            // fixed version text, the creating user when GlobalCommon.isPro is set, the software
            // name and the current local time.
            int rowIndexTmp = RowIndex;
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strAdditionalInfo").ToString(), "", 0);
            rowIndexTmp++;
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "strFile").ToString(), "", 1);
            rowIndexTmp++;

            // The version cell shows this fixed text rather than a value read from the device or
            // from files.
            string currversion = "170413";
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "StrVersion").ToString(), currversion, 2);
            rowIndexTmp++;

            // When GlobalCommon.isPro is set, a created-by row holds the logged-in user as
            // Account(FullName). The block is then one row longer and RowIndex moves with it.
            if (GlobalCommon.isPro)
            {
                AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "StrCreatedBy").ToString(), string.Format("{0}({1})", GlobalCommon.User.Account, GlobalCommon.User.FullName), 2);
                rowIndexTmp++;
            }
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "StrCreatedFrom").ToString(), (ThemResExt.GetThemeRes("ExcelReport", "SoftVersion")).ToString(), 2);
            rowIndexTmp++;
            // The creation time is DateTime.Now in the user's format, taken while the sheet is
            // built.
            AddCellContent(sheet, rowIndexTmp, ThemResExt.GetThemeRes("ExcelReport", "StrCreatedAt").ToString(), TempSenHelper.GetFormattedDateTime(DateTime.Now, GlobalCommon.GlobalProfile.DateTimeFormator), 2);
            rowIndexTmp++;
            // RowIndex is stored before the footer, so SetGridStyle leaves the blank row and
            // footer below the table unbordered.
            RowIndex = rowIndexTmp;

            // The footer goes one row past the block's end, leaving one blank row, in a plain
            // borderless style.
            ICell website = sheet.CreateRow(rowIndexTmp + 1).CreateCell(0);
            website.CellStyle = GetStyle(false, false, 1);
            website.SetCellValue("www.logger-vendor.example");
        }
        #endregion

        /// <summary>
        /// 填写列数据
        /// </summary>
        /// <param name="sheet"></param>
        private void Tabular(HSSFSheet sheet)
        {
            // Header row 0: point number; date-time with the time base on a second line;
            // temperature with the unit filled into the resource's {0}; and humidity only on
            // humidity devices.
            IRow row = sheet.CreateRow(0);
            ICell cell = row.CreateCell(0);
            cell.CellStyle = GetStyle(false, true, 1);
            // GetStyle is called per header cell, so setting Alignment here changes only this
            // cell's own style.
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            cell.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "DatePoints") as string).ToString());
            cell = row.CreateCell(1);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            // Caption and time base are joined by a newline and carriage return; with WrapText on,
            // the two parts show on separate lines.
            cell.SetCellValue(string.Format("{0}\n\r{1}", (ThemResExt.GetThemeRes("ExcelReport", "strDateTime") as string).ToString(), GetTimeBase()));
            cell = row.CreateCell(2);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            cell.SetCellValue(string.Format((ThemResExt.GetThemeRes("ExcelReport", "Temperature") as string).ToString(), _device.TempUnit));
            if (_device.IsHumidity)
            {
                cell = row.CreateCell(3);
                cell.CellStyle = GetStyle(false, true, 1);
                cell.CellStyle.Alignment = HorizontalAlignment.Center;
                cell.SetCellValue((ThemResExt.GetThemeRes("ExcelReport", "RelativeHumidity") as string).ToString());
            }

            // Data styles are created once before the loop and shared by every data cell, so the
            // number of workbook styles does not grow with the number of readings. cellStyleRed
            // uses colour index 3 for readings outside the alarm limits.
            HSSFCellStyle cellStyleCommon = GetStyle(false, true, 1);
            HSSFCellStyle cellStyleOutEvent = GetStyle(false, true, 4);
            HSSFCellStyle cellStyleRed = GetStyle(false, true, 3);

            cellStyleCommon.Alignment = HorizontalAlignment.Center;


            // dataCount numbers only non-mark readings and is also their row, so reading n sits on
            // 0-based row n, which is Excel row n+1. Channel's formulas and GetDataList's
            // numbering depend on this.
            int dataCount = 1;
            for (int i = 0; i < _device.tempList.Count; i++)
            {
                if (!_device.tempList[i].IsMark)//标记点不写入数据表
                {
                    row = sheet.CreateRow(dataCount);

                    cell = row.CreateCell(0);
                    cell.CellStyle = cellStyleCommon;
                    // The point number is stored as a number, not text.
                    cell.SetCellValue(dataCount);

                    cell = row.CreateCell(1);
                    cell.CellStyle = cellStyleCommon;
                    cell.SetCellValue(TempSenHelper.GetFormattedDateTime(_device.tempList[i].PointTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));

                    cell = row.CreateCell(2);
                    // Colouring depends on the CH1 mode. HighLow checks the high and low
                    // temperature limits (GtLtEqualFun mode 1), Multiple checks A3 as upper and A4
                    // as lower limit (mode 2), and any other mode leaves the cell uncoloured.
                    if (this._device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                    {
                        if (GtLtEqualFun(_device, _device.tempList[i].PointTemp, 1))
                            cell.CellStyle = cellStyleRed;//假设进入报警状态，则改成红色
                        else
                            cell.CellStyle = cellStyleCommon;
                    }
                    else if (this._device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                    {
                        if (GtLtEqualFun(this._device, _device.tempList[i].PointTemp, 2))
                            cell.CellStyle = cellStyleRed;//假设进入报警状态，则改成红色
                        else
                            cell.CellStyle = cellStyleCommon;
                    }
                    else
                        cell.CellStyle = cellStyleCommon;

                    cell.SetCellValue(TempSenHelper.SetSymbol(_device.tempList[i].PointTemp, GlobalCommon.GlobalProfile.symbol));


                    if (this._device.IsHumidity)
                    {
                        // Humidity is read from RHList at the same index i as tempList, so both
                        // lists must be aligned and RHList must be at least as long. Only CH2
                        // HighLow mode colours it, through GtLtEqualFun mode 3.
                        cell = row.CreateCell(3);

                        if (this._device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                        {
                            if (GtLtEqualFun(this._device, _device.RHList[i].PointRH, 3))
                                cell.CellStyle = cellStyleRed;//假设进入报警状态，则改成红色
                            else
                                cell.CellStyle = cellStyleCommon;
                        }
                        else
                            cell.CellStyle = cellStyleCommon;



                        cell.SetCellValue(TempSenHelper.SetSymbol(_device.RHList[i].PointRH, GlobalCommon.GlobalProfile.symbol));
                    }


                    dataCount++;
                }

            }
        }

        /// <summary>
        /// 事件列表
        /// </summary>
        /// <param name="sheet"></param>
        private void CreateEventSheet(HSSFSheet sheet)
        {
            // Header: #, description, a user column only when GlobalCommon.isPro is set, then
            // date-time with the time base. columnIndex moves the date-time header from C to D
            // when the user column is present.
            IRow row = sheet.CreateRow(0);
            ICell cell = row.CreateCell(0);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            cell.SetCellValue(ThemResExt.GetThemeRes("Event", "PoundSign").ToString());
            cell = row.CreateCell(1);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            cell.SetCellValue(ThemResExt.GetThemeRes("Event", "Description").ToString());

            int columnIndex = 2;
            if (GlobalCommon.isPro)
            {
                cell = row.CreateCell(columnIndex);
                cell.CellStyle = GetStyle(false, true, 1);
                cell.CellStyle.Alignment = HorizontalAlignment.Center;
                cell.SetCellValue(ThemResExt.GetThemeRes("Event", "User").ToString());
                columnIndex++;
            }
            cell = row.CreateCell(columnIndex);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            cell.SetCellValue(string.Format("{0}\n\r{1}", ThemResExt.GetThemeRes("Event", "DateTime").ToString(), GetTimeBase()));

            HSSFCellStyle cellStyleCommon = GetStyle(false, true, 1);
            cellStyleCommon.Alignment = HorizontalAlignment.Center;

            int rowOffset = 1;
            // One row per event from row 1, in list order; an empty list leaves only the header.
            // Each event's Index is written as stored, not renumbered.
            for (int i = 0; i < _eventlst.Count; i++)
            {
                row = sheet.CreateRow(i + rowOffset);
                cell = row.CreateCell(0);
                cell.CellStyle = cellStyleCommon;
                cell.SetCellValue(_eventlst[i].Index);
                cell = row.CreateCell(1);
                cell.CellStyle = cellStyleCommon;
                cell.SetCellValue(_eventlst[i].EventDesc);
                // With GlobalCommon.isPro, every row gets the currently logged-in user, not a user
                // recorded with the event, and the time moves to column D to stay under its
                // header.
                if (GlobalCommon.isPro)
                {
                    cell = row.CreateCell(2);
                    cell.CellStyle = cellStyleCommon;
                    cell.SetCellValue(string.Format("{0}({1})", GlobalCommon.User.Account, GlobalCommon.User.FullName));
                    cell = row.CreateCell(3);
                    cell.CellStyle = cellStyleCommon;
                    cell.SetCellValue(_eventlst[i].StampTimeStr);
                }
                else
                {
                    cell = row.CreateCell(2);
                    cell.CellStyle = cellStyleCommon;
                    cell.SetCellValue(_eventlst[i].StampTimeStr);
                }
            }
        }

        /// <summary>
        /// 参数为1 使用高低报警温度比较，参数为2 A3A4比较，参数为3 使用高低报警湿度比较
        /// </summary>
        /// <param name="Device"></param>
        /// <param name="p"></param>
        /// <param name="para"></param>
        /// <returns></returns>
        public bool GtLtEqualFun(ISuperDevice Device, double p, int para)
        {
            // The Device parameter only decides which comparison rule applies; the limits
            // themselves are read from the _device field given to the constructor.
            bool ifgt = false;
            bool ifgtb = false;
            bool ifgtc = false;

            // When ifReplaceGtSymbol holds, a reading must go strictly past a limit; otherwise
            // equality also counts. With a high limit of 8.0 and a reading of 8.0, this branch
            // returns false and the inclusive branch returns true.
            if (GlobalCommon.ifReplaceGtSymbol(Device))
            {
                switch (para)
                {
                    case 1:
                        // Only temperature mode 1 skips a limit that is null or empty, so a missing limit
                        // never triggers on that side. The other cases convert both limits
                        // unconditionally.
                        if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit))
                            ifgtb = p > Convert.ToDouble(_device.AlarmHighTemperatureLimit);
                        if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit))
                            ifgtc = p < Convert.ToDouble(_device.AlarmLowTemperatureLimit);
                        ifgt = ifgtb || ifgtc;
                        break;
                    case 2:
                        double tempA1 = Convert.ToDouble(_device.A3);
                        ifgtb = p > Convert.ToDouble(_device.A3);
                        double tempA2 = Convert.ToDouble(_device.A4);
                        ifgtc = p < Convert.ToDouble(_device.A4);
                        ifgt = ifgtb || ifgtc;
                        break;
                    // Mode 3 is the same rule applied to the humidity limits.
                    case 3:
                        double tempA3 = Convert.ToDouble(_device.AlarmHighHumidityLimit);
                        ifgtb = p > Convert.ToDouble(_device.AlarmHighHumidityLimit);
                        double tempA4 = Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        ifgtc = p < Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        ifgt = ifgtb || ifgtc;
                        break;
                }

            }
            else
            {
                // Inclusive rules. Mode 1 skips a limit that is null or empty, while modes 2 and 3
                // convert both limits. An unknown mode leaves the result false.
                switch (para)
                {
                    case 1:
                        ifgt = ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && p >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && p <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)));

                        break;
                    case 2:
                        ifgt = (p >= Convert.ToDouble(_device.A3) || p <= Convert.ToDouble(_device.A4));

                        break;
                    case 3:
                        ifgt = (p >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || p <= Convert.ToDouble(_device.AlarmLowHumidityLimit));
                        break;
                    default:
                        break;
                }

            }


            return ifgt;
        }


        /// <summary>
        /// 填写双列数据
        /// </summary>
        /// <param name="sheet"></param>
        private void Channel(HSSFSheet sheet)
        {


            // Styles are built once. The border flags draw a box around each block: left border on
            // the point column, right border on the date column, bottom border on the band's last
            // line, and top and bottom on the header. The _4 variants use colour index 4 for mark
            // lines; the Red ones use index 3 for values past a limit.
            HSSFCellStyle cellStyleCommon = GetStyle(false, true, 1);
            HSSFCellStyle cellStyle = GetStyle(false, true, true, true, false, 1);
            HSSFCellStyle cellStyle2 = GetStyle(false, true, true, false, false, 1);
            HSSFCellStyle cellStyle3 = GetStyle(false, true, true, false, true, 1);
            HSSFCellStyle cellStyle4 = GetStyle(false, false, false, true, false, 1);
            HSSFCellStyle cellStyle5 = GetStyle(false, false, false, false, true, 1);
            HSSFCellStyle cellStyle6 = GetStyle(false, false, false, false, false, 1);
            HSSFCellStyle cellStyle7 = GetStyle(false, true, false, true, false, 1);
            HSSFCellStyle cellStyle8 = GetStyle(false, true, false, false, false, 1);
            HSSFCellStyle cellStyle9 = GetStyle(false, true, false, false, true, 1);


            HSSFCellStyle cellStyleCommon2 = GetStyle(false, true, 4);
            HSSFCellStyle cellStyle2_4 = GetStyle(false, false, false, true, false, 4);
            HSSFCellStyle cellStyle7_4 = GetStyle(false, true, false, true, false, 4);
            HSSFCellStyle cellStyle5_4 = GetStyle(false, false, false, false, true, 4);
            HSSFCellStyle cellStyle9_4 = GetStyle(false, true, false, true, false, 4);

            HSSFCellStyle cellStyleRed = GetStyle(false, true, 3);
            HSSFCellStyle cellStyle2Red = GetStyle(false, true, false, false, false, 3);
            HSSFCellStyle cellStyle4Red = GetStyle(false, false, true, false, false, 3);
            HSSFCellStyle cellStyle6Red = GetStyle(false, false, false, false, false, 3);


            List<HSSFCellStyle> celslst = new List<HSSFCellStyle>();
            celslst.Add(cellStyleCommon);
            celslst.Add(cellStyleCommon2);
            celslst.Add(cellStyleRed);

            // columnNumber is the number of lines per block, and two blocks sit side by side, so
            // one band holds max = 180 entries, marks included.
            int columnNumber = 90;
            int columns = 2;

            int max = (columnNumber) * columns;

            string[] strHeadNames = null;
            // Entries come from GetDataList, which also sorts tempList and RHList by time in
            // place. Channel then indexes LoggerTmpList and tempList with the same p, relying on
            // that shared order and length.
            List<TempCentre.DeviceManage.Models.TempCentreData> LoggerTmpList = GetDataList(_device);
            string unit = "°C";
            // Only an exact uppercase F selects °F; any other unit text shows °C.
            if ("F".Equals(_device.TempUnit, StringComparison.Ordinal))
            {
                unit = "°F";
            }
            // Header texts come from ReportDataGenerator.Translate plus the unit. There are four
            // with humidity and three without, matching the width of each block.
            if (_device.IsHumidity)
                strHeadNames = new string[] { ReportDataGenerator.Translate("Point"), unit, ReportDataGenerator.Translate("RH"), ReportDataGenerator.Translate("DateTime") };
            else
                strHeadNames = new string[] { ReportDataGenerator.Translate("Point"), unit, ReportDataGenerator.Translate("DateTime") };

            // Bands needed, rounded up: 200 entries give 200 / 180 = 1 with remainder 20, so 2
            // bands, while exactly 180 gives 1.
            int rows = (_device.tempList.Count % max) > 0 ? (_device.tempList.Count / max) + 1 : (_device.tempList.Count / max);

            // tmpcolumns is the first column of the right block, just past the left block's three
            // or four columns.
            int tmpcolumns = 3;
            if (_device.IsHumidity)
                tmpcolumns = 4;

            int dataCount = 0;
            int mark = 0;
            int p = 0;
            for (int row = 0; row < rows; row++)
            {
                dataCount = row * (columnNumber);
                // The left loop creates all 91 rows of the band and pads past the data with
                // bordered empty cells, so the right loop below can use GetRow on the same rows.
                for (int lineIndex = 0; lineIndex < columnNumber; lineIndex++)
                {
                    // dataCount is 90r, and the extra r × 90 skips the earlier bands' right
                    // blocks, giving p = 180r + lineIndex.
                    p = dataCount + lineIndex + row * (columnNumber);
                    if (lineIndex == 0)
                    {
                        IRow rowBegion = sheet.CreateRow(dataCount + lineIndex + row);
                        ICell _cellhead = rowBegion.CreateCell(0);
                        _cellhead.CellStyle = cellStyle;
                        // Centring is set on the shared style object, so it applies to every cell
                        // that uses that style in this sheet.
                        _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                        _cellhead.SetCellValue(strHeadNames[0]);

                        _cellhead = rowBegion.CreateCell(1);
                        _cellhead.CellStyle = cellStyle2;
                        _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                        _cellhead.SetCellValue(strHeadNames[1]);

                        if (_device.IsHumidity)
                        {
                            _cellhead = rowBegion.CreateCell(2);
                            _cellhead.CellStyle = cellStyle2;
                            _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                            _cellhead.SetCellValue(strHeadNames[2]);
                            _cellhead = rowBegion.CreateCell(3);
                            _cellhead.CellStyle = cellStyle3;
                            _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                            _cellhead.SetCellValue(strHeadNames[3]);
                        }
                        else
                        {
                            _cellhead = rowBegion.CreateCell(2);
                            _cellhead.CellStyle = cellStyle3;
                            _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                            _cellhead.SetCellValue(strHeadNames[2]);
                        }
                     
                    }

                    IRow rowContent = sheet.CreateRow(dataCount + lineIndex + row + 1);
                    ICell cell = rowContent.CreateCell(0);
                    // Past the last entry, only border styles are applied, so the block outline
                    // stays closed down to the band's last line.
                    if (p > LoggerTmpList.Count - 1)
                    {
                        if (lineIndex != columnNumber - 1)
                            cell.CellStyle = cellStyle4;
                        else
                            cell.CellStyle = cellStyle7;
                        // cellStyle4 and cellStyle7 are shared with the data point cells, so
                        // centring them here also centres those cells.
                        cell.CellStyle.Alignment = HorizontalAlignment.Center;
                        cell = rowContent.CreateCell(1);
                        if (lineIndex != columnNumber - 1)
                            cell.CellStyle = cellStyle6;
                        else
                            cell.CellStyle = cellStyle8;
                        cell.CellStyle.Alignment = HorizontalAlignment.Center;
                        if (_device.IsHumidity)
                        {
                            cell = rowContent.CreateCell(2);
                            if (lineIndex != columnNumber - 1)
                                cell.CellStyle = cellStyle6;
                            else
                                cell.CellStyle = cellStyle8;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;

                            cell = rowContent.CreateCell(3);
                            if (lineIndex != columnNumber - 1)
                                cell.CellStyle = cellStyle5;
                            else
                                cell.CellStyle = cellStyle9;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                        else
                        {
                            cell = rowContent.CreateCell(2);
                            if (lineIndex != columnNumber - 1)
                                cell.CellStyle = cellStyle5;
                            else
                                cell.CellStyle = cellStyle9;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;

                        }
                    }
                    else
                    {
                        //标记点显示单元格
                        if (this._device.tempList[p].IsMark == true)
                        {
                            // mark is one running counter across both blocks and all bands. Left
                            // blocks are written before right ones and bands in order, so mark
                            // numbers follow entry order. Mark lines show the label with that
                            // number, empty value cells and the mark's local time.
                            mark++;

                            cell = rowContent.CreateCell(0);
                            if (lineIndex != columnNumber - 1)
                                cell.CellStyle = cellStyle2_4;
                            else
                                cell.CellStyle = cellStyle7_4;
                            cell.SetCellValue("Makr" + mark);

                            if (this._device.IsHumidity)
                            {
                                cell = rowContent.CreateCell(1);
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;
                                cell.SetCellValue("");
                                cell = rowContent.CreateCell(2);
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;
                                cell.SetCellValue("");
                                cell = rowContent.CreateCell(3);
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle5_4;
                                else
                                    cell.CellStyle = cellStyle9_4;
                                cell.SetCellValue(this._device.tempList[p].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                            else
                            {
                                cell = rowContent.CreateCell(1);
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;
                                cell.SetCellValue("");
                                cell = rowContent.CreateCell(2);
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle5_4;
                                else
                                    cell.CellStyle = cellStyle9_4;
                                cell.SetCellValue(TempSenHelper.GetFormattedDateTime(this._device.tempList[p].PointTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));

                            }
                        }
                        else
                        {
                            cell = rowContent.CreateCell(0);
                            if (lineIndex != columnNumber - 1)
                                cell.CellStyle = cellStyle4;
                            else
                                cell.CellStyle = cellStyle7;
                            // The point cell shows the entry's DataNamu padded with spaces, the
                            // same number Tabular wrote in column A.
                            cell.SetCellValue(" " + LoggerTmpList[p].DataNamu.ToString() + " ");

                            if (this._device.IsHumidity)
                            {
                                cell = rowContent.CreateCell(1);
                                // The value is a formula pointing at the readings sheet rather
                                // than a copy. The sheet name is quoted because localized names
                                // can contain spaces. The row is the reading number + 1 because
                                // Excel rows are 1-based and row 1 holds the headers, so reading 1
                                // refers to C2. The
                                // name must resolve to the same text that GenerateReport used to
                                // name that sheet.
                                cell.SetCellFormula("'" + (ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") as string).ToString() + "'!C" + (LoggerTmpList[p].DataNamu + 1));
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;


                                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && LoggerTmpList[p].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && LoggerTmpList[p].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    {
                                        if (lineIndex == 0)
                                            cell.CellStyle = cellStyle4Red;
                                        else if (lineIndex == columnNumber - 1)
                                            cell.CellStyle = cellStyle2Red;
                                        else
                                            cell.CellStyle = cellStyle6Red;
                                    }
                                }

                                cell = rowContent.CreateCell(2);

                                // Column D of the readings sheet holds humidity, and uses the same
                                // row rule as the temperature column.
                                cell.SetCellFormula("'" + (ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") as string).ToString() + "'!D" + (LoggerTmpList[p].DataNamu + 1));
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;

                                // Humidity turns red in CH2 HighLow mode at or beyond either
                                // humidity limit; both limits are converted without an empty
                                // check.
                                if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if (LoggerTmpList[p].PointRH >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || LoggerTmpList[p].PointRH <= Convert.ToDouble(_device.AlarmLowHumidityLimit))
                                    {
                                        if (lineIndex == 0)
                                            cell.CellStyle = cellStyle4Red;
                                        else if (lineIndex == columnNumber - 1)
                                            cell.CellStyle = cellStyle2Red;
                                        else
                                            cell.CellStyle = cellStyle6Red;
                                    }
                                }

                                cell = rowContent.CreateCell(3);
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle5;
                                else
                                    cell.CellStyle = cellStyle9;

                                cell.SetCellValue(TempSenHelper.GetFormattedDateTime(LoggerTmpList[p].PointTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                            else
                            {
                                // Without humidity, the temperature formula again points at column
                                // C. Both HighLow and Multiple modes recolour it, and Multiple
                                // uses A3 as upper and A4 as lower limit, inclusive.
                                cell = rowContent.CreateCell(1);
                                cell.SetCellFormula("'" + (ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") as string).ToString() + "'!C" + (LoggerTmpList[p].DataNamu + 1));
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;

                                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && LoggerTmpList[p].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && LoggerTmpList[p].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    {
                                        if (lineIndex == 0)
                                            cell.CellStyle = cellStyle4Red;
                                        else if (lineIndex == columnNumber - 1)
                                            cell.CellStyle = cellStyle2Red;
                                        else
                                            cell.CellStyle = cellStyle6Red;
                                    }
                                    else
                                    {
                                        if (lineIndex != columnNumber - 1)
                                            cell.CellStyle = cellStyle6;
                                        else
                                            cell.CellStyle = cellStyle8;
                                    }
                                }
                                else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                                {
                                    if (LoggerTmpList[p].PointTemp >= Convert.ToDouble(_device.A3) || LoggerTmpList[p].PointTemp <= Convert.ToDouble(_device.A4))
                                    {
                                        if (lineIndex == 0)
                                            cell.CellStyle = cellStyle4Red;
                                        else if (lineIndex == columnNumber - 1)
                                            cell.CellStyle = cellStyle2Red;
                                        else
                                            cell.CellStyle = cellStyle6Red;
                                    }
                                    else
                                    {
                                        if (lineIndex != columnNumber - 1)
                                            cell.CellStyle = cellStyle6;
                                        else
                                            cell.CellStyle = cellStyle8;
                                    }
                                }
                                // The date column holds local time formatted as text, not a
                                // formula.
                                cell = rowContent.CreateCell(2);
                                if (lineIndex != columnNumber - 1)
                                    cell.CellStyle = cellStyle5;
                                else
                                    cell.CellStyle = cellStyle9;
                                cell.SetCellValue(TempSenHelper.GetFormattedDateTime(LoggerTmpList[p].PointTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));

                            }
                        }
                    }
                }

                // The right block mirrors the left: the same header texts start at column
                // tmpcolumns on the band's header row, and entries are offset by 90 within the
                // band.
                for (int j = 0; j < columnNumber; j++)
                {
                    p = columnNumber + dataCount + j + row * (columnNumber);
                    if (j == 0)
                    {
                        // GetRow returns the rows the left loop created for this band; without
                        // that loop having run first it would return null.
                        IRow rowBegion = sheet.GetRow(dataCount + j + row);
                        ICell _cellhead = rowBegion.CreateCell(tmpcolumns);
                        _cellhead.CellStyle = cellStyle;
                        _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                        _cellhead.SetCellValue(strHeadNames[0]);

                        _cellhead = rowBegion.CreateCell(tmpcolumns + 1);
                        _cellhead.CellStyle = cellStyle2;
                        _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                        _cellhead.SetCellValue(strHeadNames[1]);

                        if (_device.IsHumidity)
                        {
                            _cellhead = rowBegion.CreateCell(tmpcolumns + 2);
                            _cellhead.CellStyle = cellStyle2;
                            _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                            _cellhead.SetCellValue(strHeadNames[2]);
                            _cellhead = rowBegion.CreateCell(tmpcolumns + 3);
                            _cellhead.CellStyle = cellStyle3;
                            _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                            _cellhead.SetCellValue(strHeadNames[3]);
                        }
                        else
                        {
                            _cellhead = rowBegion.CreateCell(tmpcolumns + 2);
                            _cellhead.CellStyle = cellStyle3;
                            _cellhead.CellStyle.Alignment = HorizontalAlignment.Center;
                            _cellhead.SetCellValue(strHeadNames[2]);
                        }


                    }

                    IRow rowContent = sheet.GetRow(dataCount + j + row + 1);
                    ICell cell = rowContent.CreateCell(tmpcolumns);

                    // Past the last entry, only the outline borders are applied, exactly as in the
                    // left block.
                    if (p > LoggerTmpList.Count - 1)
                    {
                        if (j != columnNumber - 1)
                            cell.CellStyle = cellStyle4;
                        else
                            cell.CellStyle = cellStyle7;
                        cell.CellStyle.Alignment = HorizontalAlignment.Center;

                        cell = rowContent.CreateCell(tmpcolumns + 1);
                        if (j != columnNumber - 1)
                            cell.CellStyle = cellStyle6;
                        else
                            cell.CellStyle = cellStyle8;
                        cell.CellStyle.Alignment = HorizontalAlignment.Center;

                        if (_device.IsHumidity)
                        {
                            cell = rowContent.CreateCell(tmpcolumns + 2);
                            if (j != columnNumber - 1)
                                cell.CellStyle = cellStyle6;
                            else
                                cell.CellStyle = cellStyle8;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                            cell = rowContent.CreateCell(tmpcolumns + 3);
                            if (j != columnNumber - 1)
                                cell.CellStyle = cellStyle5;
                            else
                                cell.CellStyle = cellStyle9;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;

                        }
                        else
                        {
                            cell = rowContent.CreateCell(tmpcolumns + 2);
                            if (j != columnNumber - 1)
                                cell.CellStyle = cellStyle5;
                            else
                                cell.CellStyle = cellStyle9;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                    }
                    else
                    {
                        // Marks in the right block share the running mark counter with the left
                        // block.
                        if (this._device.tempList[p].IsMark == true)
                        {
                            mark++;

                            cell = rowContent.CreateCell(tmpcolumns);
                            if (j != columnNumber - 1)
                                cell.CellStyle = cellStyle2_4;
                            else
                                cell.CellStyle = cellStyle7_4;
                            cell.SetCellValue("Makr" + mark);

                            if (this._device.IsHumidity)
                            {
                                cell = rowContent.CreateCell(tmpcolumns + 1);
                                if (j != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;
                                cell.SetCellValue("");
                                cell = rowContent.CreateCell(tmpcolumns + 2);
                                if (j != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;
                                cell.SetCellValue("");
                                cell = rowContent.CreateCell(tmpcolumns + 3);
                                if (j != columnNumber - 1)
                                    cell.CellStyle = cellStyle5_4;
                                else
                                    cell.CellStyle = cellStyle9_4;
                                cell.SetCellValue(TempSenHelper.GetFormattedDateTime(this._device.tempList[p].PointTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                            else
                            {
                                cell = rowContent.CreateCell(tmpcolumns + 1);
                                if (j != columnNumber - 1)
                                    cell.CellStyle = cellStyle6;
                                else
                                    cell.CellStyle = cellStyle8;
                                cell.SetCellValue("");
                                cell = rowContent.CreateCell(tmpcolumns + 2);
                                if (j != columnNumber - 1)
                                    cell.CellStyle = cellStyle5_4;
                                else
                                    cell.CellStyle = cellStyle9_4;
                                cell.SetCellValue(TempSenHelper.GetFormattedDateTime(this._device.tempList[p].PointTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));

                            }
                        }
                        else
                        {
                            cell = rowContent.CreateCell(tmpcolumns);
                            if (j != columnNumber - 1)
                                cell.CellStyle = cellStyle4;
                            else
                                cell.CellStyle = cellStyle7;
                            cell.SetCellValue(" " + LoggerTmpList[p].DataNamu.ToString() + " ");

                            if (this._device.IsHumidity)
                            {
                                cell = rowContent.CreateCell(tmpcolumns + 1);
                                // Same formula rule as the left block: column C of the readings
                                // sheet at row DataNamu + 1.
                                cell.SetCellFormula("'" + (ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") as string).ToString() + "'!C" + (LoggerTmpList[p].DataNamu + 1));

                                if (j == columnNumber - 1)
                                    cell.CellStyle = cellStyle8;
                                else
                                    cell.CellStyle = cellStyle6;

                                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && LoggerTmpList[p].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && LoggerTmpList[p].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    {
                                        if (j == 0)
                                            cell.CellStyle = cellStyle4Red;
                                        else if (j == columnNumber - 1)
                                            cell.CellStyle = cellStyle2Red;
                                        else
                                            cell.CellStyle = cellStyle6Red;
                                    }
                                }

                                cell = rowContent.CreateCell(tmpcolumns + 2);
                                cell.SetCellFormula("'" + (ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") as string).ToString() + "'!D" + (LoggerTmpList[p].DataNamu + 1));

                                if (j == columnNumber - 1)
                                    cell.CellStyle = cellStyle8;
                                else
                                    cell.CellStyle = cellStyle6;

                                if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if (LoggerTmpList[p].PointRH >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || LoggerTmpList[p].PointRH <= Convert.ToDouble(_device.AlarmLowHumidityLimit))
                                    {
                                        if (j == 0)
                                            cell.CellStyle = cellStyle4Red;
                                        else if (j == columnNumber - 1)
                                            cell.CellStyle = cellStyle2Red;
                                        else
                                            cell.CellStyle = cellStyle6Red;
                                    }
                                }

                                cell = rowContent.CreateCell(tmpcolumns + 3);
                                if (j == columnNumber - 1)
                                    cell.CellStyle = cellStyle9;
                                else
                                    cell.CellStyle = cellStyle5;
                                cell.SetCellValue(TempSenHelper.GetFormattedDateTime(LoggerTmpList[p].PointTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                            else
                            {
                                cell = rowContent.CreateCell(tmpcolumns + 1);
                                cell.SetCellFormula("'" + (ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") as string).ToString() + "'!C" + (LoggerTmpList[p].DataNamu + 1));
                                if (j == columnNumber - 1)
                                    cell.CellStyle = cellStyle8;
                                else
                                    cell.CellStyle = cellStyle6;

                                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && LoggerTmpList[p].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && LoggerTmpList[p].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    {
                                        if (j == 0)
                                            cell.CellStyle = cellStyle4Red;
                                        else if (j == columnNumber - 1)
                                            cell.CellStyle = cellStyle2Red;
                                        else
                                            cell.CellStyle = cellStyle6Red;
                                    }
                                    else
                                    {
                                        if (j == columnNumber - 1)
                                            cell.CellStyle = cellStyle8;
                                        else
                                            cell.CellStyle = cellStyle6;
                                    }
                                }
                                else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                                {
                                    if (LoggerTmpList[p].PointTemp >= Convert.ToDouble(_device.A3) || LoggerTmpList[p].PointTemp <= Convert.ToDouble(_device.A4))
                                    {
                                        if (j == 0)
                                            cell.CellStyle = cellStyle4Red;
                                        else if (j == columnNumber - 1)
                                            cell.CellStyle = cellStyle2Red;
                                        else
                                            cell.CellStyle = cellStyle6Red;
                                    }
                                    else
                                    {
                                        if (j == columnNumber - 1)
                                            cell.CellStyle = cellStyle8;
                                        else
                                            cell.CellStyle = cellStyle6;
                                    }
                                }

                                cell = rowContent.CreateCell(tmpcolumns + 2);
                                if (j == columnNumber - 1)
                                    cell.CellStyle = cellStyle9;
                                else
                                    cell.CellStyle = cellStyle5;
                                cell.SetCellValue(TempSenHelper.GetFormattedDateTime(LoggerTmpList[p].PointTime.ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Converts tempList into numbered entries. Mark points keep only their time and flag;
        /// other points get consecutive numbers from 1 plus temperature, humidity and elapsed time.
        /// Returns null rather than an empty list when tempList is null or empty.
        /// </summary>
        private List<TempCentre.DeviceManage.Models.TempCentreData> GetDataList(ISuperDevice Device)
        {
            List<TempCentre.DeviceManage.Models.TempCentreData> lst = new List<TempCentre.DeviceManage.Models.TempCentreData>();

            if (Device.tempList == null || Device.tempList.Count == 0) return null;

            PointKeyValue pvk = new PointKeyValue();
            // Sorts the device's own lists in place by PointTime, ascending, with Reverser
            // comparers built from that property name and direction. Every later reader of
            // tempList and RHList sees the new order.
            Reverser<PointKeyValue> rPointKeyValue = new Reverser<PointKeyValue>(pvk.GetType(), "PointTime", ReverserInfo.Direction.Ascending);
            Device.tempList.Sort(rPointKeyValue);

            if (Device.IsHumidity)
            {
                PointRHKeyValue pvkRH = new PointRHKeyValue();
                Reverser<PointRHKeyValue> rPointRHKeyValue = new Reverser<PointRHKeyValue>(pvkRH.GetType(), "PointTime", ReverserInfo.Direction.Ascending);
                Device.RHList.Sort(rPointRHKeyValue);
            }
            // point_number skips marks, matching Tabular's dataCount, so entry n links to Excel
            // row n+1 on the readings sheet. TimeInterval is the time since the first reading in
            // LogInterval's units: with interval 300, point 3 gets (3 - 1) × 300 = 600.
            int point_number = 1;
            double logInterval = Convert.ToDouble(Device.LogInterval);
            for (int i = 0; i < Device.tempList.Count; i++)
            {
                TempCentre.DeviceManage.Models.TempCentreData tmp = new TempCentre.DeviceManage.Models.TempCentreData();

                // Marks keep DataNamu at its default and do not advance point_number.
                if (Device.tempList[i].IsMark)//标记点添加内容用
                {
                    tmp.IsMark = true;
                    tmp.PointTime = Device.tempList[i].PointTime;
                }
                else
                {
                    tmp.DataNamu = point_number;
                    tmp.IsMark = false;
                    tmp.TimeInterval = (point_number - 1) * logInterval;
                    tmp.PointTime = Device.tempList[i].PointTime;
                    tmp.PointTemp = Device.tempList[i].PointTemp;
                    // RHList is indexed by i, the position in tempList with marks included, so the
                    // two sorted lists must line up entry for entry.
                    if (Device.IsHumidity)
                        tmp.PointRH = Device.RHList[i].PointRH;
                    point_number++;
                }
                // Every tempList entry, mark or not, becomes one element, so a list index equals
                // the matching tempList index, which Channel relies on.
                lst.Add(tmp);
            }
            return lst;
        }

        /// <summary>
        /// 获取指定样式
        /// </summary>
        /// <param name="isBold"></param>
        /// <param name="IsBorderBottom"></param>
        /// <param name="IsBorderTop"></param>
        /// <param name="IsBorderLeft"></param>
        /// <param name="IsBorderRight"></param>
        /// <param name="colorIndex"></param>
        /// <returns></returns>
        private HSSFCellStyle GetStyle(bool isBold, bool IsBorderBottom, bool IsBorderTop, bool IsBorderLeft, bool IsBorderRight, int colorIndex)
        {
            // Builds a borderless base style through the three-argument overload, then adds a thin
            // border on each requested side. Alignment follows colorIndex there, so index 1 starts
            // left-aligned; Channel centres the shared style objects afterwards.
            HSSFCellStyle cellStyle = GetStyle(isBold, false, colorIndex);
            if (IsBorderBottom)
                cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            if (IsBorderTop)
                cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            if (IsBorderLeft)
                cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            if (IsBorderRight)
                cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

            return cellStyle;
        }

        /// <summary>
        /// 获取指定样式
        /// </summary>
        /// <param name="isBold">是否加粗</param>
        /// <param name="isBorder">是否有边框</param>
        /// <param name="colorIndex">颜色</param>
        /// <returns></returns>
        private HSSFCellStyle GetStyle(bool isBold, bool isBorder, int colorIndex)
        {
            // Each call adds a new font and a new cell style to workBook, so styles are shared
            // only when the caller reuses the returned object. The loops in Tabular,
            // CreateEventSheet and Channel create theirs once. The font is 8-point, and weight 700
            // makes it bold.
            HSSFFont font = workBook.CreateFont() as HSSFFont;
            font.FontHeightInPoints = 8;
            font.FontName = "Arial Unicode MS";
            if (isBold)
                font.Boldweight = 700;

            HSSFCellStyle cellStyle = workBook.CreateCellStyle() as HSSFCellStyle;
            // colorIndex selects the font's palette index: 2, 3 and 4 map to 8, 10 and 12, while 1
            // or any other value keeps the default colour.
            switch (colorIndex)
            {
                case 2:
                    font.Color = 8;
                    break;
                case 3:
                    font.Color = 10;
                    break;
                case 4:
                    font.Color = 12;
                    break;
                default:
                    break;
            }
            cellStyle.SetFont(font);
            if (isBorder)
            {
                cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            }
            // Wrapping lets the two-line date-time headers show both lines, and text is centred
            // vertically. Index 1 is left-aligned and the other indices centred; callers often
            // override this afterwards.
            cellStyle.WrapText = true;
            cellStyle.VerticalAlignment = VerticalAlignment.Center;
            if (colorIndex == 1)
                cellStyle.Alignment = HorizontalAlignment.Left;
            else
                cellStyle.Alignment = HorizontalAlignment.Center;

            return cellStyle;
        }
    }
}
