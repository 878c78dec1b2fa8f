/*
 * Writes a device's trip report to a plain text file, and also holds helpers that lay out NPOI
 * .xls sheets from the same device data. GenerateReport opens the target path and picks a report
 * title. It then calls ReportInfo, DeviceInformation, LoggingSummary, Tabular and Others in that
 * order, and each of them appends "label: value" lines whose labels come from the ExcelReport
 * theme resources. LoggingSummary goes on to PrimarySensor and Alarms, and to SecondarySensor for
 * humidity devices. Times on the text path are shifted into the zone from the TxtTimeZone app
 * setting, which is read once per instance. The sheet helpers share the workBook field and get
 * every cell style from GetStyle; Channel draws its rows from GetDataList, which sorts the
 * device's point lists in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using TempCentre.BLL;
using TempCentre.DeviceManage.Models;
using DordaRelCommon;
using DordaRelCommon.Localization;
using ElroTia;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Each instance serves one device and one save path. The text path reads only _device,
    /// _savePath and timeZone. The sheet helpers also use the workBook, _eventlst and RowIndex
    /// fields.
    /// </summary>
    public class TextOutput : IReportExportService
    {
        /// <summary>
        /// Events that CreateEventSheet writes, one row each, in list order and numbered by their
        /// own Index.
        /// </summary>
        private ObservableCollection<EventsModel> _eventlst;
        private ISuperDevice _device;
        /// <summary>
        /// Workbook that every sheet helper and both GetStyle overloads write into. It must be set
        /// before any of them runs, because GetStyle creates its fonts and styles on it.
        /// </summary>
        private HSSFWorkbook workBook;

        private string _savePath = string.Empty;
        /// <summary>
        /// Read from app settings when the instance is constructed. It is passed to
        /// DateTimeEx.ToSelectedTime for every time on the text path and is trimmed by
        /// GetTimeBase(bool). If the key is absent it stays null.
        /// </summary>
        private string timeZone = ConfigurationManager.AppSettings["TxtTimeZone"];
        /// <summary>
        /// Exclusive upper row bound for SetGridStyle, whose border fill starts at row 6.
        /// </summary>
        private int RowIndex = 0;

        /// <summary>
        /// Only stores the device and the path; nothing is opened or read until GenerateReport
        /// runs.
        /// </summary>
        public TextOutput(ISuperDevice device, string savePath)
        {
            _device = device;
            _savePath = savePath;
        }

        public string Title { get; set; }

        public string CurrentComment { get; set; }

        public bool IsDatalist { get; set; }

        /// <summary>
        /// Writes the whole text report and returns true, or returns false after any exception. The
        /// StreamWriter is opened with append false, so an existing file at the path is
        /// overwritten. An IOException, such as the file being held open elsewhere, shows a
        /// localized warning box; any other exception is only printed to the console. Every section
        /// runs inside the try, so an exception from a helper also returns false, and the using
        /// block still flushes the lines written before it.
        /// </summary>
        public bool GenerateReport()
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(_savePath, false))
                {
                    ReportEditor reportEditorBll = new ReportEditor();
                    // Looks up a saved report edit for this serial and trip number. When one
                    // exists, its title takes precedence over anything stored on the device.
                    var reportEditor = reportEditorBll.GetModel(_device.SerialNumber, _device.TripNumber);

                    string ReportTitle = "";
                    string strComments = "";

                    // Title rule: the saved edit's title first, then the device's PDF report title
                    // when it is neither null nor empty, otherwise serial and trip joined by an
                    // underscore, e.g. serial "123" and trip 4 give "123_4".
                    if (reportEditor != null)
                    {
                        ReportTitle = reportEditor.ReportTitle;
                        strComments = reportEditor.Comments;
                    }
                    else
                    {
                        if (_device.PDFReportTitle != "" && _device.PDFReportTitle != null)
                        {
                            ReportTitle = _device.PDFReportTitle;
                        }
                        else
                            ReportTitle = _device.SerialNumber + "_" + _device.TripNumber;
                    }
                    // The order of these calls is the order of sections in the file. Tabular's
                    // point table sits between the logging summary and the creation stamp that
                    // Others writes last.
                    ReportInfo(sw, ReportTitle);
                    DeviceInformation(sw);
                    LoggingSummary(sw);
                    Tabular(sw);
                    Others(sw);
                    sw.Close();
                }
                return true;
            }
            catch (IOException)
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "ExportError").ToString(), System.Windows.Forms.MessageBoxIcon.Warning, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        #region 表格样式

        /// <summary>
        /// 表格样式
        /// </summary>
        /// <param name="sheetSummary"></param>
        private void SetGridStyle(HSSFSheet sheetSummary)
        {
            // Gives a thin border on all four sides to empty cells in rows 6 to RowIndex−1,
            // columns 0 to 3, so blank areas of the grid still show as boxes. A single border
            // style is created and shared by every filled cell, so the workbook gains one style
            // however many cells are filled. Each cell's outcome is logged to the console.
            HSSFCellStyle cellStyle = workBook.CreateCellStyle() as HSSFCellStyle;
            cellStyle.BorderBottom = BorderStyle.Thin;
            cellStyle.BorderTop = BorderStyle.Thin;
            cellStyle.BorderLeft = BorderStyle.Thin;
            cellStyle.BorderRight = BorderStyle.Thin;

            //手动补全空单元格，以设置Border
            for (int i = 6; i < RowIndex; i++)
            {
                // Every row in the range must already exist: GetRow returns null for a missing
                // row, and the GetCell call after it would then throw.
                IRow row = sheetSummary.GetRow(i);

                for (int j = 0; j < 4; j++)
                {
                    ICell cell = row.GetCell(j);
                    //如果单元格为null，就添加单元格，添加边框样式：
                    if (cell == null)
                    {
                        ICell _cell = row.CreateCell(j);
                        _cell.CellStyle = cellStyle;
                        Console.WriteLine("row: " + i + " col: " + j + " is null");
                    }
                    else
                    {
                        // A cell whose text is blank or whitespace is recreated with CreateCell,
                        // which drops its old style, so it gets the border as well. Cells that
                        // hold text keep whatever style they already had.
                        if (string.IsNullOrWhiteSpace(cell.ToString()))
                        {
                            ICell _cell = row.CreateCell(j);
                            _cell.CellStyle = cellStyle;
                            Console.WriteLine("row: " + i + " col: " + j + " is null too!");
                        }
                        else
                            Console.WriteLine("row: " + i + " col: " + j + " is " + cell.ToString());
                    }
                }
            }
        }

        #endregion 表格样式

        #region datalist

        /// <summary>
        /// 双列数据列表
        /// </summary>
        /// <param name="workBook"></param>
        private void DoubleColDataList(HSSFWorkbook workBook)
        {
            // Adds an unnamed sheet to the given workbook and sets it up for two column groups
            // side by side, then has Channel fill it. Channel builds its styles on the workBook
            // field, so the workbook passed in must be that same object.
            HSSFSheet sheet = workBook.CreateSheet() as HSSFSheet;
            // Widths are in 1/256 of a character, so 9 * 256 is nine characters wide. A humidity
            // device has four columns per group (point, temperature, RH, time), giving columns
            // 0–7; otherwise each group has three, giving columns 0–5. These counts must match
            // Channel's index1Col of 4 or 3.
            if (_device.IsHumidity)
            {
                sheet.SetColumnWidth(0, 9 * 256);
                sheet.SetColumnWidth(1, 20 * 256);
                sheet.SetColumnWidth(2, 20 * 256);
                sheet.SetColumnWidth(3, 20 * 256);
                sheet.SetColumnWidth(4, 9 * 256);
                sheet.SetColumnWidth(5, 20 * 256);
                sheet.SetColumnWidth(6, 20 * 256);
                sheet.SetColumnWidth(7, 20 * 256);
            }
            else
            {
                sheet.SetColumnWidth(0, 9 * 256);
                sheet.SetColumnWidth(1, 20 * 256);
                sheet.SetColumnWidth(2, 20 * 256);
                sheet.SetColumnWidth(3, 9 * 256);
                sheet.SetColumnWidth(4, 20 * 256);
                sheet.SetColumnWidth(5, 20 * 256);
            }

            // Row height is in twips (1/20 point): 19 * 14 = 266, about 13.3 points.
            sheet.DefaultRowHeight = 19 * 14;

            // 通道、序号、记录点、温度/湿度、记录点、时间
            Channel(sheet);

            sheet.FitToPage = false;//调整页面大小适应
            sheet.PrintSetup.Scale = 59;   //打印缩放调整为59%（约等于70%）即A4纸打印70%时A4大小
            sheet.PrintSetup.NoColor = false; //无彩色打印设置
            sheet.PrintSetup.Landscape = false;//纵向
            sheet.PrintSetup.PaperSize = 9;//A4大小纸张
            sheet.IsPrintGridlines = false;
        }

        #endregion datalist

        /// <summary>
        /// Reads the IsMutipleTabular flag from CurrentVersion.xml in the process's current working
        /// directory, under a TempCentreInfo root element. Convert.ToBoolean accepts "True" or
        /// "False" in any letter case, and any other text throws FormatException. A missing file
        /// throws, and a missing root or child element gives a NullReferenceException. None of
        /// these exceptions is caught here.
        /// </summary>
        public static bool GetIsMutipleTabular()
        {
            bool isMutiple = false;
            string fileP = Environment.CurrentDirectory + "/CurrentVersion.xml";
            var xmlDoc = System.Xml.Linq.XDocument.Load(fileP);
            var rootElement = xmlDoc.Element("TempCentreInfo");
            isMutiple = Convert.ToBoolean(rootElement.Element("IsMutipleTabular").Value);

            return isMutiple;
        }

        #region 报告参数

        /// <summary>
        /// Writes the header lines: record ID as serial_trip, the chosen title, trip description,
        /// trip number and time base, then the section gap. Labels are localized resources, so the
        /// text before each colon depends on the current language.
        /// </summary>
        private void ReportInfo(StreamWriter sw, string ReportTitle)
        {
            string strInf = ThemResExt.GetThemeRes("ExcelReport", "strRecordID").ToString();
            strInf += ": " + _device.SerialNumber + "_" + _device.TripNumber;
            sw.WriteLine(strInf);

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strReportTitle").ToString();
            strInf += ": " + ReportTitle;
            sw.WriteLine(strInf);

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strTripDescription").ToString();
            strInf += ": " + _device.Description;
            sw.WriteLine(strInf);

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strTripNumber").ToString();
            strInf += ": " + _device.TripNumber;
            sw.WriteLine(strInf);

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strTimeBase").ToString();
            // Uses the same timeZone setting that later sections pass to ToSelectedTime, not the
            // machine's own offset.
            string timeBase = GetTimeBase(true);
            strInf += ": " + timeBase;
            sw.WriteLine(strInf);

            // WriteLine("\t") is used throughout as the section break. It writes a tab followed by
            // a newline, so the separator line is not truly empty.
            sw.WriteLine("\t");
        }

        /// <summary>
        /// Builds a time-base label from this machine's current UTC offset, not from the configured
        /// zone; CreateEventSheet puts it in its date-time header. The result is "GMT", the signed
        /// offset, "DST" when local daylight saving is in effect now, and then the current user's
        /// date-time pattern. For example, an offset of +5:30 gives "GMT+05:30" and −5:00 gives
        /// "GMT-05:00".
        /// </summary>
        private string GetTimeBase()
        {
            string strTimeBase = string.Empty;
            int h = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
            int m = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes;
            string strTiemBase = string.Empty;
            // Only a non-negative hour gets an explicit plus sign. A negative hour already prints
            // its minus through the "00" format, e.g. −5 becomes "-05".
            if (h >= 0)
            {
                strTiemBase = string.Format("+{0}", h.ToString("00"));
            }
            else
            {
                strTiemBase = h.ToString("00");
            }
            // TimeSpan.Minutes carries the sign of the whole offset, so the minutes part is added
            // when it is zero or positive, e.g. +5:30 adds ":30" and +8:00 adds ":00".
            if (m >= 0)
            {
                strTiemBase = strTiemBase + ":" + string.Format("{0}", m.ToString("00"));
            }
            // Placeholders are ordered {0} zone, {2} DST mark, {1} pattern. With no daylight
            // saving the mark is empty, so two spaces separate the zone from the pattern.
            strTimeBase = string.Format("GMT{0} {2} {1}", strTiemBase, GlobalCommon.GetCurrentUserProfile().DateTimeFormator, TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? "DST" : "");
            return strTimeBase;
        }

        /// <summary>
        /// Builds the same "GMT…" label as GetTimeBase() but from the TxtTimeZone setting. The last
        /// three characters of the setting are dropped, e.g. "08:00" becomes "08" and then "+08". A
        /// setting shorter than three characters throws ArgumentOutOfRangeException and a missing
        /// one throws NullReferenceException, and either makes GenerateReport return false.
        /// </summary>
        private string GetTimeBase(bool isSelected)
        {
            string strTimeBase = string.Empty;
            string tz = timeZone.Substring(0, timeZone.Length - 3);
            // A "+" is added when the setting carries no sign of its own. Negative settings are
            // written with the sign they already carry.
            if (!timeZone.StartsWith("-") && !timeZone.StartsWith("+"))
            {
                tz = "+" + tz;
            }
            // The DST mark follows the local machine's daylight-saving state, not the configured
            // zone, so it can appear or not independently of the offset shown.
            strTimeBase = string.Format("GMT{0} {2} {1}", tz, GlobalCommon.GetCurrentUserProfile().DateTimeFormator, TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? "DST" : "");
            return strTimeBase;
        }

        #endregion 报告参数

        #region 设备信息页

        /// <summary>
        /// 设备信息页
        /// </summary>
        /// <param name="sw"></param>
        private void DeviceInformation(StreamWriter sw)
        {
            // Writes the device block: name, serial, firmware and current state, a gap, then
            // logging interval, cycle, mode, start mode, start condition and, in one case, a
            // stop-button line. Labels come from the ExcelReport resources; start-mode names come
            // from the ShowDevice resources.
            object objLblDevice = ThemResExt.GetThemeRes("ExcelReport", "strDeviceInformation");
            string strInf = ThemResExt.GetThemeRes("ExcelReport", "strDevice").ToString();
            strInf += ": " + _device.DeviceName;
            sw.WriteLine(strInf);

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strSN").ToString();
            strInf += ": " + _device.SerialNumber;
            sw.WriteLine(strInf);

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strFirmware").ToString();
            strInf += ": " + _device.FirmwareVersion;
            sw.WriteLine(strInf);

            string strStatus = "";
            // A stop reason is added in brackets only when the device is in its stopped state:
            // Stopped for new-type devices, USBStop for the others. For example, a status "S" with
            // reason "R" is written "S[R]". In every other state the status is written alone.
            if (_device.IsNewDevice)
            {
                if (_device.RunStatus == DeviceStatus.Stopped)
                {
                    if (_device.StopReasonString != "")
                        strStatus = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                    else
                        strStatus = _device.CurrentStatus;
                }
                else
                {
                    strStatus = _device.CurrentStatus;
                }
            }
            else
            {
                if (_device.RunStatus == DeviceStatus.USBStop)
                {
                    if (_device.StopReasonString != "")
                        strStatus = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                    else
                        strStatus = _device.CurrentStatus;
                }
                else
                {
                    strStatus = _device.CurrentStatus;
                }
            }

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strCurrentState").ToString();
            strInf += ": " + strStatus;
            sw.WriteLine(strInf);
            sw.WriteLine("\t");

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strConfiguration").ToString();

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strLoggingInterval").ToString();
            // LogInterval is formatted by ConvertSencondToFormmatedTime; LogCycle and strRunMode
            // are written as they come.
            strInf += ": " + DordaRelHelper.ConvertSencondToFormmatedTime(_device.LogInterval);
            sw.WriteLine(strInf);

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strLoggingCycle").ToString();
            strInf += ": " + _device.LogCycle;
            sw.WriteLine(strInf);

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strLoggingMode").ToString();
            strInf += ": " + _device.strRunMode;
            sw.WriteLine(strInf);

            string startMode = "";
            // StartModel is matched against three exact English strings, and any other value
            // leaves the start mode empty. When RepeatStartFlag is non-zero, the repeat-start
            // reason is appended directly with no separator.
            if (_device.StartModel == "Manual Start")
            {
                startMode = ThemResExt.GetThemeRes("ShowDevice", "ManualStart").ToString();
            }
            else if (_device.StartModel == "Auto Start")
            {
                startMode = ThemResExt.GetThemeRes("ShowDevice", "AutoStart").ToString();
            }
            else if (_device.StartModel == "Temperature Start")
            {
                startMode = ThemResExt.GetThemeRes("ShowDevice", "TemperatureStart").ToString();
            }
            if (_device.RepeatStartFlag != 0)
                startMode += _device.RepeatStartReason;

            strInf = ThemResExt.GetThemeRes("ExcelReport", "strStartMode").ToString();
            strInf += ": " + startMode;
            sw.WriteLine(strInf);

            // A manual start labels the next line as a start delay; every other mode labels it as
            // a start condition. The value is picked by the same StartModel test just below.
            if (_device.StartModel == "Manual Start")
                strInf = ThemResExt.GetThemeRes("ExcelReport", "strStartDelay").ToString();
            else
            {
                strInf = ThemResExt.GetThemeRes("ExcelReport", "strStartCondition").ToString();
            }

            string startCondition = "";
            if (_device.StartModel == "Manual Start")
            {
                startCondition = _device.LogStartDelay;
            }
            else if (_device.StartModel == "Auto Start")
            {
                // Auto start shows the configured start time shifted into the configured zone and
                // formatted with the global profile's pattern.
                startCondition = DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(_device.StartConditionTime, timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
            }
            else if (_device.StartModel == "Temperature Start")
            {
                // "Over" gives "T ≧ x°U" and "Under" gives "T ≦ y°U". Any other value gives a
                // range with OverTemperature first, e.g. values formatted as 2 and 8 in C give
                // "2°C≦T≦8°C". GtLtSymbolFun is not applied to this line, so these signs are kept.
                if (_device.StartConditionTemp == "Over")
                {
                    startCondition = " T ≧" + DordaRelHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                }
                else if (_device.StartConditionTemp == "Under")
                {
                    startCondition = " T ≦ " + DordaRelHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                }
                else
                {
                    startCondition = string.Format("{0}°{1}≦T≦{2}°{1}", DordaRelHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit, DordaRelHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol));
                }
            }

            strInf = strInf + ": " + startCondition;
            sw.WriteLine(strInf);

            // The stop-button line is written only when DisableButtonStop is 0, and it then reads
            // as disabled; for any other value no line appears.
            if (_device.DisableButtonStop == 0)
            {
                strInf = ThemResExt.GetThemeRes("ExcelReport", "strStopButton").ToString();
                strInf = strInf + ": " + ThemResExt.GetThemeRes("ExcelReport", "strDisabled").ToString();
                sw.WriteLine(strInf);
            }
        }

        #endregion 设备信息页

        #region 记录信息页

        /// <summary>
        /// Creates row rowIndex, replacing any row already at that index, and fills it according to
        /// type. Type 0 writes key in bold in column 0; type 1 writes key in bold in column 1; type
        /// 2 writes key in column 2 and value in column 3, without bold. value is used only for
        /// type 2, and any other type leaves one unstyled empty cell in column 0. Each call adds
        /// new styles through GetStyle.
        /// </summary>
        private void AddCellContent(HSSFSheet sheet, int rowIndex, object key, string value, int type)
        {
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
            }
        }

        /// <summary>
        /// Fills a sheet with the event list: a header in row 0, then one row per event starting at
        /// row 1. Pro mode adds a User column at index 2 and moves the date-time column to 3. Each
        /// header cell gets its own style from GetStyle, so setting Alignment through
        /// cell.CellStyle affects only that cell.
        /// </summary>
        private void CreateEventSheet(HSSFSheet sheet)
        {
            IRow row = null;
            ICell cell = null;

            row = sheet.CreateRow(0);
            cell = row.CreateCell(0);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            cell.SetCellValue(ThemResExt.GetThemeRes("Event", "PoundSign").ToString());
            cell = row.CreateCell(1);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            cell.SetCellValue(ThemResExt.GetThemeRes("Event", "Description").ToString());

            int tempI = 2;
            if (GlobalCommon.isPro)
            {
                cell = row.CreateCell(2);
                cell.CellStyle = GetStyle(false, true, 1);
                cell.CellStyle.Alignment = HorizontalAlignment.Center;
                cell.SetCellValue(ThemResExt.GetThemeRes("Event", "User").ToString());
                tempI++;
            }
            cell = row.CreateCell(tempI);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Center;
            // The date-time header carries the machine's time base from GetTimeBase() below the
            // label, separated by "\n\r"; the style's WrapText lets the break show inside the
            // cell.
            cell.SetCellValue(ThemResExt.GetThemeRes("Event", "DateTime").ToString() + "\n\r" + GetTimeBase());

            // A single centered style is shared by all event cells, so the data rows add just one
            // style to the workbook however many events there are.
            HSSFCellStyle cellStyle = GetStyle(false, true, 1);
            cellStyle.Alignment = HorizontalAlignment.Center;
            int tag = 1;
            for (int i = 0; i < _eventlst.Count(); i++)
            {
                row = sheet.CreateRow(i + tag);
                cell = row.CreateCell(0);
                cell.CellStyle = cellStyle;
                cell.SetCellValue(_eventlst[i].Index);

                cell = row.CreateCell(1);
                cell.CellStyle = cellStyle;
                cell.SetCellValue(_eventlst[i].EventDesc);

                // In pro mode the User cell holds the currently logged-in user as "account(full
                // name)". It is the same value on every row, not a per-event user.
                if (GlobalCommon.isPro)
                {
                    cell = row.CreateCell(2);
                    cell.CellStyle = cellStyle;
                    cell.SetCellValue(string.Format("{0}({1})", GlobalCommon.User.Account, GlobalCommon.User.FullName));

                    cell = row.CreateCell(3);
                    cell.CellStyle = cellStyle;
                    cell.SetCellValue(_eventlst[i].StampTimeStr);
                }
                else
                {
                    cell = row.CreateCell(2);
                    cell.CellStyle = cellStyle;
                    cell.SetCellValue(_eventlst[i].StampTimeStr);
                }
            }
        }

        #endregion 记录信息页

        #region LoggingSummary

        /// <summary>
        /// 记录信息页
        /// </summary>
        /// <param name="sw"></param>
        private void LoggingSummary(StreamWriter sw)
        {
            // Writes a gap, start and stop times, the data-point count and trip length, then the
            // primary sensor block, which includes its alarms. For humidity devices it then writes
            // another gap and the secondary sensor block. Start and stop come from the device's
            // points object, shifted into the configured zone.
            object obj = ThemResExt.GetThemeRes("ExcelReport", "strSummary");

            obj = ThemResExt.GetThemeRes("ExcelReport", "strLoggingSummary");
            string str;
            sw.WriteLine("\t");
            str = ThemResExt.GetThemeRes("ExcelReport", "strStartTime") + ": " + DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(_device.points.StartTime, timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
            sw.WriteLine(str);

            str = ThemResExt.GetThemeRes("ExcelReport", "strStopTime") + ": " + DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(_device.points.EndTime, timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
            sw.WriteLine(str);

            // The count is CH1DataPoints as reported by the device, not a count of tempList, so it
            // can differ from the number of lines Tabular writes.
            str = ThemResExt.GetThemeRes("ExcelReport", "strDataPoints") + ": " + _device.CH1DataPoints.ToString();
            sw.WriteLine(str);

            str = ThemResExt.GetThemeRes("ExcelReport", "strTripLength") + ": " + _device.TripLength;
            sw.WriteLine(str);

            PrimarySensor(sw);
            if (_device.IsHumidity)
            {
                sw.WriteLine("\t");
                SecondarySensor(sw);
            }
        }

        /// <summary>
        /// 主通道信息
        /// </summary>
        /// <param name="sw"></param>
        private void PrimarySensor(StreamWriter sw)
        {
            // Writes the temperature heading; max and min with their times; the average; and,
            // unless RunMode is 2, MKT. It then writes a gap and the alarm blocks from Alarms, so
            // temperature alarms come before any humidity section. Max and min use the
            // SetTempTimeFormat overload that takes the zone. Average and MKT use the one without
            // a zone and get "°" plus the unit appended here.
            sw.WriteLine("\t");
            string num = string.Format("{0} {1}", ThemResExt.GetThemeRes("ExcelReport", "strPrimarySensor").ToString(), ThemResExt.GetThemeRes("ExcelReport", "strTemperature").ToString());
            sw.WriteLine(num);

            string ret = ThemResExt.GetThemeRes("ExcelReport", "strTMax") + ": " + DordaRelHelper.SetTempTimeFormat(_device.HighestC, GlobalCommon.GlobalProfile.DateTimeFormator, timeZone, GlobalCommon.GlobalProfile.symbol);
            // Every '@' in the formatted max line is turned into a space before writing; the min
            // line gets the same treatment.
            ret = ret.Replace('@', ' ');
            sw.WriteLine(ret);

            ret = ThemResExt.GetThemeRes("ExcelReport", "strTMin") + ": " + DordaRelHelper.SetTempTimeFormat(_device.LowestC, GlobalCommon.GlobalProfile.DateTimeFormator, timeZone, GlobalCommon.GlobalProfile.symbol);
            ret = ret.Replace('@', ' ');
            sw.WriteLine(ret);

            ret = ThemResExt.GetThemeRes("ExcelReport", "strTAverage") + ": " + DordaRelHelper.SetTempTimeFormat(_device.AverageC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
            sw.WriteLine(ret);

            if (_device.RunMode != 2)
            {
                ret = ThemResExt.GetThemeRes("ExcelReport", "strMKT") + ": " + DordaRelHelper.SetTempTimeFormat(_device.MKT, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit;
                sw.WriteLine(ret);
            }

            sw.WriteLine("\t");
            Alarms(sw);
        }

        /// <summary>
        /// 第二个测量指标的结果指标
        /// </summary>
        /// <param name="sw"></param>
        private void SecondarySensor(StreamWriter sw)
        {
            // Writes the humidity heading, max, min and average, then a gap and the high and low
            // humidity alarm blocks. Each alarm block appears only when its limit string is
            // neither null nor empty, and each ends with its own gap.
            string num = string.Format("{0} {1}", ThemResExt.GetThemeRes("ExcelReport", "strSecondarySensor").ToString(), ThemResExt.GetThemeRes("ExcelReport", "strRelativeHumidity").ToString());
            sw.WriteLine(num);

            string ret = ThemResExt.GetThemeRes("ExcelReport", "strHMax") + ": " + DordaRelHelper.SetTempTimeFormat(_device.HighestH, GlobalCommon.GlobalProfile.DateTimeFormator, timeZone, GlobalCommon.GlobalProfile.symbol);
            ret = ret.Replace('@', ' ');
            sw.WriteLine(ret);

            ret = ThemResExt.GetThemeRes("ExcelReport", "strHMin") + ": " + DordaRelHelper.SetTempTimeFormat(_device.LowestH, GlobalCommon.GlobalProfile.DateTimeFormator, timeZone, GlobalCommon.GlobalProfile.symbol);
            ret = ret.Replace('@', ' ');
            sw.WriteLine(ret);

            // Average humidity is formatted through SetSymbol and gets "%" appended, unlike the
            // temperature average, which uses SetTempTimeFormat.
            ret = ThemResExt.GetThemeRes("ExcelReport", "strHAverage") + ": " + DordaRelHelper.SetSymbol(_device.AverageH, false, GlobalCommon.GlobalProfile.symbol) + "%";
            sw.WriteLine(ret);

            //高湿报警
            sw.WriteLine("\t");
            if (_device.IsHumidity)
            {
                string temp = string.Empty;
                if (!string.IsNullOrEmpty(_device.AlarmHighHumidityLimit))
                {
                    ret = ThemResExt.GetThemeRes("ExcelReport", "strHigh").ToString();
                    // The comparison word comes from the strGrantThan resource. GtLtSymbolFun may
                    // then turn inclusive marks anywhere in that line into strict ones.
                    ret = ret + ": " + string.Format("{0} {1} {2}", ThemResExt.GetThemeRes("ExcelReport", "strGrantThan").ToString(), DordaRelHelper.SetSymbol(_device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol), "%");

                    GtLtSymbolFun(ref ret, _device);

                    sw.WriteLine(ret);

                    // The delay is written as stored, with the alarm type name from
                    // ReportDataGenerator.strAlarmType in parentheses after it.
                    ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", _device.AlarmHighHumidityDelay, ReportDataGenerator.strAlarmType(_device.HighHumidityAlarmType));
                    sw.WriteLine(ret);

                    // When tempList is empty, the event count, total time and status are each
                    // written with an empty value, leaving just the label and colon.
                    ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighHumidityAlarmEvents.ToString());
                    sw.WriteLine(ret);

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighHumidityAlarmTotalTimeAbove);
                    sw.WriteLine(ret);

                    temp = string.Empty;
                    // First-triggered is written only when the stored string has non-whitespace
                    // text. Convert.ToDateTime parses it with the current culture.
                    // DateTime.MinValue is shown as empty; any other time is shifted into the
                    // configured zone. An unparsable string throws FormatException, which makes
                    // GenerateReport return false.
                    if (!string.IsNullOrWhiteSpace(_device.HighHumidityAlarmFirstTrigged))
                    {
                        temp = Convert.ToDateTime(_device.HighHumidityAlarmFirstTrigged) == DateTime.MinValue ? string.Empty
                        : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.HighHumidityAlarmFirstTrigged), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                        sw.WriteLine(ret);
                    }

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmHighHumidityStatus));
                    sw.WriteLine(ret);
                    sw.WriteLine("\t");
                }

                //低湿报警
                if (!string.IsNullOrEmpty(_device.AlarmLowHumidityLimit))
                {
                    ret = ThemResExt.GetThemeRes("ExcelReport", "strLow").ToString();
                    ret = ret + ": " + string.Format("{0} {1} {2}", ThemResExt.GetThemeRes("ExcelReport", "strLessThan").ToString(), DordaRelHelper.SetSymbol(_device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol), "%");

                    GtLtSymbolFun(ref ret, _device);

                    sw.WriteLine(ret);

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", _device.AlarmLowHumidityDelay, ReportDataGenerator.strAlarmType(_device.LowHumidityAlarmType));
                    sw.WriteLine(ret);

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowHumidityAlarmEvents.ToString());
                    sw.WriteLine(ret);

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowHumidityAlarmTotalTimeBelow);
                    sw.WriteLine(ret);

                    temp = string.Empty;
                    if (!string.IsNullOrWhiteSpace(_device.LowHumidityAlarmFirstTrigged))
                    {
                        temp = Convert.ToDateTime(_device.LowHumidityAlarmFirstTrigged) == DateTime.MinValue ? string.Empty
                        : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.LowHumidityAlarmFirstTrigged), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                        sw.WriteLine(ret);
                    }

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmLowHumidityStatus));
                    sw.WriteLine(ret);
                    sw.WriteLine("\t");
                }
            }
        }

        /// <summary>
        /// 报警信息 --sw方式
        /// </summary>
        /// <param name="sw"></param>
        private void Alarms(StreamWriter sw)
        {
            // Writes the primary channel's alarm blocks; Off writes nothing to the file. HighLow
            // writes a high and a low block, each only when its limit is set. Multiple writes A1
            // and A2 when set, A3 and A4 always, then A5 and L3 when set; A1–A3 use greater-than
            // wording and A4, A5 and L3 less-than wording. Each block writes its limit, delay with
            // type, event count, total time, optional first-triggered time and status, then a gap.
            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Off)
            {
                Console.WriteLine("no alarm");
            }
            else
            {
                string ret = string.Empty;
                string temp = string.Empty;
                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {
                    string num = string.Format("{0} {1}", ThemResExt.GetThemeRes("ExcelReport", "strPrimarySensor").ToString(), ThemResExt.GetThemeRes("ExcelReport", "strTemperature").ToString());
                    if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit))
                    {
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strHigh").ToString();
                        ret = ret + ": " + string.Format("{0} {1}°{2}", ThemResExt.GetThemeRes("ExcelReport", "strGrantThan").ToString(), DordaRelHelper.SetSymbol(_device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit);

                        GtLtSymbolFun(ref ret, _device);

                        sw.WriteLine(ret);

                        // HighLow delays are written as stored, while the Multiple branch passes
                        // each delay through ConvertSencondToFormmatedTime first.
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", _device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(_device.HighTemperatureAlarmType));
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighTemperatureAlarmEvents.ToString());
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighTemperatureAlarmTotalTimeAbove);
                        sw.WriteLine(ret);

                        if (!string.IsNullOrWhiteSpace(_device.HighTemperatureAlarmFirstTrigged))
                        {
                            temp = Convert.ToDateTime(_device.HighTemperatureAlarmFirstTrigged) == DateTime.MinValue ? string.Empty
                               : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.HighTemperatureAlarmFirstTrigged), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                            ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                            sw.WriteLine(ret);
                        }

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmHighTemperatureStatus));
                        sw.WriteLine(ret);
                        sw.WriteLine("\t");
                    }

                    if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit))
                    {
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strLow").ToString();
                        ret = ret + ": " + string.Format("{0} {1}°{2}", ThemResExt.GetThemeRes("ExcelReport", "strLessThan").ToString(), DordaRelHelper.SetSymbol(_device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit);

                        GtLtSymbolFun(ref ret, _device);

                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", _device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(_device.LowTemperatureAlarmType));
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowTemperatureAlarmEvents.ToString());
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowTemperatureAlarmTotalTimeBelow);
                        sw.WriteLine(ret);

                        temp = string.Empty;
                        if (!string.IsNullOrWhiteSpace(_device.LowTemperatureAlarmFirstTrigged))
                        {
                            temp = Convert.ToDateTime(_device.LowTemperatureAlarmFirstTrigged) == DateTime.MinValue ? string.Empty
                              : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.LowTemperatureAlarmFirstTrigged), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                            ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                            sw.WriteLine(ret);
                        }

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmLowTemperatureStatus));
                        sw.WriteLine(ret);
                        sw.WriteLine("\t");
                    }
                }
                else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                {
                    string num = string.Format("{0} {1}", ThemResExt.GetThemeRes("ExcelReport", "strPrimarySensor").ToString(), ThemResExt.GetThemeRes("ExcelReport", "strTemperature").ToString());

                    if (!string.IsNullOrEmpty(_device.A1))
                    {
                        ret = string.Format(ThemResExt.GetThemeRes("ExcelReport", "strA1").ToString());
                        ret = ret + ": " + string.Format("{0} {1}°{2}", ThemResExt.GetThemeRes("ExcelReport", "strGrantThan").ToString(), DordaRelHelper.SetSymbol(_device.A1, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit);

                        GtLtSymbolFun(ref ret, _device);

                        sw.WriteLine(ret);
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA1));
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA1.ToString());
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA1);
                        sw.WriteLine(ret);

                        temp = string.Empty;
                        if (!string.IsNullOrWhiteSpace(_device.AlarmA1First))
                        {
                            temp = Convert.ToDateTime(_device.AlarmA1First) == DateTime.MinValue ? string.Empty
                              : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.AlarmA1First), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                            ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                            sw.WriteLine(ret);
                        }

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA1Status));
                        sw.WriteLine(ret);
                        sw.WriteLine("\t");
                    }

                    if (!string.IsNullOrEmpty(_device.A2))
                    {
                        ret = string.Format(ThemResExt.GetThemeRes("ExcelReport", "strA2").ToString());
                        ret = ret + ": " + string.Format("{0} {1}°{2}", ThemResExt.GetThemeRes("ExcelReport", "strGrantThan").ToString(), DordaRelHelper.SetSymbol(_device.A2, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit);
                        GtLtSymbolFun(ref ret, _device);
                        sw.WriteLine(ret);
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA2));
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA2.ToString());
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA2);
                        sw.WriteLine(ret);

                        temp = string.Empty;
                        // From A2 onward, first-triggered is checked only against "", so a null
                        // string reaches Convert.ToDateTime. That returns DateTime.MinValue for
                        // null, so the line is still written, with an empty value.
                        if (_device.AlarmA2First != "")
                        {
                            temp = Convert.ToDateTime(_device.AlarmA2First) == DateTime.MinValue ? string.Empty
                             : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.AlarmA2First), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                            ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                            sw.WriteLine(ret);
                        }

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA2Status));
                        sw.WriteLine(ret);
                        sw.WriteLine("\t");
                    }

                    // A3 and A4 are written even when their strings are empty. GtLtEqualFun and
                    // Channel also read these two limits without checking whether they are empty.
                    ret = string.Format(ThemResExt.GetThemeRes("ExcelReport", "strA3").ToString());
                    ret = ret + ": " + string.Format("{0} {1}°{2}", ThemResExt.GetThemeRes("ExcelReport", "strGrantThan").ToString(), DordaRelHelper.SetSymbol(_device.A3, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit);

                    GtLtSymbolFun(ref ret, _device);

                    sw.WriteLine(ret);
                    ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA3));
                    sw.WriteLine(ret);

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA3.ToString());
                    sw.WriteLine(ret);

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA3);
                    sw.WriteLine(ret);

                    temp = string.Empty;
                    if (_device.AlarmA3First != "")
                    {
                        temp = Convert.ToDateTime(_device.AlarmA3First) == DateTime.MinValue ? string.Empty
                             : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.AlarmA3First), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                        sw.WriteLine(ret);
                    }

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA3Status));
                    sw.WriteLine(ret);
                    sw.WriteLine("\t");

                    ret = string.Format(ThemResExt.GetThemeRes("ExcelReport", "strA4").ToString());
                    ret = ret + ": " + string.Format("{0} {1}°{2}", ThemResExt.GetThemeRes("ExcelReport", "strLessThan").ToString(), DordaRelHelper.SetSymbol(_device.A4, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit);

                    GtLtSymbolFun(ref ret, _device);

                    sw.WriteLine(ret);
                    ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA4));
                    sw.WriteLine(ret);

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA4.ToString());
                    sw.WriteLine(ret);

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA4);
                    sw.WriteLine(ret);
                    temp = string.Empty;
                    if (_device.AlarmA4First != "")
                    {
                        temp = Convert.ToDateTime(_device.AlarmA4First) == DateTime.MinValue ? string.Empty
                            : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.AlarmA4First), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                        sw.WriteLine(ret);
                    }

                    ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA4Status));
                    sw.WriteLine(ret);
                    sw.WriteLine("\t");

                    if (!string.IsNullOrEmpty(_device.A5))
                    {
                        ret = string.Format(ThemResExt.GetThemeRes("ExcelReport", "strA5").ToString());
                        ret = ret + ": " + string.Format("{0} {1}°{2}", ThemResExt.GetThemeRes("ExcelReport", "strLessThan").ToString(), DordaRelHelper.SetSymbol(_device.A5, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit);

                        GtLtSymbolFun(ref ret, _device);

                        sw.WriteLine(ret);
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA5));
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA5.ToString());
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA5);
                        sw.WriteLine(ret);

                        temp = string.Empty;
                        if (_device.AlarmA5First != "")
                        {
                            temp = Convert.ToDateTime(_device.AlarmA5First) == DateTime.MinValue ? string.Empty
                                : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.AlarmA5First), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                            ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                            sw.WriteLine(ret);
                        }

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmA5Status));
                        sw.WriteLine(ret);
                        sw.WriteLine("\t");
                    }

                    if (!string.IsNullOrEmpty(_device.L3))
                    {
                        ret = string.Format(ThemResExt.GetThemeRes("ExcelReport", "strL3").ToString());
                        ret = ret + ": " + string.Format("{0} {1}°{2}", ThemResExt.GetThemeRes("ExcelReport", "strLessThan").ToString(), DordaRelHelper.SetSymbol(_device.L3, true, GlobalCommon.GlobalProfile.symbol), _device.TempUnit);

                        GtLtSymbolFun(ref ret, _device);

                        sw.WriteLine(ret);
                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmDelay") + ": " + string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayL3.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeL3));
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strViolationEvents") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumL3.ToString());
                        sw.WriteLine(ret);

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strTotalTime") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeL3);
                        sw.WriteLine(ret);

                        temp = string.Empty;
                        if (_device.AlarmL3First != "")
                        {
                            temp = Convert.ToDateTime(_device.AlarmL3First) == DateTime.MinValue ? string.Empty
                                : DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(Convert.ToDateTime(_device.AlarmL3First), timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                            ret = ThemResExt.GetThemeRes("ExcelReport", "strFirstTriggered") + ": " + temp;
                            sw.WriteLine(ret);
                        }

                        ret = ThemResExt.GetThemeRes("ExcelReport", "strAlarmStatus") + ": " + string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : ReportDataGenerator.GetAlarmStatus(_device.AlarmL3Status));
                        sw.WriteLine(ret);
                        sw.WriteLine("\t");
                    }
                }
            }
        }

        /// <summary>
        /// 根据客户参数来判断是否替换符号大小于
        /// </summary>
        /// <param name="cell">含大小于符号的字符串</param>
        /// <param name="_device"></param>
        private void GtLtSymbolFun(ref string cell, ISuperDevice _device)
        {
            // When GlobalCommon.ifReplaceGtSymbol is true for the device, inclusive comparison
            // marks in the given line become strict ones: ">=" and "≧" become ">", and "<=" and
            // "≦" become "<". The line is changed through ref, so callers write the rewritten
            // text. GtLtEqualFun switches from inclusive to strict comparisons on the same
            // setting.
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                cell = cell.Replace(">=", ">");
                cell = cell.Replace("<=", "<");
                cell = cell.Replace("≧", ">");
                cell = cell.Replace("≦", "<");
            }
        }

        /// <summary>
        /// 报警状态
        /// </summary>
        /// <param name="sheet"></param>
        private void AlarmStatus(HSSFSheet sheet)
        {
            // Writes the overall alarm status into cell F1 (row 0, column 5) and any error codes
            // into F2. Rows 0 and 1 must already exist, because GetRow returns null for a missing
            // row. A status of "ok" in any case shows "OK", and any other non-empty status shows
            // "Alarm"; a null or empty status leaves the cell blank and adds no picture.
            IRow row = sheet.GetRow(0);
            // Row height is in twips, so 300 is 15 points.
            row.Height = 300;

            ICell cell = sheet.GetRow(0).CreateCell(5);
            cell.CellStyle = GetStyle(true, false, 1);
            cell.CellStyle.Alignment = HorizontalAlignment.Right;
            // A new 12-point bold Arial font replaces the font GetStyle put on this cell's style.
            HSSFFont font = workBook.CreateFont() as HSSFFont;
            font.FontHeightInPoints = 12;
            font.Boldweight = (short)FontBoldWeight.Bold;
            font.FontName = "Arial";
            cell.CellStyle.SetFont(font);
            if (_device.AlarmStatus == "" || _device.AlarmStatus == null)
            {
                cell.SetCellValue("");
            }
            else
            {
                if (_device.AlarmStatus.ToLower().Equals("ok"))
                    cell.SetCellValue("OK");
                else
                {
                    cell.SetCellValue("Alarm");
                }
                // The cross image is chosen only when the status is "alarm" in any letter case;
                // every other non-empty status gets the Report_ok image, even when the cell text
                // reads "Alarm".
                Uri uriImg = new Uri(_device.AlarmStatus.ToLower().Equals("alarm") ? "/Images/Report_cross.jpg" : "/Images/Report_ok.jpg", UriKind.Relative);
                System.Windows.Resources.StreamResourceInfo streamInfo = System.Windows.Application.GetResourceStream(uriImg);
                byte[] bytes = new byte[streamInfo.Stream.Length];
                streamInfo.Stream.Read(bytes, 0, bytes.Length);
                int inde = workBook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
                IDrawing patriarch = sheet.CreateDrawingPatriarch();
                // Anchor arguments are dx1, dy1, dx2, dy2, col1, row1, col2, row2. Starting and
                // ending in column 5 of row 0 keeps the picture within F1, spanning offsets (0,0)
                // to (120,230).
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 120, 230, 5, (short)0, 5, 0);
                NPOI.SS.UserModel.IPicture pict = patriarch.CreatePicture(anchor, inde);
            }

            if (_device.ErrorCodes != "" && _device.ErrorCodes != null)
            {
                row = sheet.GetRow(1);
                cell = row.CreateCell(5);
                // colorIndex 3 gives the error codes red text.
                cell.CellStyle = GetStyle(true, false, 3);
                cell.CellStyle.Alignment = HorizontalAlignment.Center;
                cell.SetCellValue(_device.ErrorCodes);
            }
        }

        /// <summary>
        /// Comments小表格
        /// </summary>
        /// <param name="sheet"></param>
        private void Comments(HSSFSheet sheet, string strComments)
        {
            // Draws a bordered comments box with the label in D4 and the text in D5, merged across
            // D5:F7 (rows 4–6, columns 3–5, zero-based). Rows 3 to 6 must already exist. A merged
            // region is drawn with the borders of its underlying cells, so each edge cell gets a
            // bordered style; E6, the only inner cell, is left unstyled.
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(4, 6, 3, 5));
            IRow row = sheet.GetRow(3);
            ICell cell = row.CreateCell(3);
            cell.CellStyle = GetStyle(true, false, 1);
            cell.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strComments").ToString());

            row = sheet.GetRow(4);
            cell = row.CreateCell(3);
            cell.CellStyle = GetStyle(false, true, 1);
            cell.SetCellValue(strComments);

            cell = row.CreateCell(4);
            cell.CellStyle = GetStyle(false, true, 1);
            cell = row.CreateCell(5);
            cell.CellStyle = GetStyle(false, true, 1);

            row = sheet.GetRow(5);
            cell = row.CreateCell(3);
            cell.CellStyle = GetStyle(false, true, 1);
            cell = row.CreateCell(5);
            cell.CellStyle = GetStyle(false, true, 1);

            row = sheet.GetRow(6);
            cell = row.CreateCell(3);
            cell.CellStyle = GetStyle(false, true, 1);
            cell = row.CreateCell(4);
            cell.CellStyle = GetStyle(false, true, 1);
            cell = row.CreateCell(5);
            cell.CellStyle = GetStyle(false, true, 1);
        }

        /// <summary>
        /// 其他信息
        /// </summary>
        /// <param name="sw"></param>
        private void Others(StreamWriter sw)
        {
            // Ends the report with the program version from the SoftVersion resource and the
            // creation time: the current UTC time shifted into the configured zone.
            string others = ThemResExt.GetThemeRes("ExcelReport", "StrCreatedFrom") + ": " + ThemResExt.GetThemeRes("ExcelReport", "SoftVersion").ToString();
            sw.WriteLine(others);
            others = ThemResExt.GetThemeRes("ExcelReport", "StrCreatedAt") + ": " + DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(DateTime.UtcNow, timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
            sw.WriteLine(others);
        }

        #endregion LoggingSummary

        #region Tabular data 单列

        /// <summary>
        /// 数据列表用Sw写法 .txt的写法
        /// </summary>
        /// <param name="sw"></param>
        private void Tabular(StreamWriter sw)
        {
            sw.WriteLine("---------------------------------------------------");
            var str0 = ThemResExt.GetThemeRes("ExcelReport", "DatePoints").ToString();
            var str1 = ThemResExt.GetThemeRes("ExcelReport", "strDateTime").ToString();
            // The temperature header resource is a format string that receives the unit as {0}.
            var str2 = string.Format(ThemResExt.GetThemeRes("ExcelReport", "Temperature").ToString(), _device.TempUnit);
            var str3 = "";
            if (_device.IsHumidity)
            {
                str3 = ThemResExt.GetThemeRes("ExcelReport", "RelativeHumidity").ToString();
            }

            // The date-time header is padded to the length of the date-time pattern, so the
            // columns after it roughly line up with the formatted times below. For zh-cn no
            // padding is used, and an extra tab takes its place.
            int length = GlobalCommon.GlobalProfile.DateTimeFormator.Length;
            var strTitle = string.Format("{0}\t {1}\t {2}\t {3}", str0, str1.PadRight(length, ' '), str2, str3);

            if (GlobalCommon.GlobalLang == "zh-cn")
            {
                strTitle = string.Format("{0}\t {1}\t\t {2}\t {3}", str0, str1, str2, str3);
            }

            sw.WriteLine(strTitle);

            int DataNamu = 1;
            for (int i = 0; i < _device.tempList.Count; i++)
            {
                if (!_device.tempList[i].IsMark)
                {
                    var tempStr = DordaRelHelper.GetFormattedDateTime(DateTimeEx.ToSelectedTime(_device.tempList[i].PointTime, timeZone), GlobalCommon.GlobalProfile.DateTimeFormator);
                    var tempT = DordaRelHelper.SetSymbol(_device.tempList[i].PointTemp, GlobalCommon.GlobalProfile.symbol);
                    var hCol = "";
                    if (_device.IsHumidity)
                    {
                        // RHList is read with the tempList index, marks included. The two lists
                        // must be the same length and in matching order, or RH values land on the
                        // wrong rows or the index runs past the end. With humidity, the
                        // temperature is padded to the header's width so the RH column lines up.
                        hCol = _device.RHList[i].PointRH.ToString();
                        tempT = tempT.PadRight(str2.Length, ' ');
                    }

                    var strWrite = string.Format("{0}\t {1}\t {2}\t {3}", DataNamu, tempStr, tempT, hCol);
                    sw.WriteLine(strWrite);
                    DataNamu++;
                }
            }

            sw.WriteLine("---------------------------------------------------");
        }

        #endregion Tabular data 单列

        #region 事件表格

        /// <summary>
        /// 判断数值是否超出报警限值
        /// </summary>
        /// <param name="Device"></param>
        /// <param name="p">数值</param>
        /// <param name="para">1-温度上下限 2-A3/A4 3-湿度上下限</param>
        /// <returns></returns>
        public bool GtLtEqualFun(ISuperDevice Device, double p, int para)
        {
            // Tells whether value p breaks the limits that para selects; a para other than 1, 2 or
            // 3 gives false. With the replace-symbol setting on the tests are strict, otherwise
            // inclusive: with a high limit of 8, p = 8 gives false in the first case and true in
            // the second. Device only picks the mode; the limits themselves are read from this
            // instance's _device.
            bool conditionValue = false;
            bool ret1 = false;
            bool ret2 = false;
            if (GlobalCommon.ifReplaceGtSymbol(Device))
            {
                switch (para)
                {
                    case 1:
                        if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit))
                            ret1 = p > Convert.ToDouble(_device.AlarmHighTemperatureLimit);
                        if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit))
                            ret2 = p < Convert.ToDouble(_device.AlarmLowTemperatureLimit);
                        conditionValue = ret1 || ret2;
                        break;

                    case 2:
                        ret1 = p > Convert.ToDouble(_device.A3);
                        ret2 = p < Convert.ToDouble(_device.A4);
                        conditionValue = ret1 || ret2;
                        break;

                    case 3:
                        ret1 = p > Convert.ToDouble(_device.AlarmHighHumidityLimit);
                        ret2 = p < Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        conditionValue = ret1 || ret2;
                        break;
                }
            }
            else
            {
                switch (para)
                {
                    case 1:
                        if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit))
                            ret1 = p >= Convert.ToDouble(_device.AlarmHighTemperatureLimit);
                        if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit))
                            ret2 = p <= Convert.ToDouble(_device.AlarmLowTemperatureLimit);
                        conditionValue = ret1 || ret2;
                        break;

                    case 2:
                        //大于等于  小于等于
                        conditionValue = p >= Convert.ToDouble(_device.A3) || p <= Convert.ToDouble(_device.A4);
                        break;

                    case 3:
                        conditionValue = p >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || p <= Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        break;
                }
            }

            return conditionValue;
        }

        #endregion 事件表格

        /// <summary>
        /// 数据列表
        /// </summary>
        /// <param name="sheet">点 温度 时间</param>
        private void Channel(HSSFSheet sheet)
        {
            // Lays out the points in blocks of 180. Each block has a header row and 90 data rows,
            // with the block's points 0–89 in the left group and 90–179 in the right. Styles are
            // built once and reused, because each GetStyle call adds a font and a style to the
            // workbook, and the .xls format caps how many a workbook can hold. Temperature and RH
            // cells are formulas pointing at the sheet named by the strDataTabular resource, not
            // copied values.
            HSSFCellStyle cellStyle1 = GetStyle(false, true, 1);

            // These styles differ only in which sides are bordered, so each column group comes out
            // boxed. The "first" and "left" variants add the left edge, the "right" and "last"
            // title variants add the right edge, and the "_last" variants add the bottom edge on a
            // block's 90th row.
            HSSFCellStyle TitleStyle_first = GetStyle(false, true, true, true, false, 1);
            HSSFCellStyle TitleStyle = GetStyle(false, true, true, false, false, 1);
            HSSFCellStyle TitleStyle_last = GetStyle(false, true, true, false, true, 1);

            HSSFCellStyle PStyle_left = GetStyle(false, false, false, true, false, 1);
            HSSFCellStyle PStyle_right = GetStyle(false, false, false, false, true, 1);
            HSSFCellStyle PStyle_none = GetStyle(false, false, false, false, false, 1);
            HSSFCellStyle PStyle_last_left = GetStyle(false, true, false, true, false, 1);
            HSSFCellStyle PStyle_last = GetStyle(false, true, false, false, false, 1);
            HSSFCellStyle PStyle_last_right = GetStyle(false, true, false, false, true, 1);

            // colorIndex 4 gives blue text for mark rows; colorIndex 3 gives red text for readings
            // outside their limits.
            HSSFCellStyle cellStyle4 = GetStyle(false, true, 4);
            HSSFCellStyle MarkStyle_left = GetStyle(false, false, false, true, false, 4);
            HSSFCellStyle MarkStyle_last_left = GetStyle(false, true, false, true, false, 4);
            HSSFCellStyle MarkStyle_right = GetStyle(false, false, false, false, true, 4);
            HSSFCellStyle MarkStyle_last_time = GetStyle(false, true, false, true, false, 4);

            HSSFCellStyle cellStyle3 = GetStyle(false, true, 3);

            HSSFCellStyle hstyle = GetStyle(false, true, false, false, false, 3);
            HSSFCellStyle hstyle_first = GetStyle(false, false, true, false, false, 3);
            HSSFCellStyle hstyle_itype = GetStyle(false, false, false, false, false, 3);

            var styleList = new List<HSSFCellStyle>();

            styleList.Add(cellStyle1);
            styleList.Add(cellStyle4);
            styleList.Add(cellStyle3);

            //一列中包含90行
            int perCol = 90;
            //每组包含列数
            int mulCol = 2;
            // col is 180 points per block, and oper is the point count divided by 180, rounded up;
            // e.g. 200 points give 2 blocks. With no points oper is 0, so the loop never reads
            // itemList, which GetDataList returns as null in that case.
            int col = perCol * mulCol;
            String[] strTitleRow1 = null;

            // GetDataList also sorts _device.tempList by time in place. As a result, the IsMark
            // checks on tempList below and the values read from itemList refer to the same point
            // at each index.
            var itemList = GetDataList(_device);
            string tem = "°C";
            // Only an exact, case-sensitive "F" shows °F; any other unit shows °C.
            if ("F".Equals(_device.TempUnit, StringComparison.Ordinal))
            {
                tem = "°F";
            }
            if (_device.IsHumidity)
            {
                strTitleRow1 = new string[]{ ReportDataGenerator.Translate ( "Point" ),  tem,
                                             ReportDataGenerator.Translate ( "RH" ),ReportDataGenerator.Translate ( "DateTime" )};
            }
            else
            {
                strTitleRow1 = new string[]{ ReportDataGenerator.Translate ( "Point" ),  tem, ReportDataGenerator.Translate ( "DateTime" )};
            }
            //分列次数
            int oper = _device.tempList.Count % col > 0 ? (_device.tempList.Count / col) + 1 : _device.tempList.Count / col;
            //第二列的起始列
            int index1Col = 3;
            // The right group starts immediately after the left group's columns: column 4 with
            // humidity, column 3 without.
            if (_device.IsHumidity) index1Col = 4;

            int rowBaseIndex = 0;
            int markNum = 0;
            int ikey = 0;

            for (int j = 0; j < oper; j++)
            {
                // Rows in block j: the header is at j*90 + j and data row i at j*90 + j + 1 + i.
                // For j = 0 that is header 0 and data 1–90; for j = 1, header 91 and data 92–181,
                // so each block begins on the row after the previous one ends.
                rowBaseIndex = j * perCol;

                //----------------------第一列---------------------------
                for (int i = 0; i < perCol; i++)
                {
                    // For the left group ikey = j*180 + i, e.g. j = 1, i = 5 gives point 185; the
                    // right group adds 90 to that.
                    ikey = rowBaseIndex + i + (j * perCol);
                    bool isLast = i == perCol - 1;

                    if (i == 0)
                    {
                        IRow rowTitle = sheet.CreateRow(rowBaseIndex + i + j);
                        ICell cellTitle = rowTitle.CreateCell(0);
                        cellTitle.CellStyle = TitleStyle_first;
                        // Alignment is set on a shared style object, so it changes every cell
                        // using TitleStyle_first, not just this one. The same holds for the PStyle
                        // alignments set below, which therefore also apply to data cells.
                        cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                        cellTitle.SetCellValue(strTitleRow1[0]);

                        cellTitle = rowTitle.CreateCell(1);
                        cellTitle.CellStyle = TitleStyle;
                        cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                        cellTitle.SetCellValue(strTitleRow1[1]);

                        if (_device.IsHumidity)
                        {
                            cellTitle = rowTitle.CreateCell(2);
                            cellTitle.CellStyle = TitleStyle;
                            cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellTitle.SetCellValue(strTitleRow1[2]);

                            cellTitle = rowTitle.CreateCell(3);
                            cellTitle.CellStyle = TitleStyle_last;
                            cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellTitle.SetCellValue(strTitleRow1[3]);
                        }
                        else
                        {
                            cellTitle = rowTitle.CreateCell(2);
                            cellTitle.CellStyle = TitleStyle_last;
                            cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellTitle.SetCellValue(strTitleRow1[2]);
                        }
                    }

                    IRow rowe = sheet.CreateRow(rowBaseIndex + i + j + 1);
                    ICell celle = rowe.CreateCell(0);

                    // Slots past the last point still get border-only cells, so the box around the
                    // final, partly filled block stays closed.
                    if (ikey > itemList.Count - 1)
                    {
                        celle.CellStyle = isLast ? PStyle_last_left : PStyle_left;
                        celle.CellStyle.Alignment = HorizontalAlignment.Center;
                        celle = rowe.CreateCell(1);
                        celle.CellStyle = isLast ? PStyle_last : PStyle_none;
                        celle.CellStyle.Alignment = HorizontalAlignment.Center;
                        if (_device.IsHumidity)
                        {
                            celle = rowe.CreateCell(2);
                            celle.CellStyle = isLast ? PStyle_last : PStyle_none;
                            celle.CellStyle.Alignment = HorizontalAlignment.Center;
                            celle = rowe.CreateCell(3);
                            celle.CellStyle = isLast ? PStyle_last_right : PStyle_right;
                            celle.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                        else
                        {
                            celle = rowe.CreateCell(2);
                            celle.CellStyle = isLast ? PStyle_last_right : PStyle_right;
                            celle.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                    }
                    else if (_device.tempList[ikey].IsMark)
                    {
                        markNum++;
                        celle = rowe.CreateCell(0);
                        celle.CellStyle = isLast ? MarkStyle_last_left : MarkStyle_left;
                        // Marks are labeled "Makr" plus a running number counted across both
                        // groups and all blocks. Their time uses ToLocalTime, not the configured
                        // zone used on the text path.
                        celle.SetCellValue("Makr" + markNum);

                        if (_device.IsHumidity)
                        {
                            celle = rowe.CreateCell(1);
                            celle.CellStyle = isLast ? PStyle_last : PStyle_none;
                            celle.SetCellValue("");
                            celle = rowe.CreateCell(2);
                            celle.CellStyle = isLast ? PStyle_last : PStyle_none;
                            celle.SetCellValue("");
                            celle = rowe.CreateCell(3);
                            celle.CellStyle = isLast ? MarkStyle_last_time : MarkStyle_right;
                            celle.SetCellValue(_device.tempList[ikey].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        }
                        else
                        {
                            celle = rowe.CreateCell(1);
                            celle.CellStyle = isLast ? PStyle_last : PStyle_none;
                            celle.SetCellValue("");
                            celle = rowe.CreateCell(2);
                            celle.CellStyle = isLast ? MarkStyle_last_time : MarkStyle_right;
                            celle.SetCellValue(_device.tempList[ikey].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        }
                    }
                    else
                    {
                        celle = rowe.CreateCell(0);
                        celle.CellStyle = isLast ? PStyle_last_left : PStyle_left;
                        // The point number gets a space on each side and is stored as text, not as
                        // a number.
                        celle.SetCellValue(" " + itemList[ikey].DataNamu + " ");
                        if (_device.IsHumidity)
                        {
                            celle = rowe.CreateCell(1);
                            // The formula reads row ikey + 2 of the named sheet, e.g. point 185
                            // reads C187. Column C holds the temperature reference and column D
                            // the RH reference.
                            celle.SetCellFormula("'" + ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") + "'!C" + (ikey + 2));
                            celle.CellStyle = isLast ? PStyle_last : PStyle_none;
                            // In HighLow mode a reading at or beyond a set limit is shown in red,
                            // and the comparison here is always inclusive. The red style for the
                            // block's first row adds a top border and the one for its last row a
                            // bottom border.
                            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && itemList[ikey].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && itemList[ikey].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    celle.CellStyle = i == 0 ? hstyle_first : (isLast ? hstyle : hstyle_itype);
                            }

                            celle = rowe.CreateCell(2);
                            celle.SetCellFormula("'" + ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") + "'!D" + (ikey + 2));
                            celle.CellStyle = isLast ? PStyle_last : PStyle_none;
                            if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                // RH highlighting reads PointRH.Value, so every data item needs an
                                // RH value. Both humidity limits are parsed without checking
                                // whether they are empty.
                                if (itemList[ikey].PointRH.Value >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || itemList[ikey].PointRH.Value <= Convert.ToDouble(_device.AlarmLowHumidityLimit))
                                    celle.CellStyle = i == 0 ? hstyle_first : (isLast ? hstyle : hstyle_itype);
                            }

                            celle = rowe.CreateCell(3);
                            celle.CellStyle = isLast ? PStyle_last_right : PStyle_right;
                            celle.SetCellValue(itemList[ikey].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        }
                        else
                        {
                            celle = rowe.CreateCell(1);
                            celle.SetCellFormula("'" + ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") + "'!C" + (ikey + 2));
                            celle.CellStyle = isLast ? PStyle_last : PStyle_none;
                            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && itemList[ikey].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && itemList[ikey].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    celle.CellStyle = i == 0 ? hstyle_first : (isLast ? hstyle : hstyle_itype);
                            }
                            else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                            {
                                if (itemList[ikey].PointTemp >= Convert.ToDouble(_device.A3) || itemList[ikey].PointTemp <= Convert.ToDouble(_device.A4))
                                    celle.CellStyle = i == 0 ? hstyle_first : (isLast ? hstyle : hstyle_itype);
                            }

                            celle = rowe.CreateCell(2);
                            celle.CellStyle = isLast ? PStyle_last_right : PStyle_right;
                            celle.SetCellValue(itemList[ikey].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        }
                    }
                }

                //----------------------第二列---------------------------
                for (int i = 0; i < perCol; i++)
                {
                    // The right group reuses the rows the left loop created, through GetRow, so
                    // the left loop must run first for each block.
                    ikey = perCol + rowBaseIndex + i + (j * perCol);
                    bool isLast = i == perCol - 1;

                    if (i == 0)
                    {
                        IRow rowTitle = sheet.GetRow(rowBaseIndex + i + j);
                        ICell cellTitle = rowTitle.CreateCell(index1Col);
                        cellTitle.CellStyle = TitleStyle_first;
                        cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                        cellTitle.SetCellValue(strTitleRow1[0]);

                        cellTitle = rowTitle.CreateCell(index1Col + 1);
                        cellTitle.CellStyle = TitleStyle;
                        cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                        cellTitle.SetCellValue(strTitleRow1[1]);

                        if (_device.IsHumidity)
                        {
                            cellTitle = rowTitle.CreateCell(index1Col + 2);
                            cellTitle.CellStyle = TitleStyle;
                            cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellTitle.SetCellValue(strTitleRow1[2]);

                            cellTitle = rowTitle.CreateCell(index1Col + 3);
                            cellTitle.CellStyle = TitleStyle_last;
                            cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellTitle.SetCellValue(strTitleRow1[3]);
                        }
                        else
                        {
                            cellTitle = rowTitle.CreateCell(index1Col + 2);
                            cellTitle.CellStyle = TitleStyle_last;
                            cellTitle.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellTitle.SetCellValue(strTitleRow1[2]);
                        }
                    }

                    //生成日期记录点内容部分
                    IRow rowf = sheet.GetRow(rowBaseIndex + i + j + 1);
                    ICell cellf = rowf.CreateCell(index1Col);

                    if (ikey > itemList.Count - 1)
                    {
                        cellf.CellStyle = isLast ? PStyle_last_left : PStyle_left;
                        cellf.CellStyle.Alignment = HorizontalAlignment.Center;
                        cellf = rowf.CreateCell(index1Col + 1);
                        cellf.CellStyle = isLast ? PStyle_last : PStyle_none;
                        cellf.CellStyle.Alignment = HorizontalAlignment.Center;
                        if (_device.IsHumidity)
                        {
                            cellf = rowf.CreateCell(index1Col + 2);
                            cellf.CellStyle = isLast ? PStyle_last : PStyle_none;
                            cellf.CellStyle.Alignment = HorizontalAlignment.Center;
                            cellf = rowf.CreateCell(index1Col + 3);
                            cellf.CellStyle = isLast ? PStyle_last_right : PStyle_right;
                            cellf.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                        else
                        {
                            cellf = rowf.CreateCell(index1Col + 2);
                            cellf.CellStyle = isLast ? PStyle_last_right : PStyle_right;
                            cellf.CellStyle.Alignment = HorizontalAlignment.Center;
                        }
                    }
                    else if (_device.tempList[ikey].IsMark)
                    {
                        markNum++;
                        cellf = rowf.CreateCell(index1Col);
                        cellf.CellStyle = isLast ? MarkStyle_last_left : MarkStyle_left;
                        cellf.SetCellValue("Makr" + markNum);

                        if (_device.IsHumidity)
                        {
                            cellf = rowf.CreateCell(index1Col + 1);
                            cellf.CellStyle = isLast ? PStyle_last : PStyle_none;
                            cellf.SetCellValue("");
                            cellf = rowf.CreateCell(index1Col + 2);
                            cellf.CellStyle = isLast ? PStyle_last : PStyle_none;
                            cellf.SetCellValue("");
                            cellf = rowf.CreateCell(index1Col + 3);
                            cellf.CellStyle = isLast ? MarkStyle_last_time : MarkStyle_right;
                            cellf.SetCellValue(_device.tempList[ikey].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        }
                        else
                        {
                            cellf = rowf.CreateCell(index1Col + 1);
                            cellf.CellStyle = isLast ? PStyle_last : PStyle_none;
                            cellf.SetCellValue("");
                            cellf = rowf.CreateCell(index1Col + 2);
                            cellf.CellStyle = isLast ? MarkStyle_last_time : MarkStyle_right;
                            cellf.SetCellValue(_device.tempList[ikey].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        }
                    }
                    else
                    {
                        cellf = rowf.CreateCell(index1Col);
                        cellf.CellStyle = isLast ? PStyle_last_left : PStyle_left;
                        cellf.SetCellValue(" " + itemList[ikey].DataNamu + " ");
                        if (_device.IsHumidity)
                        {
                            cellf = rowf.CreateCell(index1Col + 1);
                            cellf.SetCellFormula("'" + ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") + "'!C" + (ikey + 2));
                            cellf.CellStyle = isLast ? PStyle_last : PStyle_none;
                            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && itemList[ikey].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && itemList[ikey].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    cellf.CellStyle = i == 0 ? hstyle_first : (isLast ? hstyle : hstyle_itype);
                            }

                            cellf = rowf.CreateCell(index1Col + 2);
                            cellf.SetCellFormula("'" + ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") + "'!D" + (ikey + 2));
                            cellf.CellStyle = isLast ? PStyle_last : PStyle_none;
                            if (_device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                if (itemList[ikey].PointRH.Value >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || itemList[ikey].PointRH.Value <= Convert.ToDouble(_device.AlarmLowHumidityLimit))
                                    cellf.CellStyle = i == 0 ? hstyle_first : (isLast ? hstyle : hstyle_itype);
                            }

                            cellf = rowf.CreateCell(index1Col + 3);
                            cellf.CellStyle = isLast ? PStyle_last_right : PStyle_right;
                            cellf.SetCellValue(itemList[ikey].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        }
                        else
                        {
                            cellf = rowf.CreateCell(index1Col + 1);
                            cellf.SetCellFormula("'" + ThemResExt.GetThemeRes("ExcelReport", "strDataTabular") + "'!C" + (ikey + 2));
                            cellf.CellStyle = isLast ? PStyle_last : PStyle_none;
                            if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                if ((!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && itemList[ikey].PointTemp >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && itemList[ikey].PointTemp <= Convert.ToDouble(_device.AlarmLowTemperatureLimit)))
                                    cellf.CellStyle = i == 0 ? hstyle_first : (isLast ? hstyle : hstyle_itype);
                            }
                            else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                            {
                                if (itemList[ikey].PointTemp >= Convert.ToDouble(_device.A3) || itemList[ikey].PointTemp <= Convert.ToDouble(_device.A4))
                                    cellf.CellStyle = i == 0 ? hstyle_first : (isLast ? hstyle : hstyle_itype);
                            }

                            cellf = rowf.CreateCell(index1Col + 2);
                            cellf.CellStyle = isLast ? PStyle_last_right : PStyle_right;
                            cellf.SetCellValue(itemList[ikey].PointTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 生成数据列表
        /// </summary>
        /// <param name="Device"></param>
        /// <returns></returns>
        private System.Collections.Generic.List<TempCentreData> GetDataList(ISuperDevice Device)
        {
            // Returns null when tempList is missing or empty. Otherwise it sorts tempList, and
            // RHList for humidity devices, ascending by PointTime in place, changing the device's
            // own lists, and builds one item per entry in that order. Marks keep only their time.
            // Data points get a number starting at 1, their temperature and RH, and an elapsed
            // time of (number − 1) × LogInterval; e.g. with an interval of 60 the third point gets
            // 120.
            System.Collections.Generic.List<TempCentreData> dataList = new System.Collections.Generic.List<TempCentreData>();
            if (Device.tempList == null || Device.tempList.Count == 0)
                return null;

            PointKeyValue p = new PointKeyValue();
            Reverser<PointKeyValue> reverser = new Reverser<PointKeyValue>(p.GetType(), "PointTime", ReverserInfo.Direction.ASC);
            Device.tempList.Sort(reverser);
            if (Device.IsHumidity)
            {
                PointRHKeyValue pRH = new PointRHKeyValue();
                Reverser<PointRHKeyValue> reverser2 = new Reverser<PointRHKeyValue>(pRH.GetType(), "PointTime", ReverserInfo.Direction.ASC);
                // The two lists are sorted separately and then paired by index, so RH pairs with
                // the right temperature only when both lists hold the same times.
                Device.RHList.Sort(reverser2);
            }

            int dataCount = 1;
            double timeInt = Convert.ToDouble(Device.LogInterval);
            for (int i = 0; i < Device.tempList.Count; i++)
            {
                TempCentreData item = new TempCentreData();
                if (Device.tempList[i].IsMark)
                {
                    item.IsMark = true;
                    item.PointTime = Device.tempList[i].PointTime;
                }
                else
                {
                    item.DataNamu = dataCount;
                    item.IsMark = false;
                    item.TimeInterval = (dataCount - 1) * timeInt;
                    item.PointTime = Device.tempList[i].PointTime;
                    item.PointTemp = Device.tempList[i].PointTemp;
                    if (Device.IsHumidity)
                        item.PointRH = Device.RHList[i].PointRH;
                    dataCount++;
                }
                dataList.Add(item);
            }
            return dataList;
        }

        /// <summary>
        /// 返回单元格格式，为一个HSSF单元格样式
        /// </summary>
        /// <param name="isBold"></param>
        /// <param name="IsBorderBottom">下边框</param>
        /// <param name="IsBorderTop">上边框</param>
        /// <param name="IsBorderLeft">左边框</param>
        /// <param name="IsBorderRight">右边框</param>
        /// <param name="colorIndex">颜色值</param>
        /// <returns></returns>
        private HSSFCellStyle GetStyle(bool isBold, bool IsBorderBottom, bool IsBorderTop, bool IsBorderLeft, bool IsBorderRight, int colorIndex)
        {
            // Starts from a borderless style from the other overload, then adds a thin border on
            // each requested side. Each call still creates a new font and style.
            HSSFCellStyle cellStyle = GetStyle(isBold, false, colorIndex);
            if (IsBorderBottom)
                cellStyle.BorderBottom = BorderStyle.Thin;
            if (IsBorderTop)
                cellStyle.BorderTop = BorderStyle.Thin;
            if (IsBorderLeft)
                cellStyle.BorderLeft = BorderStyle.Thin;
            if (IsBorderRight)
                cellStyle.BorderRight = BorderStyle.Thin;
            return cellStyle;
        }

        /// <summary>
        /// Each call creates a new font and a new cell style in workBook, so calling it per cell
        /// grows the workbook's style table; Channel and CreateEventSheet's data rows build theirs
        /// once and reuse them. The font is 8-point Arial Unicode MS, bold on request. colorIndex 2
        /// is black, 3 red and 4 blue, and other values keep the default color. colorIndex 1 gives
        /// left alignment and any other value centers. Text wraps and is vertically centered.
        /// </summary>
        private HSSFCellStyle GetStyle(bool isBold, bool isBorder, int colorIndex)
        {
            HSSFFont font = workBook.CreateFont() as HSSFFont;
            font.FontHeightInPoints = 8;
            font.FontName = "Arial Unicode MS";
            if (isBold)
            {
                font.Boldweight = (short)FontBoldWeight.Bold;
            }
            HSSFCellStyle cellStyle = workBook.CreateCellStyle() as HSSFCellStyle;
            switch (colorIndex)
            {
                case 2:
                    font.Color = HSSFColor.Black.Index;
                    break;

                case 3:
                    font.Color = HSSFColor.Red.Index;
                    break;

                case 4:
                    font.Color = HSSFColor.Blue.Index;
                    break;
            }
            cellStyle.SetFont(font);
            if (isBorder)
            {
                cellStyle.BorderBottom = BorderStyle.Thin;
                cellStyle.BorderTop = BorderStyle.Thin;
                cellStyle.BorderLeft = BorderStyle.Thin;
                cellStyle.BorderRight = BorderStyle.Thin;
            }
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
