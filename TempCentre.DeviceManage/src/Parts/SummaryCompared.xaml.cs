/*
 * Builds a read-only comparison grid with one column per logged trip, where each column is keyed
 * by its serial number and trip number. The grid has two frozen label columns on the left and a
 * fixed layout of 66 rows grouped into device, trip, logging summary, temperature alarm and
 * humidity alarm sections. The constructor configures the grid once. `CompareSummaryDevice` then
 * resets it and, for each device, adds or shows that device's column before filling its cells. Row
 * labels are written only into an empty grid, so later devices reuse the same row layout and fill
 * only their own column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using ElroTia;
using DordaRelCommon.Localization;
using C1.WPF.FlexGrid;

namespace TempCentre.DeviceManage.Parts
{

    /// <summary>
    /// logging summary
    /// </summary>
    public partial class SummaryCompared : UserControl
    {
        private System.Windows.Forms.Panel pnList;
        private RowMergeView dgvSummary;
        private System.Windows.Forms.DataGridViewCellStyle Style;

        /// <summary>
        /// `initUI` reads and configures `flex`, so it has to run after `InitializeComponent` has
        /// created the XAML-defined grid.
        /// </summary>
        public SummaryCompared()
        {
            InitializeComponent();
            initUI();
        }

        #region private method

        /// <summary>
        /// init initUI
        /// </summary>
        private void initUI()
        {
            // Setting the alternating background to the same brush as the normal background turns
            // off row striping.
            this.flex.RowBackground = new SolidColorBrush(Colors.White);
            flex.AlternatingRowBackground = flex.RowBackground;
            flex.GridLinesVisibility = GridLinesVisibility.All;

            // Only column headers are shown; row headers are hidden because the two frozen columns
            // already label each row.
            flex.HeadersVisibility = HeadersVisibility.Column;

            // `flex` must sit directly inside a `Border`; otherwise `_parentBorder` is null and
            // reading its `Parent` on the next line throws.
            Border _parentBorder = flex.Parent as Border;
            Grid _parentGrid = _parentBorder.Parent as Grid;

            // 
            // create a second row of column headers to add the group headers
            //
            flex.ColumnHeaders.Rows.Add(new C1.WPF.FlexGrid.Row());

            // Merging is enabled for every cell area, and the decision of which cells merge is
            // handed to `MyMergeManager`.
            flex.AllowMerging = AllowMerging.All;
            flex.MergeManager = new MyMergeManager();
            // The grid is display-only; all cell values are written from code in
            // `AddRowsToSummaryList`.
            flex.IsReadOnly = true;
        }
        #endregion 

        #region summary


        /// <summary>
        /// summary device collection
        /// </summary>
        /// <param name="Devicelit"></param> 
        public void CompareSummaryDevice(List<ISuperDevice> Devicelit)
        {
            // Rows and columns are cleared before the null check, so a null list still leaves an
            // empty grid rather than the previous comparison.
            flex.Rows.Clear();
            flex.Columns.Clear();
            // Clearing the rows here also makes `AddRowsToSummaryList` rebuild the 66-row skeleton
            // and its labels on the first device.
            if (Devicelit == null) return;
            if (flex.Columns.Count == 0)
            {
                flex.Columns.Clear();
                flex.Rows.Clear();
            }
            // Every device in the list is shown. Two devices with the same serial and trip number
            // share one column, and the later one's values overwrite the earlier one's.
            foreach (var device in Devicelit)
            {
                CompareSummaryDevice(device, true);
            }
        }

        /// <summary>
        /// Adds or updates the column for one device and then writes its values. Called directly,
        /// it leaves other columns in place and does not rebuild row labels that already exist.
        /// </summary>
        public void CompareSummaryDevice(ISuperDevice Device, bool isShow)
        {
            // The column must be handled first, because every cell write in `AddRowsToSummaryList`
            // addresses the column by the name `SerialNumber_TripNumber`, and
            // `AddColumnToSummaryList` also creates the `category` and `property` columns that the
            // row skeleton writes into. A new column is only created when `isShow` is true.
            AddColumnToSummaryList(Device, isShow);
            AddRowsToSummaryList(Device);
        }

        #region ColumnToSummaryList

        /// <summary>
        /// Ensures the two label columns exist, then creates or shows/hides the device column. With
        /// `isShow` false, an existing column is hidden, and a missing one is not created.
        /// </summary>
        private void AddColumnToSummaryList(ISuperDevice Device, bool isShow)
        {
            string SerialNumber = Device.SerialNumber;
            string TripNumber = Device.TripNumber;

            // category列
            if (!flex.Columns.Contains("category"))
            {
                // The label columns are created only once per cleared grid, so they stay at
                // indices 0 and 1 ahead of every device column.
                AddFrozenColumn("category", 150, HorizontalAlignment.Center);
            }

            if (!flex.Columns.Contains("property"))
            {
                AddFrozenColumn("property", 150, HorizontalAlignment.Left);
            }
            // Freezing two columns keeps the category and property labels in view while device
            // columns scroll horizontally.
            flex.Columns.Frozen = 2;


            // The column key joins serial and trip number, so serial "A1" with trip "3" gives
            // "A1_3". A new key with `isShow` true adds a 200-wide column headed by the record
            // name over the key.
            if (!flex.Columns.Contains(SerialNumber + "_" + TripNumber) && isShow)
            {
                AddColumn(Device.RecordName, SerialNumber + "_" + TripNumber, 200, HorizontalAlignment.Center);                                               

            }
            // 有就隐藏
            else
            {
                // This branch is reached either when the key already exists, where visibility
                // follows `isShow` (re-showing a hidden column if true), or when `isShow` is false
                // and no column exists, where nothing happens.
                if (flex.Columns.Contains(SerialNumber + "_" + TripNumber))
                    flex.Columns[SerialNumber + "_" + TripNumber].Visible = isShow;
            }
        }

        /// <summary>
        /// add grid column
        /// </summary>
        private Column AddColumn(string h1, string h2, Type colType, int width, HorizontalAlignment ha)
        {
            // add a column with all the properties.
            Column c = new Column();
            // The column is added before its headers are set, because its index (`Count - 1`) is
            // needed to address the header cells.
            flex.Columns.Add(c);

            // set group headers
            int col = flex.Columns.Count - 1;
            // Header row 0 carries the group text `h1` and row 1 carries `h2`. Both rows exist
            // only because `initUI` added the second header row.
            flex.ColumnHeaders[0, col] = h1;
            flex.ColumnHeaders[1, col] = h2;


            // set column display properties
            c.DataType = colType;
            c.Width = new GridLength(width);
            c.HorizontalAlignment = ha;
            c.HeaderHorizontalAlignment = HorizontalAlignment.Center;

            c.AllowDragging = false;

            // This overload names the column `h1.h2`, so `Columns.Contains` or the row indexer
            // must use that combined form, not `h2` alone.
            c.ColumnName = string.Format("{0}.{1}", h1, h2);

            return c;
        }
        /// <summary>
        /// Adds a string-typed, non-draggable device column with its alignment applied to cells and
        /// headers centred.
        /// </summary>
        private Column AddColumn(string h1, string h2, int width, HorizontalAlignment ha)
        {
            // add a column with all the properties.
            Column c = new Column();
            flex.Columns.Add(c);

            // set group headers
            int col = flex.Columns.Count - 1;
            // `h1` is the record name shown above and `h2` is the `SerialNumber_TripNumber` key
            // shown below.
            flex.ColumnHeaders[0, col] = h1;
            flex.ColumnHeaders[1, col] = h2;


            // set column display properties
            c.DataType = typeof(String);
            c.Width = new GridLength(width);
            c.HorizontalAlignment = ha;
            c.HeaderHorizontalAlignment = HorizontalAlignment.Center;

            c.AllowDragging = false;

            // The column name is the key alone. That is what lets `Columns.Contains(key)` and
            // `flex.Rows[i][key]` in the other methods find this column.
            c.ColumnName = string.Format("{0}", h2);

            return c;
        }
        /// <summary>
        /// Adds a string-typed label column whose name is the key used by the row skeleton,
        /// `category` or `property`.
        /// </summary>
        private Column AddFrozenColumn(string xName, int width, HorizontalAlignment ha)
        {
            // add a column with all the properties.
            Column c = new Column();
            flex.Columns.Add(c);

            // set group headers
            int col = flex.Columns.Count - 1;
            // Both header cells are set to a single space, so the label columns show blank headers
            // above them in each of the two header rows.
            flex.ColumnHeaders[0, col] = " ";
            flex.ColumnHeaders[1, col] = " ";


            // set column display properties
            c.DataType = typeof(String);
            c.Width = new GridLength(width);
            c.HorizontalAlignment = ha;
            c.HeaderHorizontalAlignment = HorizontalAlignment.Center;

            c.AllowDragging = false;

            // This name must exactly match the strings used by `Columns.Contains` in
            // `AddColumnToSummaryList` and the row indexer in `AddRowsToSummaryList`.
            c.ColumnName = xName;

            return c;
        }
        #endregion 


        #region RowToSummaryList

        /// <summary>
        /// add data rows to grid
        /// </summary>
        /// <param name="Device"></param>
        private void AddRowsToSummaryList(ISuperDevice Device)
        {
            // Fills one device's column with formatted values at fixed row indices. It depends on
            // the 66-row skeleton below, and the indices in both parts must stay in step.
            string SerialNumber = Device.SerialNumber;
            string TripNumber = Device.TripNumber;
            // The skeleton is built only when the grid has no rows, which after
            // `CompareSummaryDevice(List)` means the first device. Later devices skip straight to
            // writing their own column.
            if (flex.Rows.Count == 0)
            {
                for (var i = 0; i < 66; i++)
                {
                    flex.Rows.Add(new C1.WPF.FlexGrid.Row());
                }
                // Category ranges: rows 0–10 device information (11 rows), 11–12 trip, 13–23
                // logging summary (11), 24–53 temperature alarms (30, five blocks of six) and
                // 54–65 humidity alarms (12, two blocks of six). Each row in a range carries the
                // same category text.
                for (var i = 0; i < 11; i++) { flex.Rows[i]["category"] = ThemResExt.GetThemeRes("DataGrid", "DeviceInformation").ToString(); }
                for (var i = 11; i < 13; i++) { flex.Rows[i]["category"] = ThemResExt.GetThemeRes("DataGrid", "TripInformation").ToString(); }
                for (var i = 13; i < 24; i++) { flex.Rows[i]["category"] = ThemResExt.GetThemeRes("DataGrid", "LoggingSummary").ToString(); }
                for (var i = 24; i < 54; i++) { flex.Rows[i]["category"] = ThemResExt.GetThemeRes("DataGrid", "AlarmsT").ToString(); }
                for (var i = 54; i < 66; i++) { flex.Rows[i]["category"] = ThemResExt.GetThemeRes("DataGrid", "AlarmsH").ToString(); }

                // Row 0 holds the record ID, which is the column key, and is hidden, so it is
                // stored but not displayed.
                flex.Rows[0]["property"] = ThemResExt.GetThemeRes("DataGrid", "RecordID").ToString();
                flex.Rows[0].Visible = false;
                flex.Rows[1]["property"] = ThemResExt.GetThemeRes("DataGrid", "Device").ToString();
                flex.Rows[2]["property"] = ThemResExt.GetThemeRes("DataGrid", "SN").ToString();
                flex.Rows[3]["property"] = ThemResExt.GetThemeRes("DataGrid", "Firmware").ToString();
                flex.Rows[4]["property"] = ThemResExt.GetThemeRes("DataGrid", "LoggingInterval").ToString();
                flex.Rows[5]["property"] = ThemResExt.GetThemeRes("DataGrid", "LoggingCycle").ToString();
                flex.Rows[6]["property"] = ThemResExt.GetThemeRes("DataGrid", "LoggingMode").ToString();
                flex.Rows[7]["property"] = ThemResExt.GetThemeRes("DataGrid", "StartMode").ToString();
                flex.Rows[8]["property"] = ThemResExt.GetThemeRes("DataGrid", "StartCondition").ToString();
                flex.Rows[9]["property"] = ThemResExt.GetThemeRes("DataGrid", "CurrentStatus").ToString();
                flex.Rows[10]["property"] = ThemResExt.GetThemeRes("DataGrid", "LoggerRead").ToString();

                flex.Rows[11]["property"] = ThemResExt.GetThemeRes("DataGrid", "TripNumber").ToString();
                flex.Rows[12]["property"] = ThemResExt.GetThemeRes("DataGrid", "TripDescription").ToString();

                flex.Rows[13]["property"] = ThemResExt.GetThemeRes("DataGrid", "StartTime").ToString();
                flex.Rows[14]["property"] = ThemResExt.GetThemeRes("DataGrid", "StopTime").ToString();
                flex.Rows[15]["property"] = ThemResExt.GetThemeRes("DataGrid", "DataPoints").ToString();
                flex.Rows[16]["property"] = ThemResExt.GetThemeRes("DataGrid", "TripLength").ToString();
                flex.Rows[17]["property"] = ThemResExt.GetThemeRes("DataGrid", "MaxT").ToString();
                flex.Rows[18]["property"] = ThemResExt.GetThemeRes("DataGrid", "MinT").ToString();
                flex.Rows[19]["property"] = ThemResExt.GetThemeRes("DataGrid", "AvgT").ToString();
                flex.Rows[20]["property"] = ThemResExt.GetThemeRes("DataGrid", "MKT").ToString();
                flex.Rows[21]["property"] = ThemResExt.GetThemeRes("DataGrid", "MaxH").ToString();
                flex.Rows[22]["property"] = ThemResExt.GetThemeRes("DataGrid", "MinH").ToString();
                flex.Rows[23]["property"] = ThemResExt.GetThemeRes("DataGrid", "AvgH").ToString();

                // Each six-row alarm block starts with a heading row at 24, 30, 36, 42, 48, 54 and
                // 60. Its labels come from the resource keys shown here.
                flex.Rows[24]["property"] = ThemResExt.GetThemeRes("DataGrid", "A1").ToString();
                flex.Rows[30]["property"] = ThemResExt.GetThemeRes("DataGrid", "A2").ToString();
                flex.Rows[36]["property"] = ThemResExt.GetThemeRes("DataGrid", "A3").ToString();
                flex.Rows[42]["property"] = ThemResExt.GetThemeRes("DataGrid", "A5").ToString();
                flex.Rows[48]["property"] = ThemResExt.GetThemeRes("DataGrid", "A6").ToString();

                flex.Rows[54]["property"] = ThemResExt.GetThemeRes("DataGrid", "High").ToString();
                flex.Rows[60]["property"] = ThemResExt.GetThemeRes("DataGrid", "Low").ToString();

                int a = 0;
                // Seven passes label the five detail rows under each block heading. For example,
                // `i = 4` gives `a = 24` and labels rows 49–53 under the heading at 48, and `i =
                // 6` gives rows 61–65 under the heading at 60.
                for (var i = 0; i < 7; i++)
                {
                    a = i * 6;
                    flex.Rows[25 + a]["property"] = ThemResExt.GetThemeRes("DataGrid", "AlarmDelay").ToString();
                    flex.Rows[26 + a]["property"] = ThemResExt.GetThemeRes("DataGrid", "ViolationEvents").ToString();
                    flex.Rows[27 + a]["property"] = ThemResExt.GetThemeRes("DataGrid", "TotalTime").ToString();
                    flex.Rows[28 + a]["property"] = ThemResExt.GetThemeRes("DataGrid", "FirstTriggered").ToString();
                    flex.Rows[29 + a]["property"] = ThemResExt.GetThemeRes("DataGrid", "Status").ToString();
                }

            }
            #region all device data

            // Every device-specific cell is addressed by this column's key, so the writes below
            // land only in this device's column.
            flex.Rows[0][SerialNumber + "_" + TripNumber] = SerialNumber + "_" + TripNumber;
            flex.Rows[1][SerialNumber + "_" + TripNumber] = Device.DeviceName;
            flex.Rows[2][SerialNumber + "_" + TripNumber] = Device.SerialNumber;
            flex.Rows[3][SerialNumber + "_" + TripNumber] = Device.FirmwareVersion;
            // The log interval is passed through `ConvertSencondToFormmatedTime`, whereas the log
            // cycle on the next row is shown as it is.
            flex.Rows[4][SerialNumber + "_" + TripNumber] = DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(Device.LogInterval);
            flex.Rows[5][SerialNumber + "_" + TripNumber] = Device.LogCycle;
            flex.Rows[6][SerialNumber + "_" + TripNumber] = Device.strRunMode;

            // `symbol1` becomes the start-mode text for row 7 and `symbol2` the start-condition
            // text for row 8. Both stay empty when `StartModel` matches none of the three literals
            // below.
            string symbol1 = "";
            string symbol2 = "";
            // `StartModel` is compared against fixed English strings, not localized ones. The
            // localized label is only produced after a match.
            if (Device.StartModel == "Manual Start")
            {
                symbol1 = ThemResExt.GetThemeRes("DataGrid", "ManualStart").ToString();
                symbol2 = symbol1 + "(" + Device.LogStartDelay + ")";
            }
            else if (Device.StartModel == "Auto Start")
            {
                symbol1 = ThemResExt.GetThemeRes("DataGrid", "AutoStart").ToString();
                // The auto-start time is converted to local time and formatted with the profile's
                // format pattern using the invariant culture.
                symbol2 = symbol1 + "(" + Device.StartConditionTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture) + ")";
            }
            else if (Device.StartModel == "Temperature Start")
            {
                symbol1 = ThemResExt.GetThemeRes("DataGrid", "TemperatureStart").ToString();
                // "Over" shows a lower bound on T and "Under" shows an upper bound, with values
                // rendered through `SetSymbol` plus "°" and the unit.
                if (Device.StartConditionTemp == "Over")
                {
                    symbol2 = symbol1 + "( T ≧" + DordaRelCommon.DordaRelHelper.SetSymbol(Device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) +
                              "°" + Device.TempUnit + ")";
                }
                else if (Device.StartConditionTemp == "Under")
                {
                    // Any other temperature condition shows a range with `OverTemperature` on the
                    // left and `UnderTemperature` on the right. If `SetSymbol` yields "2" and "8"
                    // with unit C, the text reads "( 2°C ≦ T ≦ 8°C)".
                    symbol2 = symbol1 + "( T≦ " + DordaRelCommon.DordaRelHelper.SetSymbol(Device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) +
                              "°" + Device.TempUnit + ")";
                }
                else
                    symbol2 = symbol1 +
                              string.Format("( {0}°{1} ≦ T ≦ {2}°{1})", DordaRelCommon.DordaRelHelper.SetSymbol(Device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol),
                              Device.TempUnit, DordaRelCommon.DordaRelHelper.SetSymbol(Device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol));
            }
            // The repeat-start reason is appended only to `symbol1`, after `symbol2` has been
            // built, so it appears in row 7 and not in row 8.
            if (Device.RepeatStartFlag != 0) symbol1 += Device.RepeatStartReason;
            flex.Rows[7][SerialNumber + "_" + TripNumber] = symbol1;
            flex.Rows[8][SerialNumber + "_" + TripNumber] = symbol2;

            // For current status, the stop reason is appended in brackets only when it is
            // non-empty and the run status matches the device generation, so status "X" with
            // reason "Y" shows "X[Y]".
            var val = "";
            if (Device.IsNewDevice)
            {
                // Newer devices take the stop reason when they report `Stopped`.
                if (Device.RunStatus == DeviceStatus.Stopped && Device.StopReasonString != "")
                {
                    val = Device.CurrentStatus + "[" + Device.StopReasonString + "]";
                }
                else
                {
                    val = Device.CurrentStatus;
                }
            }
            else
            {
                // Older devices take the stop reason only when they report `USBStop`. Every other
                // state shows the bare status.
                if (Device.RunStatus == DeviceStatus.USBStop)
                {
                    if (Device.StopReasonString != "")
                        val = Device.CurrentStatus + "[" + Device.StopReasonString + "]";
                    else
                        val = Device.CurrentStatus;
                }
                else
                {
                    val = Device.CurrentStatus;
                }
            }
            flex.Rows[9][SerialNumber + "_" + TripNumber] = val; 
            // The logger-read value is formatted by `SetTempTimeFormat`, and then any leading '@'
            // characters are removed.
            flex.Rows[10][SerialNumber + "_" + TripNumber] = DordaRelCommon.DordaRelHelper.SetTempTimeFormat(Device.LoggerRead, GlobalCommon.GlobalProfile.DateTimeFormator).TrimStart('@');
            flex.Rows[11][SerialNumber + "_" + TripNumber] = Device.TripNumber;
            flex.Rows[12][SerialNumber + "_" + TripNumber] = Device.Description;
            // Start and stop times are shown in local time with the profile's format pattern and
            // the invariant culture, matching the auto-start condition text.
            flex.Rows[13][SerialNumber + "_" + TripNumber] = Device.LoggingStart.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture);
            flex.Rows[14][SerialNumber + "_" + TripNumber] = Device.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, System.Globalization.CultureInfo.InvariantCulture);
            flex.Rows[15][SerialNumber + "_" + TripNumber] = Device.CH1DataPoints;
            flex.Rows[16][SerialNumber + "_" + TripNumber] = Device.TripLength;

            // Null extremes give an empty cell. Otherwise the value is prefixed with one space,
            // and `SetTempTimeFormat` renders it with the profile's time format and symbol.
            flex.Rows[17][SerialNumber + "_" + TripNumber] = Device.HighestC == null ? "" : string.Format(" {0}", DordaRelCommon.DordaRelHelper.SetTempTimeFormat(Device.HighestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));
            flex.Rows[18][SerialNumber + "_" + TripNumber] = Device.LowestC == null ? "" : string.Format(" {0}", DordaRelCommon.DordaRelHelper.SetTempTimeFormat(Device.LowestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));

            // Average and MKT append "°" and the temperature unit after `SetSymbol`. The `false`
            // flag is the same one used for other temperature values, while humidity values pass
            // `true`.
            flex.Rows[19][SerialNumber + "_" + TripNumber] = Device.AverageC == null ? "" : string.Format(" {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.AverageC, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
            flex.Rows[20][SerialNumber + "_" + TripNumber] = Device.MKT == null ? "" : string.Format(" {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.MKT, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
            // Humidity rows 21–23 are written only for humidity devices. For other devices these
            // cells are not assigned by this code.
            if (Device.IsHumidity)
            {
                flex.Rows[21][SerialNumber + "_" + TripNumber] = Device.HighestH == null ? "" : string.Format(" {0}", DordaRelCommon.DordaRelHelper.SetTempTimeFormat(Device.HighestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));
                flex.Rows[22][SerialNumber + "_" + TripNumber] = Device.LowestH == null ? "" : string.Format(" {0}", DordaRelCommon.DordaRelHelper.SetTempTimeFormat(Device.LowestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));
                flex.Rows[23][SerialNumber + "_" + TripNumber] = Device.AverageH == null ? "" : string.Format(" {0}%", DordaRelCommon.DordaRelHelper.SetSymbol(Device.AverageH, true, GlobalCommon.GlobalProfile.symbol));
            }
            // In HighLow mode, the high limit fills rows 36–41 and the low limit fills rows 42–47.
            // Rows 24–35 and 48–53 are not written for this column.
            if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {
                // Highest
                if (!string.IsNullOrEmpty(Device.AlarmHighTemperatureLimit))
                {
                    // Each block uses the same six-row layout: limit with a comparison sign, delay
                    // with alarm type, event count, total time, first trigger time and status. A
                    // block is skipped entirely when its limit string is null or empty.
                    flex.Rows[36][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≧ {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit), Device);
                    flex.Rows[37][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", Device.AlarmHighTemperatureDelay, TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.HighTemperatureAlarmType));
                    // Event counts, total times and statuses are blanked when `tempList` is empty,
                    // so a trip with no temperature records shows empty counts rather than values.
                    flex.Rows[38][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmEvents.ToString());
                    flex.Rows[39][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmTotalTimeAbove);
                    // An empty first-trigger string leaves the cell blank. Any other string is
                    // parsed with `Convert.ToDateTime`, which throws `FormatException` on text it
                    // cannot parse, and is then converted to local time and formatted.
                    flex.Rows[40][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[41][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmHighTemperatureStatus);
                }
                // Lowest
                if (!string.IsNullOrEmpty(Device.AlarmLowTemperatureLimit))
                {
                    flex.Rows[42][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≦ {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit), Device);
                    flex.Rows[43][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", Device.AlarmLowTemperatureDelay, TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.LowTemperatureAlarmType));
                    flex.Rows[44][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmEvents.ToString());
                    flex.Rows[45][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmTotalTimeBelow);
                    flex.Rows[46][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowTemperatureAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[47][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmLowTemperatureStatus);
                }
            }
            else if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
            {
                //T A1
                if (!string.IsNullOrEmpty(Device.A1))
                {
                    // In Multiple mode, A1 to A5 fill consecutive six-row blocks from row 24: A1
                    // 24–29, A2 30–35, A3 36–41, A4 42–47 and A5 48–53.
                    flex.Rows[24][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≧ {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.A1, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit), Device);
                    // Here the delay is converted with `ConvertSencondToFormmatedTime`, whereas
                    // the HighLow branch above writes its delay value unconverted.
                    flex.Rows[25][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA1.ToString()), TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.AlarmTypeA1));
                    flex.Rows[26][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA1.ToString());
                    flex.Rows[27][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA1);
                    flex.Rows[28][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.AlarmA1First == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA1First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[29][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA1Status);
                }
                //T A2
                if (!string.IsNullOrEmpty(Device.A2))
                {
                    flex.Rows[30][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≧ {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.A2, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit), Device);
                    flex.Rows[31][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA2.ToString()), TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.AlarmTypeA2));
                    flex.Rows[32][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA2.ToString());
                    flex.Rows[33][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA2);
                    flex.Rows[34][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.AlarmA2First == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA2First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[35][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA2Status);
                }
                //T A3
                if (!string.IsNullOrEmpty(Device.A3))
                {
                    flex.Rows[36][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≧ {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.A3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit), Device);
                    flex.Rows[37][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA3.ToString()), TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.AlarmTypeA3));
                    flex.Rows[38][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA3.ToString());
                    flex.Rows[39][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA3);
                    flex.Rows[40][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.AlarmA3First == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA3First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[41][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA3Status);
                }
                //T A4
                if (!string.IsNullOrEmpty(Device.A4))
                {
                    // A1 to A3 are shown with "≧", while A4 and A5 are shown with "≦".
                    flex.Rows[42][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≦ {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.A4, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit), Device);
                    flex.Rows[43][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA4.ToString()), TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.AlarmTypeA4));
                    flex.Rows[44][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA4.ToString());
                    flex.Rows[45][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA4);
                    flex.Rows[46][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.AlarmA4First == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA4First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[47][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA4Status);
                }
                //T A5
                if (!string.IsNullOrEmpty(Device.A5))
                {
                    flex.Rows[48][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≦ {0}°{1}", DordaRelCommon.DordaRelHelper.SetSymbol(Device.A5, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit), Device);
                    flex.Rows[49][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA5.ToString()), TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.AlarmTypeA5));
                    flex.Rows[50][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA5.ToString());
                    flex.Rows[51][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA5);
                    flex.Rows[52][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.AlarmA5First == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.AlarmA5First).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[53][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA5Status);
                }
            }
            // Humidity alarm rows are filled only for humidity devices whose CH2 mode is HighLow.
            // The high block is rows 54–59 and the low block rows 60–65.
            if (Device.IsHumidity && Device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {
                // Highest
                if (!string.IsNullOrEmpty(Device.AlarmHighHumidityLimit))
                {
                    flex.Rows[54][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≧ {0}%", DordaRelCommon.DordaRelHelper.SetSymbol(Device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol)), Device);
                    // Humidity delays go through `ConvertSencondToFormmatedTime`, and limits use
                    // `SetSymbol` with the humidity flag and a "%" suffix instead of a temperature
                    // unit.
                    flex.Rows[55][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmHighHumidityDelay), TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.HighHumidityAlarmType));
                    // Humidity event counts, total times and statuses are blanked when `RHList` is
                    // empty, in the same way temperature blocks depend on `tempList`.
                    flex.Rows[56][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmEvents.ToString());
                    flex.Rows[57][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmTotalTimeAbove);
                    flex.Rows[58][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.HighHumidityAlarmFirstTrigged == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.HighHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[59][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.AlarmHighHumidityStatus);
                }
                // Lowest
                if (!string.IsNullOrEmpty(Device.AlarmLowHumidityLimit))
                {
                    flex.Rows[60][SerialNumber + "_" + TripNumber] = GtLtSymbolFun(string.Format("≦ {0}%", DordaRelCommon.DordaRelHelper.SetSymbol(Device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol)), Device);
                    flex.Rows[61][SerialNumber + "_" + TripNumber] = string.Format("{0}({1})", DordaRelCommon.DordaRelHelper.ConvertSencondToFormmatedTime(Device.AlarmLowHumidityDelay), TempCentre.DeviceManage.ReportService.ReportDataGenerator.strAlarmType(Device.LowHumidityAlarmType));
                    flex.Rows[62][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmEvents.ToString());
                    flex.Rows[63][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmTotalTimeBelow);
                    flex.Rows[64][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.LowHumidityAlarmFirstTrigged == "" ? string.Empty : DordaRelCommon.DordaRelHelper.GetFormattedDateTime(Convert.ToDateTime(Device.LowHumidityAlarmFirstTrigged).ToLocalTime(), GlobalCommon.GlobalProfile.DateTimeFormator));
                    flex.Rows[65][SerialNumber + "_" + TripNumber] = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.AlarmLowHumidityStatus);
                }
            }
            #endregion
        }


        /// <summary>
        /// set >= "≧" "<=" "≦" Symbol
        /// </summary>
        /// <param name="src"></param>
        /// <param name="_device"></param>
        /// <returns></returns>
        private string GtLtSymbolFun(string src, ISuperDevice _device)
        {
            // Returns `src` unchanged unless `GlobalCommon.ifReplaceGtSymbol` is true for this
            // device.
            string re = src;
            // When it is true, both the ASCII ("&gt;=", "&lt;=") and Unicode ("≧", "≦") forms
            // become plain "&gt;" or "&lt;", so "≧ 8°C" becomes "&gt; 8°C" and "≦ 30%" becomes
            // "&lt; 30%".
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                re = re.ToString().Replace(">=", ">");
                re = re.ToString().Replace("≧", ">");
                re = re.ToString().Replace("<=", "<");
                re = re.ToString().Replace("≦", "<");
            }
            return re;
        }
        #endregion
        #endregion

    }
}
