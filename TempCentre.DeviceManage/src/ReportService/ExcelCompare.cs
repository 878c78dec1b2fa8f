/*
 * Builds an Excel 97-2003 workbook that puts several logging devices side by side, then writes it
 * to a file path. GenerateReport creates the workbook and two sheets and fills the summary sheet
 * first. In the summary, column 0 holds section labels, column 1 holds field labels, and each
 * device gets one column from 2 on. It then fills the tabular sheet, where each device gets a two-
 * or three-column group of readings under shared sequence numbers. All helpers create styles and
 * cells through the Workbook, summary and dataList fields, so they work only after GenerateReport
 * sets them. Readings come from GetDataList, and GtLtEqualFun decides which cells get the alarm
 * style.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HPSF;
using NPOI.SS.Util;
using NPOI.HSSF.Util;
using ElroTia;
using TempCentre.DeviceManage.Models;
using DordaRelCommon;
using DordaRelCommon.Localization;
using TempCentre.Model;
using TempCentre.BLL;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Implements IReportExportService for a list of devices. Each GenerateReport call builds a
    /// fresh workbook and writes it to the same path. The order of the device list sets the column
    /// order in both sheets.
    /// </summary>
    public class ExcelCompare : IReportExportService
    {
        /// <summary>
        /// Devices to compare. GetDataList sorts each device's tempList and RHList in place while
        /// the report is built, so the devices keep that order afterwards.
        /// </summary>
        List<ISuperDevice> _devicelist = new List<ISuperDevice>();
        /// <summary>
        /// Target file. GenerateReport opens it with FileMode.Create, so an existing file at this
        /// path is replaced.
        /// </summary>
        string _savePath = string.Empty;

        /// <summary>
        /// Set by GenerateReport. Every style and font in this class is created on it, and a style
        /// can only be used on cells of the workbook that created it.
        /// </summary>
        HSSFWorkbook Workbook;
        /// <summary>
        /// Summary sheet. It is created before the tabular sheet, so it is the first tab;
        /// GenerateSummary and SetItemsCellRange write to it.
        /// </summary>
        ISheet summary;
        /// <summary>
        /// Tabular sheet, written by GenerateDataList and both CreateSingledataList overloads.
        /// </summary>
        ISheet dataList;
        ISheet graph;
        /// <summary>
        /// Only stores the arguments. Nothing is built until GenerateReport runs.
        /// </summary>
        public ExcelCompare(List<ISuperDevice> devicelist, string savePath)
        {
            _devicelist = devicelist;
            _savePath = savePath;
        }

        #region PrivateProperty

        public string Title { get; set; }
        public string CurrentComment { get; set; }
        public bool IsDatalist { get; set; }
        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        private string GetTimeBase()
        {
            string TimeBase = string.Empty;
            // Hours and Minutes of one offset share its sign. UTC-03:30 gives -3 and -30, while
            // UTC+05:30 gives 5 and 30.
            int offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
            int offset2 = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes;
            string base1 = string.Empty;
            // Zero or positive hours get an explicit plus sign. Negative hours already print their
            // minus through the "00" format, so -5 becomes "-05".
            if (offset >= 0) {
                base1 = string.Format("+{0}", offset.ToString("00"));
            }
            else {
                base1 = offset.ToString("00");
            }
            // Minutes are appended only when they are not negative. UTC+05:30 gives "+05:30" and
            // UTC+00:00 gives "+00:00", while UTC-03:30 gives just "-03".
            if (offset2 >= 0) {
                base1 += ":" + string.Format("{0}", offset2.ToString("00"));
            }
            // The DST marker sits between the offset and the user's date-time format string, as in
            // "GMT+05:30 DST " followed by that format. Outside daylight saving the marker is
            // empty and two spaces remain.
            TimeBase = string.Format("GMT{0} {2} {1}", base1, GlobalCommon.GetCurrentUserProfile().DateTimeFormator, TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? "DST" : "");
            return TimeBase;
        }

        /// <summary>
        /// 生成数据列表
        /// </summary>
        private void GenerateDataList()
        {
            // Rows 0 to 2 form the header: row 0 holds each device's record name, row 1 its serial
            // and trip number, and row 2 the column titles. Readings start at row 3, and both
            // CreateSingledataList overloads count on that.
            IRow row1 = dataList.CreateRow(0);
            IRow row2 = dataList.CreateRow(1);
            IRow row3 = dataList.CreateRow(2);

            //添加时区
            CellRangeAddress region1 = new CellRangeAddress(0, 2, 0, 0);
            // Column 0 is merged over the three header rows to hold the time-zone text. Below the
            // header, the same column carries the reading sequence numbers.
            dataList.AddMergedRegion(region1);
            row1.CreateCell(0).SetCellValue(GetTimeBase());
            // Widths are in 1/256 of a character, so 256 * 20 makes column 0 twenty characters
            // wide.
            dataList.SetColumnWidth(0, 256 * 20);
            ICellStyle style = GetCentreStyle();
            // A merged region shows only its top-left cell, so the style is set on every cell in
            // the range to keep the whole block formatted alike.
            SetRegionStyle(dataList, region1, style);

            // Centered, wrapping style for the merged record-name and serial cells of each device
            // group.
            ICellStyle regionStyle = Workbook.CreateCellStyle();
            regionStyle.VerticalAlignment = VerticalAlignment.Center;
            regionStyle.Alignment = HorizontalAlignment.Center;
            regionStyle.WrapText = true;
            IFont font5 = Workbook.CreateFont();
            // FontHeightInPoints below sets the same height again, so the font ends up at 8
            // points.
            font5.FontHeight = 4 * 16;
            font5.FontHeightInPoints = 8;
            font5.FontName = "Arial";
            font5.Color = 8;
            regionStyle.SetFont(font5);

            // style1 formats the header titles. style2 and style11 go to CreateSingledataList as
            // the normal and alarm styles for reading cells; they differ only in font color index,
            // 8 against 10.
            ICellStyle style1 = Workbook.CreateCellStyle();
            style1.VerticalAlignment = VerticalAlignment.Center;
            style1.Alignment = HorizontalAlignment.Left;
            style1.WrapText = true;
            IFont font511 = Workbook.CreateFont();
            font511.FontHeight = 4 * 16;
            font511.FontHeightInPoints = 8;
            font511.FontName = "Arial";
            font511.Color = 8;
            style1.SetFont(font511);

            ICellStyle style2 = Workbook.CreateCellStyle();
            style2.VerticalAlignment = VerticalAlignment.Center;
            style2.Alignment = HorizontalAlignment.Left;
            style2.WrapText = true;
            IFont font5122 = Workbook.CreateFont();
            font5122.FontHeight = 4 * 16;
            font5122.FontHeightInPoints = 8;
            font5122.FontName = "Arial";
            font5122.Color = 8;
            style2.SetFont(font5122);

            ICellStyle style11 = Workbook.CreateCellStyle();
            style11.VerticalAlignment = VerticalAlignment.Center;
            style11.Alignment = HorizontalAlignment.Left;
            style11.WrapText = true;
            IFont font51 = Workbook.CreateFont();
            font51.FontHeight = 4 * 16;
            font51.FontHeightInPoints = 8;
            font51.FontName = "Arial";
            font51.Color = 10;
            style11.SetFont(font51);

            // col is the first column of the next device group. Column 0 is kept for time text and
            // sequence numbers, so groups start at 1.
            int col = 1;
            // count is zero only for the first device. That device uses the overload that creates
            // the reading rows; later devices reuse them.
            int count = 0;
            foreach (ISuperDevice device in _devicelist)
            {
                // Humidity loggers take three columns (time, temperature, humidity) and others
                // take two. For example, a humidity device at col 1 spans columns 1 to 3 and moves
                // col to 4.
                if (device.IsHumidity)
                {
                    // The record name and the serial_trip label are each merged across the whole
                    // group, in rows 0 and 1.
                    CellRangeAddress region = new CellRangeAddress(0, 0, col, col + 2);
                    dataList.AddMergedRegion(region);
                    CellRangeAddress region2 = new CellRangeAddress(1, 1, col, col + 2);
                    dataList.AddMergedRegion(region2);

                    row1.CreateCell(col).SetCellValue(device.RecordName);
                    row2.CreateCell(col).SetCellValue(device.SerialNumber + "_" + device.TripNumber);
                    SetRegionStyle(dataList, region, regionStyle);
                    SetRegionStyle(dataList, region2, regionStyle);

                    // Titles come from localized resources. The temperature title is used as a
                    // format string that receives the device's temperature unit as {0}.
                    row3.CreateCell(col).SetCellValue(ThemResExt.GetThemeRes("DataGrid", "DateTime").ToString() ?? "");
                    row3.GetCell(col).CellStyle = style1;
                    row3.CreateCell(col + 1).SetCellValue(string.Format(ThemResExt.GetThemeRes("DataGrid", "Temperature").ToString(), device.TempUnit));
                    row3.GetCell(col + 1).CellStyle = style1;
                    row3.CreateCell(col + 2).SetCellValue(ThemResExt.GetThemeRes("DataGrid", "Humidity").ToString());
                    row3.GetCell(col + 2).CellStyle = style1;
                    for (int i = 0; i < 3; i++)
                    {
                        // Every column of the group is set to 22 characters wide.
                        dataList.SetColumnWidth(col + i, 256 * 22);
                    }
                    col = col + 3;
                }
                else
                {
                    CellRangeAddress region = new CellRangeAddress(0, 0, col, col + 1);
                    dataList.AddMergedRegion(region);
                    CellRangeAddress region2 = new CellRangeAddress(1, 1, col, col + 1);
                    dataList.AddMergedRegion(region2);

                    row1.CreateCell(col).SetCellValue(device.RecordName);
                    row2.CreateCell(col).SetCellValue(device.SerialNumber + "_" + device.TripNumber);
                    SetRegionStyle(dataList, region, regionStyle);
                    SetRegionStyle(dataList, region2, regionStyle);

                    row3.CreateCell(col).SetCellValue(ThemResExt.GetThemeRes("DataGrid", "DateTime").ToString() ?? "");
                    row3.GetCell(col).CellStyle = style1;
                    row3.CreateCell(col + 1).SetCellValue(string.Format(ThemResExt.GetThemeRes("DataGrid", "Temperature").ToString(), device.TempUnit));
                    row3.GetCell(col + 1).CellStyle = style1;
                    for (int i = 0; i < 2; i++)
                    {
                        dataList.SetColumnWidth(col + i, 256 * 22);
                    }
                    col = col + 2;
                }
                // col has already moved past this device's group, so the second overload steps
                // back by the group width to find its first column. The first device instead uses
                // the fixed columns 1 to 3 of the other overload, which match col 1.
                if (count == 0)
                {
                    CreateSingledataList(device, dataList, style2, style11);
                }
                else
                {
                    CreateSingledataList(device, dataList, style2, style11, col);
                }
                count++;
            }
        }

        /// <summary>
        /// 筛选Style
        /// </summary>
        /// <returns></returns>
        private ICellStyle GetCentreStyle()
        {
            // Each call adds a fresh style and font to the workbook, so callers take one per
            // method call and reuse it for all rows.
            ICellStyle regionStyle = Workbook.CreateCellStyle();
            regionStyle.VerticalAlignment = VerticalAlignment.Center;
            regionStyle.Alignment = HorizontalAlignment.Center;
            regionStyle.WrapText = true;
            IFont font5 = Workbook.CreateFont();
            font5.FontHeightInPoints = 8;
            font5.FontName = "Arial";
            font5.Color = 8;
            regionStyle.SetFont(font5);
            return regionStyle;
        }

        /// <summary>
        /// 创建多个开始记录信息表
        /// </summary>
        /// <param name="Device"></param>
        /// <param name="dataList"></param>
        /// <param name="style1"></param>
        /// <param name="style2"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private void CreateSingledataList(ISuperDevice Device, ISheet dataList, ICellStyle style1, ICellStyle style2, int col)
        {
            // col arrives just past this device's group (see GenerateDataList). Subtracting 3 or 2
            // gives the group's first column; for example, a two-column device that started at 4
            // arrives with 6, and 6 - 2 = 4.
            if (Device.IsHumidity)
            {
                col = col - 3;
            }
            else
            {
                col = col - 2;
            }
            ICellStyle styleCentre = GetCentreStyle();
            // With false, GetDataList drops marked points, so every entry has IsMark false and
            // countData equals the list length. A null list means the device has no readings.
            List<TempCentreData> tempDataWithHumidityList = GetDataList((Device as ISuperDevice), false);
            var countData = tempDataWithHumidityList == null ? 0 : tempDataWithHumidityList.Count(P => P.IsMark == false);

            // LastRowNum is the index of the last row, and readings start at row 3, so after
            // earlier devices filled N rows (3 to N+2), lastRow is N. For example, 5 readings end
            // at row 7 and give lastRow 5.
            int lastRow = dataList.LastRowNum - 2;//-2表示不计算表头数据
            //由于这里需要创建的row大于当前有的row 所以需要提前创建
            if (countData > lastRow)
            {
                for (int i = 0; i < countData - lastRow; i++)
                {
                    IRow row = dataList.CreateRow(lastRow + 3 + i);
                }
            }
            if (tempDataWithHumidityList != null && tempDataWithHumidityList.Count > 0)
            {
                // Runs to the longer of the existing data rows and this device's readings. When
                // this device is the shorter one, the else branch stops at its last reading.
                for (int i = 0; i < ((lastRow >= countData) ? lastRow : countData); i++)
                {
                    IRow row = dataList.GetRow(i + 3);
                    if (countData > lastRow) {
                        if (!tempDataWithHumidityList[i].IsMark) {
                            // Rows from lastRow on were just created and have no sequence number
                            // yet, so this device writes its own numbers into column 0 there.
                            if (i >= lastRow)
                            {
                                if (tempDataWithHumidityList[i].DataNamu.HasValue)
                                {
                                    row.CreateCell(0, CellType.Numeric).SetCellValue(tempDataWithHumidityList[i].DataNamu.Value);
                                    row.GetCell(0).CellStyle = styleCentre;
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else {
                        // i == countData means this device has run out of readings while earlier
                        // devices go on, so its remaining cells stay empty.
                        if (i == countData)
                        {
                            break;
                        }
                    }
                    

                    if (!tempDataWithHumidityList[i].IsMark)
                    {
                        // The time is converted to local time and written as text in the profile's
                        // format with the invariant culture. The cell therefore holds a string,
                        // not an Excel date.
                        ICell temp = row.CreateCell(col);
                        var _d = tempDataWithHumidityList[i].PointTime; _d = _d.ToLocalTime(); temp.SetCellValue(_d.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture));
                        row.GetCell(col).CellStyle = style1;
                        // Temperature goes in the group's second column. The cell first gets the
                        // normal style and switches to the alarm style when GtLtEqualFun flags the
                        // reading.
                        row.CreateCell(col + 1, CellType.Numeric).SetCellValue(DordaRelHelper.SetSymbol(tempDataWithHumidityList[i].PointTemp, GlobalCommon.GlobalProfile.symbol));
                        row.GetCell(col + 1).CellStyle = style1;
                        // HighLow checks the high and low temperature limits (para 1), and
                        // Multiple checks A3 and A4 (para 2). Any other mode keeps the normal
                        // style.
                        if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                        {
                            if (this.GtLtEqualFun(Device, tempDataWithHumidityList[i].PointTemp, 1))
                            {
                                row.GetCell(col + 1).CellStyle = style2;
                            }
                        }
                        else if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                        {
                            if (this.GtLtEqualFun(Device, tempDataWithHumidityList[i].PointTemp, 2))
                            {
                                row.GetCell(col + 1).CellStyle = style2;
                            }
                        }
                        // Humidity sits in the group's third column and is checked against limits
                        // only when channel 2 is in HighLow mode.
                        if (Device.IsHumidity)
                        {
                            row.CreateCell(col + 2, CellType.Numeric).SetCellValue(DordaRelHelper.SetSymbol(tempDataWithHumidityList[i].PointRH.Value, GlobalCommon.GlobalProfile.symbol));
                            row.GetCell(col + 2).CellStyle = style1;
                            if (Device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                if (this.GtLtEqualFun(Device, tempDataWithHumidityList[i].PointRH, 3))
                                {
                                    row.GetCell(col + 2).CellStyle = style2;
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 创建单个开始记录信息表
        /// </summary>
        /// <param name="device"></param>
        /// <param name="dataList"></param>
        /// <param name="style1"></param>
        /// <param name="style2"></param>
        private void CreateSingledataList(ISuperDevice device, ISheet dataList, ICellStyle style1, ICellStyle style2)
        {
            int j = 3;//第一行为列表信息，第二刚开始为数据列表
            ICellStyle styleCentre = GetCentreStyle();
            // Unlike the other overload, this one creates each reading row itself. It must
            // therefore run first, for the first device, before later devices look rows up with
            // GetRow.
            List<TempCentreData> tempDataWithHumidityList = GetDataList((device as ISuperDevice), false);
            if (tempDataWithHumidityList != null && tempDataWithHumidityList.Count > 0)
            {
                // Each point runs in its own try, so a failing point is written to the console and
                // the loop goes on. j then stays where it was, and the next point writes to the
                // same row index.
                tempDataWithHumidityList.ForEach(p =>
                {
                    try
                    {
                        IRow row = dataList.CreateRow(j);
                        if (!p.IsMark)
                        {
                            // Column 0 gets the sequence number that GetDataList gave this point;
                            // GetDataList sets DataNamu on every unmarked point.
                            row.CreateCell(0, CellType.Numeric).SetCellValue(p.DataNamu.Value);
                            row.GetCell(0).CellStyle = styleCentre;

                            ICell temp = row.CreateCell(1);
                            // Columns 1 to 3 match the first group laid out in GenerateDataList:
                            // time, temperature and, for humidity devices, humidity.
                            var d = p.PointTime; d = d.ToLocalTime(); temp.SetCellValue(d.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture));
                            row.GetCell(1).CellStyle = style1;
                            row.CreateCell(2, CellType.Numeric).SetCellValue(DordaRelHelper.SetSymbol(p.PointTemp, GlobalCommon.GlobalProfile.symbol));
                            row.GetCell(2).CellStyle = style1;
                            // Same alarm choice as in the other overload. Here the Multiple branch
                            // also sets the normal style explicitly when the reading is not
                            // flagged.
                            if (device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                if (this.GtLtEqualFun(device, p.PointTemp, 1))
                                {
                                    row.GetCell(2).CellStyle = style2;
                                }
                            }
                            else if (device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                            {
                                if (this.GtLtEqualFun(device, p.PointTemp, 2))
                                {
                                    row.GetCell(2).CellStyle = style2;
                                }
                                else
                                {
                                    row.GetCell(2).CellStyle = style1;
                                }
                            }
                            if (device.IsHumidity)
                            {
                                // Column 3 is filled only for humidity devices, matching the
                                // three-column group made in GenerateDataList.
                                row.CreateCell(3).SetCellValue(DordaRelHelper.SetSymbol(p.PointRH.Value, GlobalCommon.GlobalProfile.symbol));
                                row.GetCell(3).CellStyle = style1;
                                if (device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if (this.GtLtEqualFun(device, p.PointRH, 3))
                                    {
                                        row.GetCell(3).CellStyle = style2;
                                    }
                                }
                            }
                            // j advances only after a complete row, so rows stay contiguous from
                            // row 3.
                            j++;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }
                });
            }
        }

        /// <summary>
        /// 是否填充大于小于等于符号
        /// </summary>
        /// <param name="_device"></param>
        /// <param name="p"></param>
        /// <param name="para"></param>
        /// <returns></returns>
        public bool GtLtEqualFun(ISuperDevice _device, double? p, int para)
        {
            // Returns true when reading p lies outside the limits for the chosen check: para 1
            // uses the temperature high and low limits, 2 uses A3 and A4, and 3 uses the humidity
            // limits. Any other para returns false.
            bool flag = false;
            // When ifReplaceGtSymbol holds for the device, comparisons are strict, matching
            // GtLtSymbolFun turning ≧ and ≦ into > and <. Otherwise a reading equal to a limit
            // also counts, so limit 8 with p 8 is flagged only in the inclusive branch.
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                switch (para)
                {
                    //温度超温判断
                    case 1:
                        // Lifted comparisons with a null p are false, so a missing reading is
                        // never flagged. A null or empty limit is skipped.
                        flag = (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && p > Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && p < Convert.ToDouble(_device.AlarmLowTemperatureLimit));
                        break;
                    //A3，A4判断超温
                    case 2:
                        flag = p > Convert.ToDouble(_device.A3) || p < Convert.ToDouble(_device.A4);
                        break;
                    //湿度超湿判断
                    case 3:
                        // As in case 1, a null p makes both lifted comparisons false, so a missing
                        // humidity reading is not flagged.
                        flag = p > Convert.ToDouble(_device.AlarmHighHumidityLimit) || p < Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (para)
                {
                    //温度超温判断
                    case 1:
                        // Inclusive form of case 1: with a high limit of "8.0", p = 8.0 is flagged
                        // here but not in the strict branch above.
                        flag = (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit) && p >= Convert.ToDouble(_device.AlarmHighTemperatureLimit)) || (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit) && p <= Convert.ToDouble(_device.AlarmLowTemperatureLimit));
                        break;
                    //A3，A4判断超温
                    case 2:
                        // Inclusive form of the A3/A4 check, used when the device keeps the ≧ and
                        // ≦ symbols.
                        flag = p >= Convert.ToDouble(_device.A3) || p <= Convert.ToDouble(_device.A4);
                        break;
                    //湿度超湿判断
                    case 3:
                        flag = p >= Convert.ToDouble(_device.AlarmHighHumidityLimit) || p <= Convert.ToDouble(_device.AlarmLowHumidityLimit);
                        break;
                    default:
                        break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 获取温度和湿度数据的List
        /// </summary>
        /// <returns></returns>
        public List<TempCentreData> GetDataList(ISuperDevice Device, bool isIsMark)
        {
            // Returns null, not an empty list, when the device has no temperature points, and both
            // CreateSingledataList overloads check for null before counting.
            List<TempCentreData> tempDataWithHumidityList = new List<TempCentreData>();
            if (Device.tempList == null || Device.tempList.Count == 0)
                return null;

            PointKeyValue aa = new PointKeyValue();
            // Sorts tempList in place by PointTime with the Reverser set to the Descending
            // direction. This reorders the device's own list, so the summary and later calls see
            // the same order.
            Reverser<PointKeyValue> reverser = new Reverser<PointKeyValue>(aa.GetType(), "PointTime", ReverserInfo.Direction.Descending);
            Device.tempList.Sort(reverser);
            if (Device.IsHumidity)
            {
                PointRHKeyValue bb = new PointRHKeyValue();
                Reverser<PointRHKeyValue> reverserRH = new Reverser<PointRHKeyValue>(bb.GetType(), "PointTime", ReverserInfo.Direction.Descending);
                // RHList is sorted the same way because humidity is matched to temperature by list
                // index below. Pairs line up only when both lists have the same length and
                // timestamps.
                Device.RHList.Sort(reverserRH);
            }

            // number counts only unmarked points, starting at 1. It becomes both the sequence
            // number shown in column 0 and the base of the elapsed time.
            int number = 1;

            // The log interval as a number. With 60, the unmarked points get TimeInterval 0, 60,
            // 120 and so on.
            double logInterval = Convert.ToDouble(Device.LogInterval);

            for (int i = 0; i < Device.tempList.Count; i++)
            {
                // When isIsMark is false, marked points are skipped entirely and do not advance
                // number.
                if (!isIsMark && Device.tempList[i].IsMark)
                {
                    continue;
                }
                TempCentreData dataTime = new TempCentreData();

                // Marked points, when kept, carry only their time: no sequence number and no
                // readings.
                if (Device.tempList[i].IsMark)
                {
                    dataTime.IsMark = true;
                    dataTime.PointTime = Device.tempList[i].PointTime;
                }
                else
                {
                    dataTime.DataNamu = number;
                    dataTime.IsMark = false;
                    dataTime.TimeInterval = (number - 1) * logInterval;
                    dataTime.PointTime = Device.tempList[i].PointTime;
                    dataTime.PointTemp = Device.tempList[i].PointTemp;
                    // RHList is read at i, the position in tempList, which also counts marked
                    // points that were skipped.
                    if (Device.IsHumidity)
                        dataTime.PointRH = Device.RHList[i].PointRH;
                    number++;
                }
                tempDataWithHumidityList.Add(dataTime);

            }
            return tempDataWithHumidityList;
        }

        /// <summary>
        /// 生成摘要数据
        /// </summary>
        private void GenerateSummary()
        {
            // Rows 0 to 66 are created up front because the helpers below use GetRow and need each
            // row to exist. Variable names do not match indexes: rowN is index N-2 up to row10 and
            // index N-4 from row13 on, so row28 is index 24.
            IRow row1 = summary.CreateRow(0);
            IRow row2 = summary.CreateRow(1);

            IRow row4 = summary.CreateRow(2);
            IRow row5 = summary.CreateRow(3);
            IRow row6 = summary.CreateRow(4);
            IRow row7 = summary.CreateRow(5);
            IRow row8 = summary.CreateRow(6);
            IRow row9 = summary.CreateRow(7);
            IRow row10 = summary.CreateRow(8);

            IRow row13 = summary.CreateRow(9);
            IRow row14 = summary.CreateRow(10);

            IRow row15 = summary.CreateRow(11);
            IRow row16 = summary.CreateRow(12);
            IRow row17 = summary.CreateRow(13);
            IRow row18 = summary.CreateRow(14);
            IRow row19 = summary.CreateRow(15);
            IRow row20 = summary.CreateRow(16);
            IRow row21 = summary.CreateRow(17);
            IRow row22 = summary.CreateRow(18);
            IRow row23 = summary.CreateRow(19);

            IRow row24 = summary.CreateRow(20);
            IRow row25 = summary.CreateRow(21);
            IRow row26 = summary.CreateRow(22);
            IRow row27 = summary.CreateRow(23);
            IRow row28 = summary.CreateRow(24);
            IRow row29 = summary.CreateRow(25);
            IRow row30 = summary.CreateRow(26);
            IRow row31 = summary.CreateRow(27);
            IRow row32 = summary.CreateRow(28);
            IRow row33 = summary.CreateRow(29);
            IRow row34 = summary.CreateRow(30);
            IRow row35 = summary.CreateRow(31);
            IRow row36 = summary.CreateRow(32);
            IRow row37 = summary.CreateRow(33);
            IRow row38 = summary.CreateRow(34);
            IRow row39 = summary.CreateRow(35);
            IRow row40 = summary.CreateRow(36);
            IRow row41 = summary.CreateRow(37);
            IRow row42 = summary.CreateRow(38);
            IRow row43 = summary.CreateRow(39);
            IRow row44 = summary.CreateRow(40);
            IRow row45 = summary.CreateRow(41);
            IRow row46 = summary.CreateRow(42);
            IRow row47 = summary.CreateRow(43);
            IRow row48 = summary.CreateRow(44);
            IRow row49 = summary.CreateRow(45);
            IRow row50 = summary.CreateRow(46);
            IRow row51 = summary.CreateRow(47);
            IRow row52 = summary.CreateRow(48);
            IRow row53 = summary.CreateRow(49);
            IRow row54 = summary.CreateRow(50);
            IRow row55 = summary.CreateRow(51);
            IRow row56 = summary.CreateRow(52);
            IRow row57 = summary.CreateRow(53);
            IRow row58 = summary.CreateRow(54);
            IRow row59 = summary.CreateRow(55);
            IRow row60 = summary.CreateRow(56);
            IRow row61 = summary.CreateRow(57);
            IRow row62 = summary.CreateRow(58);
            IRow row63 = summary.CreateRow(59);
            IRow row64 = summary.CreateRow(60);
            IRow row65 = summary.CreateRow(61);
            IRow row66 = summary.CreateRow(62);
            IRow row67 = summary.CreateRow(63);
            IRow row68 = summary.CreateRow(64);
            IRow row69 = summary.CreateRow(65);
            IRow row70 = summary.CreateRow(66);

            // The first argument of CreateItemsStyle is isLeft, so the Right styles are
            // left-aligned and the Left styles are centered. The Color variants add the fill used
            // for time-zone and alarm-limit cells.
            ICellStyle LeftStyle = CreateItemsStyle(false, false);
            ICellStyle LeftStyleColor = CreateItemsStyle(false, true);
            ICellStyle RightStyle = CreateItemsStyle(true, false);
            ICellStyle RightStyleColor = CreateItemsStyle(true, true);

            // Column 0 of rows 0 and 1 is merged to hold the time-zone text. Row 1's empty value
            // makes sure a cell exists there to style.
            row1.CreateCell(0).SetCellValue(GetTimeBase());
            row1.GetCell(0).CellStyle = LeftStyleColor;
            row2.CreateCell(0).SetCellValue("");
            CellRangeAddress region1 = new CellRangeAddress(0, 1, 0, 0);
            summary.AddMergedRegion(region1);
            SetRegionStyle(summary, region1, LeftStyleColor);

            // Section labels in column 0: rows 2 to 10 device information, 11 to 12 trip, 13 to 23
            // logging summary, 24 to 53 temperature alarms (five six-row blocks), and 54 to 65
            // humidity alarms (two blocks).
            SetItemsCellRange(summary, 2, 10, 0, 0, ThemResExt.GetThemeRes("DataGrid", "DeviceInformation").ToString());//创建合并项和项的样式
            SetItemsCellRange(summary, 11, 12, 0, 0, ThemResExt.GetThemeRes("DataGrid", "TripInformation").ToString());//TripInformation
            SetItemsCellRange(summary, 13, 23, 0, 0, ThemResExt.GetThemeRes("DataGrid", "LoggingSummary").ToString());
            SetItemsCellRange(summary, 24, 53, 0, 0, ThemResExt.GetThemeRes("DataGrid", "AlarmsT").ToString());//AlarmsT
            SetItemsCellRange(summary, 54, 65, 0, 0, ThemResExt.GetThemeRes("DataGrid", "AlarmsH").ToString());//AlarmsH


            CellRangeAddress region2 = new CellRangeAddress(0, 1, 1, 1);

            row1.CreateCell(1).SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strRecordName").ToString());
            row1.GetCell(1).CellStyle = RightStyle;
            row2.CreateCell(1).SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "strRecordID").ToString());
            row2.GetCell(1).CellStyle = RightStyle;

            // Field labels go in column 1, one per row. Each device's value later lands in the
            // same row of its own column.
            CreateFieldsCell(row4, ThemResExt.GetThemeRes("DataGrid", "Device").ToString(), RightStyle);
            CreateFieldsCell(row5, ThemResExt.GetThemeRes("DataGrid", "SN").ToString(), RightStyle);
            CreateFieldsCell(row6, ThemResExt.GetThemeRes("DataGrid", "Firmware").ToString(), RightStyle);
            CreateFieldsCell(row7, ThemResExt.GetThemeRes("DataGrid", "LoggingInterval").ToString(), RightStyle);
            CreateFieldsCell(row8, ThemResExt.GetThemeRes("DataGrid", "LoggingCycle").ToString(), RightStyle);
            CreateFieldsCell(row9, ThemResExt.GetThemeRes("DataGrid", "LoggingMode").ToString(), RightStyle);
            CreateFieldsCell(row10, ThemResExt.GetThemeRes("DataGrid", "StartMode").ToString(), RightStyle);
            CreateFieldsCell(row13, ThemResExt.GetThemeRes("DataGrid", "StartCondition").ToString(), RightStyle);
            CreateFieldsCell(row14, ThemResExt.GetThemeRes("DataGrid", "CurrentStatus").ToString(), RightStyle);
            CreateFieldsCell(row15, ThemResExt.GetThemeRes("DataGrid", "TripNumber").ToString(), RightStyle);
            CreateFieldsCell(row16, ThemResExt.GetThemeRes("DataGrid", "TripDescription").ToString(), RightStyle);
            CreateFieldsCell(row17, ThemResExt.GetThemeRes("DataGrid", "StartTime").ToString(), RightStyle);
            CreateFieldsCell(row18, ThemResExt.GetThemeRes("DataGrid", "StopTime").ToString(), RightStyle);
            CreateFieldsCell(row19, ThemResExt.GetThemeRes("DataGrid", "DataPoints").ToString(), RightStyle);
            CreateFieldsCell(row20, ThemResExt.GetThemeRes("DataGrid", "TripLength").ToString(), RightStyle);
            CreateFieldsCell(row21, ThemResExt.GetThemeRes("DataGrid", "MaxT").ToString(), RightStyle);
            CreateFieldsCell(row22, ThemResExt.GetThemeRes("DataGrid", "MinT").ToString(), RightStyle);
            CreateFieldsCell(row23, ThemResExt.GetThemeRes("DataGrid", "AvgT").ToString(), RightStyle);
            CreateFieldsCell(row24, ThemResExt.GetThemeRes("DataGrid", "MKT").ToString(), RightStyle);
            CreateFieldsCell(row25, ThemResExt.GetThemeRes("DataGrid", "MaxH").ToString(), RightStyle);
            CreateFieldsCell(row26, ThemResExt.GetThemeRes("DataGrid", "MinH").ToString(), RightStyle);
            CreateFieldsCell(row27, ThemResExt.GetThemeRes("DataGrid", "AvgH").ToString(), RightStyle);
            // Each alarm block starts with a colored label row at index 24, 30, 36, 42, 48, 54 or
            // 60, followed by five detail rows.
            CreateFieldsCell(row28, ThemResExt.GetThemeRes("DataGrid", "A1").ToString(), RightStyleColor);
            CreateFieldsCell(row34, ThemResExt.GetThemeRes("DataGrid", "A2").ToString(), RightStyleColor);
            CreateFieldsCell(row40, ThemResExt.GetThemeRes("DataGrid", "A3").ToString(), RightStyleColor);
            CreateFieldsCell(row46, ThemResExt.GetThemeRes("DataGrid", "A5").ToString(), RightStyleColor);
            CreateFieldsCell(row52, ThemResExt.GetThemeRes("DataGrid", "A6").ToString(), RightStyleColor);
            CreateFieldsCell(row58, ThemResExt.GetThemeRes("DataGrid", "High").ToString(), RightStyleColor);
            CreateFieldsCell(row64, ThemResExt.GetThemeRes("DataGrid", "Low").ToString(), RightStyleColor);
            int datano = 0;
            // Block i starts at 24 + 6i, so its detail rows are at 25 + 6i (delay) through 29 + 6i
            // (status). For i = 6, this reaches rows 61 to 65. The five loops write one detail
            // label each into all seven blocks.
            for (int i = 0; i < 7; i++)
            {
                datano = i * 6;
                IRow row = summary.GetRow(25 + datano);
                CreateFieldsCell(row, ThemResExt.GetThemeRes("DataGrid", "AlarmDelay").ToString(), RightStyle);
            }
            for (int i = 0; i < 7; i++)
            {
                datano = i * 6;
                IRow row = summary.GetRow(26 + datano);
                CreateFieldsCell(row, ThemResExt.GetThemeRes("DataGrid", "ViolationEvents").ToString(), RightStyle);
            }
            for (int i = 0; i < 7; i++)
            {
                datano = i * 6;
                IRow row = summary.GetRow(27 + datano);
                CreateFieldsCell(row, ThemResExt.GetThemeRes("DataGrid", "TotalTime").ToString(), RightStyle);
            }
            for (int i = 0; i < 7; i++)
            {
                datano = i * 6;
                IRow row = summary.GetRow(28 + datano);
                CreateFieldsCell(row, ThemResExt.GetThemeRes("DataGrid", "FirstTriggered").ToString(), RightStyle);
            }
            for (int i = 0; i < 7; i++)
            {
                datano = i * 6;
                IRow row = summary.GetRow(29 + datano);
                CreateFieldsCell(row, ThemResExt.GetThemeRes("DataGrid", "Status").ToString(), RightStyle);
            }

            // Both label columns are 22 characters wide, since the width unit is 1/256 of a
            // character.
            summary.SetColumnWidth(0, 256 * 22);
            summary.SetColumnWidth(1, 256 * 22);

            // Device columns start at 2, after the two label columns, and move right by one per
            // device.
            int col = 2;

            foreach (ISuperDevice _device in _devicelist)
            {
                CreateDataCell(row1, _device.RecordName, col, false, RightStyle);
                CreateDataCell(row2, _device.SerialNumber + "_" + _device.TripNumber, col, false, RightStyle);
                CreateDataCell(row4, _device.DeviceName, col, false, RightStyle);
                CreateDataCell(row5, _device.SerialNumber, col, false, RightStyle);
                CreateDataCell(row6, _device.FirmwareVersion, col, false, RightStyle);
                CreateDataCell(row7, DordaRelHelper.ConvertSencondToFormmatedTime(_device.LogInterval), col, false, RightStyle);
                CreateDataCell(row8, _device.LogCycle, col, false, RightStyle);
                CreateDataCell(row9, _device.strRunMode, col, false, RightStyle);

                #region 计算row10
                string _startModeOnReport = "";
                string row10str = "";
                // StartModel is compared with fixed English strings. A value matching none of the
                // three leaves both the start mode and the start condition empty.
                if (_device.StartModel == "Manual Start")
                {
                    _startModeOnReport = ThemResExt.GetThemeRes("DataGrid", "ManualStart").ToString();
                    // Manual start shows the start delay as its condition. A nonzero
                    // RepeatStartFlag appends RepeatStartReason to the mode text.
                    row10str = ThemResExt.GetThemeRes("Report", "StartDelay").ToString() + "(" + _device.LogStartDelay + ")";
                    if (_device.RepeatStartFlag != 0)
                        _startModeOnReport = ThemResExt.GetThemeRes("DataGrid", "ManualStart").ToString() + _device.RepeatStartReason;
                }
                else if (_device.StartModel == "Auto Start")
                {
                    _startModeOnReport = ThemResExt.GetThemeRes("DataGrid", "AutoStart").ToString();
                    // Auto start shows the scheduled start time, converted to local time and
                    // formatted like the other dates.
                    var _d = _device.StartConditionTime; _d = _d.ToLocalTime(); row10str = _startModeOnReport + "(" + _d.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture) + ")";
                }
                else if (_device.StartModel == "Temperature Start")
                {
                    _startModeOnReport = ThemResExt.GetThemeRes("DataGrid", "TemperatureStart").ToString();
                    // "Over" writes T ≧ OverTemperature and "Under" writes T ≦ UnderTemperature.
                    // Any other value writes a range with OverTemperature as the first bound and
                    // UnderTemperature as the second.
                    if (_device.StartConditionTemp == "Over")
                    {
                        row10str = _startModeOnReport + "( T ≧" + DordaRelHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit + ")";
                    }
                    else if (_device.StartConditionTemp == "Under")
                    {
                        row10str = _startModeOnReport + "( T≦ " + DordaRelHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + _device.TempUnit + ")";
                    }
                    else
                    {
                        row10str = _startModeOnReport + string.Format("( {0}°{1} ≦ T ≦ {2}°{1})", DordaRelHelper.SetSymbol(_device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit, DordaRelHelper.SetSymbol(_device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol));
                    }
                    // A repeat start relabels the mode as manual start plus the reason, but keeps
                    // the temperature condition text.
                    if (_device.RepeatStartFlag != 0)
                        _startModeOnReport = ThemResExt.GetThemeRes("DataGrid", "ManualStart").ToString() + _device.RepeatStartReason;
                }
                // Index 8 (row10) gets the start mode, and index 9 (row13) below gets the start
                // condition.
                CreateDataCell(row10, _startModeOnReport, col, false, RightStyle);
                #endregion

                CreateDataCell(row13, row10str, col, false, RightStyle);

                string row14Str = "";
                // The stopped-with-reason form applies to DeviceStatus.Stopped for new devices and
                // to USBStop for others. The reason is appended in brackets only when
                // StopReasonString is not empty.
                if (_device.IsNewDevice)
                {
                    if (_device.RunStatus == DeviceStatus.Stopped)//虚拟设备RunStatus=5
                    {
                        if (_device.StopReasonString != "")
                            row14Str = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                        else
                            row14Str = _device.CurrentStatus;
                    }
                    else
                    {
                        row14Str = _device.CurrentStatus;
                    }
                }
                else
                {
                    if (_device.RunStatus == DeviceStatus.USBStop)
                    {
                        if (_device.StopReasonString != "")
                            row14Str = _device.CurrentStatus + "[" + _device.StopReasonString + "]";
                        else
                            row14Str = _device.CurrentStatus;
                    }
                    else
                    {
                        row14Str = _device.CurrentStatus;
                    }
                }
                CreateDataCell(row14, row14Str, col, false, RightStyle);
                CreateDataCell(row15, _device.TripNumber, col, false, RightStyle);
                CreateDataCell(row16, _device.Description, col, false, RightStyle);
                // Start and stop times go through ToLocalTime, which treats a DateTime of
                // unspecified kind as UTC, and are then written as text in the profile's format.
                var _d1 = _device.LoggingStart
                    ; _d1 = _d1.ToLocalTime(); CreateDataCell(row17, _d1.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture), col, false, RightStyle);
                var _d2 = _device.LoggingEnd; _d2 = _d2.ToLocalTime(); CreateDataCell(row18, _d2.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture), col, false, RightStyle);
                CreateDataCell(row19, _device.CH1DataPoints.ToString(), col, false, RightStyle);
                CreateDataCell(row20, _device.TripLength, col, false, RightStyle);
                // Extreme and average values are left blank when null. Highest and lowest use
                // SetTempTimeFormat, while average and MKT add the degree sign and the temperature
                // unit.
                CreateDataCell(row21, _device.HighestC == null ? "" : string.Format(" {0}", DordaRelHelper.SetTempTimeFormat(_device.HighestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol)), col, false, RightStyle);
                CreateDataCell(row22, _device.LowestC == null ? "" : string.Format(" {0}", DordaRelHelper.SetTempTimeFormat(_device.LowestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol)), col, false, RightStyle);
                CreateDataCell(row23, _device.AverageC == null ? "" : string.Format(" {0}°{1}", DordaRelHelper.SetSymbol(_device.AverageC, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, false, RightStyle);
                CreateDataCell(row24, _device.MKT == null ? "" : string.Format(" {0}°{1}", DordaRelHelper.SetSymbol(_device.MKT, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, false, RightStyle);

                // Humidity rows (index 21 to 23) are filled only for humidity devices and get
                // empty strings otherwise, so every device column still has styled cells there.
                if (_device.IsHumidity)
                {
                    CreateDataCell(row25, _device.HighestH == null ? "" : string.Format(" {0}", DordaRelHelper.SetTempTimeFormat(_device.HighestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol)), col, false, RightStyle);
                    CreateDataCell(row26, _device.LowestH == null ? "" : string.Format(" {0}", DordaRelHelper.SetTempTimeFormat(_device.LowestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol)), col, false, RightStyle);
                    CreateDataCell(row27, _device.AverageH == null ? "" : string.Format(" {0}%", DordaRelHelper.SetSymbol(_device.AverageH, true, GlobalCommon.GlobalProfile.symbol)), col, false, RightStyle);
                }
                else
                {
                    CreateDataCell(row25, "", col, false, RightStyle);
                    CreateDataCell(row26, "", col, false, RightStyle);
                    CreateDataCell(row27, "", col, false, RightStyle);
                }


                // In HighLow mode only two temperature blocks are used: the high limit goes in the
                // block at index 36 and the low limit in the block at 42. The other temperature
                // blocks are blanked.
                if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {
                    //高温
                    if (!string.IsNullOrEmpty(_device.AlarmHighTemperatureLimit))
                    {
                        // The device overload of CreateDataCell runs the limit text through
                        // GtLtSymbolFun, so ≧ can become > to match the strict comparison in
                        // GtLtEqualFun.
                        CreateDataCell(_device, row40, string.Format("≧ {0}°{1}", DordaRelHelper.SetSymbol(_device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, true, RightStyleColor);
                        CreateDataCell(row41, string.Format("{0}({1})", _device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(_device.HighTemperatureAlarmType)), col, false, RightStyle);
                        // Counts, total time and status are blank when the device has no
                        // temperature points. The first-trigger time is blank when its string is
                        // empty; otherwise it is parsed with Convert.ToDateTime and shown in local
                        // time.
                        CreateDataCell(row42, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighTemperatureAlarmEvents.ToString()), col, false, RightStyle);
                        CreateDataCell(row43, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.HighTemperatureAlarmTotalTimeAbove), col, false, RightStyle);
                        CreateDataCell(row44, string.Format("{0}", _device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row45, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmHighTemperatureStatus), col, false, RightStyle);
                    }
                    else
                    {
                        // With no high limit, the whole six-row block at index 36 is blanked, and
                        // its first row keeps the colored style.
                        CreateLimitDataCell(summary, 36, col, RightStyle, RightStyleColor);
                    }
                    //低温
                    if (!string.IsNullOrEmpty(_device.AlarmLowTemperatureLimit))
                    {
                        CreateDataCell(_device, row46, string.Format("≦ {0}°{1}", DordaRelHelper.SetSymbol(_device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, true, RightStyleColor);
                        CreateDataCell(row47, string.Format("{0}({1})", _device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(_device.LowTemperatureAlarmType)), col, false, RightStyle);
                        CreateDataCell(row48, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowTemperatureAlarmEvents.ToString()), col, false, RightStyle);
                        CreateDataCell(row49, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.LowTemperatureAlarmTotalTimeBelow), col, false, RightStyle);
                        CreateDataCell(row50, string.Format("{0}", _device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row51, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmLowTemperatureStatus), col, false, RightStyle);
                    }
                    else {
                        CreateLimitDataCell(summary, 42, col, RightStyle, RightStyleColor);
                    }
                    // Blocks 24, 30 and 48 are not used in HighLow mode. Humidity blocks 54 and 60
                    // are blanked here only for devices without humidity.
                    CreateLimitDataCell(summary, 24, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 30, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 48, col, RightStyle, RightStyleColor);
                    if (!_device.IsHumidity)
                    {
                        CreateLimitDataCell(summary, 54, col, RightStyle, RightStyleColor);
                        CreateLimitDataCell(summary, 60, col, RightStyle, RightStyleColor);
                    }
                }
                else if (_device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                {
                    // Multiple mode maps A1 to A5 onto the five temperature blocks at 24, 30, 36,
                    // 42 and 48. A1 to A3 are shown as upper limits (≧), and A4 and A5 as lower
                    // limits (≦).
                    if (!string.IsNullOrEmpty(_device.A1))
                    {
                        CreateDataCell(_device, row28, string.Format("≧ {0}°{1}", DordaRelHelper.SetSymbol(_device.A1, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, true, RightStyleColor);//AlarmsT
                        // Alarm delays here are numbers passed through
                        // ConvertSencondToFormmatedTime, whereas the HighLow rows show their delay
                        // values as they are.
                        CreateDataCell(row29, string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA1)), col, false, RightStyle);
                        CreateDataCell(row30, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA1.ToString()), col, false, RightStyle);
                        CreateDataCell(row31, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA1), col, false, RightStyle);
                        CreateDataCell(row32, string.Format("{0}", _device.AlarmA1First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA1First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row33, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmA1Status), col, false, RightStyle);
                    }
                    else
                    {
                        CreateLimitDataCell(summary, 24, col, RightStyle, RightStyleColor);
                    }

                    if (!string.IsNullOrEmpty(_device.A2))
                    {
                        CreateDataCell(_device, row34, string.Format("≧ {0}°{1}", DordaRelHelper.SetSymbol(_device.A2, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, true, RightStyleColor);
                        CreateDataCell(row35, string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA2)), col, false, RightStyle);
                        CreateDataCell(row36, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA2.ToString()), col, false, RightStyle);
                        CreateDataCell(row37, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA2), col, false, RightStyle);
                        CreateDataCell(row38, string.Format("{0}", _device.AlarmA2First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA2First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row39, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmA2Status), col, false, RightStyle);
                    }
                    else
                    {
                        CreateLimitDataCell(summary, 30, col, RightStyle, RightStyleColor);
                    }

                    if (!string.IsNullOrEmpty(_device.A3))
                    {
                        CreateDataCell(_device, row40, string.Format("≧ {0}°{1}", DordaRelHelper.SetSymbol(_device.A3, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, true, RightStyleColor);
                        CreateDataCell(row41, string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA3)), col, false, RightStyle);
                        CreateDataCell(row42, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA3.ToString()), col, false, RightStyle);
                        CreateDataCell(row43, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA3), col, false, RightStyle);
                        CreateDataCell(row44, string.Format("{0}", _device.AlarmA3First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row45, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmA3Status), col, false, RightStyle);
                    }
                    else
                    {
                        CreateLimitDataCell(summary, 36, col, RightStyle, RightStyleColor);
                    }

                    if (!string.IsNullOrEmpty(_device.A4))
                    {
                        CreateDataCell(_device, row46, string.Format("≦ {0}°{1}", DordaRelHelper.SetSymbol(_device.A4, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, true, RightStyleColor);
                        CreateDataCell(row47, string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA4)), col, false, RightStyle);
                        CreateDataCell(row48, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA4.ToString()), col, false, RightStyle);
                        CreateDataCell(row49, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA4), col, false, RightStyle);
                        CreateDataCell(row50, string.Format("{0}", _device.AlarmA4First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA4First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row51, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmA4Status), col, false, RightStyle);
                    }
                    else
                    {
                        CreateLimitDataCell(summary, 42, col, RightStyle, RightStyleColor);
                    }

                    if (!string.IsNullOrEmpty(_device.A5))
                    {
                        CreateDataCell(_device, row52, string.Format("≦ {0}°{1}", DordaRelHelper.SetSymbol(_device.A5, false, GlobalCommon.GlobalProfile.symbol), _device.TempUnit), col, true, RightStyleColor);
                        CreateDataCell(row53, string.Format("{0}({1})", DordaRelHelper.ConvertSencondToFormmatedTime(_device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(_device.AlarmTypeA5)), col, false, RightStyle);
                        CreateDataCell(row54, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmNumA5.ToString()), col, false, RightStyle);
                        CreateDataCell(row55, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmTotalTimeA5), col, false, RightStyle);
                        CreateDataCell(row56, string.Format("{0}", _device.AlarmA5First == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.AlarmA5First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row57, string.Format("{0}", _device.tempList.Count == 0 ? string.Empty : _device.AlarmA5Status), col, false, RightStyle);
                    }
                    else
                    {
                        CreateLimitDataCell(summary, 48, col, RightStyle, RightStyleColor);
                    }

                    // Humidity blocks are blanked here first. The humidity section below runs
                    // afterwards and fills these rows again when the device measures humidity in
                    // HighLow mode.
                    CreateLimitDataCell(summary, 54, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 60, col, RightStyle, RightStyleColor);

                }
                else
                {
                    // Any other alarm mode blanks all seven alarm blocks for this device.
                    CreateLimitDataCell(summary, 24, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 30, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 36, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 42, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 48, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 54, col, RightStyle, RightStyleColor);
                    CreateLimitDataCell(summary, 60, col, RightStyle, RightStyleColor);
                }
                //高温湿 低温湿 
                if (_device.IsHumidity && _device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {
                    //(温湿度)高温湿
                    if (!string.IsNullOrEmpty(_device.AlarmHighHumidityLimit))
                    {

                        // Humidity limits use a percent sign instead of the degree sign and
                        // temperature unit.
                        CreateDataCell(_device, row58, string.Format("≧ {0}%", DordaRelHelper.SetSymbol(_device.AlarmHighHumidityLimit, false, GlobalCommon.GlobalProfile.symbol)), col, true, RightStyleColor);
                        CreateDataCell(row59, string.Format("{0}({1})", _device.AlarmHighHumidityDelay, ReportDataGenerator.strAlarmType(_device.HighHumidityAlarmType)), col, false, RightStyle);
                        CreateDataCell(row60, string.Format("{0}", _device.RHList.Count == 0 ? string.Empty : _device.HighHumidityAlarmEvents.ToString()), col, false, RightStyle);
                        CreateDataCell(row61, string.Format("{0}", _device.RHList.Count == 0 ? string.Empty : _device.HighHumidityAlarmTotalTimeAbove), col, false, RightStyle);
                        CreateDataCell(row62, string.Format("{0}", _device.HighHumidityAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.HighHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row63, string.Format("{0}", _device.RHList.Count == 0 ? string.Empty : _device.AlarmHighHumidityStatus), col, false, RightStyle);
                    }
                    else
                    {
                        CreateLimitDataCell(summary, 54, col, RightStyle, RightStyleColor);
                    }
                    //(温湿度)低温湿
                    if (!string.IsNullOrEmpty(_device.AlarmLowHumidityLimit))
                    {

                        CreateDataCell(_device, row64, string.Format("≦ {0}%", DordaRelHelper.SetSymbol(_device.AlarmLowHumidityLimit, false, GlobalCommon.GlobalProfile.symbol)), col, true, RightStyleColor);
                        CreateDataCell(row65, string.Format("{0}({1})", _device.AlarmLowHumidityDelay, ReportDataGenerator.strAlarmType(_device.LowHumidityAlarmType)), col, false, RightStyle);
                        CreateDataCell(row66, string.Format("{0}", _device.RHList.Count == 0 ? string.Empty : _device.LowHumidityAlarmEvents.ToString()), col, false, RightStyle);
                        CreateDataCell(row67, string.Format("{0}", _device.RHList.Count == 0 ? string.Empty : _device.LowHumidityAlarmTotalTimeBelow), col, false, RightStyle);
                        CreateDataCell(row68, string.Format("{0}", _device.LowHumidityAlarmFirstTrigged == "" ? string.Empty : DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(_device.LowHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator)), col, false, RightStyle);
                        CreateDataCell(row69, string.Format("{0}", _device.RHList.Count == 0 ? string.Empty : _device.AlarmLowHumidityStatus), col, false, RightStyle);
                    }
                    else
                    {
                        CreateLimitDataCell(summary, 60, col, RightStyle, RightStyleColor);
                    }
                }
                // Each device column is set to 22 characters wide before moving on to the next
                // device.
                summary.SetColumnWidth(col, 256 * 22);
                col++;
            }
            // The footer starts at index 68, leaving a gap after the last alarm row (65) and the
            // empty row 66.
            Others(summary, 68);
            //Other information
        }

        /// <summary>
        /// 其他信息
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="otherIndex"></param>
        private void Others(ISheet sheet, int otherIndex)
        {
            // The creator row is written only when GlobalCommon.isPro is set, and it pushes the
            // next two rows down by one.
            if (GlobalCommon.isPro)
            {
                IRow rowp = sheet.CreateRow(otherIndex);
                ICell cella = rowp.CreateCell(0);
                cella.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "StrCreatedBy").ToString());
                cella = rowp.CreateCell(1);
                // Shows the signed-in account as UserName(FullName).
                cella.SetCellValue(string.Format("{0}({1})", GlobalCommon.User.UserName, GlobalCommon.User.FullName));
                otherIndex++;
            }
            IRow row1 = sheet.CreateRow(otherIndex);
            ICell cell1 = row1.CreateCell(0);
            cell1.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "StrCreatedFrom").ToString());
            cell1 = row1.CreateCell(1);
            // The "created from" row pairs a label with the software version text from the
            // resources.
            cell1.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "SoftVersion").ToString());
            otherIndex++;

            IRow row2 = sheet.CreateRow(otherIndex);
            ICell cell2 = row2.CreateCell(0);
            cell2.SetCellValue(ThemResExt.GetThemeRes("ExcelReport", "StrCreatedAt").ToString());
            cell2 = row2.CreateCell(1);
            // The creation time is the local time when the report is built, formatted with the
            // profile's format.
            cell2.SetCellValue(DordaRelHelper.GetFormattedDateTime(DateTime.Now, GlobalCommon.GlobalProfile.DateTimeFormator));
        }

        /// <summary>
        /// Blanks one six-row alarm block in column count: the first row gets Style2 (the colored
        /// limit style) and the next five get Style1. Rows row to row + 5 must exist; for example,
        /// row 36 covers indexes 36 to 41.
        /// </summary>
        private void CreateLimitDataCell(ISheet sheet, int row, int count, ICellStyle Style1, ICellStyle Style2)
        {
            IRow rowData = sheet.GetRow(row);
            CreateDataCell(rowData, "", count, true, Style2);

            IRow rowData2 = sheet.GetRow(row + 1);
            CreateDataCell(rowData2, "", count, false, Style1);
            IRow rowData3 = sheet.GetRow(row + 2);
            CreateDataCell(rowData3, "", count, false, Style1);
            IRow rowData4 = sheet.GetRow(row + 3);
            CreateDataCell(rowData4, "", count, false, Style1);
            IRow rowData5 = sheet.GetRow(row + 4);
            CreateDataCell(rowData5, "", count, false, Style1);
            IRow rowData6 = sheet.GetRow(row + 5);
            CreateDataCell(rowData6, "", count, false, Style1);
        }

        /// <summary>
        /// Writes Fields as a string cell at column col, turning null into an empty string, then
        /// applies style.
        /// </summary>
        private void CreateDataCell(IRow row, string Fields, int col, bool isColor, ICellStyle style)
        {
            row.CreateCell(col).SetCellValue(Fields ?? "");
            row.GetCell(col).CellStyle = style;
        }

        /// <summary>
        /// Same as the other overload, but first runs Fields through GtLtSymbolFun for the device.
        /// It is used for the alarm-limit texts.
        /// </summary>
        private void CreateDataCell(ISuperDevice _device, IRow row, string Fields, int col, bool isColor, ICellStyle style)
        {
            row.CreateCell(col).SetCellValue(GtLtSymbolFun(Fields, _device) ?? "");
            row.GetCell(col).CellStyle = style;
        }

        /// <summary>
        /// When ifReplaceGtSymbol holds for the device, replaces &gt;=, &lt;=, ≧ and ≦ with &gt;
        /// and &lt;, so "≧ 8.0°C" reads "&gt; 8.0°C". Otherwise Field is returned unchanged.
        /// </summary>
        private string GtLtSymbolFun(string Field, ISuperDevice _device)
        {
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                Field = Field.Replace(">=", ">");
                Field = Field.Replace("<=", "<");
                Field = Field.Replace("≧", ">");
                Field = Field.Replace("≦", "<");
            }
            return Field;
        }

        /// <summary>
        /// Field labels always go in column 1 of the summary sheet.
        /// </summary>
        private void CreateFieldsCell(IRow row, string Fields, ICellStyle style)
        {
            row.CreateCell(1).SetCellValue(Fields ?? "");
            row.GetCell(1).CellStyle = style;
        }

        /// <summary>
        /// Same layout as CreateFieldsCell: the text goes in column 1 with the given style.
        /// </summary>
        private void CreateColorFieldsCell(IRow row, string Fields, ICellStyle style)
        {
            row.CreateCell(1).SetCellValue(Fields ?? "");
            row.GetCell(1).CellStyle = style;
        }
        /// <summary>
        /// 创建整理的样式
        /// </summary>
        /// <param name="isLeft"></param>
        /// <param name="isColor"></param>
        private ICellStyle CreateItemsStyle(bool isLeft, bool isColor)
        {

            // Each call adds a new style and font: top-aligned, wrapping 8-point Arial with thin
            // borders on all four sides. isLeft picks left alignment instead of center, and
            // isColor adds a solid fill with palette index 22.
            ICellStyle sty = Workbook.CreateCellStyle();
            sty.VerticalAlignment = VerticalAlignment.Top;
            if (isLeft)
                sty.Alignment = HorizontalAlignment.Left;
            else
                sty.Alignment = HorizontalAlignment.Center;
            sty.WrapText = true;
            IFont font1 = Workbook.CreateFont();
            font1.FontHeightInPoints = 8;
            font1.FontName = "Arial";
            font1.Color = 8;
            sty.SetFont(font1);
            sty.BorderBottom = BorderStyle.Thin;
            sty.BorderLeft = BorderStyle.Thin;
            sty.BorderRight = BorderStyle.Thin;
            sty.BorderTop = BorderStyle.Thin;
            if (isColor)
            {
                sty.FillForegroundColor = (short)22;
                sty.FillPattern = FillPattern.SolidForeground;
            }
            return sty;
        }
        #endregion

        #region GenerateReport
        /// <summary>
        /// 生成图形
        /// </summary>
        private void GenerateGraph()
        {

        }

        /// <summary>
        /// Builds the whole workbook and writes it to _savePath, returning true on success. An
        /// IOException shows the export-error message box, and any other exception is written to
        /// the console; both return false.
        /// </summary>
        public bool GenerateReport()
        {
            try
            {
                // A new workbook is made on each call, so the sheet fields always point at sheets
                // of this workbook.
                Workbook = new HSSFWorkbook();
                // Document properties are stored in the file's summary streams; Subject and Title
                // stay empty.
                DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
                dsi.Company = "DordaRel";
                Workbook.DocumentSummaryInformation = dsi;
                SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
                si.Subject = "";
                si.Author = "";
                si.ApplicationName = "TempCentre";
                si.LastAuthor = "TempCentre";
                si.Comments = "TempCentre";
                si.Title = "";
                si.Subject = "";
                si.CreateDateTime = System.DateTime.Now;
                Workbook.SummaryInformation = si;

                //Summary
                summary = Workbook.CreateSheet(ThemResExt.GetThemeRes("DataGrid", "Summary").ToString() ?? "");
                // Margins are in inches. The summary prints landscape at 90 percent with
                // gridlines; the data list below prints portrait at 100 percent.
                summary.SetMargin(MarginType.RightMargin, 0.5);
                summary.SetMargin(MarginType.TopMargin, 0.6);
                summary.SetMargin(MarginType.LeftMargin, 0.4);
                summary.SetMargin(MarginType.BottomMargin, 0.3);
                summary.FitToPage = false;
                summary.PrintSetup.Scale = 90;
                summary.PrintSetup.NoColor = true;
                summary.PrintSetup.Landscape = true;
                summary.PrintSetup.PaperSize = 9;
                summary.IsPrintGridlines = true;
                // Must run after the summary sheet exists, since GenerateSummary writes through
                // the summary field.
                GenerateSummary();

                //DataList
                dataList = Workbook.CreateSheet(ThemResExt.GetThemeRes("DataGrid", "Tabular").ToString() ?? "");
                dataList.SetMargin(MarginType.RightMargin, 0.5);
                dataList.SetMargin(MarginType.TopMargin, 0.6);
                dataList.SetMargin(MarginType.LeftMargin, 0.4);
                dataList.SetMargin(MarginType.BottomMargin, 0.3);
                dataList.FitToPage = false;
                dataList.PrintSetup.Scale = 100;
                dataList.PrintSetup.NoColor = true;
                dataList.PrintSetup.Landscape = false;
                dataList.PrintSetup.PaperSize = 9;
                dataList.IsPrintGridlines = true;
                // Runs after the dataList field is set, because GenerateDataList and its helpers
                // write through it.
                GenerateDataList();
                // FileMode.Create replaces any existing file, and the workbook is serialized in a
                // single Write call.
                FileStream File = new FileStream(_savePath, FileMode.Create);
                this.Workbook.Write(File);
                File.Close();
                return true;
            }
            catch (IOException ex)
            {
                // File errors are reported to the user through a message box; the caller learns of
                // the failure only through the false result.
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "ExportError").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }

        }
        #endregion

        #region PublicMethods

        /// <summary>
        /// 设置Cell的样式
        /// </summary>
        /// <param name="style"></param>
        /// <returns></returns>
        public static ICellStyle GetCellStyle(HSSFWorkbook hssfworkbook, IFont font, HSSFColor fillForegroundColor, FillPattern fillPattern, HSSFColor fillBackgroundColor, NPOI.SS.UserModel.HorizontalAlignment ha, NPOI.SS.UserModel.VerticalAlignment va)
        {
            // Builds a bordered style on the given workbook. Fill pattern and alignment are always
            // set; fill colors and font are applied only when not null.
            ICellStyle style = hssfworkbook.CreateCellStyle();
            style.FillPattern = fillPattern;
            style.Alignment = ha;
            style.VerticalAlignment = va;

            if (fillForegroundColor != null)
            {
                // Indexed gives the palette index that HSSF cell styles store for colors.
                style.FillForegroundColor = fillForegroundColor.Indexed;
            }
            if (fillBackgroundColor != null)
            {
                style.FillBackgroundColor = fillBackgroundColor.Indexed;
            }
            if (font != null)
            {
                style.SetFont(font);
            }
            // 设置边框
            style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            style.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            style.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            style.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;

            return style;
        }
        /// <summary>
        /// 设置cell范围
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowstart"></param>
        /// <param name="rowend"></param>
        /// <param name="colstart"></param>
        /// <param name="colend"></param>
        private static void SetCellRangeAddress(ISheet sheet, int rowstart, int rowend, int colstart, int colend)
        {
            // Merges the inclusive range of rows rowstart to rowend and columns colstart to
            // colend, without setting a value or style.
            CellRangeAddress cellRangeAddress = new CellRangeAddress(rowstart, rowend, colstart, colend);
            sheet.AddMergedRegion(cellRangeAddress);
        }
        /// <summary>
        /// 合并项和项的样式
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowstart"></param>
        /// <param name="rowend"></param>
        /// <param name="colstart"></param>
        /// <param name="colend"></param>
        private void SetItemsCellRange(ISheet sheet, int rowstart, int rowend, int colstart, int colend, string ItemsName)
        {
            // Merges a section-label range and writes ItemsName into its top-left cell. The row at
            // rowstart must already exist, since GetRow is used.
            CellRangeAddress cellRangeAddress = new CellRangeAddress(rowstart, rowend, colstart, colend);
            sheet.AddMergedRegion(cellRangeAddress);
            IRow row = sheet.GetRow(rowstart);
            row.CreateCell(colstart).SetCellValue(ItemsName);

            // A new filled style is made on each call, and SetRegionStyle puts it on every cell so
            // the fill covers the whole merged range.
            ICellStyle regionStyle = Workbook.CreateCellStyle();
            regionStyle.VerticalAlignment = VerticalAlignment.Center;
            regionStyle.Alignment = HorizontalAlignment.Center;
            regionStyle.WrapText = true;
            IFont font5 = Workbook.CreateFont();
            font5.FontHeightInPoints = 8;
            font5.FontName = "Arial";
            font5.Color = 8;
            System.Drawing.Color bCol = System.Drawing.Color.FromArgb(204, 204, 204);
            regionStyle.FillForegroundColor = 22;
            regionStyle.FillPattern = FillPattern.SolidForeground;
            regionStyle.SetFont(font5);

            // After styling, a thin border with color index 8 is drawn around the region through
            // the summary field; in this class the method is called only with the summary sheet.
            SetRegionStyle(sheet, cellRangeAddress, regionStyle);
            (summary as HSSFSheet).SetEnclosedBorderOfRegion(cellRangeAddress, NPOI.SS.UserModel.BorderStyle.Thin, 8);
        }

        /// <summary>
        /// 给指定的Region设置Style
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="region"></param>
        /// <param name="style"></param>
        private void SetRegionStyle(ISheet sheet, CellRangeAddress region, ICellStyle style)
        {
            // Walks every cell of the inclusive region. HSSFCellUtil.GetCell creates cells that do
            // not exist yet, but each row must already exist, which is why callers create header
            // and summary rows first.
            for (int i = region.FirstRow; i <= region.LastRow; i++)
            {
                IRow row = sheet.GetRow(i);
                for (int j = region.FirstColumn; j <= region.LastColumn; j++)
                {
                    // The column index is cast to short for the HSSFCellUtil.GetCell call.
                    ICell cell = HSSFCellUtil.GetCell(row, (short)j);
                    cell.CellStyle = style;
                }
            }
        }

        #endregion
    }

}
