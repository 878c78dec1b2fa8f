/*
 * A WPF user control that hosts a Windows Forms grid and lays out several logger records side by
 * side for comparison. The grid has two frozen label columns, "category" and "property", and one
 * value column per record, named from its serial number and trip number. CompareSummaryDevice with
 * a list clears the grid and then feeds each record through the single-record overload, which
 * first makes sure the record's column exists and then fills that column. The 66 label rows are
 * built only while the grid has no rows, so every record's values land at the same fixed row
 * indices. Alarm limit cells may afterwards have their comparison signs rewritten by
 * GtLtSymbolFun.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Globalization;
using ElroTia;
using TempCentre.Model;
using TempSenCommon;
using TempSenCommon.Localization;
using TempCentre.DeviceManage.ReportService;
using System.Windows.Forms;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// CompareSummary.xaml 的交互逻辑
    /// </summary>
    public partial class CompareSummary : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Windows Forms container that holds the grid; initUI docks it to fill and adds it to
        /// plFill's Controls.
        /// </summary>
        System.Windows.Forms.Panel pnList;
        /// <summary>
        /// The comparison grid shared by every method here; its column names are the keys used to
        /// write and hide cells, and "category" is listed in its MergeColumnNames.
        /// </summary>
        RowMergeView dgvSummary;
        /// <summary>
        /// Red, bold, 9-point Arial cell style built once in initUI.
        /// </summary>
        DataGridViewCellStyle Style;
        public CompareSummary()
        {
            // initUI adds the panel into plFill, so it has to run after InitializeComponent has
            // loaded the markup.
            InitializeComponent();
            initUI();
        }
        private void initUI()
        {

            // Red bold style is prepared here and stored in the Style field.
            Style = new DataGridViewCellStyle();
            Style.ForeColor = System.Drawing.Color.Red;
            Style.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold);
            // Header style turns wrapping on, so a long localized header title can take more than
            // one line instead of being cut.
            DataGridViewCellStyle ColumnHeaderStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = System.Drawing.Color.White,
                Font = new System.Drawing.Font("Arial", 9.0f),
                ForeColor = System.Drawing.SystemColors.WindowText,
                SelectionBackColor = System.Drawing.SystemColors.Highlight,
                SelectionForeColor = System.Drawing.SystemColors.HighlightText,
                WrapMode = DataGridViewTriState.True
            };
            // The grid is display-only: read-only cells, no user-added, deleted or resized rows,
            // and no row header column.
            this.dgvSummary = new RowMergeView();
            this.dgvSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSummary.ReadOnly = true;
            this.dgvSummary.ColumnHeadersDefaultCellStyle = ColumnHeaderStyle;
            this.dgvSummary.AllowUserToAddRows = false;
            this.dgvSummary.AllowUserToDeleteRows = false;
            this.dgvSummary.AllowUserToResizeRows = false;
            this.dgvSummary.BackgroundColor = System.Drawing.Color.White;
            this.dgvSummary.RowHeadersVisible = false;
            this.dgvSummary.RowTemplate.Height = 23;
            this.dgvSummary.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            // Any column width change repaints the whole grid, not only the resized column.
            this.dgvSummary.ColumnWidthChanged += (sender, args) => { this.dgvSummary.Refresh(); };

            this.pnList = new System.Windows.Forms.Panel();
            this.pnList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnList.Controls.Add(this.dgvSummary);
            this.pnList.Location = new System.Drawing.Point(4, 44);
            this.pnList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnList.Name = "pnList";
            // VirtualScreen spans all attached monitors, so the widths follow the combined
            // desktop; for two 1920-pixel screens (3840 wide) plFill becomes 3710 wide and the
            // panel 3700 wide and 578 high.
            var s = SystemInformation.VirtualScreen;
            this.plFill.Width = s.Width - 130;
            this.pnList.Size = new System.Drawing.Size(s.Width - 140, 578);
            this.pnList.TabIndex = 1;
            this.plFill.Controls.Add(this.pnList);
        }
        #region CompareSummaryDevice
        /// <summary>
        /// 比对显示全部Device
        /// </summary>
        /// <param name="Devicelit">比对Device</param>
        public void CompareSummaryDevice(List<ISuperDevice> Devicelit)
        {
            // Every list call rebuilds from nothing, so records from an earlier comparison never
            // remain; a null list leaves the grid with no rows and no columns.
            dgvSummary.Rows.Clear();
            dgvSummary.Columns.Clear();
            if (Devicelit == null)
            {
                return;
            }
            if (dgvSummary.Columns.Count == 0)
            {
                dgvSummary.Columns.Clear();
                dgvSummary.Rows.Clear();
            }
            // Every record in the list is shown, and list order sets the order of value columns
            // after the two frozen ones.
            foreach (var d in Devicelit)
            {
                CompareSummaryDevice(d, true);
            }
        }
        /// <summary>
        /// 比对显示一个Device
        /// </summary>
        /// <param name="Device">比对Device</param>
        /// <param name="isShow">是否显示此项比对</param>
        public void CompareSummaryDevice(ISuperDevice Device, bool isShow)
        {
            // The column is added first because AddRowsToSummaryList writes cells by the same
            // serial_trip column name, and the 66 label rows are created during the first record's
            // row pass.
            AddColumnToSummaryList(Device, isShow);//添加一列
            AddRowsToSummaryList(Device);//添加多行

        }
        #region 添加一列
        /// <summary>
        /// 添加一列
        /// </summary>
        /// <param name="Device"></param>
        /// <param name="isShow">是否显示此项比对</param>
        private void AddColumnToSummaryList(ISuperDevice Device, bool isShow)
        {
            // Serial and trip together form the column key; for serial "A1" and trip "3" the key
            // is "A1_3", so two records with the same serial and trip share one column and the
            // later one overwrites its values.
            string serial = Device.SerialNumber;
            string trip = Device.TripNumber;
            // Header height is fixed at 35 with resizing disabled, and headers and cells are
            // centred; these settings are set again on every call.
            dgvSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgvSummary.ColumnHeadersHeight = 35;
            dgvSummary.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvSummary.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            #region 添加第一列 一级标题
            // The first label column is added only once: frozen, 150 wide, not resizable, and its
            // name is put in MergeColumnNames.
            if (!dgvSummary.Columns.Contains("category"))
            {
                dgvSummary.Columns.Add(new DataGridViewColumn() { CellTemplate = new DataGridViewTextBoxCell(), HeaderText = ThemResExt.GetThemeRes("DataGrid", "Items").ToString(), Name = "category", Frozen = true, Resizable = DataGridViewTriState.False, Width = 150 });
                dgvSummary.MergeColumnNames.Add("category");
            }
            #endregion

            #region 添加第二列 二级标题
            // The second label column is also added once and frozen at 150 wide, but stays
            // resizable.
            if (!dgvSummary.Columns.Contains("property"))
            {
                dgvSummary.Columns.Add(new DataGridViewColumn() { CellTemplate = new DataGridViewTextBoxCell(), HeaderText = ThemResExt.GetThemeRes("DataGrid", "Fields").ToString(), Name = "property", Frozen = true, Width = 150 });
            }
            #endregion

            #region 添加N列，每台设备一列
            // Three outcomes: a missing column with isShow true is added 200 wide with the record
            // name as its header; an existing column only has its Visible flag set to isShow; a
            // missing column with isShow false is left out. The single & evaluates both conditions
            // every time.
            if (!dgvSummary.Columns.Contains(serial + "_" + trip) & isShow)
            {
                // The header shows RecordName, while the column is found by the serial_trip key,
                // so two columns may carry the same header text.
                dgvSummary.Columns.Add(new DataGridViewColumn() { CellTemplate = new DataGridViewTextBoxCell(), HeaderText = Device.RecordName, Name = serial + "_" + trip, Width = 200 });
            }
            else if (dgvSummary.Columns.Contains(serial + "_" + trip))
                dgvSummary.Columns[serial + "_" + trip].Visible = isShow;
            #endregion
        }
        #endregion

        #region 添加多行
        /// <summary>
        /// 添加多行
        /// </summary>
        /// <param name="Device"></param>
        private void AddRowsToSummaryList(ISuperDevice Device)
        {
            // Same serial_trip key as the column added just before; every value write below
            // addresses cells through it.
            string serial = Device.SerialNumber;
            string trip = Device.TripNumber;

            #region 第一列和第二列
            // Label rows are created only while the grid is empty, so the first record builds the
            // layout and later records only fill their own column.
            if (dgvSummary.Rows.Count == 0)
            {


                // Adds 66 empty rows in one call; bands are rows 0–10 device information, 11–12
                // trip information, 13–23 logging summary, 24–53 temperature alarms and 54–65
                // humidity alarms.
                dgvSummary.Rows.Add(66);

                for (int i = 0; i < 11; i++) //Device Information
                {
                    dgvSummary.Rows[i].Cells["category"].Value = ThemResExt.GetThemeRes("DataGrid", "DeviceInformation").ToString();
                }
                for (int i = 11; i < 13; i++) //Trip Information
                {
                    dgvSummary.Rows[i].Cells["category"].Value = ThemResExt.GetThemeRes("DataGrid", "TripInformation").ToString();
                }
                for (int i = 13; i < 24; i++) //Logging Summary
                {
                    dgvSummary.Rows[i].Cells["category"].Value = ThemResExt.GetThemeRes("DataGrid", "LoggingSummary").ToString();
                }
                // Thirty temperature alarm rows make five blocks of six rows, one block per alarm
                // limit.
                for (int i = 24; i < 54; i++)
                {
                    dgvSummary.Rows[i].Cells["category"].Value = ThemResExt.GetThemeRes("DataGrid", "AlarmsT").ToString();
                }
                // Twelve humidity alarm rows make two blocks of six, high limit then low limit.
                for (int i = 54; i < 66; i++)
                {
                    dgvSummary.Rows[i].Cells["category"].Value = ThemResExt.GetThemeRes("DataGrid", "AlarmsH").ToString();
                }

                // Second-column labels for the device and trip rows; the value writes below depend
                // on these exact row positions.
                dgvSummary.Rows[0].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "RecordID").ToString();
                dgvSummary.Rows[1].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "Device").ToString();
                dgvSummary.Rows[2].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "SN").ToString();
                dgvSummary.Rows[3].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "Firmware").ToString();

                dgvSummary.Rows[4].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "LoggingInterval").ToString();
                dgvSummary.Rows[5].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "LoggingCycle").ToString();
                dgvSummary.Rows[6].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "LoggingMode").ToString();
                dgvSummary.Rows[7].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "StartMode").ToString();
                dgvSummary.Rows[8].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "StartCondition").ToString();
                dgvSummary.Rows[9].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "CurrentStatus").ToString();
                dgvSummary.Rows[10].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "LoggerRead").ToString();
                dgvSummary.Rows[11].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "TripNumber").ToString();
                dgvSummary.Rows[12].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "TripDescription").ToString();
                #region T统计
                // Labels for the logging summary rows, 13 to 23; rows 21 to 23 hold humidity
                // figures.
                dgvSummary.Rows[13].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "StartTime").ToString();
                dgvSummary.Rows[14].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "StopTime").ToString();
                dgvSummary.Rows[15].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "DataPoints").ToString();
                dgvSummary.Rows[16].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "TripLength").ToString();
                dgvSummary.Rows[17].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "MaxT").ToString();
                dgvSummary.Rows[18].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "MinT").ToString();
                dgvSummary.Rows[19].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "AvgT").ToString();
                dgvSummary.Rows[20].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "MKT").ToString();
                dgvSummary.Rows[21].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "MaxH").ToString();
                dgvSummary.Rows[22].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "MinH").ToString();
                dgvSummary.Rows[23].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "AvgH").ToString();
                #endregion
                // Each alarm block's first row carries the limit label: 24, 30, 36, 42 and 48 for
                // temperature, 54 and 60 for humidity.
                dgvSummary.Rows[24].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "A1").ToString();
                dgvSummary.Rows[30].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "A2").ToString();
                dgvSummary.Rows[36].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "A3").ToString();
                dgvSummary.Rows[42].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "A5").ToString();
                dgvSummary.Rows[48].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "A6").ToString();
                dgvSummary.Rows[54].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "High").ToString();
                dgvSummary.Rows[60].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "Low").ToString();

                //第二列数据
                int Ashift = 0;
                // Seven blocks each six rows apart fill the remaining five labels of every block:
                // i = 0 covers rows 25–29 and i = 6 covers rows 61–65.
                for (int i = 0; i < 7; i++)
                {
                    Ashift = i * 6;
                    dgvSummary.Rows[25 + Ashift].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "AlarmDelay").ToString();
                    dgvSummary.Rows[26 + Ashift].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "ViolationEvents").ToString();
                    dgvSummary.Rows[27 + Ashift].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "TotalTime").ToString();
                    dgvSummary.Rows[28 + Ashift].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "FirstTriggered").ToString();
                    dgvSummary.Rows[29 + Ashift].Cells["property"].Value = ThemResExt.GetThemeRes("DataGrid", "Status").ToString();
                }

            }
            #endregion


            #region 第N列
            //client         
            dgvSummary.Rows[0].Cells[serial + "_" + trip].Value = (serial + "_" + trip);
            //device           
            dgvSummary.Rows[1].Cells[serial + "_" + trip].Value = Device.DeviceName;
            //serial           
            dgvSummary.Rows[2].Cells[serial + "_" + trip].Value = Device.SerialNumber;
            //firmware        
            dgvSummary.Rows[3].Cells[serial + "_" + trip].Value = Device.FirmwareVersion;
            //loginterval      
            dgvSummary.Rows[4].Cells[serial + "_" + trip].Value = TempSenHelper.ConvertSencondToFormmatedTime(Device.LogInterval);
            //logcycle
            dgvSummary.Rows[5].Cells[serial + "_" + trip].Value = Device.LogCycle;
            //runmodel         
            dgvSummary.Rows[6].Cells[serial + "_" + trip].Value = Device.strRunMode;
            //startmodel
            System.String displaystarmode = "";
            // Both strings stay empty if StartModel matches none of the three literals below,
            // leaving the start mode and start condition cells blank unless a repeat start reason
            // is appended.
            System.String displaystarcondition = "";

            #region 判断Device.StartModel 启动模式

            // StartModel is matched against fixed English text with exact, case-sensitive
            // comparison; the cell shows the localized label from the theme resources.
            if (Device.StartModel == "Manual Start")
            {
                displaystarmode = ThemResExt.GetThemeRes("DataGrid", "ManualStart").ToString();
                // Manual start shows the label followed by the start delay in parentheses.
                displaystarcondition = displaystarmode + "(" + Device.LogStartDelay + ")";
            }
            else if (Device.StartModel == "Auto Start")
            {
                displaystarmode = ThemResExt.GetThemeRes("DataGrid", "AutoStart").ToString();
                // Auto start shows the label followed by the start time in local time, formatted
                // with the profile's date pattern under the invariant culture.
                displaystarcondition = displaystarmode + "(" + Device.StartConditionTime.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture) + ")";
            }
            else if (Device.StartModel == "Temperature Start")
            {
                displaystarmode = ThemResExt.GetThemeRes("DataGrid", "TemperatureStart").ToString();
                // "Over" gives T ≧ over temperature, "Under" gives T ≦ under temperature, and any
                // other value gives a range; with over 2, under 8 and unit C the condition reads
                // "( 2°C ≦ T ≦ 8°C)".
                if (Device.StartConditionTemp == "Over")
                {
                    displaystarcondition = displaystarmode + "( T ≧" + TempSenHelper.SetSymbol(Device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + Device.TempUnit + ")";
                }
                else if (Device.StartConditionTemp == "Under")
                {
                    displaystarcondition = displaystarmode + "( T≦ " + TempSenHelper.SetSymbol(Device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol) + "°" + Device.TempUnit + ")";
                }
                else
                {
                    displaystarcondition = displaystarmode + string.Format("( {0}°{1} ≦ T ≦ {2}°{1})", TempSenHelper.SetSymbol(Device.OverTemperature, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit, TempSenHelper.SetSymbol(Device.UnderTemperature, false, GlobalCommon.GlobalProfile.symbol));
                }
            }

            #endregion

            // A nonzero repeat flag appends the reason straight onto the start mode text with no
            // separator; the condition string was already built, so only the start mode cell shows
            // the reason.
            if (Device.RepeatStartFlag != 0)
            {

                displaystarmode += Device.RepeatStartReason;

            }

            //startmodel
            dgvSummary.Rows[7].Cells[serial + "_" + trip].Value = (displaystarmode);//starmode and repeatstar reason 
            //效果： Manual Start 或者
            //Manual Start ，Repeat Start-RH Violation  
            //StartCondition 
            dgvSummary.Rows[8].Cells[serial + "_" + trip].Value = (displaystarcondition);//start condition      
            //curstatus   
            #region  CurrentStatus
            string _CurStatus = "";
            // The stop reason is added in brackets only when it is non-empty and, for new devices,
            // the status is Stopped, or for other devices the status is USBStop; a current status
            // "Stopped" with reason "Key" shows "Stopped[Key]".
            if (Device.IsNewDevice)
            {
                if (Device.RunStatus == DeviceStatus.Stopped && Device.StopReasonString != "")
                {
                    _CurStatus = Device.CurrentStatus + "[" + Device.StopReasonString + "]";
                }
                else
                {
                    _CurStatus = Device.CurrentStatus;
                }
            }
            else
            {
                if (Device.RunStatus == DeviceStatus.USBStop)
                {
                    if (Device.StopReasonString != "")
                        _CurStatus = Device.CurrentStatus + "[" + Device.StopReasonString + "]";
                    else
                        _CurStatus = Device.CurrentStatus;
                }
                else
                {
                    _CurStatus = Device.CurrentStatus;
                }
            }

            #endregion
            // Row 9 takes the status built above; cells from row 10 on are written directly from
            // the record.
            dgvSummary.Rows[9].Cells[serial + "_" + trip].Value = _CurStatus;//curstatus     
            //loggerread
            dgvSummary.Rows[10].Cells[serial + "_" + trip].Value = Device.LoggerRead.SetTempTimeFormat(GlobalCommon.GlobalProfile.DateTimeFormator);
            //tripnumber        
            dgvSummary.Rows[11].Cells[serial + "_" + trip].Value = Device.TripNumber;

            //description    
            dgvSummary.Rows[12].Cells[serial + "_" + trip].Value = Device.Description;
            //starttime
            dgvSummary.Rows[13].Cells[serial + "_" + trip].Value = Device.LoggingStart.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
            //endtime
            dgvSummary.Rows[14].Cells[serial + "_" + trip].Value = Device.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
            //storenumber     
            dgvSummary.Rows[15].Cells[serial + "_" + trip].Value = Device.CH1DataPoints;
            //triplength     
            dgvSummary.Rows[16].Cells[serial + "_" + trip].Value = Device.TripLength;
            //max t     
            dgvSummary.Rows[17].Cells[serial + "_" + trip].Value = Device.HighestC == null ? "" : string.Format(" {0}", TempSenHelper.SetTempTimeFormat(Device.HighestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));

            //min t 
            dgvSummary.Rows[18].Cells[serial + "_" + trip].Value = Device.LowestC == null ? "" : string.Format(" {0}", TempSenHelper.SetTempTimeFormat(Device.LowestC, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));
            //avg t 
            dgvSummary.Rows[19].Cells[serial + "_" + trip].Value = Device.AverageC == null ? "" : string.Format(" {0}°{1}", TempSenHelper.SetSymbol(Device.AverageC, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
            //mkt 
            dgvSummary.Rows[20].Cells[serial + "_" + trip].Value = Device.MKT == null ? "" : string.Format(" {0}°{1}", TempSenHelper.SetSymbol(Device.MKT, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
            //max rh 
            if (Device.IsHumidity)
            {

                // Humidity summary rows 21 to 23 are written only for humidity records; for others
                // those cells stay empty. Any null statistic gives an empty string, and otherwise
                // the value starts with a space.
                dgvSummary.Rows[21].Cells[serial + "_" + trip].Value = Device.HighestH == null ? "" : string.Format(" {0}", TempSenHelper.SetTempTimeFormat(Device.HighestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));

                //min rh
                dgvSummary.Rows[22].Cells[serial + "_" + trip].Value = Device.LowestH == null ? "" : string.Format(" {0}", TempSenHelper.SetTempTimeFormat(Device.LowestH, GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol));

                //avg rh 
                dgvSummary.Rows[23].Cells[serial + "_" + trip].Value = Device.AverageH == null ? "" : string.Format(" {0}%", TempSenHelper.SetSymbol(Device.AverageH, true, GlobalCommon.GlobalProfile.symbol));

            }
            //high alarm温度报警 ALARM MODE 1温度报警 2 FDA 报警
            if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)//温度报警
            {
                // In HighLow mode the high limit fills rows 36–41 and the low limit rows 42–47,
                // the same rows the third and fourth Multiple-mode limits use, so the other
                // temperature alarm blocks stay empty for this column.
                if (!string.IsNullOrEmpty(Device.AlarmHighTemperatureLimit))
                {
                    // The limit text is written first because GtLtSymbolFun reads the cell's
                    // current value and may rewrite its signs.
                    dgvSummary.Rows[36].Cells[serial + "_" + trip].Value = string.Format("≧ {0}°{1}", TempSenHelper.SetSymbol(Device.AlarmHighTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);

                    // Runs right after the limit cell is set, so its value is never null when
                    // read.
                    GtLtSymbolFun(dgvSummary.Rows[36].Cells[serial + "_" + trip], Device);

                    //Alarm High Temperature Delay
                    dgvSummary.Rows[37].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", Device.AlarmHighTemperatureDelay, ReportDataGenerator.strAlarmType(Device.HighTemperatureAlarmType));

                    //Alarm high Events
                    dgvSummary.Rows[38].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmEvents.ToString());

                    //Alarm high Total Time
                    dgvSummary.Rows[39].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.HighTemperatureAlarmTotalTimeAbove);

                    //Alarm high First
                    dgvSummary.Rows[40].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.HighTemperatureAlarmFirstTrigged == "" ? string.Empty : Convert.ToDateTime(Device.HighTemperatureAlarmFirstTrigged).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm high Status
                    dgvSummary.Rows[41].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmHighTemperatureStatus);
                }

                // Low limit block: events, total time and status are blank when the record has no
                // temperature points, and first triggered is blank when its string is empty;
                // otherwise that string is parsed with Convert.ToDateTime and shown in local time.
                if (!string.IsNullOrEmpty(Device.AlarmLowTemperatureLimit))
                {
                    //Alarm Low Limit
                    dgvSummary.Rows[42].Cells[serial + "_" + trip].Value = string.Format("≦ {0}°{1}", TempSenHelper.SetSymbol(Device.AlarmLowTemperatureLimit, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
                    // Rewrites the ≦ sign of the low limit cell when the global check asks for it.
                    GtLtSymbolFun(dgvSummary.Rows[42].Cells[serial + "_" + trip], Device);
                    //Alarm Low Temperature Delay
                    dgvSummary.Rows[43].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", Device.AlarmLowTemperatureDelay, ReportDataGenerator.strAlarmType(Device.LowTemperatureAlarmType));

                    //Alarm Low Events
                    dgvSummary.Rows[44].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmEvents.ToString());

                    //Alarm Low Total Time
                    dgvSummary.Rows[45].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.LowTemperatureAlarmTotalTimeBelow);

                    //Alarm Low First
                    dgvSummary.Rows[46].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.LowTemperatureAlarmFirstTrigged == "" ? string.Empty : Convert.ToDateTime(Device.LowTemperatureAlarmFirstTrigged).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm Low Status
                    dgvSummary.Rows[47].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmLowTemperatureStatus);
                }
            }
            else if (Device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)//FDA
            {
                #region FDA 警报
                //Alarm 1 Limit
                if (!string.IsNullOrEmpty(Device.A1))
                {
                    // Multiple mode maps A1 to rows 24–29, A2 to 30–35, A3 to 36–41, A4 to 42–47
                    // and A5 to 48–53; unlike the HighLow temperature delay, these delays go
                    // through ConvertSencondToFormmatedTime.
                    dgvSummary.Rows[24].Cells[serial + "_" + trip].Value = string.Format("≧ {0}°{1}", TempSenHelper.SetSymbol(Device.A1, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
                    // Rewrites the ≧ sign of this limit cell when the global check applies to this
                    // record.
                    GtLtSymbolFun(dgvSummary.Rows[24].Cells[serial + "_" + trip], Device);
                    //Alarm 1 Delay
                    dgvSummary.Rows[25].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA1.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA1));

                    //Alarm 1 vio
                    dgvSummary.Rows[26].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA1.ToString());

                    //Alarm1 Total time
                    dgvSummary.Rows[27].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA1);

                    //Alarm1 first
                    dgvSummary.Rows[28].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.AlarmA1First == "" ? string.Empty : Convert.ToDateTime(Device.AlarmA1First).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm1 status
                    dgvSummary.Rows[29].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA1Status);
                }

                //Alarm 2 Limit
                if (!string.IsNullOrEmpty(Device.A2))
                {
                    // A2 block starts six rows after A1's, at row 30.
                    dgvSummary.Rows[30].Cells[serial + "_" + trip].Value = string.Format("≧ {0}°{1}", TempSenHelper.SetSymbol(Device.A2, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
                    // Sign rewrite for the A2 limit cell.
                    GtLtSymbolFun(dgvSummary.Rows[30].Cells[serial + "_" + trip], Device);
                    //Alarm 2 Delay
                    dgvSummary.Rows[31].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA2.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA2));

                    //Alarm 2 vio
                    dgvSummary.Rows[32].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA2.ToString());

                    //Alarm2 Total time
                    dgvSummary.Rows[33].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA2);

                    //Alarm2 first
                    dgvSummary.Rows[34].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.AlarmA2First == "" ? string.Empty : Convert.ToDateTime(Device.AlarmA2First).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm2 status
                    dgvSummary.Rows[35].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA2Status);
                }

                //Alarm 3 Limit
                if (!string.IsNullOrEmpty(Device.A3))
                {
                    // A3 writes the same rows as the HighLow high limit; only one of the two
                    // branches runs for a record.
                    dgvSummary.Rows[36].Cells[serial + "_" + trip].Value = string.Format("≧ {0}°{1}", TempSenHelper.SetSymbol(Device.A3, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
                    // Sign rewrite for the A3 limit cell.
                    GtLtSymbolFun(dgvSummary.Rows[36].Cells[serial + "_" + trip], Device);
                    //Alarm 3 Delay
                    dgvSummary.Rows[37].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA3.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA3));

                    //Alarm 3 vio
                    dgvSummary.Rows[38].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA3.ToString());

                    //Alarm3 Total time
                    dgvSummary.Rows[39].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA3);

                    //Alarm3 first
                    dgvSummary.Rows[40].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.AlarmA3First == "" ? string.Empty : Convert.ToDateTime(Device.AlarmA3First).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm3 status
                    dgvSummary.Rows[41].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA3Status);
                }

                //Alarm 5 Limit
                if (!string.IsNullOrEmpty(Device.A4))
                {
                    // A4 is a lower bound (≦) and fills the block labelled with the "A5" resource,
                    // rows 42 to 47.
                    dgvSummary.Rows[42].Cells[serial + "_" + trip].Value = string.Format("≦ {0}°{1}", TempSenHelper.SetSymbol(Device.A4, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
                    // Sign rewrite for the A4 limit cell.
                    GtLtSymbolFun(dgvSummary.Rows[42].Cells[serial + "_" + trip], Device);
                    //Alarm 5 Delay
                    dgvSummary.Rows[43].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA4.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA4));

                    //Alarm 5 vio
                    dgvSummary.Rows[44].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA4.ToString());

                    //Alarm5 Total time
                    dgvSummary.Rows[45].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA4);

                    //Alarm5 first
                    dgvSummary.Rows[46].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.AlarmA4First == "" ? string.Empty : Convert.ToDateTime(Device.AlarmA4First).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm5 status
                    dgvSummary.Rows[47].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA4Status);
                }

                //Alarm 6 Limit
                if (!string.IsNullOrEmpty(Device.A5))
                {
                    // A5 is also a lower bound and fills the block labelled with the "A6"
                    // resource, rows 48 to 53.
                    dgvSummary.Rows[48].Cells[serial + "_" + trip].Value = string.Format("≦ {0}°{1}", TempSenHelper.SetSymbol(Device.A5, false, GlobalCommon.GlobalProfile.symbol), Device.TempUnit);
                    // Sign rewrite for the A5 limit cell.
                    GtLtSymbolFun(dgvSummary.Rows[48].Cells[serial + "_" + trip], Device);
                    //Alarm 6 Delay
                    dgvSummary.Rows[49].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmDelayA5.ToString()), ReportDataGenerator.strAlarmType(Device.AlarmTypeA5));

                    //Alarm 6 vio
                    dgvSummary.Rows[50].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmNumA5.ToString());

                    //Alarm6 Total time
                    dgvSummary.Rows[51].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmTotalTimeA5);

                    //Alarm6 first
                    dgvSummary.Rows[52].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.AlarmA5First == "" ? string.Empty : Convert.ToDateTime(Device.AlarmA5First).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm6 status
                    dgvSummary.Rows[53].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.tempList.Count == 0 ? string.Empty : Device.AlarmA5Status);
                }
                #endregion
            }

            //湿度                
            if (Device.IsHumidity && Device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {
                //Alarm High Limit
                if (!string.IsNullOrEmpty(Device.AlarmHighHumidityLimit))
                {
                    // Humidity alarms are written only when the record has humidity and channel 2
                    // is in HighLow mode; limits end in "%", and events, total time and status are
                    // blank when the humidity list is empty.
                    dgvSummary.Rows[54].Cells[serial + "_" + trip].Value = string.Format("≧ {0}%", TempSenHelper.SetSymbol(Device.AlarmHighHumidityLimit, true, GlobalCommon.GlobalProfile.symbol));

                    // Sign rewrite for the humidity high limit cell.
                    GtLtSymbolFun(dgvSummary.Rows[54].Cells[serial + "_" + trip], Device);
                    //Alarm High Delay
                    dgvSummary.Rows[55].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmHighHumidityDelay), ReportDataGenerator.strAlarmType(Device.HighHumidityAlarmType));

                    //Alarm High Events
                    dgvSummary.Rows[56].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmEvents.ToString());

                    //Alarm High Total Time
                    dgvSummary.Rows[57].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.HighHumidityAlarmTotalTimeAbove);

                    //Alarm High first time
                    dgvSummary.Rows[58].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.HighHumidityAlarmFirstTrigged == "" ? string.Empty : Convert.ToDateTime(Device.HighHumidityAlarmFirstTrigged).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm High Status
                    dgvSummary.Rows[59].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.AlarmHighHumidityStatus);
                }

                //Alarm Low Limit
                if (!string.IsNullOrEmpty(Device.AlarmLowHumidityLimit))
                {
                    // Low humidity block fills rows 60 to 65, the second six-row humidity block.
                    dgvSummary.Rows[60].Cells[serial + "_" + trip].Value = string.Format("≦ {0}%", TempSenHelper.SetSymbol(Device.AlarmLowHumidityLimit, true, GlobalCommon.GlobalProfile.symbol));

                    // Sign rewrite for the humidity low limit cell.
                    GtLtSymbolFun(dgvSummary.Rows[60].Cells[serial + "_" + trip], Device);
                    //Alarm Low Delay
                    dgvSummary.Rows[61].Cells[serial + "_" + trip].Value = string.Format("{0}({1})", TempSenHelper.ConvertSencondToFormmatedTime(Device.AlarmLowHumidityDelay), ReportDataGenerator.strAlarmType(Device.LowHumidityAlarmType));

                    //Alarm Low Events
                    dgvSummary.Rows[62].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmEvents.ToString());

                    //Alarm Low Total Time
                    dgvSummary.Rows[63].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.LowHumidityAlarmTotalTimeBelow);

                    //Alarm Low first time
                    dgvSummary.Rows[64].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.LowHumidityAlarmFirstTrigged == "" ? string.Empty : Convert.ToDateTime(Device.LowHumidityAlarmFirstTrigged).ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator));

                    //Alarm Low Status
                    dgvSummary.Rows[65].Cells[serial + "_" + trip].Value = string.Format("{0}", Device.RHList.Count == 0 ? string.Empty : Device.AlarmLowHumidityStatus);
                }
            }
            #endregion

        }
        #endregion
        /// <summary>
        /// When GlobalCommon.ifReplaceGtSymbol returns true for the record, both "&gt;=" and "≧"
        /// become "&gt;" and both "&lt;=" and "≦" become "&lt;"; "≧ 8.0°C" becomes "&gt; 8.0°C".
        /// The cell value must be non-null because ToString is called on it.
        /// </summary>
        private void GtLtSymbolFun(DataGridViewCell m, ISuperDevice _device)
        {
            // Otherwise the cell keeps the ≧ or ≦ text written by the caller.
            if (GlobalCommon.ifReplaceGtSymbol(_device))
            {
                // Each replace reads the result of the one before, so a value holding several
                // kinds of sign has all of them rewritten.
                m.Value = m.Value.ToString().Replace(">=", ">");
                m.Value = m.Value.ToString().Replace("≧", ">");
                m.Value = m.Value.ToString().Replace("<=", "<");
                m.Value = m.Value.ToString().Replace("≦", "<");
            }
        }
        #endregion
    }
}
