using System;
using System.Collections.Generic;
using System.IO;
using DordaRelCommon.Localization;
using System.Xml.Linq;
using System.Globalization;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using ElroTia;
using TempCentre.DeviceManage.Models;
using TempCentre.Model;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Interop;
using DordaRelCommon;
using TempCentre.BLL;
using PDFView;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Writes one trip of one device to an .xls workbook. It has a summary sheet and a reading
    /// list, plus an optional columned print sheet. A single instance builds one workbook per
    /// GenerateReport call, because workBook is replaced each time.
    /// </summary>
    public class ExcelReport : IReportExportService
    {
        
      
        private ISuperDevice _device;       
        HSSFWorkbook workBook;
       
        private string _savePath = string.Empty;


        #region ExcelTitle
        public string Title { get; set; }
        public string CurrentComment { get; set; }
        public bool IsDatalist { get; set; }
        #endregion

        /// <summary>
        /// The file at savePath is opened only when GenerateReport runs. Constructing the object
        /// touches nothing on disk.
        /// </summary>
        public ExcelReport(ISuperDevice device, string savePath)
        {
            _device = device;
            _savePath = savePath;
        }

        /// <summary>
        /// Returns true only when the whole workbook was written. An IOException shows a warning
        /// box and returns false. Any other exception returns false with no message.
        /// </summary>
        public bool GenerateReport()
        {
            try
            {
                // FileMode.Create truncates an existing file at once. If building the workbook
                // fails after this point, an empty or partial file is left behind.
                using (FileStream file = new FileStream(_savePath, FileMode.Create))
                {
                    workBook = new HSSFWorkbook();
                    // Sheet names come from localized resources. The Channel sheet builds formulas
                    // from the same strDataTabular resource, so the two must stay the same lookup.
                    HSSFSheet sheet = workBook.CreateSheet(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataSummary"))).ToString()) as HSSFSheet;
                    HSSFSheet sheetTabular = workBook.CreateSheet(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataTabular"))).ToString()) as HSSFSheet;
                    // set column width 

                    sheet.SetColumnWidth(0, 256 * 23);
                    sheet.SetColumnWidth(1, 256 * 25);
                    sheet.SetColumnWidth(2, 256 * 23);
                    sheet.SetColumnWidth(3, 256 * 23);
                    sheet.SetColumnWidth(4, 256 * 23);
                    sheet.SetColumnWidth(5, 256 * 23);

                    sheetTabular.SetColumnWidth(0, 256 * 23);
                    sheetTabular.SetColumnWidth(1, 256 * 23);
                    sheetTabular.SetColumnWidth(2, 256 * 23);
                    sheetTabular.SetColumnWidth(3, 256 * 23);
                    TempCentre.BLL.ReportEditor re = new TempCentre.BLL.ReportEditor();
                    // The title comes from the first source that has one. A saved report-editor
                    // record comes first, then the device's PDF title, then "serial_trip" (for
                    // example "A123_4"). Comments come only from the editor record and stay empty
                    // without it.
                    TempCentre.Model.ReportEditor model = re.GetModel(_device.SerialNumber, _device.TripNumber);
                    string ReportTitle = "";
                    string strComments = "";
                    if (model != null)
                    {
                        ReportTitle = model.ReportTitle;
                        strComments = model.Comments;
                    }
                    else
                    {
                        if (_device.PDFReportTitle!=""&&_device.PDFReportTitle!=null)
                        {
                            ReportTitle = _device.PDFReportTitle;
                        }
                        else
                            ReportTitle = _device.SerialNumber + "_" + _device.TripNumber;
                    }
                 
                    ReportInfo(sheet,ReportTitle);
                    DeviceInformation(sheet);                   
                    LoggingSummary(sheet);
                    // The primary-sensor block starts right after the logging summary. The summary
                    // ends on row 21, or on row 22 when the stop-button row is shown, because
                    // DeviceInformation and LoggingSummary shift by that same row.
                    int rowIndex = 22;
                    if (_device.DisableButtonStop == 0)
                    {
                        rowIndex = 23;
                    }
                    PrimarySensor(sheet, rowIndex);
                    // The primary block takes five rows (heading plus four values), so the next
                    // block starts five rows lower.
                    rowIndex += 5;
                    if (_device.IsHumidity)
                    {
                        SecondarySensor(sheet, rowIndex);
                        // The humidity block takes four rows. Without humidity, the alarms start
                        // right after the temperature block.
                        rowIndex += 4;
                    }
                    Alarms(sheet, rowIndex);
                    // AlarmStatus, Comments and Others fetch existing rows 0 to 13 with GetRow and
                    // add cells to columns 3 to 5. They must run after ReportInfo and
                    // DeviceInformation have created those rows.
                    AlarmStatus(sheet);
                    Comments(sheet,strComments);
                    Others(sheet);
                   
                    // Tabular fills the reading sheet first. The Channel sheet built below refers
                    // to its cells by row number.
                    Tabular(sheetTabular);

                    #region Formart
                    sheet.FitToPage = false;
                    sheet.PrintSetup.Scale = 100;
                    sheet.PrintSetup.NoColor = true;
                    sheet.PrintSetup.Landscape = false;
                    // Paper size 9 is the A4 code in the Excel print setup.
                    sheet.PrintSetup.PaperSize = 9;
                    sheet.IsPrintGridlines = true;
                    sheetTabular.FitToPage = false;
                    sheetTabular.PrintSetup.Scale = 100;
                    sheetTabular.PrintSetup.NoColor = true;
                    sheetTabular.PrintSetup.Landscape = false;
                    sheetTabular.PrintSetup.PaperSize = 9;
                    sheetTabular.IsPrintGridlines = true;
                    // This reads a flag from CurrentVersion.xml. If the file or element is
                    // missing, the exception is caught below and the whole export returns false.
                    if (ExcelReport.GetIsMutipleTabular())
                    {
                        // The columned sheet gets a default name from NPOI because no name is
                        // passed.
                        HSSFSheet sheetTabular2 = workBook.CreateSheet() as HSSFSheet;
                        if (_device.IsHumidity)
                        {
                            // With humidity, each block is four columns wide (point, temperature,
                            // RH, time), and two blocks sit side by side. Narrow columns 0 and 4
                            // hold the point numbers.
                            sheetTabular2.SetColumnWidth(0, 256 * 9);
                            sheetTabular2.SetColumnWidth(1, 256 * 20);
                            sheetTabular2.SetColumnWidth(2, 256 * 20);
                            sheetTabular2.SetColumnWidth(3, 256 * 20);
                            sheetTabular2.SetColumnWidth(4, 256 * 9);
                            sheetTabular2.SetColumnWidth(5, 256 * 20);
                            sheetTabular2.SetColumnWidth(6, 256 * 20);
                            sheetTabular2.SetColumnWidth(7, 256 * 20);
                        }
                        else
                        {
                            // Without humidity, each block is three columns wide, so the second
                            // block's narrow point column is column 3.
                            sheetTabular2.SetColumnWidth(0, 256 * 9);
                            sheetTabular2.SetColumnWidth(1, 256 * 20);
                            sheetTabular2.SetColumnWidth(2, 256 * 20);
                            sheetTabular2.SetColumnWidth(3, 256 * 9);
                            sheetTabular2.SetColumnWidth(4, 256 * 20);
                            sheetTabular2.SetColumnWidth(5, 256 * 20);
                            
                        }
                        // Row heights are in twentieths of a point, so 266 is about 13.3 points.
                        sheetTabular2.DefaultRowHeight = 266;
                        Channel(sheetTabular2);
                        sheetTabular2.FitToPage = false;
                        // Printing at 59 percent fits the two side-by-side blocks of 90 rows onto
                        // a page.
                        sheetTabular2.PrintSetup.Scale = 59;
                        sheetTabular2.PrintSetup.NoColor = false;
                        sheetTabular2.PrintSetup.Landscape = false;
                        sheetTabular2.PrintSetup.PaperSize = 9;
                        sheetTabular2.IsPrintGridlines = false;

                    }
                        #endregion

                    // Nothing reaches the file until this write. Every sheet must be complete
                    // before this line.
                    workBook.Write(file);
                }
                return true;
            }
            catch (IOException)
            {
                Utils.ShowMessageBox(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("MainWindow", "ExportError"))).ToString(), System.Windows.Forms.MessageBoxIcon.Warning, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// Reads TempCentreInfo/IsMutipleTabular from CurrentVersion.xml in the process's current
        /// directory, not the executable folder. The value must parse as "true" or "false", or
        /// Convert.ToBoolean throws.
        /// </summary>
        public static bool GetIsMutipleTabular()
        {
            bool IsMutipleTabular = false;
            string path = System.Environment.CurrentDirectory + "/CurrentVersion.xml";
            XDocument doc = XDocument.Load(path);
            XElement root = doc.Element("TempCentreInfo");    
            IsMutipleTabular = Convert.ToBoolean(root.Element("IsMutipleTabular").Value);
            return IsMutipleTabular;
        }

        /// <summary>
        /// Fills rows 0 and 1: the title, and the time base of the local machine at export time.
        /// The time base is not the logger's zone.
        /// </summary>
        private void ReportInfo(HSSFSheet sheet,string ReportTitle)
        {
            HSSFRow row1 = sheet.CreateRow(0) as HSSFRow;
            ICell cellA1 = row1.CreateCell(0);
            cellA1.CellStyle = GetStyle(true, false,1);
            cellA1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strReportTitle"))).ToString());
            cellA1 = row1.CreateCell(1);
            cellA1.CellStyle = GetStyle(true, false,1);
            cellA1.SetCellValue(ReportTitle);
            HSSFRow row2 = sheet.CreateRow(1) as HSSFRow;
            ICell cellB1 = row2.CreateCell(0);
            cellB1.CellStyle = GetStyle(false, false, 1);
            cellB1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTimeBase"))).ToString());
            cellB1 = row2.CreateCell(1);
            cellB1.CellStyle = GetStyle(false, false, 1);
            string strTimeBase = string.Empty;

            // Hours and Minutes carry the same sign. For a +05:30 zone they are 5 and 30; for
            // −03:30 they are −3 and −30.
            int  iHour = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
            int  iMin = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes;
            string strOffset = string.Empty;

            // A non-negative hour gets an explicit plus, so +5 becomes "+05". A negative hour
            // already carries its minus, so −3 becomes "-03".
            if (!(iHour < 0))
                strOffset = string.Format("+{0}", iHour.ToString("00"));
            else
                strOffset = iHour.ToString("00");
            // Minutes are added only when they are not negative. +05:30 gives "+05:30", but −03:30
            // gives just "-03".
            if (!(iMin < 0))
                strOffset =strOffset+":"+ string.Format("{0}", iMin.ToString("00"));
            // The format places "DST" or four spaces between the offset and the date pattern, for
            // example "GMT+01 DST yyyy-MM-dd HH:mm".
            strTimeBase = string.Format("GMT{0} {2} {1}", strOffset, GlobalCommon.GetCurrentUserProfile().DateTimeFormator,TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? "DST" : "    ");

            cellB1.SetCellValue(strTimeBase);


        }

        /// <summary>
        /// Writes the device block on rows 2 to 16, or 2 to 17 when the stop-button row is present.
        /// Later sections and GetRow calls depend on these fixed row numbers.
        /// </summary>
        private void DeviceInformation(HSSFSheet sheet)
        {
            IRow row1 = sheet.CreateRow(2);
            ICell cellA1 = row1.CreateCell(0);
            cellA1.CellStyle = GetStyle(true, false,1);
            cellA1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDeviceInformation"))).ToString());

            IRow row2 = sheet.CreateRow(3);
            ICell cellB1 = row2.CreateCell(0);
            cellB1.CellStyle = GetStyle(false, true, 1);
            cellB1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strRecordID"))).ToString());
            cellB1 = row2.CreateCell(1);
            cellB1.CellStyle = GetStyle(false, true, 1);
            cellB1.SetCellValue(_device.SerialNumber + "_" + _device.TripNumber);

            IRow row3 = sheet.CreateRow(4);
            ICell cellC1 = row3.CreateCell(0); ;
            cellC1.CellStyle = GetStyle(false, true, 1);
            cellC1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strRecordName"))).ToString());
            cellC1 = row3.CreateCell(1);
            cellC1.CellStyle = GetStyle(false, true, 1);
            cellC1.SetCellValue(_device.RecordName);

            IRow row4 = sheet.CreateRow(5);
            ICell cellD1 = row4.CreateCell(0);
            cellD1.CellStyle = GetStyle(false, true, 1);
            cellD1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDevice"))).ToString());
            cellD1 = row4.CreateCell(1);
            cellD1.CellStyle = GetStyle(false, true, 1);
            cellD1.SetCellValue(_device.DeviceName);

            IRow row5 = sheet.CreateRow(6);
            ICell cellE1 = row5.CreateCell(0);
            cellE1.CellStyle = GetStyle(false, true, 1);
            cellE1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strFirmware"))).ToString());
            cellE1 = row5.CreateCell(1);
            cellE1.CellStyle = GetStyle(false, true, 1);
            cellE1.SetCellValue(_device.FirmwareVersion);

            IRow row6 = sheet.CreateRow(7);
            ICell cellF1 = row6.CreateCell(0);
            cellF1.CellStyle = GetStyle(false, true, 1);
            cellF1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strSN"))).ToString());
            cellF1 = row6.CreateCell(1);
            cellF1.CellStyle = GetStyle(false, true, 1);
            cellF1.SetCellValue(_device.SerialNumber);

            IRow row7 = sheet.CreateRow(8);
            ICell cellG1 = row7.CreateCell(0);
            cellG1.CellStyle = GetStyle(false, true, 1);
            cellG1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strLoggingInterval"))).ToString());
            cellG1 = row7.CreateCell(1);
            cellG1.CellStyle = GetStyle(false, true, 1);
            cellG1.SetCellValue(DordaRelHelper.ConvertSencondToFormmatedTime(_device.LogInterval));

            IRow row8 = sheet.CreateRow(9);
            ICell cellH1 = row8.CreateCell(0);
            cellH1.CellStyle = GetStyle(false, true, 1);
            cellH1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strLoggingCycle"))).ToString());
            cellH1 = row8.CreateCell(1);
            cellH1.CellStyle = GetStyle(false, true, 1);
            cellH1.SetCellValue(_device.LogCycle);

            IRow row9 = sheet.CreateRow(10);
            ICell cellI1 = row9.CreateCell(0);
            cellI1.CellStyle = GetStyle(false, true, 1);
            cellI1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strLoggingMode"))).ToString());
            cellI1 = row9.CreateCell(1);
            cellI1.CellStyle = GetStyle(false, true, 1);
            cellI1.SetCellValue(_device.strRunMode);

            IRow row10 = sheet.CreateRow(11);
            ICell cellJ1 = row10.CreateCell(0);
            cellJ1.CellStyle = GetStyle(false, true, 1);
            cellJ1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strStartMode"))).ToString());
            cellJ1 = row10.CreateCell(1);
            cellJ1.CellStyle = GetStyle(false, true, 1);
            string skipLevel = "";
            // StartModel is compared with fixed English strings. Any other value leaves the
            // start-mode text empty, apart from a repeat-start reason.
            if (_device.StartModel == "Manual Start")
            {
                skipLevel = ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ShowDevice", "ManualStart"))).ToString();
            }
            else if (_device.StartModel == "Auto Start")
            {
                skipLevel = ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ShowDevice", "AutoStart"))).ToString();
            }
            else if (_device.StartModel == "Temperature Start")
            {
                skipLevel = ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ShowDevice", "TemperatureStart"))).ToString();
            }

            // A nonzero RepeatStartFlag appends the reason directly to the mode text, with no
            // separator.
            if (_device.RepeatStartFlag != 0)
                skipLevel += _device.RepeatStartReason;

            cellJ1.SetCellValue(skipLevel);

            IRow row11 = sheet.CreateRow(12);
            ICell cellK1 = row11.CreateCell(0);
            cellK1.CellStyle = GetStyle(false, true, 1);
            // Manual starts show the start delay. Every other mode, including an unmatched one, is
            // labelled as a start condition.
            if (_device.StartModel == "Manual Start")
                cellK1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strStartDelay"))).ToString());
            else
            {
                cellK1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strStartCondition"))).ToString());
            }
            cellK1 = row11.CreateCell(1);
            cellK1.CellStyle = GetStyle(false, true, 1);
            string skipLevel1 = "";
            if (_device.StartModel == "Manual Start")
            {
                skipLevel1 = _device.LogStartDelay;
            }
            else if (_device.StartModel == "Auto Start")
            {
                DateTime dt = _device.StartConditionTime;
                dt=dt.ToLocalTime();
                // The invariant culture keeps the profile's date pattern from being changed by the
                // machine's locale.
                skipLevel1 = dt.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);

            }
            else if (_device.StartModel == "Temperature Start")
            {
                if (_device.StartConditionTemp == "Over")
                {
                    // "Over" shows only a lower bound and "Under" only an upper bound. Any other
                    // value shows the range from OverTemperature to UnderTemperature.
                    skipLevel1 =" T ≧" + DordaRelHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                }
                else if (_device.StartConditionTemp == "Under")
                {
                    skipLevel1 = " T≦ " + DordaRelHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                }
                else
                {
                    skipLevel1 = string.Format("{0}°{1}≦T≦{2}°{1}", DordaRelHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit, DordaRelHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol));
                }
            }
            // The value is padded with a space on each side, so an empty condition still writes
            // two spaces.
            cellK1.SetCellValue(" " + skipLevel1 + " ");

            IRow row12 = sheet.CreateRow(13);
            ICell cellL1 = row12.CreateCell(0);
            cellL1.CellStyle = GetStyle(false, true, 1);
            cellL1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strCurrentState"))).ToString());
            cellL1 = row12.CreateCell(1);
            cellL1.CellStyle = GetStyle(false, true, 1);
            string state = "";
            // The stopped state is RunStatus 5 on new devices and 3 on older ones. Only then is a
            // non-empty stop reason added in brackets, for example "Stopped[Button]".
            if (_device.IsNewDevice)
            {
                if (_device.RunStatus == DeviceStatus.Stopped)
                {
                    if (_device.StopReasonString != "")
                        state = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                    else
                        state = _device.CurrentStatus;
                }
                else
                {
                    state = _device.CurrentStatus;
                }
            }
            else
            {
                if (_device.RunStatus == DeviceStatus.USBStop)
                {
                    if (_device.StopReasonString != "")
                        state = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                    else
                        state = _device.CurrentStatus;
                }
                else
                {
                    state = _device.CurrentStatus;
                }
            }
            cellL1.SetCellValue(state);
            // Trip number, description and last-read time sit on rows 14 to 16. They move one row
            // down when the stop-button row is inserted at row 14.
            int MoveRowHeight = 14;



            if (_device.DisableButtonStop == 0)
            {
                IRow row13 = sheet.CreateRow(14);
                ICell cellM1 = row13.CreateCell(0);
                cellM1.CellStyle = GetStyle(false, true, 1);
                cellM1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strStopButton"))).ToString());
                cellM1 = row13.CreateCell(1);
                cellM1.CellStyle = GetStyle(false, true, 1);
                cellM1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDisabled"))).ToString());
                MoveRowHeight = 15;
            }

            IRow row14 = sheet.CreateRow(MoveRowHeight);
            ICell cellN1 = row14.CreateCell(0);
            cellN1.CellStyle = GetStyle(false, true, 1);
            cellN1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTripNumber"))).ToString());
            cellN1 = row14.CreateCell(1);
            cellN1.CellStyle = GetStyle(false, true, 1);
            cellN1.SetCellValue(_device.TripNumber);

            IRow row15 = sheet.CreateRow(MoveRowHeight + 1);
            // 1000 twentieths of a point is 50 points, tall enough for a wrapped multi-line
            // description.
            row15.Height = 1000;
            ICell cellO1 = row15.CreateCell(0);
            cellO1.CellStyle = GetStyle(false, true, 1);
            cellO1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTripDescription"))).ToString());
            cellO1 = row15.CreateCell(1);
            cellO1.CellStyle = GetStyle(false, true, 1);
            cellO1.SetCellValue(_device.Description);

            IRow row16 = sheet.CreateRow(MoveRowHeight + 2);
            ICell cellP1 = row16.CreateCell(0);
            cellP1.CellStyle = GetStyle(false, true, 1);
            cellP1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strLoggerRead"))).ToString() + ": ");
            cellP1 = row16.CreateCell(1);
            cellP1.CellStyle = GetStyle(false, true, 1);
            cellP1.SetCellValue(DordaRelHelper.SetTempTimeFormat(_device.LoggerRead, GlobalCommon.GlobalProfile.DateTimeFormator));

        }

        private void LoggingSummary(HSSFSheet sheet)
        {
            // The summary heading follows the last-read row. That row is 16, or 17 when the
            // stop-button row is shown.
            int startRow = 17;
            if (_device.DisableButtonStop == 0)
            {
                startRow = 18;
            }
            IRow row17 = sheet.CreateRow(startRow);
            ICell cellM1 = row17.CreateCell(0);
            cellM1.CellStyle = GetStyle(true, false, 1);
            cellM1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strLoggingSummary"))).ToString());

            IRow row18 = sheet.CreateRow(startRow+1);
            ICell cellN1 = row18.CreateCell(0);
            cellN1.CellStyle = GetStyle(false, true, 1);
            cellN1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strStartTime"))).ToString());
            cellN1 = row18.CreateCell(1);
            cellN1.CellStyle = GetStyle(false, true, 1);
            var temp=_device.points.StartTime;
            // Start and stop times are converted to local time for display, like every other
            // timestamp in this report.
            temp=temp.ToLocalTime();
            cellN1.SetCellValue(temp.ToString(GlobalCommon.GlobalProfile.DateTimeFormator));

            IRow row19 = sheet.CreateRow(startRow+2);
            ICell cellO1 = row19.CreateCell(0);
            cellO1.CellStyle = GetStyle(false, true, 1);
            cellO1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strStopTime"))).ToString());
            cellO1 = row19.CreateCell(1);
            cellO1.CellStyle = GetStyle(false, true, 1);
            temp=_device.points.EndTime;
            temp=temp.ToLocalTime();
            cellO1.SetCellValue(temp.ToString(GlobalCommon.GlobalProfile.DateTimeFormator));


            IRow row20 = sheet.CreateRow(startRow+3);
            ICell cellP1 = row20.CreateCell(0);
            cellP1.CellStyle = GetStyle(false, true, 1);
            cellP1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataPoints"))).ToString());
            cellP1 = row20.CreateCell(1);
            cellP1.CellStyle = GetStyle(false, true, 1);
            cellP1.SetCellValue(_device.CH1DataPoints);

            IRow row21 = sheet.CreateRow(startRow+4);
            ICell cellQ1 = row21.CreateCell(0);
            cellQ1.CellStyle = GetStyle(false, true, 1);
            cellQ1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTripLength"))).ToString());
            cellQ1 = row21.CreateCell(1);
            cellQ1.CellStyle = GetStyle(false, true, 1);
            cellQ1.SetCellValue(_device.TripLength);
        }

        private void PrimarySensor(HSSFSheet sheet, int rowIndex)
        {
            IRow row1 = sheet.CreateRow(rowIndex);
            ICell cell = row1.CreateCell(0);
            cell.CellStyle = GetStyle(true, false,1);
            cell.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strPrimarySensor"))).ToString());
            cell = row1.CreateCell(1);
            cell.CellStyle = GetStyle(true, false,1);
            cell.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTemperature"))).ToString());

            IRow row2 = sheet.CreateRow(rowIndex+1);
            ICell cell1 = row2.CreateCell(0);
            cell1.CellStyle = GetStyle(false, true, 1);
            cell1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTMax"))).ToString());
            cell1 = row2.CreateCell(1);
            cell1.CellStyle = GetStyle(false, true, 1);
            cell1.SetCellValue(
                DordaRelHelper.SetTempTimeFormat(_device.HighestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol)
                );

            IRow row3 = sheet.CreateRow(rowIndex+2);
            ICell cell2 = row3.CreateCell(0);
            cell2.CellStyle = GetStyle(false, true, 1);
            cell2.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTMin"))).ToString());
            cell2 = row3.CreateCell(1);
            cell2.CellStyle = GetStyle(false, true, 1);
            cell2.SetCellValue(
                DordaRelHelper.SetTempTimeFormat(_device.LowestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol)
                );

            IRow row4 = sheet.CreateRow(rowIndex+3);
            ICell cell3 = row4.CreateCell(0);
            cell3.CellStyle = GetStyle(false, true, 1);
            cell3.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTAverage"))).ToString());
            cell3 = row4.CreateCell(1);
            cell3.CellStyle = GetStyle(false, true, 1);
            cell3.SetCellValue(DordaRelHelper.SetSymbol(_device.AverageC, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit);

            IRow row5 = sheet.CreateRow(rowIndex+4);
            ICell cell4 = row5.CreateCell(0);
            cell4.CellStyle = GetStyle(false, true, 1);
            cell4.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strMKT"))).ToString());
            cell4 = row5.CreateCell(1);
            cell4.CellStyle = GetStyle(false, true, 1);
            cell4.SetCellValue(DordaRelHelper.SetSymbol(_device.MKT, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit);
        }

        private void SecondarySensor(HSSFSheet sheet, int rowIndex)
        {
            IRow row6 = sheet.CreateRow(rowIndex);
            ICell cell = row6.CreateCell(0);
            cell.CellStyle = GetStyle(true, false,1);
            cell.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strSecondarySensor"))).ToString());
            cell = row6.CreateCell(1);
            cell.CellStyle = GetStyle(true, false,1);
            cell.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strRelativeHumidity"))).ToString());

            IRow row7 = sheet.CreateRow(rowIndex+1);
            ICell cell5 = row7.CreateCell(0);
            cell5.CellStyle = GetStyle(false, true, 1);
            cell5.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strHMax"))).ToString());
            cell5 = row7.CreateCell(1);
            cell5.CellStyle = GetStyle(false, true, 1);
            cell5.SetCellValue(
                DordaRelHelper.SetTempTimeFormat(_device.HighestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol)
                );

            IRow row8 = sheet.CreateRow(rowIndex+2);
            ICell cell6 = row8.CreateCell(0);
            cell6.CellStyle = GetStyle(false, true, 1);
            cell6.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strHMin"))).ToString());
            cell6 = row8.CreateCell(1);
            cell6.CellStyle = GetStyle(false, true, 1);
            cell6.SetCellValue(
                DordaRelHelper.SetTempTimeFormat(_device.LowestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol)
                );

            IRow row9 = sheet.CreateRow(rowIndex+3);
            ICell cell7 = row9.CreateCell(0);
            cell7.CellStyle = GetStyle(false, true, 1);
            cell7.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strHAverage"))).ToString());
            cell7 = row9.CreateCell(1);
            cell7.CellStyle = GetStyle(false, true, 1);
            cell7.SetCellValue(DordaRelHelper.SetSymbol(_device.AverageH, false, GlobalCommon.GlobalProfile.symbol) + "%");
        }

        /// <summary>
        /// Writes the alarm heading, the column titles, and one row per configured zone starting at
        /// rowIndex + 2. Rows are appended in order, so index always points at the next free row.
        /// </summary>
        private void Alarms(HSSFSheet sheet, int rowIndex)
        {
            IRow row10 = sheet.CreateRow(rowIndex);
            ICell cell8 = row10.CreateCell(0);
            cell8.CellStyle = GetStyle(true, false,1);
            // Mode 1 is the high/low layout and mode 2 is the multi-zone A1–A5 layout. The heading
            // reflects CH1AlarmMode first.
            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Off)
            {
                if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.Off)
                {
                    cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "NoAlarmSetting"))).ToString());

                }
                else if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.Off)
                {
                    cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strHighLowAlarm"))).ToString());
                }
            }
            else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {
                cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strHighLowAlarm"))).ToString());
            }
            else
            {

                cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strMutilpalAlarm"))).ToString());

            }

            IRow row11 = sheet.CreateRow(rowIndex+1);
            cell8 = row11.CreateCell(0);
            var style = GetStyle(false, true, 1);
            // Colour index 2 gives a black, centred font. The violation-events title uses it,
            // while the other titles use the left-aligned default turned to centre below.
            var styleRed = GetStyle(false, true, 2);
            // This single style object is shared by every plain cell in the table, so changing it
            // here changes all of them.
            style.Alignment = HorizontalAlignment.Center;
            cell8.CellStyle = style;

            cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strAlarmZones"))).ToString());
            cell8 = row11.CreateCell(1);
            cell8.CellStyle = style;
            cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay"))).ToString());
            cell8 = row11.CreateCell(2);
            cell8.CellStyle = styleRed;
            cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents"))).ToString());
            cell8 = row11.CreateCell(3);
            cell8.CellStyle = style;
            cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTotalTime"))).ToString());
            cell8 = row11.CreateCell(4);
            cell8.CellStyle = style;
            cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered"))).ToString());
            cell8 = row11.CreateCell(5);
            cell8.CellStyle = style;
            cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus"))).ToString());

            int index = rowIndex + 2;
            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {
                // Each high/low zone row is written only when its limit string is non-empty.
                // Missing limits produce no row, not a blank row.
                if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit))
                {
                    row10 = sheet.CreateRow(index);
                    cell8 = row10.CreateCell(0);
                    cell8.CellStyle = styleRed;
                    cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTHigh"))).ToString() + DordaRelHelper.SetSymbol(_device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol) +"°" + _device.TempUnit);
                    // This must follow SetCellValue, because it rewrites the text already stored
                    // in the cell.
                    GtLtSymbolFun(cell8,_device);
                    cell8 = row10.CreateCell(1);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}({1})", _device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(_device.HighTemperatureAlarmType)));
                    cell8 = row10.CreateCell(2);
                    cell8.CellStyle = style;
                    // An empty reading list blanks the events, total time and status columns,
                    // since no statistics exist for it.
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighTemperatureAlarmEvents.ToString()));
                    cell8 = row10.CreateCell(3);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighTemperatureAlarmTotalTimeAbove));
                    cell8 = row10.CreateCell(4);
                    cell8.CellStyle = style;
                    // An empty string or a value equal to DateTime.MinValue both mean "never
                    // triggered" and show a blank cell. Any other value must parse with
                    // Convert.ToDateTime, or the export fails.
                    if(_device.HighTemperatureAlarmFirstTrigged!="")
                    cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.HighTemperatureAlarmFirstTrigged) == DateTime.MinValue ? string.Empty :
                        DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.HighTemperatureAlarmFirstTrigged).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                        );
                    else
                        cell8.SetCellValue("");
                    cell8 = row10.CreateCell(5);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmHighTemperatureStatus)));
                    index++;
                }

                if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit))
                {
                    row10 = sheet.CreateRow(index);
                    cell8 = row10.CreateCell(0);
                    cell8.CellStyle = styleRed;
                    cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strTLow"))).ToString() + DordaRelHelper.SetSymbol(_device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit);
                    GtLtSymbolFun(cell8, _device);
                    cell8 = row10.CreateCell(1);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}({1})", _device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(_device.LowTemperatureAlarmType)));
                    cell8 = row10.CreateCell(2);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowTemperatureAlarmEvents.ToString()));
                    cell8 = row10.CreateCell(3);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowTemperatureAlarmTotalTimeBelow));
                    cell8 = row10.CreateCell(4);
                    cell8.CellStyle = style;
                    if (_device.LowTemperatureAlarmFirstTrigged != "")
                        cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.LowTemperatureAlarmFirstTrigged) == DateTime.MinValue ? string.Empty :
                            DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.LowTemperatureAlarmFirstTrigged).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                            );
                    else 
                        cell8.SetCellValue("");
                    cell8 = row10.CreateCell(5);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmLowTemperatureStatus)));
                    index++;
                }

                // Humidity zones are listed only for humidity devices, and only under the mode-1
                // layout.
                if (_device.IsHumidity)
                {
                    if (!string.IsNullOrEmpty(_device.AlarmHighHumidityLimit))
                    {
                        row10 = sheet.CreateRow(index);
                        cell8 = row10.CreateCell(0);
                        cell8.CellStyle = styleRed;
                        cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strHHigh"))).ToString() + DordaRelHelper.SetSymbol(_device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol) + "%");
                        GtLtSymbolFun(cell8, _device);
                        cell8 = row10.CreateCell(1);
                        cell8.CellStyle = style;
                        cell8.SetCellValue(string.Format("{0}({1})", _device.AlarmHighHumidityDelay, ReportDataGenerator.strAlarmType(_device.HighHumidityAlarmType)));
                        cell8 = row10.CreateCell(2);
                        cell8.CellStyle = style;
                        cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighHumidityAlarmEvents.ToString()));
                        cell8 = row10.CreateCell(3);
                        cell8.CellStyle = style;
                        cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighHumidityAlarmTotalTimeAbove));
                        cell8 = row10.CreateCell(4);
                        cell8.CellStyle = style;
                        if (_device.HighHumidityAlarmFirstTrigged != "")
                            cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.HighHumidityAlarmFirstTrigged) == DateTime.MinValue ? string.Empty :
                                DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.HighHumidityAlarmFirstTrigged).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                                );
                        else
                            cell8.SetCellValue("");
                        cell8 = row10.CreateCell(5);
                        cell8.CellStyle = style;
                        cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmHighHumidityStatus)));
                        index++;
                    }

                    if (!string.IsNullOrEmpty(_device.AlarmLowHumidityLimit))
                    {
                        row10 = sheet.CreateRow(index);
                        cell8 = row10.CreateCell(0);
                        cell8.CellStyle = styleRed;
                        cell8.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strHLow"))).ToString() + DordaRelHelper.SetSymbol(_device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol) + "%");
                        GtLtSymbolFun(cell8, _device);
                        cell8 = row10.CreateCell(1);
                        cell8.CellStyle = style;
                        cell8.SetCellValue(string.Format("{0}({1})", _device.AlarmLowHumidityDelay, ReportDataGenerator.strAlarmType(_device.LowHumidityAlarmType)));
                        cell8 = row10.CreateCell(2);
                        cell8.CellStyle = style;
                        cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowHumidityAlarmEvents.ToString()));
                        cell8 = row10.CreateCell(3);
                        cell8.CellStyle = style;
                        cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowHumidityAlarmTotalTimeBelow));
                        cell8 = row10.CreateCell(4);
                        cell8.CellStyle = style;
                        if (_device.LowHumidityAlarmFirstTrigged != "")
                            cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.LowHumidityAlarmFirstTrigged) == DateTime.MinValue ? string.Empty :
                                DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.LowHumidityAlarmFirstTrigged).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                                );
                        else
                            cell8.SetCellValue("");
                        cell8 = row10.CreateCell(5);
                        cell8.CellStyle = style;
                        cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmLowHumidityStatus)));
                        index++;
                    }
                }
            }
            else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
            {
                // In multi-zone mode, A1, A2 and A5 are optional. A3, the A4 range row and A5's
                // own row are always written.
                if (!string.IsNullOrEmpty(_device.A1))
                {
                    row10 = sheet.CreateRow(index);
                    cell8 = row10.CreateCell(0);
                    cell8.CellStyle = styleRed;
                    cell8.SetCellValue(string.Format(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strA1"))).ToString() + "{0} °{1}", DordaRelHelper.SetSymbol(_device.A1, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cell8, _device);
                    cell8 = row10.CreateCell(1);
                    cell8.CellStyle = style;
                    // Multi-zone delays are stored in seconds and formatted here. High/low delays
                    // above are written as stored.
                    cell8.SetCellValue(string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA1)));
                    cell8 = row10.CreateCell(2);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA1.ToString()));
                    cell8 = row10.CreateCell(3);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA1));
                    cell8 = row10.CreateCell(4);
                    cell8.CellStyle = style;
                    if (_device.AlarmA1First != "")
                        cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.AlarmA1First) == DateTime.MinValue ? string.Empty :
                            DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA1First).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                            );
                    else
                        cell8.SetCellValue("");
                    cell8 = row10.CreateCell(5);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA1Status)));
                    index++;
                }

                if (!string.IsNullOrEmpty(_device.A2))
                {
                    row10 = sheet.CreateRow(index);
                    cell8 = row10.CreateCell(0);
                    cell8.CellStyle = styleRed;
                    cell8.SetCellValue(string.Format(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strA2"))).ToString() + "{0} °{1}", DordaRelHelper.SetSymbol(_device.A2, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cell8, _device);
                    cell8 = row10.CreateCell(1);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA2)));
                    cell8 = row10.CreateCell(2);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA2.ToString()));
                    cell8 = row10.CreateCell(3);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA2));
                    cell8 = row10.CreateCell(4);
                    cell8.CellStyle = style;
                    if (_device.AlarmA2First != "")
                        cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.AlarmA2First) == DateTime.MinValue ? string.Empty :
                            DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA2First).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                            );
                    else
                        cell8.SetCellValue("");
                    cell8 = row10.CreateCell(5);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA2Status)));
                    index++;
                }

                row10 = sheet.CreateRow(index);
                cell8 = row10.CreateCell(0);
                cell8.CellStyle = styleRed;
                cell8.SetCellValue(string.Format(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strA3"))).ToString() + "{0} °{1}", DordaRelHelper.SetSymbol(_device.A3, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                GtLtSymbolFun(cell8, _device);
                cell8 = row10.CreateCell(1);
                cell8.CellStyle = style;
                cell8.SetCellValue(string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA3)));
                cell8 = row10.CreateCell(2);
                cell8.CellStyle = style;
                cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA3.ToString()));
                cell8 = row10.CreateCell(3);
                cell8.CellStyle = style;
                cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA3));
                cell8 = row10.CreateCell(4);
                cell8.CellStyle = style;
                if (_device.AlarmA3First != "")
                    cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.AlarmA3First) == DateTime.MinValue ? string.Empty :
                        DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA3First).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                        );
                else
                    cell8.SetCellValue("");
                cell8 = row10.CreateCell(5);
                cell8.CellStyle = style;
                cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA3Status)));
                index++;

                // This row shows the span between A3 and A4 and has no statistics. Its other five
                // cells get borders only, so the grid stays closed.
                row10 = sheet.CreateRow(index);
                cell8 = row10.CreateCell(0);
                cell8.CellStyle = styleRed;
                cell8.SetCellValue(string.Format("A4 {0}°{2} to {1} °{2}", DordaRelHelper.SetSymbol(_device.A3, true, GlobalCommon.GlobalProfile.symbol), DordaRelHelper.SetSymbol(_device.A4, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                GtLtSymbolFun(cell8, _device);
                cell8 = row10.CreateCell(1);
                cell8.CellStyle = style;
                cell8 = row10.CreateCell(2);
                cell8.CellStyle = style;
                cell8 = row10.CreateCell(3);
                cell8.CellStyle = style;
                cell8 = row10.CreateCell(4);
                cell8.CellStyle = style;
                cell8 = row10.CreateCell(5);
                cell8.CellStyle = style;
                index++;

                row10 = sheet.CreateRow(index);
                cell8 = row10.CreateCell(0);
                cell8.CellStyle = styleRed;
                // The strA5 label is shown with the A4 value, and the statistics are the A4 ones.
                // Label numbers and zone fields are offset by one from here on.
                cell8.SetCellValue(string.Format(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strA5"))).ToString() + "{0} °{1}", DordaRelHelper.SetSymbol(_device.A4, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                GtLtSymbolFun(cell8, _device);
                cell8 = row10.CreateCell(1);
                cell8.CellStyle = style;
                cell8.SetCellValue(string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA4)));
                cell8 = row10.CreateCell(2);
                cell8.CellStyle = style;
                cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA4.ToString()));
                cell8 = row10.CreateCell(3);
                cell8.CellStyle = style;
                cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA4));
                cell8 = row10.CreateCell(4);
                cell8.CellStyle = style;
                if (_device.AlarmA4First != "")
                    cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.AlarmA4First) == DateTime.MinValue ? string.Empty :
                        DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA4First).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                        );
                else
                    cell8.SetCellValue("");
                cell8 = row10.CreateCell(5);
                cell8.CellStyle = style;
                cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA4Status)));
                index++;

                if (!string.IsNullOrEmpty(_device.A5))
                {
                    row10 = sheet.CreateRow(index);
                    cell8 = row10.CreateCell(0);
                    cell8.CellStyle = styleRed;
                    // This row labelled strA6 carries the A5 limit and A5 statistics.
                    cell8.SetCellValue(string.Format(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strA6"))).ToString() + "{0} °{1}", DordaRelHelper.SetSymbol(_device.A5, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit));
                    GtLtSymbolFun(cell8, _device);
                    cell8 = row10.CreateCell(1);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA5)));
                    cell8 = row10.CreateCell(2);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA5.ToString()));
                    cell8 = row10.CreateCell(3);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA5));
                    cell8 = row10.CreateCell(4);
                    cell8.CellStyle = style;
                    if (_device.AlarmA5First != "")
                        cell8.SetCellValue(string.Format("{0}", Convert.ToDateTime(_device.AlarmA5First) == DateTime.MinValue ? string.Empty :
                            DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA5First).ToLocalTime()), GlobalCommon.GlobalProfile.DateTimeFormator)
                            );
                    else
                        cell8.SetCellValue("");
                    cell8 = row10.CreateCell(5);
                    cell8.CellStyle = style;
                    cell8.SetCellValue(string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA5Status)));
                    index++;
                }
            }

        }

        /// <summary>
        /// When the device rule applies, comparison signs in the cell text become strict ones. For
        /// example "≧5" becomes "&gt;5" and "&lt;=2" becomes "&lt;2". "&gt;=" must be replaced
        /// before a lone "&gt;" could be affected, so the order stays as is.
        /// </summary>
        private void GtLtSymbolFun(ICell cell,ISuperDevice _device)
        {
            if(GlobalCommon.ifReplaceGtSymbol(_device))
            {
                cell.SetCellValue(cell.StringCellValue.Replace(">=", ">"));
                cell.SetCellValue(cell.StringCellValue.Replace("<=", "<"));
                cell.SetCellValue(cell.StringCellValue.Replace("≧", ">"));
                cell.SetCellValue(cell.StringCellValue.Replace("≦", "<"));
            }

        }
        /// <summary>
        /// Puts the OK/Alarm text and icon in F1 and any error codes in F2. Rows 0 and 1 must
        /// already exist.
        /// </summary>
        private void AlarmStatus(HSSFSheet sheet)
        {
            IRow row11 = sheet.GetRow(0);
            // 300 twentieths of a point is 15 points, which leaves room for the 12-point status
            // text and the icon.
            row11.Height = 300;
            ICell cell9 = sheet.GetRow(0).CreateCell(5);
            cell9.CellStyle = GetStyle(true, false,1);
            // The style was just created by GetStyle, so changing its alignment and font affects
            // only this cell.
            cell9.CellStyle.Alignment = HorizontalAlignment.Right;
            HSSFFont font = workBook.CreateFont() as HSSFFont;
            font.FontHeightInPoints = 12;
            font.Boldweight = (short)FontBoldWeight.Bold;
            font.FontName = "Arial";
            cell9.CellStyle.SetFont(font);
            if (_device.AlarmStatus == "" || _device.AlarmStatus == null)
            {
                cell9.SetCellValue("");
            }
            else
            {
                // Any status other than "ok" (case-insensitive) is written as "Alarm". The icon is
                // a cross only for exactly "alarm" and a tick otherwise, so an unknown status
                // shows "Alarm" with a tick.
                if (_device.AlarmStatus.ToLower().Equals("ok"))
                    cell9.SetCellValue("OK");
                else
                {
                    cell9.SetCellValue("Alarm");
                }
                Uri uriQMS = new Uri(_device.AlarmStatus.ToLower().Equals("alarm") ? "/Images/Report_cross.jpg" : "/Images/Report_ok.jpg", UriKind.Relative);
                // The image is loaded as a WPF pack resource. This needs a running WPF Application
                // and a JPEG at that path.
                System.Windows.Resources.StreamResourceInfo imageResource = System.Windows.Application.GetResourceStream(uriQMS);

                byte[] bytes = new byte[imageResource.Stream.Length];
                imageResource.Stream.Read(bytes, 0, bytes.Length);
                int index = workBook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
                var help = sheet.CreateDrawingPatriarch();


                // The anchor starts and ends in column 5, row 0. The 120 and 230 offsets size the
                // icon inside F1.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 120, 230, 5, 0, 5, 0);
                var picture = help.CreatePicture(anchor, index);
            }
            if (_device.ErrorCodes != "" &&  _device.ErrorCodes != null)
            {
                IRow row2 = sheet.GetRow(1);
                ICell cell6 = row2.CreateCell(5);
                cell6.CellStyle = GetStyle(true, false,3);
                cell6.CellStyle.Alignment = HorizontalAlignment.Center;
                cell6.SetCellValue(_device.ErrorCodes);
            }



        }

        /// <summary>
        /// The comment box merges D5:F7 (rows 4–6, columns 3–5). Every cell in the merge gets a
        /// bordered style so the outline prints complete.
        /// </summary>
        private void Comments(HSSFSheet sheet,string strComments)
        {
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(4, 6, 3, 5));
    

            IRow row1 = sheet.GetRow(3);
            ICell cell = row1.CreateCell(3);
            cell.CellStyle = GetStyle(true, false,1);
            cell.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strComments"))).ToString());

            IRow row2 = sheet.GetRow(4);
            ICell cell2 = row2.CreateCell(3);
            cell2.CellStyle = GetStyle(false, true,1);
            cell2.SetCellValue(strComments);
            cell2 = row2.CreateCell(4);
            cell2.CellStyle = GetStyle(false, true,1);
            cell2 = row2.CreateCell(5);
            cell2.CellStyle = GetStyle(false, true,1);

            IRow row3 = sheet.GetRow(5);
            ICell cell3 = row3.CreateCell(3);
            cell3.CellStyle = GetStyle(false, true,1);
            // Column 4 of row 5 gets no cell here, so the border of the merged box on that row
            // comes only from its neighbours.
            cell3 = row3.CreateCell(5);
            cell3.CellStyle = GetStyle(false, true,1);


            IRow row4 = sheet.GetRow(6);
            ICell cell4 = row4.CreateCell(3);
            cell4.CellStyle = GetStyle(false, true,1);
            cell4 = row4.CreateCell(4);
            cell4.CellStyle = GetStyle(false, true,1);
            cell4 = row4.CreateCell(5);
            cell4.CellStyle = GetStyle(false, true,1);


        }

        /// <summary>
        /// Footer text goes in column 3 of rows 9, 10 and 13, beside the device block. Row 13 is
        /// merged across D to F so the long line does not wrap into one narrow cell.
        /// </summary>
        private void Others(HSSFSheet sheet)
        {
            IRow row1 = sheet.GetRow(9);
            ICell cell = row1.CreateCell(3);
            cell.CellStyle = GetStyle(false, false,1);
            cell.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strPowered"))).ToString());
            IRow row2 = sheet.GetRow(10);
            ICell cell2 = row2.CreateCell(3);
            cell2.CellStyle = GetStyle(false, false,1);
            cell2.SetCellValue("www.logger-vendor.example");
            
            IRow row3 = sheet.GetRow(13);
            ICell cell3 = row3.CreateCell(3);
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(13, 13, 3, 5));
            cell3.CellStyle = GetStyle(false, false,1);
            cell3.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDocument"))).ToString());

        }

        /// <summary>
        /// Writes a header row and then one row per entry of tempList, with reading i on sheet row
        /// i + 1. The Channel formulas depend on this exact row mapping.
        /// </summary>
        private void Tabular(HSSFSheet sheet)
        {
            IRow rowt1 = sheet.CreateRow(0);
            ICell cellt1 = rowt1.CreateCell(0);
            cellt1.CellStyle = GetStyle(true, true,1);
            cellt1.CellStyle.Alignment = HorizontalAlignment.Center;
            cellt1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "DatePoints"))).ToString());

            cellt1 = rowt1.CreateCell(1);
            cellt1.CellStyle = GetStyle(true, true,1);
            cellt1.CellStyle.Alignment = HorizontalAlignment.Center;
            cellt1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDateTime"))).ToString());

            cellt1 = rowt1.CreateCell(2);
            cellt1.CellStyle = GetStyle(true, true,1);
            cellt1.CellStyle.Alignment = HorizontalAlignment.Center;
            cellt1.SetCellValue(string.Format(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "Temperature"))).ToString(), _device.TempUnit));

            if (_device.IsHumidity)
            {
                cellt1 = rowt1.CreateCell(3);
                cellt1.CellStyle = GetStyle(true, true,1);
                cellt1.CellStyle.Alignment = HorizontalAlignment.Center;
                cellt1.SetCellValue(((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "RelativeHumidity"))).ToString());

            }

            // These styles are created once and reused for every row. Each GetStyle call adds a
            // new font and style to the workbook, and an .xls file holds a limited number of
            // styles.
            var styleCenter = GetStyle(false, true, 1);
            var styleRed = GetStyle(false, true, 4);


            var styleRedRight = GetStyle(false, true, 3);
            styleCenter.Alignment = HorizontalAlignment.Center;
            int start = 1;

                int mark = 0;
                for (int i = 0; i < _device.tempList.Count; i++)
                {
                    IRow rowt2 = sheet.CreateRow(i + start);
                    ICell cellt2;
                    
                    // Mark entries are written in blue with a running mark number and empty value
                    // cells. They take a row but no reading number.
                    if (_device.tempList[i].IsMark)
                    {
                        mark++;
                       
                        cellt2 = rowt2.CreateCell(0);
                        cellt2.CellStyle = styleRed;
                        cellt2.SetCellValue("Makr" + mark);
                        cellt2 = rowt2.CreateCell(1);
                        cellt2.CellStyle = styleRed;
                        cellt2.SetCellValue(_device.tempList[i].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        cellt2 = rowt2.CreateCell(2);
                        cellt2.CellStyle = styleRed;
                        cellt2.SetCellValue("");
                        if (_device.IsHumidity)
                        {
                            cellt2 = rowt2.CreateCell(3);
                            cellt2.CellStyle = styleRed;
                            cellt2.SetCellValue("");
                        }

                    }
                    else
                    {

                        cellt2 = rowt2.CreateCell(0);
                        cellt2.CellStyle = styleCenter;
                        // Marks do not consume reading numbers. With a mark at i = 2, the entry at
                        // i = 3 is numbered 3 − 1 + 1 = 3.
                        cellt2.SetCellValue(i - mark + 1);

                        cellt2 = rowt2.CreateCell(1);

                        cellt2.CellStyle = styleCenter;


                        cellt2.SetCellValue(_device.tempList[i].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));

                        cellt2 = rowt2.CreateCell(2);
                        // A value is shown in the red right-hand style when it is beyond the
                        // limits of the active alarm mode. No alarm mode means no highlighting.
                        if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                        {
                            if (GtLtEqualFun(_device, _device.tempList[i].PointTemp, 1))
                                cellt2.CellStyle = styleRedRight;
                            else
                                cellt2.CellStyle = styleCenter;
                        }
                        else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                        {
                            if (GtLtEqualFun(_device, _device.tempList[i].PointTemp, 2))
                                cellt2.CellStyle = styleRedRight;
                            else
                                cellt2.CellStyle = styleCenter;
                        }
                        else
                            cellt2.CellStyle = styleCenter;
                        cellt2.SetCellValue(DordaRelHelper.SetSymbol(_device.tempList[i].PointTemp, GlobalCommon.GlobalProfile.symbol));

                        if (_device.IsHumidity)
                        {
                            cellt2 = rowt2.CreateCell(3);

                            if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                // RHList is read at the same index as tempList, so both lists must
                                // have the same length and order.
                                if (GtLtEqualFun(_device, _device.RHList[i].PointRH, 3))
                                    cellt2.CellStyle = styleRedRight;
                                else
                                    cellt2.CellStyle = styleCenter;
                            }
                            else
                                cellt2.CellStyle = styleCenter;
                            cellt2.SetCellValue(DordaRelHelper.SetSymbol(_device.RHList[i].PointRH, GlobalCommon.GlobalProfile.symbol));
                        }
                    }
                }

        }

        /// <summary>
        /// Tells whether p is outside the limits. Para 1 uses the temperature high/low limits, para
        /// 2 uses A3 and A4, and para 3 uses the humidity limits. Limits are parsed from strings on
        /// every call.
        /// </summary>
        public bool GtLtEqualFun(ISuperDevice Device,double p,int para)
        {

            bool temp = false;
            bool d = false, c = false;
            // Under the strict rule, a value equal to a limit is not an alarm. Under the other
            // rule, equality counts. For example, with a high limit of 8, a reading of 8.0 is
            // highlighted only in the else branch.
            if (GlobalCommon.ifReplaceGtSymbol(Device))
            {
                switch (para)
                {
                    case 1:
                        // Only the temperature case skips a null or empty limit, leaving that side false.
                        // The other cases need both limits to parse.
                        if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit))
                        {
                            d = p > Convert.ToDouble(_device.AlarmHighTemperatureLimit);

                        }
                        if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit))
                        {
                            c = p < Convert.ToDouble(_device.AlarmLowTemperatureLimit);
                        }
                        temp = d || c;
                        break;
                    case 2:
                        Convert.ToDouble(_device.A3);
                        d = p > Convert.ToDouble(_device.A3);
                        Convert.ToDouble(_device.A4);
                        c = p < Convert.ToDouble(_device.A4);
                        temp = d || c;
                        break;
                    case 3:
                        Convert.ToDouble(_device.AlarmHighHumidityLimit);
                        d = p > Convert.ToDouble(_device.AlarmHighHumidityLimit);
                        Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        c = p < Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        temp = d || c;
                        break;
                }
            }
            else
            {
                switch (para)
                {
                    case 1:
                        temp = (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && p >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && p <= Convert.ToDouble(_device.AlarmLowTemperatureLimit));
                        break;
                    case 2:
                        temp = p >= Convert.ToDouble(_device.A3) || p <= Convert.ToDouble(_device.A4);
                        break;
                    case 3:
                        temp = p >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || p <= Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        break;
                }
            }
            return temp;

        }

        /// <summary>
        /// Builds the printable sheet. Readings are laid out in segments of 180, each segment being
        /// two side-by-side blocks of 90 rows under one header row. Values are formulas into the
        /// reading sheet, not copies.
        /// </summary>
        private void Channel(HSSFSheet sheet)
        {

            HSSFCellStyle style = GetStyle(false, true, 1);
            HSSFCellStyle styleHeadLeft = GetStyle(false, true,true,true,false, 1);
            HSSFCellStyle styleHead = GetStyle(false, true,true,false,false, 1);
            HSSFCellStyle styleHeadRight = GetStyle(false,true, true,false,true,1);
            
            
            HSSFCellStyle styleLeft = GetStyle(false, false, false, true, false, 1);
            HSSFCellStyle styleCenter = GetStyle(false, false, false, false, true, 1);
            HSSFCellStyle styleRight = GetStyle(false, false, false, false, false, 1);
            HSSFCellStyle TidleLeft = GetStyle(false, true, false, true, false, 1);
            HSSFCellStyle TidleRight = GetStyle(false, true, false, false, false, 1);
            HSSFCellStyle TidleCenter = GetStyle(false, true, false, false, true, 1);


            HSSFCellStyle TidleRedLeftt_mark = GetStyle(false, true, 4);
            HSSFCellStyle TidleRedLeftt_left = GetStyle(false, false, false, true, false, 4);
            HSSFCellStyle TidleRedLeftt_mid = GetStyle(false, true, false, true, false, 4);
            HSSFCellStyle TidleRedLeftt__right = GetStyle(false, false, false, false, true, 4);
            HSSFCellStyle TidleRedLeftt__center = GetStyle(false, true, false, true, false, 4);


            HSSFCellStyle TidleRedLeftt_A = GetStyle(false, true,3);
            HSSFCellStyle TidleRedLeftt_right_blue = GetStyle(false, true, false, false, false, 3);
            HSSFCellStyle TidleRedLeftt_left_blue = GetStyle(false, false, true, false, false, 3);
            HSSFCellStyle TidleRedLeftt__center_blue = GetStyle(false, false, false, false, false, 3);




            List<HSSFCellStyle> temp = new List<HSSFCellStyle>();
            temp.Add(style);
            temp.Add(TidleRedLeftt_mark);
            temp.Add(TidleRedLeftt_A);
            // start is the number of rows per block, and multipleColumn is the number of blocks
            // side by side. So one segment holds point = 180 entries.
            int start = 90;
            int multipleColumn = 2;
            int point = start * multipleColumn;

            string[] str = null;

            // GetDataList reorders tempList in place. From here on, tempList[dataIndex] and
            // tempData[dataIndex] refer to the same entry.
            List<TempCentreData> tempData = GetDataList(_device);
            string unit="°C";
            if("F".Equals(_device.TempUnit)){
                unit="°F";
            }

            if (_device.IsHumidity)
            {
                str = new string[4] { ReportDataGenerator.Translate("Point"), unit, ReportDataGenerator.Translate("RH"), ReportDataGenerator.Translate("DateTime") };
            }

            else
            {
                str = new string[3] { ReportDataGenerator.Translate("Point"), unit, ReportDataGenerator.Translate("DateTime") };
            }


            // This is the number of segments, rounded up. For example, 400 entries gives 400 / 180
            // = 2 remainder 40, so 3 segments. An empty list gives 0, so a null tempData is never
            // read.
            int columnIndex = _device.tempList.Count % point > 0 ? _device.tempList.Count / point + 1 : _device.tempList.Count / point;

            int blockIndex = 3;
            if (_device.IsHumidity)
                blockIndex = 4;

            int startRowIndex = 0;
            int dataIndex = 0;
            int markNum = 0;
            for (int i = 0; i < columnIndex; i++)
            {
                // Segment i covers entries i*180 to i*180+179. Its header is on sheet row i*91,
                // because each segment uses 90 data rows plus 1 header row.
                startRowIndex = i * start;
                for (int row = 0; row < start; row++)
                {
                    // For the left block this is i*180 + row. For i = 1 and row = 0 it gives 180.
                    dataIndex = startRowIndex + row +i*start;
                  
                    if (row == 0)
                    {
                        IRow row1 = sheet.CreateRow(startRowIndex + row+i);
                        ICell cell = row1.CreateCell(0);
                        cell.CellStyle = styleHeadLeft;
                        cell.CellStyle.Alignment = HorizontalAlignment.Center;
                        cell.SetCellValue(str[0]);

                        cell = row1.CreateCell(1);
                        cell.CellStyle = styleHead;
                        cell.CellStyle.Alignment = HorizontalAlignment.Center;
                        cell.SetCellValue(str[1]);

                        if (_device.IsHumidity)
                        {
                            cell = row1.CreateCell(2);
                            cell.CellStyle = styleHead;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                            cell.SetCellValue(str[2]);


                            cell = row1.CreateCell(3);
                            cell.CellStyle = styleHeadRight;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                            cell.SetCellValue(str[3]);
                        }
                        else
                        {
                            cell = row1.CreateCell(2);
                            cell.CellStyle = styleHeadRight;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                            cell.SetCellValue(str[2]);


                        }

                    }
                    // The data row sits one below the header. For segment 1, rows 92 to 181 hold
                    // entries 180 to 269.
                    IRow rowt2 = sheet.CreateRow(startRowIndex + row + 1+i);
                    ICell cellt2 = rowt2.CreateCell(0);

                    // Past the last entry, the cells are still created with borders so that every
                    // block prints as a closed 90-row frame. The last row uses the bottom-bordered
                    // variants.
                    if (dataIndex > tempData.Count - 1)
                    {
                        if (row != start - 1)
                            cellt2.CellStyle = styleLeft;
                        else
                            cellt2.CellStyle = TidleLeft;
                        cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                        cellt2 = rowt2.CreateCell(1);
                        if (row != start - 1)
                            cellt2.CellStyle = styleRight;
                        else
                            cellt2.CellStyle = TidleRight;
                        cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                        if (_device.IsHumidity)
                        {
                            cellt2 = rowt2.CreateCell(2);
                            if (row != start - 1)
                                cellt2.CellStyle = styleRight;
                            else
                                cellt2.CellStyle = TidleRight;
                            cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellt2 = rowt2.CreateCell(3);
                            if (row != start - 1)
                                cellt2.CellStyle = styleCenter;
                            else
                                cellt2.CellStyle = TidleCenter;
                            cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                        else
                        {
                            cellt2 = rowt2.CreateCell(2);
                            if (row != start - 1)
                                cellt2.CellStyle = styleCenter;
                            else
                                cellt2.CellStyle = TidleCenter;
                            cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                    }
                    else
                    {
                        if (_device.tempList[dataIndex].IsMark)
                        {
                            markNum++;
                            
                            cellt2 = rowt2.CreateCell(0);
                            if (row != start - 1)
                                cellt2.CellStyle = TidleRedLeftt_left;
                            else
                                cellt2.CellStyle = TidleRedLeftt_mid;
                           
                            // Marks take a slot in the grid and show their time. Their value cells
                            // stay empty.
                            cellt2.SetCellValue("Makr" + markNum);
                            if (_device.IsHumidity)
                            {
                                cellt2 = rowt2.CreateCell(1);
                                if(row!=start-1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle =TidleRight;
                               
                                cellt2.SetCellValue("");

                                cellt2 = rowt2.CreateCell(2);
                                if(row!=start-1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle =TidleRight;
                               
                                cellt2.SetCellValue("");



                                cellt2 = rowt2.CreateCell(3);
                                if (row != start - 1)
                                    cellt2.CellStyle = TidleRedLeftt__right;
                                else
                                    cellt2.CellStyle = TidleRedLeftt__center;
                                cellt2.SetCellValue(_device.tempList[dataIndex].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                            else
                            {
                                cellt2 = rowt2.CreateCell(1);
                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;

                                cellt2.SetCellValue("");
                                
                                cellt2 = rowt2.CreateCell(2);
                                if (row != start - 1)
                                    cellt2.CellStyle = TidleRedLeftt__right;
                                else
                                    cellt2.CellStyle = TidleRedLeftt__center;
                               
                                cellt2.SetCellValue(_device.tempList[dataIndex].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                        }
                        else
                        {
                            cellt2 = rowt2.CreateCell(0);
                            if (row != start - 1)
                                cellt2.CellStyle = styleLeft;
                            else
                                cellt2.CellStyle = TidleLeft;
                            cellt2.SetCellValue(" " + tempData[dataIndex].DataNamu.ToString() + " ");
                            if (_device.IsHumidity)
                            {
                                cellt2 = rowt2.CreateCell(1);
                                // The formula targets reading-sheet column C at row dataIndex + 2.
                                // That is one for the header and one because formula rows are
                                // 1-based, so entry 0 reads row 2.
                                cellt2.SetCellFormula("'" + ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataTabular"))).ToString() + "'!C" + (dataIndex + 2));
                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                                // The highlight style replaces the normal one only when the value
                                // is beyond the limits, and equality counts here. For the first
                                // and last rows of a block it uses the matching border variant.
                                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && tempData[dataIndex].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && tempData[dataIndex].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    {
                                        if (row == 0)
                                            cellt2.CellStyle = TidleRedLeftt_left_blue;
                                        else if (row == start - 1)
                                            cellt2.CellStyle = TidleRedLeftt_right_blue;
                                        else
                                            cellt2.CellStyle = TidleRedLeftt__center_blue;
                                            
                                    }
                                }


                                cellt2 = rowt2.CreateCell(2);
                                // Column D of the reading sheet holds humidity, so this cell
                                // exists only in the humidity layout.
                                cellt2.SetCellFormula("'" + ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataTabular"))).ToString() + "'!D" + (dataIndex + 2));
                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                                if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if (tempData[dataIndex].PointRH.Value >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || tempData[dataIndex].PointRH.Value <= Convert.ToDouble(_device.AlarmLowHumidityLimit))
                                    {
                                        if (row == 0)
                                            cellt2.CellStyle = TidleRedLeftt_left_blue;
                                        else if (row == start - 1)
                                            cellt2.CellStyle = TidleRedLeftt_right_blue;
                                        else
                                            cellt2.CellStyle = TidleRedLeftt__center_blue;
                                    }
                                }



                                cellt2 = rowt2.CreateCell(3);
                                if (row != start - 1)
                                    cellt2.CellStyle = styleCenter;
                                else
                                    cellt2.CellStyle = TidleCenter;
                                cellt2.SetCellValue(tempData[dataIndex].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                            else
                            {
                                cellt2 = rowt2.CreateCell(1);
                                cellt2.SetCellFormula("'" + ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataTabular"))).ToString() + "'!C" + (dataIndex + 2));


                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && tempData[dataIndex].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && tempData[dataIndex].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    {
                                        if (row == 0)
                                            cellt2.CellStyle = TidleRedLeftt_left_blue;
                                        else if (row == start - 1)
                                            cellt2.CellStyle = TidleRedLeftt_right_blue;
                                        else
                                            cellt2.CellStyle = TidleRedLeftt__center_blue;
                                    }
                                    else
                                    {
                                        if (row == start - 1)
                                            cellt2.CellStyle = TidleRight;
                                        else
                                            cellt2.CellStyle = styleRight;
                                    }
                                }
                                else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                                {
                                    if (tempData[dataIndex].PointTemp >= Convert.ToDouble(_device.A3) || tempData[dataIndex].PointTemp <= Convert.ToDouble(_device.A4))
                                    {
                                        if (row == 0)
                                            cellt2.CellStyle = TidleRedLeftt_left_blue;
                                        else if (row == start - 1)
                                            cellt2.CellStyle = TidleRedLeftt_right_blue;
                                        else
                                            cellt2.CellStyle = TidleRedLeftt__center_blue;
                                    }
                                    else
                                    {
                                        if (row == start - 1)
                                            cellt2.CellStyle = TidleRight;
                                        else
                                            cellt2.CellStyle = styleRight;
                                    }
                                }








                                cellt2 = rowt2.CreateCell(2);
                                if (row != start - 1)
                                    cellt2.CellStyle = styleCenter;
                                else
                                    cellt2.CellStyle = TidleCenter;
                                cellt2.SetCellValue(tempData[dataIndex].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));

                            }
                        }
                    }

                }

                // The right block repeats the left block's layout for entries 90 later in the
                // segment, in columns from blockIndex. It must run after the left loop, because it
                // uses GetRow on the rows that loop created.
                for (int row = 0; row < start; row++)
                {
                    // This is i*180 + 90 + row. For i = 0 and row = 0 it gives entry 90.
                    dataIndex = start + startRowIndex + row +i*start;
                    if (row == 0)
                    {
                        IRow row1 = sheet.GetRow(startRowIndex + row + i);
                        ICell cell = row1.CreateCell(blockIndex);
                        cell.CellStyle = styleHeadLeft;
                        cell.CellStyle.Alignment = HorizontalAlignment.Center;
                        cell.SetCellValue(str[0]);

                        cell = row1.CreateCell(blockIndex+1);
                        cell.CellStyle = styleHead;
                        cell.CellStyle.Alignment = HorizontalAlignment.Center;
                        cell.SetCellValue(str[1]);

                        if (_device.IsHumidity)
                        {
                            cell = row1.CreateCell(blockIndex + 2);
                            cell.CellStyle = styleHead;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                            cell.SetCellValue(str[2]);


                            cell = row1.CreateCell(blockIndex + 3);
                            cell.CellStyle = styleHeadRight;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                            cell.SetCellValue(str[3]);
                        }
                        else
                        {
                            cell = row1.CreateCell(blockIndex + 2);
                            cell.CellStyle = styleHeadRight;
                            cell.CellStyle.Alignment = HorizontalAlignment.Center;
                            cell.SetCellValue(str[2]);


                        }

                    }
                    IRow rowt2 = sheet.GetRow(startRowIndex + row + 1+i);
                    ICell cellt2 = rowt2.CreateCell(blockIndex);



                    if (dataIndex > tempData.Count - 1)
                    {

                        if (row != start - 1)
                            cellt2.CellStyle = styleLeft;
                        else
                            cellt2.CellStyle = TidleLeft;
                        cellt2.CellStyle.Alignment = HorizontalAlignment.Center;

                        cellt2 = rowt2.CreateCell(blockIndex+1);
                        if (row != start - 1)
                            cellt2.CellStyle = styleRight;
                        else
                            cellt2.CellStyle = TidleRight;
                        cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                        if (_device.IsHumidity)
                        {
                            cellt2 = rowt2.CreateCell(blockIndex+2);
                            if (row != start - 1)
                                cellt2.CellStyle = styleRight;
                            else
                                cellt2.CellStyle = TidleRight;
                            cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellt2 = rowt2.CreateCell(blockIndex+3);
                            if (row != start - 1)
                                cellt2.CellStyle = styleCenter;
                            else
                                cellt2.CellStyle = TidleCenter;
                            cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                        else
                        {
                            cellt2 = rowt2.CreateCell(blockIndex+2);
                            if (row != start - 1)
                                cellt2.CellStyle = styleCenter;
                            else
                                cellt2.CellStyle = TidleCenter;
                            cellt2.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                    }
                    else
                    {
                        if (_device.tempList[dataIndex].IsMark)
                        {
                            markNum++;
                            cellt2 = rowt2.CreateCell(blockIndex);

                            if (row != start - 1)
                                cellt2.CellStyle = TidleRedLeftt_left;
                            else
                                cellt2.CellStyle = TidleRedLeftt_mid;
                           
                            cellt2.SetCellValue("Makr" + markNum);
                            if (_device.IsHumidity)
                            {
                                cellt2 = rowt2.CreateCell(blockIndex + 1);
                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                                
                                cellt2.SetCellValue("");

                                cellt2 = rowt2.CreateCell(blockIndex + 2);
                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                                
                                cellt2.SetCellValue("");


                                cellt2 = rowt2.CreateCell(blockIndex + 3);
                                if (row != start - 1)
                                    cellt2.CellStyle = TidleRedLeftt__right;
                                else
                                    cellt2.CellStyle = TidleRedLeftt__center;
                                cellt2.SetCellValue(_device.tempList[dataIndex].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                            else
                            {
                                cellt2 = rowt2.CreateCell(blockIndex+1);
                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                               
                                cellt2.SetCellValue("");

                                cellt2 = rowt2.CreateCell(blockIndex+2);
                                if (row != start - 1)
                                    cellt2.CellStyle = TidleRedLeftt__right;
                                else
                                    cellt2.CellStyle = TidleRedLeftt__center;
                               
                                cellt2.SetCellValue(_device.tempList[dataIndex].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                        }
                        else
                        {
                            cellt2 = rowt2.CreateCell(blockIndex);
                            if (row != start - 1)
                                cellt2.CellStyle = styleLeft;
                            else
                                cellt2.CellStyle = TidleLeft;
                            cellt2.SetCellValue(" " + tempData[dataIndex].DataNamu.ToString() + " ");

                            if (_device.IsHumidity)
                            {
                                cellt2 = rowt2.CreateCell(blockIndex + 1);
                                cellt2.SetCellFormula("'" + ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataTabular"))).ToString() + "'!C" + (dataIndex + 2));
                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && tempData[dataIndex].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && tempData[dataIndex].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    {
                                        if (row == 0)
                                            cellt2.CellStyle = TidleRedLeftt_left_blue;
                                        else if (row == start - 1)
                                            cellt2.CellStyle = TidleRedLeftt_right_blue;
                                        else
                                            cellt2.CellStyle = TidleRedLeftt__center_blue;
                                    }
                                }




                                cellt2 = rowt2.CreateCell(blockIndex + 2);
                                cellt2.SetCellFormula("'" + ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataTabular"))).ToString() + "'!D" + (dataIndex + 2));

                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                                if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if (tempData[dataIndex].PointRH.Value >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || tempData[dataIndex].PointRH.Value <= Convert.ToDouble(_device.AlarmLowHumidityLimit))
                                    {
                                        if (row == 0)
                                            cellt2.CellStyle = TidleRedLeftt_left_blue;
                                        else if (row == start - 1)
                                            cellt2.CellStyle = TidleRedLeftt_right_blue;
                                        else
                                            cellt2.CellStyle = TidleRedLeftt__center_blue;
                                    }
                                }


                                cellt2 = rowt2.CreateCell(blockIndex+3);
                                if (row != start - 1)
                                    cellt2.CellStyle = styleCenter;
                                else
                                    cellt2.CellStyle = TidleCenter;
                                cellt2.SetCellValue(tempData[dataIndex].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                            }
                            else
                            {
                                cellt2 = rowt2.CreateCell(blockIndex + 1);
                                cellt2.SetCellFormula("'" + ((System.String)(DordaRelCommon.Localization.ThemResExt.GetThemeRes("ExcelReport", "strDataTabular"))).ToString() + "'!C" + (dataIndex + 2));


                                if (row != start - 1)
                                    cellt2.CellStyle = styleRight;
                                else
                                    cellt2.CellStyle = TidleRight;
                                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && tempData[dataIndex].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && tempData[dataIndex].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    {
                                        if (row == 0)
                                            cellt2.CellStyle = TidleRedLeftt_left_blue;
                                        else if (row == start - 1)
                                            cellt2.CellStyle = TidleRedLeftt_right_blue;
                                        else
                                            cellt2.CellStyle = TidleRedLeftt__center_blue;
                                    }
                                    else
                                    {
                                        if (row == start - 1)
                                            cellt2.CellStyle = TidleRight;
                                        else
                                            cellt2.CellStyle = styleRight;
                                    }
                                }
                                else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                                {
                                    if (tempData[dataIndex].PointTemp >= Convert.ToDouble(_device.A3) || tempData[dataIndex].PointTemp <= Convert.ToDouble(_device.A4))
                                    {
                                        if (row == 0)
                                            cellt2.CellStyle = TidleRedLeftt_left_blue;
                                        else if (row == start - 1)
                                            cellt2.CellStyle = TidleRedLeftt_right_blue;
                                        else
                                            cellt2.CellStyle = TidleRedLeftt__center_blue;
                                    }
                                    else
                                    {
                                        if (row == start - 1)
                                            cellt2.CellStyle = TidleRight;
                                        else
                                            cellt2.CellStyle = styleRight;
                                    }
                                }

                               

                                cellt2 = rowt2.CreateCell(blockIndex + 2);
                                if (row != start - 1)
                                    cellt2.CellStyle = styleCenter;
                                else
                                    cellt2.CellStyle = TidleCenter;
                                cellt2.SetCellValue(tempData[dataIndex].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));

                            }
                        }
                    }

                }
            }
        
        }

        /// <summary>
        /// Builds a list in the same order as tempList, with reading numbers that skip marks. It
        /// returns null for a null or empty list, and callers must not index into it then.
        /// </summary>
        private List<TempCentreData> GetDataList(ISuperDevice Device)
        {
            List<TempCentreData> _tempTabularData = new List<TempCentreData>();
            if (Device.tempList == null || Device.tempList.Count == 0) return null;

            PointKeyValue b = new PointKeyValue();
            // This sorts tempList and RHList themselves, not copies, so every later reader sees
            // the new order: earliest first, as the reading sheet lists them, so that the Channel
            // sheet's formulas point at the rows of the same readings.
            Reverser<PointKeyValue> TimeReverser = new Reverser<PointKeyValue>(b.GetType(), "PointTime", ReverserInfo.Direction.Ascending);
            Device.tempList.Sort(TimeReverser);

            if (Device.IsHumidity==true)
            {
                PointRHKeyValue RHb = new PointRHKeyValue();

                Reverser<PointRHKeyValue> RHTimeReverser = new Reverser<PointRHKeyValue>(RHb.GetType(), "PointTime", ReverserInfo.Direction.Ascending);
                Device.RHList.Sort(RHTimeReverser);
            }

            int num = 1;
            double logInterval = Convert.ToDouble(Device.LogInterval);
            for (int i=0;i<Device.tempList.Count;i++)
            {

                TempCentreData _tempCentreData = new TempCentreData();
               

                if (Device.tempList[i].IsMark)
                {
                    _tempCentreData.IsMark = true;
                    _tempCentreData.PointTime = Device.tempList[i].PointTime;
                }
                else
                {
                    // num counts only real readings, so a mark between readings 3 and 4 does not
                    // change the numbering.
                    _tempCentreData.DataNamu = num;
                    _tempCentreData.IsMark = false;
                    // This is the elapsed time from the first reading. For example, with a
                    // 300-second interval, reading 3 gets (3 − 1) * 300 = 600.
                    _tempCentreData.TimeInterval = (num - 1) * logInterval;
                    _tempCentreData.PointTime = Device.tempList[i].PointTime;
                    _tempCentreData.PointTemp = Device.tempList[i].PointTemp;
                    if (Device.IsHumidity)
                        _tempCentreData.PointRH = Device.RHList[i].PointRH;
                    num++;
                }
                _tempTabularData.Add(_tempCentreData);

            }


            return _tempTabularData;
        }

        #region ExcelЗНЗЈ

        /// <summary>
        /// Borders only the chosen sides, thin each. The base style never has borders, because
        /// false is passed to the three-argument overload.
        /// </summary>
        private HSSFCellStyle GetStyle(bool isBold, bool IsBorderBottom, bool IsBorderTop, bool IsBorderLeft, bool IsBorderRight, int colorIndex)
        {

            HSSFCellStyle cellStyle = GetStyle(isBold, false, colorIndex);

            if (IsBorderBottom)
            {
                cellStyle.BorderBottom = (NPOI.SS.UserModel.BorderStyle.Thin);
            }
            if (IsBorderTop)
            {
                cellStyle.BorderTop = (NPOI.SS.UserModel.BorderStyle.Thin);
            }
            if (IsBorderLeft)
            {
                cellStyle.BorderLeft = (NPOI.SS.UserModel.BorderStyle.Thin);
            }
            if (IsBorderRight)
            {
                cellStyle.BorderRight = (NPOI.SS.UserModel.BorderStyle.Thin);
            }

            return cellStyle;
        }

        /// <summary>
        /// Each call creates a new font and a new cell style in the workbook. Shared styles must be
        /// held in variables, and changing one changes every cell that uses it.
        /// </summary>
        private HSSFCellStyle GetStyle(bool isBold, bool isBorder, int colorIndex)
        {
            HSSFFont font = workBook.CreateFont() as HSSFFont;
            font.FontHeightInPoints = 8;
            font.FontName = "Arial Unicode MS";
            if (isBold) font.Boldweight = (short)FontBoldWeight.Bold;
            HSSFCellStyle cellStyle = workBook.CreateCellStyle() as HSSFCellStyle;
            // Index 1 keeps the default font colour and 2 sets black. Index 3 is red and 4 is
            // blue, and any other value keeps the default colour.
            switch (colorIndex)
            {

                case 2: font.Color = HSSFColor.Black.Index; break;
                case 3: font.Color = HSSFColor.Red.Index; break;
                case 4: font.Color = HSSFColor.Blue.Index; break;
                    
            }
            cellStyle.SetFont(font);

            if (isBorder)
            {
                cellStyle.BorderBottom = (NPOI.SS.UserModel.BorderStyle.Thin);
                cellStyle.BorderTop = (NPOI.SS.UserModel.BorderStyle.Thin);
                cellStyle.BorderLeft = (NPOI.SS.UserModel.BorderStyle.Thin);
                cellStyle.BorderRight = (NPOI.SS.UserModel.BorderStyle.Thin);
            }

            // Wrapping is on for every style, so long values grow the row height instead of
            // spilling into the next column.
            cellStyle.WrapText = true;
            cellStyle.VerticalAlignment = VerticalAlignment.Center;
            // Only index 1 is left-aligned. All coloured variants are centred unless a caller
            // overrides the alignment afterwards.
            if (colorIndex == 1)
                cellStyle.Alignment = HorizontalAlignment.Left;
            else
                cellStyle.Alignment = HorizontalAlignment.Center;

            return cellStyle;
        }

        #endregion
    }

}
