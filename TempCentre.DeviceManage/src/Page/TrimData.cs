/*
 * Lets the user trim a logger device's recorded readings to a sub-range and rebuilds the device's
 * summary for that range. The user picks the range in one of four ways: start and stop times,
 * reading numbers, named checkpoints (mark entries), or a rectangle dragged on a ZedGraph chart.
 * UI builds WinForms controls in code inside this WPF Window, and TrimData_Loaded wires their
 * events, numbers the readings into dictionaries and fills the pickers, combos and chart.
 * chk_CheckedChanged keeps one mode checkbox checked at a time, while the validators and
 * Leave/CloseUp/TextChanged handlers keep the inputs inside the recorded range. BtnTrim_Click
 * turns the active mode into a time window or a pair of 1-based positions and filters the device's
 * entries with it. It then recomputes extremes, average, MKT, trip length, a suffixed trip number
 * and alarm totals (through AlarmTimeCalc), writes them onto the same device object and closes
 * with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Drawing;
using ElroTia;
using TempCentre.DeviceManage.GraphHelper;
using ZedGraph;
using System.Text.RegularExpressions;
using TempCentre.BLL;
using TempSenCommon;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using FontStyle = System.Drawing.FontStyle;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// TrimData.xaml 的交互逻辑
    /// </summary>
    public partial class TrimData : Window
    {
        /// <summary>
        /// Builds the controls without any device, so PointKeyValueList stays null and
        /// TrimData_Loaded skips all data-dependent setup.
        /// </summary>
        public TrimData()
        {
            InitializeComponent();
            UI();
        }

        /// <summary>
        /// The device is kept twice: DataTrimDevice gives access to its own tempList, which is what
        /// the trim filters, and PointKeyValueList holds a local-time copy that drives the date
        /// pickers, time labels and point numbering.
        /// </summary>
        public TrimData(ISuperDevice tag)
        {
            InitializeComponent();
            UI();
            this.Topmost = true;
            this.DataTrimDevice = tag;
            // The copy must exist before TrimData_Loaded runs, because the min/max dates,
            // dicPointList and DicMarkPoint are all built from it.
            this.PointKeyValueList = GetTempPointsLocalTime(tag.tempList);
            this.Sn = tag.SerialNumber;
            this.Tn = tag.TripNumber;
        }

        /// <summary>
        /// Converts each reading's PointTime with DateTime.ToLocalTime into a new list of new
        /// PointKeyValue objects. The new items carry only PointTemp, IsMark and PointTime; any
        /// other property of the source items is not copied. Example: a reading stamped 02:00 UTC
        /// becomes 10:00 on a machine in a UTC+8 zone; a value whose Kind is already Local is left
        /// unchanged by ToLocalTime.
        /// </summary>
        public static List<PointKeyValue> GetTempPointsLocalTime(List<PointKeyValue> TempList)
        {
            // An empty input is returned as the same list instance rather than a new one, so in
            // that case the caller shares the list with the device.
            if (TempList.Count == 0)
                return TempList;

            List<PointKeyValue> list = new List<PointKeyValue>();
            TempList.ForEach(p =>
            {
                PointKeyValue kv = new PointKeyValue() { PointTemp = p.PointTemp, IsMark = p.IsMark, PointTime = p.PointTime.ToLocalTime() };
                list.Add(kv);
            });
            return list;
        }

        #region 界面定义

        /// <summary>
        /// groupBox1 to groupBox4 are sized 798 by 1 pixels with a black background in UI, so they
        /// draw as thin horizontal rules between the rows of the dialog.
        /// </summary>
        GroupBox groupBox4;
        GroupBox groupBox3;
        GroupBox groupBox2;
        GroupBox groupBox1;
        Button BtnTrim;
        Button bntCancel;
        Panel pnlgraph;
        ZedGraphControl zedGraphControl1;
        CheckBox chkgraph;
        Panel pnlMarkPoint;
        PictureBox pbStopcheckpoints;
        PictureBox pbStartcheckpoints;
        ComboBox cmbStoppoint;
        ComboBox cmbStartpoint;
        Label lblStopCheckPointTim;
        CheckBox chkCheckPoints;
        Label lblStartCheckPointTim;
        Label lblStartcheckpoints;
        Label lblStopcheckpoints;
        Panel pnlPoint;
        Label label2;
        Label label1;
        TextBox txtStoppoint;
        TextBox txtStartpoint;
        PictureBox pbStoppoint;
        PictureBox pbStartpoint;
        Label lblStopPointTim;
        Label lblStartPointTim;
        Label lblMaxPoint;
        Label lblStoppoint;
        Label lblminPoint;
        Label lblStartpoint;
        CheckBox chkPoints;
        Panel pnlTime;
        PictureBox pbStoptime;
        PictureBox pbStarttime;
        Label lblMantime;
        DateTimePicker dtpStopTime;
        DateTimePicker dtpStopDate;
        Label lblStoptime;
        Label lblMintime;
        DateTimePicker dtpStartTime;
        DateTimePicker dtpStartDate;
        Label lblStarttime;
        CheckBox chkTime;
        ToolTip wrongTip;

        /// <summary>
        /// Creates every WinForms control and adds the four rows (time, data points, checkpoints,
        /// graph) and the two buttons to pnlMain, so it must run after InitializeComponent has
        /// created pnlMain. The point boxes, checkpoint combos and graph start disabled, which
        /// matches chkTime starting checked; chk_CheckedChanged is attached only in
        /// TrimData_Loaded, so setting chkTime.Checked here runs no handler.
        /// </summary>
        private void UI()
        {
            groupBox4 = new GroupBox();
            groupBox3 = new GroupBox();
            groupBox2 = new GroupBox();
            groupBox1 = new GroupBox();
            BtnTrim = new Button();
            bntCancel = new Button();
            pnlgraph = new Panel();
            zedGraphControl1 = new ZedGraphControl();
            chkgraph = new CheckBox();
            pnlMarkPoint = new Panel();
            pbStopcheckpoints = new PictureBox();
            pbStartcheckpoints = new PictureBox();
            cmbStoppoint = new ComboBox();
            cmbStartpoint = new ComboBox();
            lblStopCheckPointTim = new Label();
            chkCheckPoints = new CheckBox();
            lblStartCheckPointTim = new Label();
            lblStartcheckpoints = new Label();
            lblStopcheckpoints = new Label();
            pnlPoint = new Panel();
            label2 = new Label();
            label1 = new Label();
            txtStoppoint = new TextBox();
            txtStartpoint = new TextBox();
            pbStoppoint = new PictureBox();
            pbStartpoint = new PictureBox();
            lblStopPointTim = new Label();
            lblStartPointTim = new Label();
            lblMaxPoint = new Label();
            lblStoppoint = new Label();
            lblminPoint = new Label();
            lblStartpoint = new Label();
            chkPoints = new CheckBox();
            pnlTime = new Panel();
            pbStoptime = new PictureBox();
            pbStarttime = new PictureBox();
            lblMantime = new Label();
            dtpStopTime = new DateTimePicker();
            dtpStopDate = new DateTimePicker();
            lblStoptime = new Label();
            lblMintime = new Label();
            dtpStartTime = new DateTimePicker();
            dtpStartDate = new DateTimePicker();
            lblStarttime = new Label();
            chkTime = new CheckBox();
            pnlMain.SuspendLayout();
            pnlgraph.SuspendLayout();
            pnlMarkPoint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbStopcheckpoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pbStartcheckpoints)).BeginInit();
            pnlPoint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbStoppoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pbStartpoint)).BeginInit();
            pnlTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbStoptime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pbStarttime)).BeginInit();
            // groupBox4
            groupBox4.BackColor = Color.Black;
            groupBox4.Location = new Point(1, 465);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(798, 1);
            groupBox4.TabIndex = 10;
            groupBox4.TabStop = false;
            // groupBox3
            groupBox3.BackColor = Color.Black;
            groupBox3.Location = new Point(1, 260);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(798, 1);
            groupBox3.TabIndex = 9;
            groupBox3.TabStop = false;
            // groupBox2
            groupBox2.BackColor = Color.Black;
            groupBox2.Location = new Point(1, 175);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(798, 1);
            groupBox2.TabIndex = 8;
            groupBox2.TabStop = false;
            // groupBox1
            groupBox1.BackColor = Color.Black;
            groupBox1.Location = new Point(1, 91);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(798, 1);
            groupBox1.TabIndex = 7;
            groupBox1.TabStop = false;
            // BtnTrim
            BtnTrim.Location = new Point(310, 482);
            BtnTrim.Name = "BtnTrim";
            BtnTrim.Size = new Size(75, 23);
            BtnTrim.TabIndex = 6;
            // BtnTrim gets its Click handler (BtnTrim_Click) in TrimData_Loaded, not here.
            BtnTrim.Text = "Trim";
            BtnTrim.UseVisualStyleBackColor = true;
            // bntCancel
            bntCancel.Location = new Point(414, 482);
            bntCancel.Name = "bntCancel";
            bntCancel.Size = new Size(75, 23);
            bntCancel.TabIndex = 5;
            bntCancel.Text = "Cancel";
            bntCancel.UseVisualStyleBackColor = true;
            // pnlgraph
            pnlgraph.Controls.Add(zedGraphControl1);
            pnlgraph.Controls.Add(chkgraph);
            pnlgraph.Location = new Point(12, 261);
            pnlgraph.Name = "pnlgraph";
            pnlgraph.Size = new Size(756, 227);
            pnlgraph.TabIndex = 4;
            // zedGraphControl1
            zedGraphControl1.Dock = DockStyle.Bottom;
            zedGraphControl1.DragEndPt = new Point(0, 0);
            zedGraphControl1.DragStartPt = new Point(0, 0);
            // Kept disabled until graph mode is chosen, so the rectangle mouse handlers receive no
            // input while another mode is active.
            zedGraphControl1.Enabled = false;
            zedGraphControl1.Font = new Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            zedGraphControl1.IsAutoScrollRange = true;
            zedGraphControl1.IsPointsZoom = false;
            zedGraphControl1.IsSynchronizeXAxes = true;
            zedGraphControl1.Location = new Point(0, 23);
            zedGraphControl1.Margin = new Padding(3, 4, 3, 4);
            zedGraphControl1.Name = "zedGraphControl1";
            zedGraphControl1.ScrollGrace = 0D;
            zedGraphControl1.ScrollMaxX = 0D;
            zedGraphControl1.ScrollMaxY = 0D;
            zedGraphControl1.ScrollMaxY2 = 0D;
            zedGraphControl1.ScrollMinX = 0D;
            zedGraphControl1.ScrollMinY = 0D;
            zedGraphControl1.ScrollMinY2 = 0D;
            zedGraphControl1.Size = new Size(756, 204);
            zedGraphControl1.TabIndex = 4;
            // chkgraph
            chkgraph.AutoSize = true;
            chkgraph.Font = new Font("Arial", 9F);
            chkgraph.Location = new Point(33, 4);
            chkgraph.Name = "chkgraph";
            chkgraph.Size = new Size(103, 19);
            chkgraph.TabIndex = 3;
            chkgraph.Text = "Trim on graph";
            chkgraph.UseVisualStyleBackColor = true;
            // pnlMarkPoint
            pnlMarkPoint.Controls.Add(pbStopcheckpoints);
            pnlMarkPoint.Controls.Add(pbStartcheckpoints);
            pnlMarkPoint.Controls.Add(cmbStoppoint);
            pnlMarkPoint.Controls.Add(cmbStartpoint);
            pnlMarkPoint.Controls.Add(lblStopCheckPointTim);
            pnlMarkPoint.Controls.Add(chkCheckPoints);
            pnlMarkPoint.Controls.Add(lblStartCheckPointTim);
            pnlMarkPoint.Controls.Add(lblStartcheckpoints);
            pnlMarkPoint.Controls.Add(lblStopcheckpoints);
            pnlMarkPoint.Location = new Point(41, 180);
            pnlMarkPoint.Name = "pnlMarkPoint";
            pnlMarkPoint.Size = new Size(717, 75);
            pnlMarkPoint.TabIndex = 3;
            // pbStopcheckpoints
            pbStopcheckpoints.Location = new Point(571, 36);
            pbStopcheckpoints.Name = "pbStopcheckpoints";
            pbStopcheckpoints.Size = new Size(12, 12);
            pbStopcheckpoints.TabIndex = 55;
            pbStopcheckpoints.TabStop = false;
            pbStopcheckpoints.Visible = false;
            // pbStartcheckpoints
            pbStartcheckpoints.Location = new Point(189, 36);
            pbStartcheckpoints.Name = "pbStartcheckpoints";
            pbStartcheckpoints.Size = new Size(12, 12);
            pbStartcheckpoints.TabIndex = 46;
            pbStartcheckpoints.TabStop = false;
            pbStartcheckpoints.Visible = false;
            // cmbStoppoint
            cmbStoppoint.Enabled = false;
            cmbStoppoint.FormattingEnabled = true;
            cmbStoppoint.Location = new Point(455, 28);
            cmbStoppoint.Name = "cmbStoppoint";
            cmbStoppoint.Size = new Size(100, 20);
            cmbStoppoint.TabIndex = 54;
            // cmbStartpoint
            cmbStartpoint.Enabled = false;
            cmbStartpoint.FormattingEnabled = true;
            cmbStartpoint.Location = new Point(84, 28);
            cmbStartpoint.Name = "cmbStartpoint";
            cmbStartpoint.Size = new Size(100, 20);
            cmbStartpoint.TabIndex = 53;
            // lblStopCheckPointTim
            lblStopCheckPointTim.AutoSize = true;
            lblStopCheckPointTim.Font = new Font("Arial", 9F);
            lblStopCheckPointTim.Location = new Point(453, 51);
            lblStopCheckPointTim.Name = "lblStopCheckPointTim";
            lblStopCheckPointTim.Size = new Size(28, 15);
            lblStopCheckPointTim.TabIndex = 52;
            // The "ddd" placeholder is cleared by InitAllTipLable when the window loads.
            lblStopCheckPointTim.Text = "ddd";
            // chkCheckPoints
            chkCheckPoints.AutoSize = true;
            chkCheckPoints.Font = new Font("Arial", 9F);
            chkCheckPoints.Location = new Point(3, 5);
            chkCheckPoints.Name = "chkCheckPoints";
            chkCheckPoints.Size = new Size(135, 19);
            chkCheckPoints.TabIndex = 2;
            chkCheckPoints.Text = "Trim by checkpoints";
            chkCheckPoints.UseVisualStyleBackColor = true;
            // lblStartCheckPointTim
            lblStartCheckPointTim.AutoSize = true;
            lblStartCheckPointTim.Font = new Font("Arial", 9F);
            lblStartCheckPointTim.Location = new Point(85, 51);
            lblStartCheckPointTim.Name = "lblStartCheckPointTim";
            lblStartCheckPointTim.Size = new Size(28, 15);
            lblStartCheckPointTim.TabIndex = 51;
            lblStartCheckPointTim.Text = "ddd";
            // lblStartcheckpoints
            lblStartcheckpoints.AutoSize = true;
            lblStartcheckpoints.Font = new Font("Arial", 9F);
            lblStartcheckpoints.Location = new Point(18, 33);
            lblStartcheckpoints.Name = "lblStartcheckpoints";
            lblStartcheckpoints.Size = new Size(32, 15);
            lblStartcheckpoints.TabIndex = 45;
            lblStartcheckpoints.Text = "Start";
            // lblStopcheckpoints
            lblStopcheckpoints.AutoSize = true;
            lblStopcheckpoints.Font = new Font("Arial", 9F);
            lblStopcheckpoints.Location = new Point(384, 33);
            lblStopcheckpoints.Name = "lblStopcheckpoints";
            lblStopcheckpoints.Size = new Size(32, 15);
            lblStopcheckpoints.TabIndex = 47;
            lblStopcheckpoints.Text = "Stop";
            // pnlPoint
            pnlPoint.AccessibleDescription = "";
            pnlPoint.Controls.Add(label2);
            pnlPoint.Controls.Add(label1);
            pnlPoint.Controls.Add(txtStoppoint);
            pnlPoint.Controls.Add(txtStartpoint);
            pnlPoint.Controls.Add(pbStoppoint);
            pnlPoint.Controls.Add(pbStartpoint);
            pnlPoint.Controls.Add(lblStopPointTim);
            pnlPoint.Controls.Add(lblStartPointTim);
            pnlPoint.Controls.Add(lblMaxPoint);
            pnlPoint.Controls.Add(lblStoppoint);
            pnlPoint.Controls.Add(lblminPoint);
            pnlPoint.Controls.Add(lblStartpoint);
            pnlPoint.Controls.Add(chkPoints);
            pnlPoint.Location = new Point(41, 96);
            pnlPoint.Name = "pnlPoint";
            pnlPoint.Size = new Size(717, 75);
            pnlPoint.TabIndex = 2;
            // label2
            label2.AutoSize = true;
            label2.Font = new Font("Arial", 9F);
            label2.Location = new Point(450, 33);
            label2.Name = "label2";
            label2.Size = new Size(35, 15);
            label2.TabIndex = 49;
            label2.Text = "Point";
            // label1
            label1.AutoSize = true;
            label1.Font = new Font("Arial", 9F);
            label1.Location = new Point(85, 33);
            label1.Name = "label1";
            label1.Size = new Size(35, 15);
            label1.TabIndex = 48;
            label1.Text = "Point";
            // txtStoppoint
            txtStoppoint.Enabled = false;
            txtStoppoint.Location = new Point(487, 27);
            txtStoppoint.Name = "txtStoppoint";
            txtStoppoint.RightToLeft = RightToLeft.Yes;
            txtStoppoint.Size = new Size(100, 21);
            txtStoppoint.TabIndex = 47;
            // txtStartpoint
            txtStartpoint.Enabled = false;
            txtStartpoint.Location = new Point(121, 27);
            txtStartpoint.Name = "txtStartpoint";
            txtStartpoint.RightToLeft = RightToLeft.Yes;
            txtStartpoint.Size = new Size(100, 21);
            txtStartpoint.TabIndex = 46;
            // pbStoppoint
            pbStoppoint.Location = new Point(589, 36);
            pbStoppoint.Name = "pbStoppoint";
            pbStoppoint.Size = new Size(12, 12);
            pbStoppoint.TabIndex = 45;
            pbStoppoint.TabStop = false;
            pbStoppoint.Visible = false;
            // pbStartpoint
            pbStartpoint.Location = new Point(224, 36);
            pbStartpoint.Name = "pbStartpoint";
            pbStartpoint.Size = new Size(12, 12);
            pbStartpoint.TabIndex = 35;
            pbStartpoint.TabStop = false;
            pbStartpoint.Visible = false;
            // lblStopPointTim
            lblStopPointTim.AutoSize = true;
            lblStopPointTim.Font = new Font("Arial", 9F);
            lblStopPointTim.Location = new Point(453, 51);
            lblStopPointTim.Name = "lblStopPointTim";
            lblStopPointTim.Size = new Size(28, 15);
            lblStopPointTim.TabIndex = 44;
            lblStopPointTim.Text = "ddd";
            // lblStartPointTim
            lblStartPointTim.AutoSize = true;
            lblStartPointTim.Font = new Font("Arial", 9F);
            lblStartPointTim.Location = new Point(85, 51);
            lblStartPointTim.Name = "lblStartPointTim";
            lblStartPointTim.Size = new Size(28, 15);
            lblStartPointTim.TabIndex = 43;
            lblStartPointTim.Text = "ddd";
            // lblMaxPoint
            lblMaxPoint.AutoSize = true;
            lblMaxPoint.Font = new Font("Arial", 9F);
            lblMaxPoint.Location = new Point(601, 33);
            lblMaxPoint.Name = "lblMaxPoint";
            lblMaxPoint.Size = new Size(92, 15);
            lblMaxPoint.TabIndex = 40;
            lblMaxPoint.Text = "maximum point";
            lblMaxPoint.Visible = false;
            // lblStoppoint
            lblStoppoint.AutoSize = true;
            lblStoppoint.Font = new Font("Arial", 9F);
            lblStoppoint.Location = new Point(384, 33);
            lblStoppoint.Name = "lblStoppoint";
            lblStoppoint.Size = new Size(32, 15);
            lblStoppoint.TabIndex = 37;
            lblStoppoint.Text = "Stop";
            // lblminPoint
            lblminPoint.AutoSize = true;
            lblminPoint.Font = new Font("Arial", 9F);
            lblminPoint.Location = new Point(238, 33);
            lblminPoint.Name = "lblminPoint";
            lblminPoint.Size = new Size(90, 15);
            lblminPoint.TabIndex = 36;
            lblminPoint.Text = "minimum point";
            lblminPoint.Visible = false;
            // lblStartpoint
            lblStartpoint.AutoSize = true;
            lblStartpoint.Font = new Font("Arial", 9F);
            lblStartpoint.Location = new Point(18, 33);
            lblStartpoint.Name = "lblStartpoint";
            lblStartpoint.Size = new Size(32, 15);
            lblStartpoint.TabIndex = 33;
            lblStartpoint.Text = "Start";
            // chkPoints
            chkPoints.AutoSize = true;
            chkPoints.Font = new Font("Arial", 9F);
            chkPoints.Location = new Point(3, 5);
            chkPoints.Name = "chkPoints";
            chkPoints.Size = new Size(130, 19);
            chkPoints.TabIndex = 1;
            chkPoints.Text = "Trim by data points";
            chkPoints.UseVisualStyleBackColor = true;
            // pnlTime
            pnlTime.Controls.Add(pbStoptime);
            pnlTime.Controls.Add(pbStarttime);
            pnlTime.Controls.Add(lblMantime);
            pnlTime.Controls.Add(dtpStopTime);
            pnlTime.Controls.Add(dtpStopDate);
            pnlTime.Controls.Add(lblStoptime);
            pnlTime.Controls.Add(lblMintime);
            pnlTime.Controls.Add(dtpStartTime);
            pnlTime.Controls.Add(dtpStartDate);
            pnlTime.Controls.Add(lblStarttime);
            pnlTime.Controls.Add(chkTime);
            pnlTime.Location = new Point(41, 4);
            pnlTime.Name = "pnlTime";
            pnlTime.Size = new Size(717, 85);
            pnlTime.TabIndex = 1;
            // pbStoptime
            pbStoptime.Location = new Point(677, 33);
            pbStoptime.Name = "pbStoptime";
            pbStoptime.Size = new Size(12, 12);
            pbStoptime.TabIndex = 34;
            pbStoptime.TabStop = false;
            pbStoptime.Visible = false;
            // pbStarttime
            pbStarttime.Location = new Point(313, 33);
            pbStarttime.Name = "pbStarttime";
            pbStarttime.Size = new Size(12, 12);
            pbStarttime.TabIndex = 33;
            pbStarttime.TabStop = false;
            pbStarttime.Visible = false;
            // lblMantime
            lblMantime.AutoSize = true;
            lblMantime.Font = new Font("Arial", 9F);
            lblMantime.Location = new Point(453, 51);
            lblMantime.Name = "lblMantime";
            lblMantime.Size = new Size(89, 15);
            lblMantime.TabIndex = 32;
            lblMantime.Text = "maximum time";
            lblMantime.Visible = false;
            // dtpStopTime
            dtpStopTime.Format = DateTimePickerFormat.Custom;
            dtpStopTime.Location = new Point(567, 27);
            dtpStopTime.Name = "dtpStopTime";
            dtpStopTime.Size = new Size(107, 21);
            dtpStopTime.TabIndex = 31;
            // dtpStopDate
            dtpStopDate.Format = DateTimePickerFormat.Custom;
            dtpStopDate.Location = new Point(455, 27);
            dtpStopDate.Name = "dtpStopDate";
            dtpStopDate.Size = new Size(102, 21);
            dtpStopDate.TabIndex = 30;
            // CloseUp and Leave both run the clamping handler, so the composed stop moment is
            // pulled back into the recorded range whether the calendar closes or focus moves away.
            dtpStopDate.CloseUp += dtpStopDate_CloseUp;
            dtpStopDate.Leave += dtpStopDate_Leave;
            // lblStoptime
            lblStoptime.AutoSize = true;
            lblStoptime.Font = new Font("Arial", 9F);
            lblStoptime.Location = new Point(384, 33);
            lblStoptime.Name = "lblStoptime";
            lblStoptime.Size = new Size(32, 15);
            lblStoptime.TabIndex = 29;
            lblStoptime.Text = "Stop";
            // lblMintime
            lblMintime.AutoSize = true;
            lblMintime.Font = new Font("Arial", 9F);
            lblMintime.Location = new Point(85, 51);
            lblMintime.Name = "lblMintime";
            lblMintime.Size = new Size(87, 15);
            lblMintime.TabIndex = 28;
            lblMintime.Text = "minimum time";
            lblMintime.Visible = false;
            // dtpStartTime
            dtpStartTime.Format = DateTimePickerFormat.Custom;
            dtpStartTime.Location = new Point(200, 27);
            dtpStartTime.Name = "dtpStartTime";
            dtpStartTime.Size = new Size(107, 21);
            dtpStartTime.TabIndex = 27;
            // dtpStartDate
            dtpStartDate.Format = DateTimePickerFormat.Custom;
            dtpStartDate.Location = new Point(88, 27);
            dtpStartDate.Name = "dtpStartDate";
            dtpStartDate.Size = new Size(102, 21);
            dtpStartDate.TabIndex = 26;
            dtpStartDate.CloseUp += dtpStartDate_CloseUp;
            dtpStartDate.Leave += dtpStartDate_Leave;
            // lblStarttime
            lblStarttime.AutoSize = true;
            lblStarttime.Font = new Font("Arial", 9F);
            lblStarttime.Location = new Point(18, 33);
            lblStarttime.Name = "lblStarttime";
            lblStarttime.Size = new Size(32, 15);
            lblStarttime.TabIndex = 1;
            lblStarttime.Text = "Start";
            // chkTime
            chkTime.AutoSize = true;
            // Time mode is the default; BtnTrim_Click tests chkTime first, then the other modes.
            chkTime.Checked = true;
            chkTime.CheckState = CheckState.Checked;
            chkTime.Font = new Font("Arial", 9F);
            chkTime.Location = new Point(3, 5);
            chkTime.Name = "chkTime";
            chkTime.Size = new Size(93, 19);
            chkTime.TabIndex = 0;
            chkTime.Text = "Trim by time";
            chkTime.UseVisualStyleBackColor = true;
            // pnlMain
            pnlMain.BackColor = Color.White;
            pnlMain.Controls.Add(groupBox4);
            pnlMain.Controls.Add(groupBox3);
            pnlMain.Controls.Add(groupBox2);
            pnlMain.Controls.Add(groupBox1);
            pnlMain.Controls.Add(BtnTrim);
            pnlMain.Controls.Add(bntCancel);
            pnlMain.Controls.Add(pnlgraph);
            pnlMain.Controls.Add(pnlMarkPoint);
            pnlMain.Controls.Add(pnlPoint);
            pnlMain.Controls.Add(pnlTime);
            pnlMain.Name = "pnlMain";
        }

        /// <summary>
        /// Combines the date picker's calendar day with the time picker's hour and minute, clamps
        /// the result to the recorded range and writes it to dtpStartTime. Example: with a range of
        /// 08:00 to 18:00 on one day, choosing the previous day gives a moment before 08:00, which
        /// is replaced by the 08:00 minimum.
        /// </summary>
        private void dtpStartDate_Leave(object sender, EventArgs e)
        {
            // Year, month and day come from the date picker, hour and minute from the time picker,
            // and seconds from the date picker.
            DateTime starttemp2 = new DateTime(dtpStartDate.Value.Year, dtpStartDate.Value.Month, dtpStartDate.Value.Day, dtpStartTime.Value.Hour, dtpStartTime.Value.Minute, dtpStartDate.Value.Second);
            // lblMintime.Tag and lblMantime.Tag hold the DateTime bounds stored by InitDateTime,
            // so this handler relies on InitDateTime having run first.
            DateTime mintem = Convert.ToDateTime(lblMintime.Tag);
            DateTime mantem = Convert.ToDateTime(lblMantime.Tag);
            if (starttemp2 <= mintem)
                starttemp2 = mintem;
            if (starttemp2 >= mantem)
                starttemp2 = mantem;
            // Only the time picker receives the clamped value; the date picker's own value is not
            // changed here.
            dtpStartTime.Value = starttemp2;
        }

        /// <summary>
        /// Same composition and clamping as the start handler, applied to the stop pickers.
        /// Example: if the last reading is at 14:30 and the user picks the following day, the
        /// composed moment exceeds the maximum and becomes 14:30.
        /// </summary>
        private void dtpStopDate_Leave(object sender, EventArgs e)
        {
            DateTime stoptemp = new DateTime(dtpStopDate.Value.Year, dtpStopDate.Value.Month, dtpStopDate.Value.Day, dtpStopTime.Value.Hour, dtpStopTime.Value.Minute, dtpStopDate.Value.Second);
            DateTime mintem = Convert.ToDateTime(lblMintime.Tag);
            DateTime mantem = Convert.ToDateTime(lblMantime.Tag);
            if (stoptemp <= mintem)
                stoptemp = mintem;
            if (stoptemp >= mantem)
                stoptemp = mantem;
            dtpStopTime.Value = stoptemp;
        }

        /// <summary>
        /// Runs the same clamping as dtpStartDate_Leave when the calendar drop-down closes, so the
        /// time picker is corrected immediately rather than only when focus leaves.
        /// </summary>
        private void dtpStartDate_CloseUp(object sender, EventArgs e)
        {
            DateTime starttemp2 = new DateTime(dtpStartDate.Value.Year, dtpStartDate.Value.Month, dtpStartDate.Value.Day, dtpStartTime.Value.Hour, dtpStartTime.Value.Minute, dtpStartDate.Value.Second);
            DateTime mintem = Convert.ToDateTime(lblMintime.Tag);
            DateTime mantem = Convert.ToDateTime(lblMantime.Tag);
            if (starttemp2 <= mintem)
                starttemp2 = mintem;
            if (starttemp2 >= mantem)
                starttemp2 = mantem;
            dtpStartTime.Value = starttemp2;
        }

        /// <summary>
        /// Runs the same clamping as dtpStopDate_Leave when the stop calendar closes.
        /// </summary>
        private void dtpStopDate_CloseUp(object sender, EventArgs e)
        {
            DateTime stoptemp = new DateTime(dtpStopDate.Value.Year, dtpStopDate.Value.Month, dtpStopDate.Value.Day, dtpStopTime.Value.Hour, dtpStopTime.Value.Minute, dtpStopDate.Value.Second);
            DateTime mintem = Convert.ToDateTime(lblMintime.Tag);
            DateTime mantem = Convert.ToDateTime(lblMantime.Tag);
            if (stoptemp <= mintem)
                stoptemp = mintem;
            if (stoptemp >= mantem)
                stoptemp = mantem;
            dtpStopTime.Value = stoptemp;
        }

        #endregion 界面定义

        /// <summary>
        /// Holds the two 1-based positions [start, stop] into DicOriginalPoint when a trim is done
        /// by position rather than by time; BtnTrim_Click clears it on every click.
        /// </summary>
        List<int> TrimPoint = new List<int>();
        /// <summary>
        /// Non-mark readings of the local-time list, keyed 1..n in time order; the point-number
        /// boxes look their times up here and validate against its count.
        /// </summary>
        Dictionary<int, PointKeyValue> dicPointList = new Dictionary<int, PointKeyValue>();
        /// <summary>
        /// Non-mark readings of the device's own list, keyed 1..n; its count is shown as the
        /// maximum point and is the default stop number.
        /// </summary>
        Dictionary<int, PointKeyValue> DicTrimPoint = new Dictionary<int, PointKeyValue>();
        /// <summary>
        /// Every entry of the device's own list, marks included, keyed by 1-based position in time
        /// order; this is the set BtnTrim_Click filters.
        /// </summary>
        Dictionary<int, PointKeyValue> DicOriginalPoint = new Dictionary<int, PointKeyValue>();
        /// <summary>
        /// Maps "Start" to 1, "Mark1", "Mark2"… to the 1-based position of each mark entry in the
        /// sorted local list (marks occupy positions), and "End" to the total count. Example:
        /// entries [reading, reading, mark, reading, mark, reading] give Start=1, Mark1=3, Mark2=5,
        /// End=6.
        /// </summary>
        Dictionary<string, int> DicMarkPoint = new Dictionary<string, int>();
        /// <summary>
        /// X-axis text labels per pixel of chart width, computed in TrimData_Loaded and passed to
        /// GraphHelper to turn rectangle pixels into times. Example: 1200 labels over a 600-pixel
        /// chart give 2.0.
        /// </summary>
        double NumberPoints = 0;
        /// <summary>
        /// Set once a selection rectangle exists (after BindingGraph's first draw or a right-button
        /// release); left-button editing in ZedOnMouseMove is allowed only while it is true.
        /// </summary>
        bool IsRectanglePainted = false;
        /// <summary>
        /// Filled by GraphHelper.IsOverRectangle during hover and tells the resize code which edge
        /// of the rectangle is being dragged.
        /// </summary>
        bool IsLeftSide = false;
        /// <summary>
        /// Orange brush used for the two edge handles and passed to GraphHelper when the rectangle
        /// is redrawn.
        /// </summary>
        SolidBrush m_sb = new SolidBrush(Color.Orange);
        string Sn, Tn;
        /// <summary>
        /// Result of the last trim; on success the same list instance becomes TrimDevice.tempList.
        /// AlarmTimeCalc and GetMinTime sort this list in place.
        /// </summary>
        public List<PointKeyValue> TrimPointKeyValueList = new List<PointKeyValue>();
        /// <summary>
        /// After a trim this references the same object as DataTrimDevice, so every value
        /// BtnTrim_Click assigns changes the device that was passed to the constructor.
        /// </summary>
        public ISuperDevice TrimDevice;
        ISuperDevice DataTrimDevice;
        List<PointKeyValue> PointKeyValueList;
        /// <summary>
        /// Latest and earliest local reading times, taken in TrimData_Loaded and used as the picker
        /// bounds.
        /// </summary>
        DateTime ManDate;
        DateTime MinDate;
        Stack<object[]> GraphZoomStack = new Stack<object[]>();

        /// <summary>
        /// Scans the non-mark readings in point for runs at or beyond Alarm (&gt;= when IsHighest,
        /// &lt;= otherwise) and returns the total time in breach, formatted. Frequency receives the
        /// number of separate runs and firstTime the moment the alarm counts as triggered, or null.
        /// AlarmDelay is in seconds. With AlarmType "Single" the delay is compared with the current
        /// run only; any other value compares it with the running total over all runs. The time
        /// bounds come from TrimPointKeyValueList, which must be non-empty; the callers pass that
        /// same list as point.
        /// </summary>
        public string AlarmTimeCalc(List<PointKeyValue> point, bool IsHighest, double Alarm, int AlarmDelay, string AlarmType, out int Frequency, out DateTime? firstTime)
        {
            string AlarmTime = "";

            bool isMark = false;//end is first time over value
            bool isOverCheck = false;//is over value

            int frequency = 0;

            PointKeyValue kv = new PointKeyValue();
            Reverser<PointKeyValue> reverser = new Reverser<PointKeyValue>(kv.GetType(), "PointTime", ReverserInfo.Direction.ascending);

            // Sorting ascending by PointTime makes index 0 the first and the last index the final
            // reading time. Because the callers pass this same list as point, it also puts point
            // into time order before the loops below.
            TrimPointKeyValueList.Sort(reverser);
            int logIntervalSec = 0;
            DateTime? startTime = null;
            DateTime? overTime = TrimPointKeyValueList[TrimPointKeyValueList.Count - 1].PointTime;
            DateTime? beginTime = TrimPointKeyValueList[0].PointTime;
            // The log interval is the number of seconds between the first two non-mark readings;
            // mark entries between them are skipped. Example: readings at 10:00:00 and 10:05:00
            // give 300. With fewer than two non-mark readings it stays 0.
            foreach (var p in point)
            {
                if (!p.IsMark && startTime != null)
                {
                    logIntervalSec = Convert.ToInt32((p.PointTime - startTime.Value).TotalSeconds);
                    break;
                }
                if (!p.IsMark)
                {
                    startTime = p.PointTime;
                }
            }

            DateTime? firstoverTime = null;
            DateTime? prePoint = null;

            // over is the breach time that is reported, overDelta the length of the current run,
            // and overTotal the running total used by the cumulative delay test; all are in
            // seconds.
            long over = 0;
            long overDelta = 0;
            long overTotal = 0;
            foreach (var p in point)
            {
                if (p.IsMark)
                    continue;
                if (IsHighest)
                {
                    if (p.PointTemp >= Alarm)
                    {
                        // When the very first non-mark reading is already in breach there is no
                        // earlier reading to measure from, so the counters start at one interval.
                        // After that, prePoint is updated by every non-mark reading, breaching or
                        // not, so each later step measures the gap from the previous reading.
                        if (prePoint == null)
                        {
                            prePoint = p.PointTime;
                            over = logIntervalSec;//复位
                            overDelta = logIntervalSec;
                            overTotal = logIntervalSec;
                        }
                        else
                        {
                            TimeSpan ts = (p.PointTime - prePoint.Value);
                            // Every further breaching reading adds the gap since the previous
                            // reading, so a run that starts right after a normal reading also
                            // counts the gap leading into it.
                            over += Convert.ToInt64(ts.TotalSeconds);
                            overDelta += Convert.ToInt64(ts.TotalSeconds);
                            overTotal += Convert.ToInt64(ts.TotalSeconds);
                            prePoint = p.PointTime;
                        }
                        // A run is counted once, on its first breaching reading; isOverCheck stays
                        // true until a normal reading clears it.
                        if (!isOverCheck)
                            frequency++;
                        isOverCheck = true;
                        if (AlarmType == "Single")
                        {
                            if (!isMark)
                            {
                                if (AlarmDelay <= overDelta)
                                {
                                    // With a positive delay, the trigger moment is one interval
                                    // after the reading that met the delay; with zero delay it is
                                    // that reading itself. Example: interval 60, delay 120, and
                                    // breaching readings at 10:00 (first reading) and 10:01.
                                    // overDelta goes 60, then 120 at 10:01, so the trigger is
                                    // 10:02.
                                    if (AlarmDelay > 0)
                                        firstoverTime = p.PointTime.AddSeconds(logIntervalSec);
                                    else
                                        firstoverTime = p.PointTime;
                                    isMark = true;
                                }
                            }
                        }
                        else
                        {
                            if (!isMark)
                            {
                                // overTotal keeps time from earlier runs, so separate runs can
                                // reach the delay together; here one interval is added to the
                                // trigger time even when the delay is zero.
                                if (AlarmDelay <= overTotal)
                                {
                                    firstoverTime = p.PointTime.AddSeconds(logIntervalSec);
                                    isMark = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // On a normal reading that ends a run longer than one interval, one
                        // interval is taken off over and overTotal. Example with interval 60:
                        // three consecutive breaching readings add 180, and the following normal
                        // reading brings it to 120. A run of one reading keeps its 60.
                        if (overDelta > (logIntervalSec) && over > 0)
                        {
                            over -= (logIntervalSec);
                            overTotal -= (logIntervalSec);
                        }

                        // Resetting the run length and remembering this reading's time makes the
                        // next breach measure its gap from here.
                        overDelta = 0;
                        prePoint = p.PointTime; ;
                        isOverCheck = false;
                    }
                }
                else
                {
                    // Low-side check: the same counting as the high branch, with a reading in
                    // breach when it is at or below Alarm.
                    if (p.PointTemp <= Alarm)
                    {
                        if (prePoint == null)
                        {
                            prePoint = p.PointTime;
                            over = logIntervalSec;
                            overDelta = logIntervalSec;
                            overTotal = logIntervalSec;
                        }
                        else
                        {
                            TimeSpan ts = (p.PointTime - prePoint.Value);
                            over += Convert.ToInt64(ts.TotalSeconds);
                            overDelta += Convert.ToInt64(ts.TotalSeconds);
                            overTotal += Convert.ToInt64(ts.TotalSeconds);
                            prePoint = p.PointTime;
                        }
                        if (!isOverCheck)
                            frequency++;
                        isOverCheck = true;
                        if (AlarmType == "Single")
                        {
                            if (!isMark)
                            {
                                if (AlarmDelay <= overDelta)
                                {
                                    if (AlarmDelay > 0)
                                        firstoverTime = p.PointTime.AddSeconds(logIntervalSec);
                                    else
                                        firstoverTime = p.PointTime;
                                    isMark = true;
                                }
                            }
                        }
                        else
                        {
                            if (!isMark)
                            {
                                if (AlarmDelay <= overTotal)
                                {
                                    firstoverTime = p.PointTime.AddSeconds(logIntervalSec);
                                    isMark = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (overDelta > (logIntervalSec) && over > 0)
                        {
                            over -= (logIntervalSec);
                            overTotal -= (logIntervalSec);
                        }

                        overDelta = 0;
                        prePoint = p.PointTime; ;
                        isOverCheck = false;
                    }
                }
            }
            // If the data ends while still in breach (overDelta above zero), one interval is taken
            // off there as well. The trigger is then dropped when the remaining total is below
            // AlarmDelay. Example: a final run of three readings at interval 60 leaves 180 − 60 =
            // 120.
            if (frequency >= 1)
            {
                if (overDelta > 0)
                {
                    over -= (logIntervalSec);
                    if (over < AlarmDelay)
                        firstoverTime = null;
                }
            }
            // A trigger time outside the first-to-last reading span is discarded, for example when
            // adding an interval to the last reading pushes it past the end.
            if (firstoverTime != null)
                if ((firstoverTime.Value < beginTime.Value) || firstoverTime.Value > overTime.Value)
                    firstoverTime = null;

            // A single breaching reading that is also the last reading ends at 60 − 60 = 0 with
            // interval 60, so the total is set back to one interval.
            if (over == 0 && frequency == 1)
                over = logIntervalSec;

            // Converts whole seconds to a TimeSpan through ticks and formats it with the
            // GetTimeSpanFormat extension.
            TimeSpan ts2 = new TimeSpan(over * TimeSpan.TicksPerSecond);
            firstTime = firstoverTime;
            Frequency = frequency;
            AlarmTime = ts2.GetTimeSpanFormat();
            return AlarmTime;
        }

        /// <summary>
        /// Turns a formatted delay string into whole seconds through the GetSecondsFromFormatString
        /// extension; the high/low delays pass through here, while the Multiple-mode delays are
        /// already integers.
        /// </summary>
        private int GetLongSeconds(string AlarmDelay)
        {
            int s = 0;
            s = Convert.ToInt32(AlarmDelay.GetSecondsFromFormatString());
            return s;
        }

        #region 初始化

        /// <summary>
        /// Clears the "ddd" placeholders before the point boxes are filled, so a time label stays
        /// empty until its point number is known.
        /// </summary>
        private void InitAllTipLable()
        {
            lblStartPointTim.Text = "";
            lblStopPointTim.Text = "";
            lblStartCheckPointTim.Text = "";
            lblStopCheckPointTim.Text = "";
        }

        #region 事件绑定

        /// <summary>
        /// 修剪checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            // Makes the four mode checkboxes behave like radio buttons: checking one unchecks the
            // others and enables only its own inputs (checkpoint combos, graph, point boxes or
            // date pickers).
            CheckBox chk = (CheckBox)sender;
            if (chk.Checked)
            {
                switch (chk.Name)
                {
                    case "chkCheckPoints":
                        {
                            HideALLpb();
                            // The handler is detached from the other boxes before they are
                            // unchecked; otherwise their own CheckedChanged would reach the else
                            // branch below and check them again.
                            chkgraph.CheckedChanged -= chk_CheckedChanged;
                            chkPoints.CheckedChanged -= chk_CheckedChanged;
                            chkTime.CheckedChanged -= chk_CheckedChanged;

                            cmbStoppoint.Enabled = true;
                            cmbStartpoint.Enabled = true;

                            chkTime.Checked = false;
                            chkgraph.Checked = false;
                            chkPoints.Checked = false;
                            dtpStartDate.Enabled = false;
                            dtpStartTime.Enabled = false;
                            dtpStopDate.Enabled = false;
                            dtpStopTime.Enabled = false;
                            txtStartpoint.Enabled = false;
                            txtStoppoint.Enabled = false;
                            zedGraphControl1.Enabled = false;

                            // isRepeat true tells the next BindingGraph call to redraw the saved
                            // rectangle instead of drawing nothing.
                            isRepeat = true;
                            chkgraph.CheckedChanged += chk_CheckedChanged;
                            chkPoints.CheckedChanged += chk_CheckedChanged;
                            chkTime.CheckedChanged += chk_CheckedChanged;
                            break;
                        }
                    case "chkgraph":
                        {
                            HideALLpb();
                            chkCheckPoints.CheckedChanged -= chk_CheckedChanged;
                            chkPoints.CheckedChanged -= chk_CheckedChanged;
                            chkTime.CheckedChanged -= chk_CheckedChanged;

                            zedGraphControl1.Enabled = true;

                            chkTime.Checked = false;
                            chkCheckPoints.Checked = false;
                            chkPoints.Checked = false;
                            dtpStartDate.Enabled = false;
                            dtpStartTime.Enabled = false;
                            dtpStopDate.Enabled = false;
                            dtpStopTime.Enabled = false;
                            txtStartpoint.Enabled = false;
                            txtStoppoint.Enabled = false;
                            cmbStartpoint.Enabled = false; ;
                            cmbStoppoint.Enabled = false;
                            // BindingGraph reads isRepeat before it is reset below. The first
                            // entry into graph mode (Isrec false) draws a rectangle over the whole
                            // chart, and later entries redraw the rectangle kept from before,
                            // because leaving graph mode had set isRepeat true.
                            BindingGraph();
                            isRepeat = false;

                            chkCheckPoints.CheckedChanged += chk_CheckedChanged;
                            chkPoints.CheckedChanged += chk_CheckedChanged;
                            chkTime.CheckedChanged += chk_CheckedChanged;
                            break;
                        }
                    case "chkPoints":
                        {
                            // Entering point mode enables the two number boxes; their time labels
                            // were already filled from the values set in TrimData_Loaded.
                            HideALLpb();
                            chkCheckPoints.CheckedChanged -= chk_CheckedChanged;
                            chkgraph.CheckedChanged -= chk_CheckedChanged;
                            chkTime.CheckedChanged -= chk_CheckedChanged;

                            chkTime.Checked = false;
                            chkCheckPoints.Checked = false;
                            chkgraph.Checked = false;

                            txtStartpoint.Enabled = true;
                            txtStoppoint.Enabled = true;
                            dtpStartDate.Enabled = false;
                            dtpStartTime.Enabled = false;
                            dtpStopDate.Enabled = false;
                            dtpStopTime.Enabled = false;
                            cmbStartpoint.Enabled = false; ;
                            cmbStoppoint.Enabled = false;
                            zedGraphControl1.Enabled = false;
                            isRepeat = true;

                            chkCheckPoints.CheckedChanged += chk_CheckedChanged;
                            chkgraph.CheckedChanged += chk_CheckedChanged;
                            chkTime.CheckedChanged += chk_CheckedChanged;
                            break;
                        }
                    case "chkTime":
                        {
                            // Back to time mode: the date pickers become editable again and every
                            // other input is disabled.
                            HideALLpb();
                            chkCheckPoints.CheckedChanged -= chk_CheckedChanged;
                            chkgraph.CheckedChanged -= chk_CheckedChanged;
                            chkPoints.CheckedChanged -= chk_CheckedChanged;

                            chkPoints.Checked = false;
                            chkCheckPoints.Checked = false;
                            chkgraph.Checked = false;
                            dtpStartDate.Enabled = true;
                            dtpStartTime.Enabled = true;
                            dtpStopDate.Enabled = true;
                            dtpStopTime.Enabled = true;
                            txtStartpoint.Enabled = false;
                            txtStoppoint.Enabled = false;
                            cmbStartpoint.Enabled = false; ;
                            cmbStoppoint.Enabled = false;
                            zedGraphControl1.Enabled = false;

                            isRepeat = true;
                            chkCheckPoints.CheckedChanged += chk_CheckedChanged;
                            chkgraph.CheckedChanged += chk_CheckedChanged;
                            chkPoints.CheckedChanged += chk_CheckedChanged;
                            break;
                        }
                }
            }
            else
            {
                // A click on the already-checked box is undone; re-checking it raises
                // CheckedChanged again, which runs that box's case once more.
                chk.Checked = true;
            }
        }

        /// <summary>
        /// Clears every validation marker when the mode changes, so a marker from another row does
        /// not linger.
        /// </summary>
        private void HideALLpb()
        {
            pbStarttime.Visible = false;
            pbStoptime.Visible = false;
            pbStartpoint.Visible = false;
            pbStoppoint.Visible = false;
            pbStartcheckpoints.Visible = false;
            pbStopcheckpoints.Visible = false;
        }

        /// <summary>
        /// Fills the checkpoint combos from DicMarkPoint, so it must run after TrimData_Loaded has
        /// filled that dictionary. The start list leaves out entries positioned at the last entry
        /// ("End" and a mark on the final entry), and the stop list leaves out entries at position
        /// 1 ("Start" and a mark on the first entry). The defaults Start and End cover the whole
        /// list.
        /// </summary>
        public void InitCheckPoints()
        {
            foreach (KeyValuePair<string, int> kv in DicMarkPoint)
            {
                if (kv.Value == PointKeyValueList.Count)//结束点标记
                    continue;
                cmbStartpoint.Items.Add(kv.Key);

            }
            cmbStartpoint.SelectedItem = "Start";
            foreach (KeyValuePair<string, int> kv in DicMarkPoint)
            {
                if (kv.Value == 1)//起始点标记
                    continue;
                cmbStoppoint.Items.Add(kv.Key);
            }
            cmbStoppoint.SelectedItem = "End";
        }

        /// <summary>
        /// 初始化时间
        /// </summary>
        /// <param name="MinDate"></param>
        /// <param name="ManDate"></param>
        public void InitDateTime(DateTime MinDate, DateTime ManDate)
        {
            // The profile pattern is split at spaces: the first token becomes the date format and
            // the rest is joined, each followed by a space, into the time format. Example:
            // "yyyy-MM-dd HH:mm:ss" gives "yyyy-MM-dd" and "HH:mm:ss ", and "MM/dd/yyyy hh:mm:ss
            // tt" gives "MM/dd/yyyy" and "hh:mm:ss tt ".
            List<string> datetime = GlobalCommon.GlobalProfile.DateTimeFormator.Split(' ').ToList();
            dtpStartDate.CustomFormat = datetime[0];

            string timeformat = "";
            datetime.ForEach(
                p =>
                {
                    // Tokens are compared by value, so any later token equal to the first one is
                    // left out too.
                    if (p != datetime.First())
                    {
                        timeformat += p + " ";
                    }
                }
                );
            dtpStartTime.CustomFormat = timeformat;
            // ShowUpDown turns the time pickers into spin boxes instead of calendar drop-downs.
            dtpStartTime.ShowUpDown = true;
            // The start pickers get their bounds before their value, so the assigned values fall
            // inside [MinDate, ManDate].
            dtpStartDate.MinDate = MinDate;
            dtpStartTime.MinDate = MinDate;
            dtpStartDate.MaxDate = ManDate;
            dtpStartTime.MaxDate = ManDate;

            dtpStartDate.Value = MinDate;
            dtpStartTime.Value = MinDate;

            dtpStopDate.CustomFormat = datetime[0];
            dtpStopTime.CustomFormat = timeformat;
            dtpStopTime.ShowUpDown = true;
            // The stop pickers begin at the latest reading, so the default time window covers
            // every reading.
            dtpStopDate.Value = ManDate;
            dtpStopTime.Value = ManDate;
            dtpStopDate.MinDate = MinDate;
            dtpStopTime.MinDate = MinDate;
            dtpStopDate.MaxDate = ManDate;
            dtpStopTime.MaxDate = ManDate;
            // The label text uses the profile pattern with the invariant culture, while Tag keeps
            // the DateTime itself. The clamping handlers and BtnTrim_Click read that Tag back with
            // Convert.ToDateTime.
            lblMintime.Text = "minimum point:" + MinDate.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
            lblMintime.Tag = MinDate;
            lblMantime.Text = "maximum point:" + ManDate.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
            lblMantime.Tag = ManDate;
        }
        #endregion 初始化

        #region 事件

        /// <summary>
        /// Control events are attached only here, so nothing reacts before the window has loaded.
        /// TextChanged must be attached before txtStartpoint.Text is set below, because that
        /// assignment is what fills the start time label.
        /// </summary>
        private void TrimData_Loaded(object sender, RoutedEventArgs e)
        {
            InitAllTipLable();
            chkCheckPoints.CheckedChanged += chk_CheckedChanged;
            chkgraph.CheckedChanged += chk_CheckedChanged;
            chkPoints.CheckedChanged += chk_CheckedChanged;
            chkTime.CheckedChanged += chk_CheckedChanged;
            bntCancel.Click += bntCancel_Click;
            BtnTrim.Click += BtnTrim_Click;
            txtStartpoint.Leave += txtStartpoint_Leave;
            txtStartpoint.KeyPress += txt_KeyPress;
            txtStartpoint.TextChanged += txt_TextChanged;
            txtStoppoint.Leave += txtStoppoint_Leave;
            txtStoppoint.KeyPress += txt_KeyPress;
            txtStoppoint.TextChanged += txt_TextChanged;
            cmbStartpoint.Leave += cmbStartpoint_Leave;
            cmbStoppoint.Leave += cmbStoppoint_Leave;
            zedGraphControl1.MouseDownEvent += ZedOnMouseDown;
            zedGraphControl1.MouseMoveEvent += ZedOnMouseMove;
            zedGraphControl1.MouseUpEvent += ZedOnMouseUp;

            // kv exists only to supply its type to Reverser. Reverser is built from a type, a
            // property name and a direction, and serves as the comparer for List.Sort.
            PointKeyValue kv = new PointKeyValue();
            // With no readings, the pickers, dictionaries, combos and chart stay unset; only the
            // handle rectangles at the end of this method are created.
            if (PointKeyValueList != null && PointKeyValueList.Count != 0)
            {
                ManDate = PointKeyValueList.Max(T => T.PointTime);
                MinDate = PointKeyValueList.Min(T => T.PointTime);
                InitDateTime(MinDate, ManDate);
                Reverser<PointKeyValue> reverser = new Reverser<PointKeyValue>(kv.GetType(), "PointTime", ReverserInfo.Direction.ascending);
                // Sorting by time makes positions and point numbers follow chronological order.
                PointKeyValueList.Sort(reverser);

                // index counts every entry (marks included), pointIndex counts only readings, and
                // markIndex numbers the mark names; all start at 1.
                int index = 1;
                int pointIndex = 1;
                int markIndex = 1;
                DicMarkPoint.Add("Start", 1);
                foreach (PointKeyValue p in PointKeyValueList)
                {
                    if (!p.IsMark)
                    {
                        dicPointList.Add(pointIndex, p);
                        pointIndex++;
                    }
                    if (p.IsMark)
                    {
                        DicMarkPoint.Add("Mark" + markIndex, index);
                        markIndex++;
                    }
                    index++;
                }

                index = 1;
                pointIndex = 1;
                // This is the device's own tempList, so sorting it here reorders the device's list
                // in place. Sorted by the same key with the same entries, its positions line up
                // with those DicMarkPoint took from the local copy; checkpoint trimming looks
                // positions up across the two.
                List<PointKeyValue> originalList = DataTrimDevice.tempList;
                originalList.Sort(reverser);
                foreach (PointKeyValue p in originalList)
                {
                    if (!p.IsMark)
                    {
                        DicTrimPoint.Add(pointIndex, p);
                        pointIndex++;
                    }
                    DicOriginalPoint.Add(index, p);
                    index++;
                }
                // End is the total entry count including marks, matching the last key of
                // DicOriginalPoint.
                DicMarkPoint.Add("End", PointKeyValueList.Count);

                lblminPoint.Text = "minimum point:1";
                // The maximum point counts readings only, so mark entries never get a point
                // number.
                lblMaxPoint.Text = "maximum point:" + DicTrimPoint.Count.ToString();
                // Setting the text raises txt_TextChanged, which calls GetdateTimeByPoint and
                // fills lblStartPointTim's text and Tag; point-mode trimming later parses that
                // Tag.
                txtStartpoint.Text = "1";
                txtStoppoint.Text = DicTrimPoint.Count.ToString();
                InitCheckPoints();

                XAxisVisibility xAxis = XAxisVisibility.DateAndTime;
                GraphHelper.GraphHelper.SetGraphAsProperity(zedGraphControl1);
                // GraphHelper supplies the chart setup, the data source built from the device and
                // the limit lines; the chart's x-axis text labels that it produces are read below
                // and by BindingGraph.
                GraphHelper.GraphHelper.SetGraphDataSource(zedGraphControl1, DataTrimDevice, xAxis, true);
                GraphHelper.GraphHelper.DrawLimitLintAndFillIdeal(zedGraphControl1.GraphPane, DataTrimDevice, true, true, false);
                zedGraphControl1.GraphPane.CurveList[0].Label.IsVisible = false;
                zedGraphControl1.GraphPane.XAxis.Title.IsVisible = false;
                if (DataTrimDevice.TempUnit == "C")
                    zedGraphControl1.GraphPane.YAxis.Title.Text = "°C";
                else
                    zedGraphControl1.GraphPane.YAxis.Title.Text = "°F";
                // Labels per pixel of chart width. Example: 1440 labels over a 720-pixel chart
                // give 2.0 labels per pixel.
                NumberPoints = Convert.ToDouble(zedGraphControl1.GraphPane.XAxis.Scale.TextLabels.Length) / Convert.ToDouble(zedGraphControl1.GraphPane.Chart.Rect.Width);
                // With 11 or fewer readings, graph trimming is unavailable.
                if (DataTrimDevice.CH1DataPoints <= 11)
                    chkgraph.Enabled = false;
            }

            // Two handle rectangles, 5 pixels wide and a third of the chart height, are parked
            // off-screen at (-10, -10) until BindingGraph places them on the rectangle's edges.
            // Example: a chart 150 pixels high gives handles 50 pixels high.
            int height = Convert.ToInt32(zedGraphControl1.GraphPane.Chart.Rect.Height);
            m_rectDots = new Rectangle[2];
            for (int i = 0; i < 2; i++)
            {
                m_rectDots[i] = new Rectangle(-10, -10, 5, height / 3);
            }
        }

        /// <summary>
        /// Setting DialogResult on a WPF window shown modally closes it and returns false to the
        /// caller; the device is not touched.
        /// </summary>
        private void bntCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = false;
        }

        #region 光标确定

        /// <summary>
        /// Requires a start checkpoint and checks that its DicMarkPoint position comes before the
        /// stop checkpoint's; with no stop selected, the list end is used. Example: Start=1 with
        /// Mark1=3 passes, while Mark2=5 as start with Mark1=3 as stop fails and shows the start
        /// marker.
        /// </summary>
        private bool verificationtxtcmbStartpoint()
        {
            if (cmbStartpoint.SelectedItem == null || cmbStartpoint.SelectedItem.ToString() == "")
            {
                pbStartcheckpoints.Visible = true;
                return false;
            }
            else
            {
                this.pbStartcheckpoints.Visible = false;
                int start = 0;
                foreach (KeyValuePair<string, int> kv in DicMarkPoint)
                {
                    if (cmbStartpoint.SelectedItem.ToString() == kv.Key)
                        start = kv.Value;
                }
                int stop = 0;
                if (cmbStoppoint.SelectedItem == null || cmbStoppoint.SelectedItem.ToString() == "")
                {
                    stop = PointKeyValueList.Count;
                }
                else
                {
                    foreach (KeyValuePair<string, int> kv in DicMarkPoint)
                    {
                        if (cmbStoppoint.SelectedItem.ToString() == kv.Key)
                            stop = kv.Value;
                    }
                }
                if (start >= stop)
                {
                    this.pbStartcheckpoints.Visible = true;
                    return false;
                }
                else
                {
                    this.pbStartcheckpoints.Visible = false;
                    return true;
                }

            }

        }

        /// <summary>
        /// A stop number must be present, no larger than the reading count, and greater than the
        /// start number; an empty start counts as 1. Example: with 100 readings, start 40 and stop
        /// 40 fail, and stop 101 fails. The seven-digit cap in txt_TextChanged keeps
        /// Convert.ToInt32 within range.
        /// </summary>
        private bool verificationtxtStoppoint()
        {
            if (this.txtStoppoint.Text == null || this.txtStoppoint.Text == "")
            {
                this.pbStoppoint.Visible = true;
                return false;
            }
            else
            {
                this.pbStoppoint.Visible = false;
                int stop = Convert.ToInt32(this.txtStoppoint.Text);
                if (stop > dicPointList.Count)
                {
                    this.pbStoppoint.Visible = true;
                    return false;
                }
                else
                {
                    this.pbStoppoint.Visible = false;
                    int start = 0;
                    if (this.txtStartpoint.Text == null || this.txtStartpoint.Text == "")
                    {
                        start = 1;
                    }
                    else
                    {
                        start = Convert.ToInt32(this.txtStartpoint.Text);
                    }
                    if (start >= stop)
                    {
                        this.pbStoppoint.Visible = true;
                        return false;
                    }
                    else
                    {
                        this.pbStoppoint.Visible = false;
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// A start number must be at least 1 and smaller than the stop number; an empty stop counts
        /// as the reading count. An oversized start is caught through the comparison with stop.
        /// </summary>
        private bool verificationtxtStartpoint()
        {
            if (this.txtStartpoint.Text == null || this.txtStartpoint.Text == "")
            {
                this.pbStartpoint.Visible = true;
                return false;
            }
            else
            {
                this.pbStartpoint.Visible = false;
                int start = Convert.ToInt32(this.txtStartpoint.Text);
                if (start <= 0)
                {
                    this.pbStartpoint.Visible = true;
                    return false;
                }
                else
                {
                    this.pbStartpoint.Visible = false;
                    int stop = 0;
                    if (this.txtStoppoint.Text == null || this.txtStoppoint.Text == "")
                    {
                        stop = dicPointList.Count;
                    }
                    else
                    {
                        stop = Convert.ToInt32(txtStoppoint.Text);
                    }

                    if (start >= stop)
                    {
                        this.pbStartpoint.Visible = true;
                        return false;
                    }
                    else
                    {
                        this.pbStartpoint.Visible = false;
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Requires a stop checkpoint and checks the order against the start checkpoint. An empty
        /// stop shows the stop marker, while an order failure shows the marker beside the start
        /// combo.
        /// </summary>
        private bool verificationtxtcmbStoppoint()
        {
            if (cmbStoppoint.SelectedItem == null || cmbStoppoint.SelectedItem.ToString() == "")
            {
                pbStopcheckpoints.Visible = true;
                return false;
            }
            else
            {
                pbStopcheckpoints.Visible = false;
                int start = 0;
                foreach (KeyValuePair<string, int> kv in DicMarkPoint)
                {
                    if (cmbStartpoint.SelectedItem.ToString() == kv.Key)
                        start = kv.Value;
                }
                int stop = 0;
                if (cmbStoppoint.SelectedItem == null || cmbStoppoint.SelectedItem.ToString() == "")
                {
                    stop = PointKeyValueList.Count;
                }
                else
                {
                    foreach (KeyValuePair<string, int> kv in DicMarkPoint)
                    {
                        if (cmbStoppoint.SelectedItem.ToString() == kv.Key)
                            stop = kv.Value;
                    }
                }
                if (start >= stop)
                {
                    pbStartcheckpoints.Visible = true;
                    return false;
                }
                else
                {
                    pbStartcheckpoints.Visible = false;
                    return true;
                }
            }
        }
        #endregion 光标确定

        #region  获取点
        /// <summary>
        /// Sorts TrimPointKeyValueList ascending (isMin true) or descending, then returns the time
        /// of the first non-mark entry in list. Passing that same list therefore yields the
        /// earliest or the latest reading time. If list has no readings, default(DateTime) is
        /// returned.
        /// </summary>
        private DateTime GetMinTime(List<PointKeyValue> list, bool isMin)
        {
            DateTime starttime = new DateTime();
            PointKeyValue kv = new PointKeyValue();
            ReverserInfo.Direction _de = ReverserInfo.Direction.ascending;
            if (!isMin)
                _de = ReverserInfo.Direction.decending;
            Reverser<PointKeyValue> reverser = new Reverser<PointKeyValue>(kv.GetType(), "PointTime", _de);
            TrimPointKeyValueList.Sort(reverser);

            foreach (PointKeyValue kv2 in list)
            {
                if (!kv2.IsMark)
                {
                    starttime = kv2.PointTime;
                    break;
                }

            }
            return starttime;
        }

        #endregion 获取点

        /// <summary>
        /// Turns the active mode into either a time window (isover true, temlist) or two 1-based
        /// positions (TrimPoint). It collects the matching entries from DicOriginalPoint,
        /// recomputes extremes, reading count, average, MKT, trip length, trip number, point info
        /// and alarm results on the device, then closes with DialogResult true. A failed check
        /// shows a marker and returns with the window still open.
        /// </summary>
        private void BtnTrim_Click(object sender, EventArgs e)
        {

            // The same object as DataTrimDevice, not a copy, so every assignment below changes the
            // caller's device.
            TrimDevice = DataTrimDevice;
            TrimPoint.Clear();
            if (TrimPointKeyValueList != null)
                TrimPointKeyValueList.Clear();
            bool isover = false;
            // The number of marks in the device list decides, in time mode, whether the window is
            // applied by time or by computed positions.
            int mark = TrimDevice.tempList.Where(T => T.IsMark == true).ToList().Count;
            List<DateTime> temlist = new List<DateTime>();
            if (chkTime.Checked)
            {
                // The moments are rebuilt from text (short date plus long time) and parsed back
                // with the current culture; here the seconds come from the time picker.
                DateTime starttemp = Convert.ToDateTime(dtpStartDate.Value.ToShortDateString() + " " + dtpStartTime.Value.ToLongTimeString());
                DateTime stoptemp = Convert.ToDateTime(dtpStopDate.Value.ToShortDateString() + " " + dtpStopTime.Value.ToLongTimeString());
                // Checks run in order (start not before the minimum, stop not after the maximum,
                // start before stop); each failure shows a marker, focuses the picker and returns
                // with nothing changed.
                if (starttemp < Convert.ToDateTime(lblMintime.Tag))
                {
                    pbStarttime.Visible = true;
                    dtpStartTime.Focus();
                    return;
                }
                else
                    pbStarttime.Visible = false;
                if (stoptemp > Convert.ToDateTime(lblMantime.Tag))
                {
                    pbStoptime.Visible = true;
                    dtpStopTime.Focus();
                    return;
                }
                else
                    pbStoptime.Visible = false;
                if (starttemp >= stoptemp)
                {
                    pbStarttime.Visible = true;
                    dtpStartTime.Focus();
                    return;
                }
                DateTime mintemp = Convert.ToDateTime(lblMintime.Tag);
                TimeSpan ts = starttemp - mintemp;
                // LogInterval is treated as seconds, since the computations below divide
                // TotalSeconds by it.
                int incoming = Convert.ToInt32(DataTrimDevice.LogInterval);
                // Example: interval 60 with the start 150 s after the first reading. The remainder
                // x is 30, and 150/60 = 2.5, which Convert.ToInt32 rounds half to even, giving 2.
                // x/incoming adds 0, so TrimPoint's first entry is 3.
                int x = Convert.ToInt32(ts.TotalSeconds % incoming); //计算开始时间离最近的点的时间间隔
                int prestartcount = Convert.ToInt32(ts.TotalSeconds / incoming);//开始时间前包含点的个数
                prestartcount += (x) / incoming;//较小的误差范围内
                TrimPoint.Add(prestartcount + 1);

                // Example: with the same interval and the stop 330 s after the first reading,
                // 330/60 = 5.5 rounds to 6 and TrimPoint's second entry is 7.
                TimeSpan ts1 = stoptemp - mintemp;
                int y = Convert.ToInt32(ts1.TotalSeconds % incoming);
                int prestopcount = Convert.ToInt32(ts1.TotalSeconds / incoming);//结束时间前包含点的个数
                prestopcount += (x) / incoming;//较小的误差范围内
                TrimPoint.Add(prestopcount + 1);
                // When marks exist, DicOriginalPoint positions include them, so the window is
                // applied by time instead. A start more than half an interval past a reading is
                // kept; otherwise it moves back interval − 1 seconds. Example: interval 60 and x =
                // 20 give start − 59 s, so the reading 20 s earlier is included. A stop remainder
                // of at least half an interval extends the stop by a full interval.
                if (mark > 0)
                {
                    if ((x * 2) > incoming)
                        temlist.Add(starttemp.ToUniversalTime());
                    else
                        temlist.Add(starttemp.AddSeconds(-incoming + 1).ToUniversalTime());

                    if ((y * 2) >= incoming)
                        temlist.Add(stoptemp.AddSeconds(incoming).ToUniversalTime());
                    else
                        temlist.Add(stoptemp.ToUniversalTime());


                    // ToUniversalTime brings the window back to the time base of the device's
                    // list, which the local copy was made from with ToLocalTime.
                    isover = true;
                }
            }
            else if (chkPoints.Checked)
            {
                // The && short-circuits, so the stop box is checked only when the start box
                // passes.
                if (verificationtxtStartpoint() && verificationtxtStoppoint())
                {
                    // The time labels' Tags hold text formatted with the profile pattern; with a
                    // two-digit year, "20" is inserted at the "yy" index before parsing. Example:
                    // pattern "dd/MM/yy HH:mm" and tag "05/03/24 10:00" give "05/03/2024 10:00".
                    // This relies on the text before the year being as long as the pattern before
                    // "yy", as with dd and MM.
                    int num = GlobalCommon.GlobalProfile.DateTimeFormator.IndexOf("yyyy");
                    if (num > -1)
                    {
                        temlist.Add(Convert.ToDateTime(lblStartPointTim.Tag).ToUniversalTime());
                        temlist.Add(Convert.ToDateTime(lblStopPointTim.Tag).ToUniversalTime());
                    }
                    else
                    {
                        int indexnum = GlobalCommon.GlobalProfile.DateTimeFormator.IndexOf("yy");
                        string temstr = lblStartPointTim.Tag.ToString().Substring(0, indexnum) + "20" + lblStartPointTim.Tag.ToString().Substring(indexnum);
                        temlist.Add(Convert.ToDateTime(temstr).ToUniversalTime());
                        string temstr2 = lblStopPointTim.Tag.ToString().Substring(0, indexnum) + "20" + lblStopPointTim.Tag.ToString().Substring(indexnum);
                        temlist.Add(Convert.ToDateTime(temstr2).ToUniversalTime());
                    }
                    isover = true;
                }
                else
                {
                    return;
                }
            }
            else if (chkCheckPoints.Checked)
            {
                if (verificationtxtcmbStartpoint() && verificationtxtcmbStoppoint())
                {
                    // Two separate passes over DicMarkPoint guarantee that TrimPoint[0] is the
                    // start position and TrimPoint[1] the stop position.
                    foreach (KeyValuePair<string, int> kv in DicMarkPoint)
                    {
                        if (cmbStartpoint.SelectedItem.ToString() == kv.Key)
                            TrimPoint.Add(Convert.ToInt32(kv.Value));

                    }
                    foreach (KeyValuePair<string, int> kv in DicMarkPoint)
                    {
                        if (cmbStoppoint.SelectedItem.ToString() == kv.Key)
                            TrimPoint.Add(Convert.ToInt32(kv.Value));
                    }
                }
                else
                {
                    return;
                }
            }
            else if (chkgraph.Checked)
            {
                // These edge times are set by BindingGraph when graph mode is entered and updated
                // by GraphHelper through ref parameters while the rectangle is moved or resized.
                DateTime starttemp = dtpgraphStartTime.Value;
                DateTime stoptemp = dtpgraphStopTime.Value;
                temlist.Add(starttemp.ToUniversalTime());
                temlist.Add(stoptemp.ToUniversalTime());
                isover = true;
            }

            // Both bounds are inclusive. Example: TrimPoint [3, 7] keeps entries 3 through 7
            // including any marks among them; a time window keeps every entry stamped between
            // temlist[0] and temlist[1].
            foreach (KeyValuePair<int, PointKeyValue> kv in DicOriginalPoint)
            {
                if (isover)
                {
                    if (kv.Value.PointTime >= temlist[0] && kv.Value.PointTime <= temlist[1])
                    {
                        TrimPointKeyValueList.Add(kv.Value);
                    }
                }
                else
                {
                    if (kv.Key >= TrimPoint[0] && kv.Key <= TrimPoint[1])
                    {
                        TrimPointKeyValueList.Add(kv.Value);
                    }
                }
            }
            // Marks stay in the trimmed list; they are counted so that CH1DataPoints reports
            // readings only.
            int trimmark = TrimPointKeyValueList.Where(T => T.IsMark == true).ToList().Count;
            TrimDevice.LoggingStart = GetMinTime(TrimPointKeyValueList, true);
            TrimDevice.LoggingEnd = GetMinTime(TrimPointKeyValueList, false);
            PointKeyValue kv2 = new PointKeyValue();
            // Sorting by temperature descending puts the highest entry first and the lowest last;
            // each is written as "temperature°unit@time" using the default date-time format.
            Reverser<PointKeyValue> reverser = new Reverser<PointKeyValue>(kv2.GetType(), "PointTemp", ReverserInfo.Direction.decending);
            TrimPointKeyValueList.Sort(reverser);
            TrimDevice.HighestC = TrimPointKeyValueList[0].PointTemp + "°" + TrimDevice.TempUnit + "@" + TrimPointKeyValueList[0].PointTime.ToString(TempSenHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            TrimDevice.LowestC = TrimPointKeyValueList[TrimPointKeyValueList.Count - 1].PointTemp + "°" + TrimDevice.TempUnit + "@" + TrimPointKeyValueList[TrimPointKeyValueList.Count - 1].PointTime.ToString(TempSenHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            TrimDevice.CH1DataPoints = TrimPointKeyValueList.Count - trimmark;
            // With two or fewer readings the method returns without closing; the start, end,
            // extremes and count already assigned above keep their new values.
            if (TrimDevice.CH1DataPoints <= 2)
            {
                return;
            }
            else
            {
                // The average covers every entry in the trimmed list, rounded to one decimal. MKT
                // receives temperatures scaled by 100 and cast to int, which truncates, for
                // example 4.567 becomes 456.
                TrimDevice.AverageC = Math.Round(TrimPointKeyValueList.Select(p => p.PointTemp).ToList().Average(), 1).ToString("#0.0");
                TrimDevice.MKT = Common.CalcMKT(TrimPointKeyValueList.Select(p => (int)(p.PointTemp * 100)).ToList());
                Reverser<PointKeyValue> reverser2 = new Reverser<PointKeyValue>(kv2.GetType(), "PointTime", ReverserInfo.Direction.ascending);
                // The list is sorted back into time order before it becomes the device's tempList
                // and is serialized below.
                TrimPointKeyValueList.Sort(reverser2);
                TrimDevice.tempList = TrimPointKeyValueList;
                var tripLength = TrimDevice.LoggingEnd - TrimDevice.LoggingStart;
                TrimDevice.TripLength = tripLength.GetTimeSpanFormat();


                Device device = new Device();

                // The trip number receives an "_X" suffix with the number from
                // GetDeviceInfoNumber, replacing an existing suffix. Example: "T12" with 2 gives
                // "T12_X2", and "T12_X1" with 3 gives "T12_X3".
                int x = device.GetDeviceInfoNumber(TrimDevice.SerialNumber, TrimDevice.TripNumber);
                if (TrimDevice.TripNumber.IndexOf("_X") != -1)
                    TrimDevice.TripNumber = TrimDevice.TripNumber.Substring(0, TrimDevice.TripNumber.IndexOf("_X")) + "_X" + x;
                else
                    TrimDevice.TripNumber += "_X" + x;
                // Copies the recomputed summary into the device's PointInfo; Ps holds the
                // serialized trimmed list.
                PointInfo pi = TrimDevice.points;
                pi.AVGTemp = TrimDevice.AverageC;
                pi.TN = TrimDevice.TripNumber;
                pi.StartTime = TrimDevice.LoggingStart;
                pi.EndTime = TrimDevice.LoggingEnd;
                pi.FirstPoint = TrimDevice.LoggingStart;
                pi.HighestC = TrimDevice.HighestC;
                pi.LowestC = TrimDevice.LowestC;
                pi.MKT = TrimDevice.MKT;
                pi.TripLength = tripLength.GetTimeSpanFormat();
                pi.Ps = PointKeyValue.SerializePointKeyValue(TrimPointKeyValueList);
                TrimDevice.points = pi;

                // High/low mode runs AlarmTimeCalc twice, once above the high limit and once below
                // the low limit, with delays converted from formatted strings. A status is "Alarm"
                // exactly when a trigger time was found.
                if (TrimDevice.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                {
                    int frequency;
                    DateTime? firstoverTime;
                    TrimDevice.HighTemperatureAlarmTotalTimeAbove = AlarmTimeCalc(TrimPointKeyValueList, true, Convert.ToDouble(TrimDevice.AlarmHighTemperatureLimit), GetLongSeconds(TrimDevice.AlarmHighTemperatureDelay), TrimDevice.HighTemperatureAlarmType, out frequency, out firstoverTime);
                    TrimDevice.HighTemperatureAlarmEvents = frequency;
                    if (firstoverTime != null)
                        TrimDevice.HighTemperatureAlarmFirstTrigged = firstoverTime.Value.ToString();
                    else
                        TrimDevice.HighTemperatureAlarmFirstTrigged = "";
                    TrimDevice.AlarmHighTemperatureStatus = TrimDevice.HighTemperatureAlarmFirstTrigged == "" ? "OK" : "Alarm";

                    int frequency2;
                    DateTime? firstoverTime2;
                    TrimDevice.LowTemperatureAlarmTotalTimeBelow = AlarmTimeCalc(TrimPointKeyValueList, false, Convert.ToDouble(TrimDevice.AlarmLowTemperatureLimit), GetLongSeconds(TrimDevice.AlarmLowTemperatureDelay), TrimDevice.LowTemperatureAlarmType, out frequency2, out firstoverTime2);
                    TrimDevice.LowTemperatureAlarmEvents = frequency2;
                    if (firstoverTime2 != null)
                        TrimDevice.LowTemperatureAlarmFirstTrigged = firstoverTime2.Value.ToString();
                    else
                        TrimDevice.LowTemperatureAlarmFirstTrigged = "";
                    TrimDevice.AlarmLowTemperatureStatus = TrimDevice.LowTemperatureAlarmFirstTrigged == "" ? "OK" : "Alarm";
                }
                else if (TrimDevice.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                {
                    // Multiple mode checks A1–A3 as upper limits and A4–A5 as lower limits, each
                    // only when its value text is not empty, with delays already in seconds. Any
                    // other alarm mode leaves the alarm fields unchanged.
                    if (!string.IsNullOrEmpty(TrimDevice.A1))
                    {
                        int frequency;
                        DateTime? firstoverTime;
                        TrimDevice.AlarmTotalTimeA1 = AlarmTimeCalc(TrimPointKeyValueList, true, Convert.ToDouble(TrimDevice.A1), TrimDevice.AlarmDelayA1, TrimDevice.AlarmTypeA1, out frequency, out firstoverTime);
                        TrimDevice.AlarmNumA1 = frequency;
                        if (firstoverTime != null)
                            TrimDevice.AlarmA1First = firstoverTime.Value.ToString();
                        else
                            TrimDevice.AlarmA1First = "";
                        TrimDevice.AlarmA1Status = TrimDevice.AlarmA1First == "" ? "OK" : "Alarm";
                    }

                    if (!string.IsNullOrEmpty(TrimDevice.A2))
                    {
                        int frequency;
                        DateTime? firstoverTime;
                        TrimDevice.AlarmTotalTimeA2 = AlarmTimeCalc(TrimPointKeyValueList, true, Convert.ToDouble(TrimDevice.A2), TrimDevice.AlarmDelayA2, TrimDevice.AlarmTypeA2, out frequency, out firstoverTime);
                        TrimDevice.AlarmNumA2 = frequency;
                        if (firstoverTime != null)
                            TrimDevice.AlarmA2First = firstoverTime.Value.ToString();
                        else
                            TrimDevice.AlarmA2First = "";
                        TrimDevice.AlarmA2Status = TrimDevice.AlarmA2First == "" ? "OK" : "Alarm";
                    }

                    if (!string.IsNullOrEmpty(TrimDevice.A3))
                    {
                        int frequency;
                        DateTime? firstoverTime;
                        TrimDevice.AlarmTotalTimeA3 = AlarmTimeCalc(TrimPointKeyValueList, true, Convert.ToDouble(TrimDevice.A3), TrimDevice.AlarmDelayA3, TrimDevice.AlarmTypeA3, out frequency, out firstoverTime);
                        TrimDevice.AlarmNumA3 = frequency;
                        if (firstoverTime != null)
                            TrimDevice.AlarmA3First = firstoverTime.Value.ToString();
                        else
                            TrimDevice.AlarmA3First = "";
                        TrimDevice.AlarmA3Status = TrimDevice.AlarmA3First == "" ? "OK" : "Alarm";
                    }

                    if (!string.IsNullOrEmpty(TrimDevice.A4))
                    {
                        int frequency;
                        DateTime? firstoverTime;
                        TrimDevice.AlarmTotalTimeA4 = AlarmTimeCalc(TrimPointKeyValueList, false, Convert.ToDouble(TrimDevice.A4), TrimDevice.AlarmDelayA4, TrimDevice.AlarmTypeA4, out frequency, out firstoverTime);
                        TrimDevice.AlarmNumA4 = frequency;
                        if (firstoverTime != null)
                            TrimDevice.AlarmA4First = firstoverTime.Value.ToString();
                        else
                            TrimDevice.AlarmA4First = "";
                        TrimDevice.AlarmA4Status = TrimDevice.AlarmA4First == "" ? "OK" : "Alarm";
                    }

                    if (!string.IsNullOrEmpty(TrimDevice.A5))
                    {
                        int frequency;
                        DateTime? firstoverTime;
                        TrimDevice.AlarmTotalTimeA5 = AlarmTimeCalc(TrimPointKeyValueList, false, Convert.ToDouble(TrimDevice.A5), TrimDevice.AlarmDelayA5, TrimDevice.AlarmTypeA5, out frequency, out firstoverTime);
                        TrimDevice.AlarmNumA5 = frequency;
                        if (firstoverTime != null)
                            TrimDevice.AlarmA5First = firstoverTime.Value.ToString();
                        else
                            TrimDevice.AlarmA5First = "";
                        TrimDevice.AlarmA5Status = TrimDevice.AlarmA5First == "" ? "OK" : "Alarm";
                    }
                }
                // Setting DialogResult true closes the modal window; the caller can read the
                // results from TrimDevice and TrimPointKeyValueList.
                this.DialogResult = true;
            }
        }

        /// <summary>
        /// Shows or hides the start marker as soon as focus leaves the box, before any trim is
        /// attempted.
        /// </summary>
        private void txtStartpoint_Leave(object sender, EventArgs e)
        {
            verificationtxtStartpoint();
        }

        /// <summary>
        /// Accepts a string whose first character is 0–9 and whose remaining characters match \d,
        /// which in .NET also accepts other Unicode decimal digits; an empty string fails.
        /// </summary>
        public static bool RegexInteger(string IInteger)
        {

            Regex reg = new Regex(@"^[0-9]\d*$");
            return reg.IsMatch(IInteger);
        }

        /// <summary>
        /// Last text accepted by txt_TextChanged from either point box; a rejected edit is rolled
        /// back to it.
        /// </summary>
        string param1 = null;

        /// <summary>
        /// Keeps a point box holding a whole number of at most seven digits without leading zeros
        /// and refreshes its time label. Example: "12a" or "12345678" is rolled back to the last
        /// accepted text, "007" becomes "7" and "0" becomes empty. Assigning Text inside raises
        /// TextChanged again, and that nested call handles the new value.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            TextBox my = sender as TextBox;
            var name = my.Name;
            if (my.Text != "")
            {
                if (!RegexInteger(my.Text))
                {
                    my.Text = param1;
                    // After a rollback the caret is moved to the end of the restored text.
                    my.SelectionStart = my.Text.Length;
                    // When the restored text is empty, the label shows the time of point 1.
                    if (my.Text != "")
                        GetdateTimeByPoint(my.Text, name);
                    else
                        GetdateTimeByPoint("1", name);
                }
                else
                {
                    if (my.Text.Length > 7)
                    {
                        my.Text = param1;
                        my.SelectionStart = my.Text.Length;
                    }
                    else
                    {
                        if (my.Text.IndexOf('0') == 0)
                        {
                            if (my.Text.Length == 1)
                            {
                                my.Text = "";
                            }
                            else
                            {
                                // Leading zeros are removed; text of only zeros becomes empty.
                                my.Text = my.Text.TrimStart('0');
                            }
                        }
                    }

                    if (my.Text != "")
                        GetdateTimeByPoint(my.Text, name);
                    // Recorded after any leading-zero trimming, so a later rollback restores the
                    // cleaned value.
                    param1 = my.Text;
                }
            }
        }

        /// <summary>
        /// Formats the time of point number Point and writes it to the matching label's text and
        /// Tag. Numbers above the reading count fall back to the last reading. Example: 500 with
        /// 120 readings shows reading 120. The number must be at least 1, which txt_TextChanged
        /// ensures by stripping leading zeros.
        /// </summary>
        private void GetdateTimeByPoint(string Point, string Name)
        {
            string temstr = "";
            int num = Convert.ToInt32(Point);
            if (num <= dicPointList.Count)
            {
                PointKeyValue kv = dicPointList[num];
                // Formatted with the profile pattern and the current culture; BtnTrim_Click parses
                // this string back from the Tag.
                temstr = kv.PointTime.ToString(GlobalCommon.GlobalProfile.DateTimeFormator);
            }
            else
            {
                PointKeyValue kv = dicPointList[dicPointList.Count];
                temstr = kv.PointTime.ToString(GlobalCommon.GlobalProfile.DateTimeFormator);
            }
            if (Name == "txtStartpoint")
            {
                lblStartPointTim.Text = temstr;
                lblStartPointTim.Tag = temstr;
            }
            else if (Name == "txtStoppoint")
            {
                lblStopPointTim.Text = temstr;
                lblStopPointTim.Tag = temstr;
            }
        }

        private void txtStoppoint_Leave(object sender, EventArgs e)
        {
            verificationtxtStoppoint();
        }

        private void cmbStartpoint_Leave(object sender, EventArgs e)
        {
            verificationtxtcmbStartpoint();
        }

        private void cmbStoppoint_Leave(object sender, EventArgs e)
        {
            verificationtxtcmbStoppoint();
        }

        /// <summary>
        /// Only the digits 0–9 (48–57) and Backspace (8) get through; every other key is swallowed.
        /// Text that arrives without key presses, such as a context-menu paste, is checked by
        /// txt_TextChanged instead.
        /// </summary>
        private void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8)
            {
                e.Handled = false;
            }
        }
        #endregion 事件
        #endregion 事件绑定

        #region 改变Graph图
        /// <summary>
        /// Mouse-down position; GraphHelper measures a move or resize from here relative to the rec
        /// snapshot.
        /// </summary>
        int MouseDownX;
        int MouseDownY;
        /// <summary>
        /// Snapshot of MouseRec taken at each mouse release and by BindingGraph's first draw; moves
        /// and resizes are computed from it while MouseRec changes.
        /// </summary>
        Rec rec;
        /// <summary>
        /// True between a right-button press inside the chart and its release.
        /// </summary>
        bool IsMouseDown = false;
        /// <summary>
        /// Current selection rectangle in control pixels, updated through ref parameters by
        /// GraphHelper.
        /// </summary>
        Rectangle MouseRec = new Rectangle();
        /// <summary>
        /// Times at the rectangle's left and right edges; they are used as the trim window in graph
        /// mode.
        /// </summary>
        DateTime? dtpgraphStartTime;
        DateTime? dtpgraphStopTime;
        /// <summary>
        /// Result of the last hover hit test; it stays fixed while the left button drags.
        /// </summary>
        RedimStatus redimStatus;
        /// <summary>
        /// Becomes true after BindingGraph draws the initial full-chart rectangle, so that draw
        /// happens only once.
        /// </summary>
        bool Isrec = false;
        bool isRepeat = false;
        Rectangle[] m_rectDots;


        /// <summary>
        /// 绘制图板上的矩形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool ZedOnMouseDown(ZedGraphControl sender, MouseEventArgs e)
        {
            // The press position is recorded for every button, including presses this handler then
            // ignores.
            this.MouseDownX = e.Location.X;
            this.MouseDownY = e.Location.Y;
            this.zedGraphControl1.DragStartPt = e.Location;
            // A right-button press inside the chart's left–right span starts a new rectangle.
            // Returning true tells ZedGraph the event is handled, while false leaves it to
            // ZedGraph's own processing.
            if (e.Button == MouseButtons.Right)
            {
                if (e.X <= zedGraphControl1.GraphPane.Chart.Rect.Left || e.X >= zedGraphControl1.GraphPane.Chart.Rect.Right)
                {
                    return false;
                }

                this.IsMouseDown = true;
                this.IsRectanglePainted = false;
                GraphHelper.GraphHelper.DrawOriginal(e.Location, zedGraphControl1, ref MouseRec);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 移动矩形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool ZedOnMouseMove(ZedGraphControl sender, MouseEventArgs e)
        {
            // Right-button dragging is reported as handled so ZedGraph takes no action of its own
            // during it.
            if (e.Button == MouseButtons.Right)
            {
                return true;
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Left-button drags outside the chart's horizontal span are ignored.
                if (e.X <= zedGraphControl1.GraphPane.Chart.Rect.Left || e.X >= zedGraphControl1.GraphPane.Chart.Rect.Right)
                {
                    return false;
                }
                // Editing is possible only once a rectangle exists and the hover before the press
                // found the cursor over it.
                if (IsRectanglePainted && redimStatus != RedimStatus.None)
                {
                    // Drawing is done with CreateGraphics and is not kept, so the chart is
                    // repainted first to erase the previous rectangle.
                    this.zedGraphControl1.Refresh();
                    // A resize stops when the dragged edge comes within 5 pixels of the opposite
                    // edge of the snapshot. Example: with rec X = 100 and Width = 200, dragging
                    // the left edge to x ≥ 295 only redraws the current rectangle and returns.
                    if (redimStatus != RedimStatus.Center)
                        if (IsLeftSide)
                        {
                            if (e.X >= rec.X + rec.Width - 5)
                            {
                                GraphHelper.GraphHelper.DrawMouseRecAndrectDots(zedGraphControl1, ref MouseRec, ref m_rectDots, this.m_sb, this.NumberPoints, ref dtpgraphStartTime, ref dtpgraphStopTime, this.pnlMain.Font, this.pnlMain.ForeColor, this.pnlgraph);
                                return false;
                            }
                        }
                        else
                        {
                            if (e.X <= rec.X + 5)
                            {
                                GraphHelper.GraphHelper.DrawMouseRecAndrectDots(zedGraphControl1, ref MouseRec, ref m_rectDots, this.m_sb, NumberPoints, ref dtpgraphStartTime, ref dtpgraphStopTime, this.pnlMain.Font, this.pnlMain.ForeColor, this.pnlgraph);
                                return false;
                            }

                        }
                    // The center area moves the whole rectangle together with its edge times; an
                    // edge area resizes it, and the final draw call updates the edge times through
                    // its ref parameters.
                    switch (redimStatus)
                    {
                        case RedimStatus.Center:
                            {
                                zedGraphControl1.Cursor = Cursors.Hand;
                                GraphHelper.GraphHelper.MoveRectangleAndTime(e.X, e.Y, MouseDownX, this.rec, ref MouseRec, zedGraphControl1, NumberPoints, ref dtpgraphStartTime, ref dtpgraphStopTime, this.pnlMain.Font, this.pnlMain.ForeColor);
                                break;
                            }
                        default:
                            {
                                zedGraphControl1.Cursor = Cursors.SizeWE;
                                GraphHelper.GraphHelper.RedimRectangle(e.X, e.Y, MouseDownX, this.IsLeftSide, this.rec, ref MouseRec, zedGraphControl1);
                                break;
                            }
                    }
                    GraphHelper.GraphHelper.DrawMouseRecAndrectDots(zedGraphControl1, ref MouseRec, ref m_rectDots, this.m_sb, this.NumberPoints, ref dtpgraphStartTime, ref dtpgraphStopTime, this.pnlMain.Font, this.pnlMain.ForeColor, this.pnlgraph);
                    return true;
                }
                return false;
            }
            else
            {
                // With no button pressed, hovering over the rectangle sets redimStatus and the
                // cursor: a hand in the center, sizing arrows on an edge, and a cross outside.
                if (IsRectanglePainted && MouseRec.Width != 0)
                {
                    redimStatus = GraphHelper.GraphHelper.IsOverRectangle(e.X, e.Y, ref IsLeftSide, ref MouseRec);
                    switch (redimStatus)
                    {
                        case RedimStatus.Center:
                            {
                                zedGraphControl1.Cursor = Cursors.Hand;
                                break;
                            }
                        case RedimStatus.None:
                            {
                                zedGraphControl1.Cursor = Cursors.Cross;
                                break;
                            }
                        default:
                            {
                                zedGraphControl1.Cursor = Cursors.SizeWE;
                                break;
                            }
                    }
                    return true;

                }
                return false;
            }
        }

        /// <summary>
        /// 移动完成 记录点的坐标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool ZedOnMouseUp(ZedGraphControl sender, MouseEventArgs e)
        {
            // The snapshot is taken on every release, whatever the button, so the next move or
            // resize starts from the rectangle as it is now.
            rec = new Rec(MouseRec);
            if (e.Button == MouseButtons.Right)
            {
                // Ends a right-button drag: releases mouse capture, removes any cursor clipping
                // (Rectangle.Empty) and marks the rectangle as painted so left-button editing can
                // begin.
                if (this.IsMouseDown)
                {
                    this.zedGraphControl1.Capture = false;
                    System.Windows.Forms.Cursor.Clip = Rectangle.Empty;
                    IsMouseDown = false;
                    this.IsRectanglePainted = true;
                }
                return true;
            }
            return false;
        }
        #endregion 改变Graph图

        #region 绘图
        /// <summary>
        /// Draws the selection rectangle straight onto the chart with CreateGraphics. The first
        /// call covers the whole chart area and takes its times from the first and last x-axis
        /// labels. Later calls redraw the saved rectangle, but only when isRepeat is true;
        /// otherwise nothing is drawn.
        /// </summary>
        private void BindingGraph()
        {
            Pen p = new Pen(Color.Gray, 2);
            // The alpha value of 90 makes the fill translucent so the curve stays visible beneath
            // it.
            SolidBrush br = new SolidBrush(Color.FromArgb(90, 211, 244, 250));
            if (Isrec == false)
            {
                Rectangle r = new Rectangle(new Point(Convert.ToInt32(zedGraphControl1.GraphPane.Chart.Rect.Location.X), Convert.ToInt32(zedGraphControl1.GraphPane.Chart.Rect.Location.Y)), new Size(Convert.ToInt32(zedGraphControl1.GraphPane.Chart.Rect.Width), Convert.ToInt32(zedGraphControl1.GraphPane.Chart.Rect.Height)));
                MouseRec = r;
                rec = new Rec(MouseRec);
                // Handles straddle the left and right edges and are centered vertically. Example:
                // chart Y = 20, height 150 and handle height 50 give handle Y = 20 + 75 − 25 = 70.
                m_rectDots[0].X = r.X - 2;
                m_rectDots[1].X = r.X + r.Width - 2;

                m_rectDots[1].Y = m_rectDots[0].Y = r.Y + (r.Height / 2) - (m_rectDots[0].Height / 2);
                using (Graphics g = zedGraphControl1.CreateGraphics())
                {
                    g.DrawRectangle(p, r);
                    g.FillRectangle(br, r);
                    p.Color = Color.Black;
                    foreach (Rectangle rr in m_rectDots)
                    {
                        g.FillRectangle(m_sb, rr);
                    }
                    // Uses the same two-digit-year handling as point mode: "20" is inserted at the
                    // "yy" index before the label text is parsed.
                    int num = GlobalCommon.GlobalProfile.DateTimeFormator.IndexOf("yyyy");
                    if (num > -1)
                    {
                        dtpgraphStartTime = Convert.ToDateTime(zedGraphControl1.GraphPane.XAxis.Scale.TextLabels[0]);
                    }
                    else
                    {
                        int indexnum = GlobalCommon.GlobalProfile.DateTimeFormator.IndexOf("yy");
                        string temstr = zedGraphControl1.GraphPane.XAxis.Scale.TextLabels[0].Substring(0, indexnum) + "20" + zedGraphControl1.GraphPane.XAxis.Scale.TextLabels[0].Substring(indexnum);
                        dtpgraphStartTime = Convert.ToDateTime(temstr);
                    }

                    // The start time is drawn in an orange box just above the rectangle's top-left
                    // corner.
                    string xx1 = dtpgraphStartTime.Value.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
                    Size size1 = TextRenderer.MeasureText(xx1, pnlMain.Font);
                    int x1 = r.X;
                    int y1 = r.Y - size1.Height - 1;
                    SolidBrush sb = new SolidBrush(Color.Orange);
                    g.FillRectangle(sb, x1, y1, size1.Width, size1.Height);
                    sb.Color = pnlMain.ForeColor;
                    g.DrawString(xx1, pnlMain.Font, sb, (float)x1, (float)y1);
                    if (num > -1)
                    {
                        dtpgraphStopTime = Convert.ToDateTime(zedGraphControl1.GraphPane.XAxis.Scale.TextLabels[zedGraphControl1.GraphPane.XAxis.Scale.TextLabels.Length - 1]);
                    }
                    else
                    {
                        int indexnum = GlobalCommon.GlobalProfile.DateTimeFormator.IndexOf("yy");
                        string temstr = zedGraphControl1.GraphPane.XAxis.Scale.TextLabels[zedGraphControl1.GraphPane.XAxis.Scale.TextLabels.Length - 1].Substring(0, indexnum) + "20" + zedGraphControl1.GraphPane.XAxis.Scale.TextLabels[zedGraphControl1.GraphPane.XAxis.Scale.TextLabels.Length - 1].Substring(indexnum);
                        dtpgraphStopTime = Convert.ToDateTime(temstr);
                    }
                    string xx2 = dtpgraphStopTime.Value.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
                    Size size2 = TextRenderer.MeasureText(xx2, pnlMain.Font);
                    // The stop time is drawn on the same row, near the rectangle's right edge.
                    int x2 = r.X + r.Width - size1.Width - 1;
                    int y2 = r.Y - size1.Height - 1;
                    sb.Color = Color.Orange;

                    g.FillRectangle(sb, x2, y2, size2.Width, size2.Height);
                    sb.Color = pnlMain.ForeColor;
                    g.DrawString(xx2, pnlMain.Font, sb, (float)x2, (float)y2);
                    p.Dispose();
                }
                IsRectanglePainted = true;
                Isrec = true;
            }
            else
            {
                // With isRepeat false, a call after the first draw paints nothing.
                if (isRepeat)
                {
                    Rectangle r = MouseRec;
                    m_rectDots[0].X = r.X - 2;
                    m_rectDots[1].X = r.X + r.Width - 2;

                    m_rectDots[1].Y = m_rectDots[0].Y = r.Y + (r.Height / 2) - (m_rectDots[0].Height / 2);
                    using (Graphics g = zedGraphControl1.CreateGraphics())
                    {
                        g.DrawRectangle(p, r);
                        g.FillRectangle(br, r);
                        foreach (Rectangle rr in m_rectDots)
                        {
                            g.FillRectangle(m_sb, rr);
                        }
                        string xx1 = dtpgraphStartTime.Value.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
                        Size size1 = TextRenderer.MeasureText(xx1, pnlMain.Font);

                        SolidBrush sb = new SolidBrush(Color.FromArgb(125, 0, 0, 0));
                        string xx2 = dtpgraphStopTime.Value.ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
                        Size size2 = TextRenderer.MeasureText(xx2, pnlMain.Font);

                        // Both labels share one row when their widths together fit inside the
                        // rectangle. Example: 110 + 110 pixels inside a 300-pixel rectangle fit;
                        // otherwise the start label moves up one row so the two are stacked.
                        if (size1.Width + size2.Width < MouseRec.Width)
                        {
                            int x1 = MouseRec.X;
                            int y1 = MouseRec.Y - size1.Height - 1;
                            sb.Color = Color.Orange;
                            g.FillRectangle(sb, x1, y1, size1.Width, size1.Height);
                            sb.Color = pnlMain.ForeColor;
                            g.DrawString(xx1, pnlMain.Font, sb, (float)x1, (float)y1);
                            int x2 = MouseRec.X + MouseRec.Width - size1.Width - 1;
                            int y2 = MouseRec.Y - size1.Height - 1;
                            sb.Color = Color.Orange;
                            g.FillRectangle(sb, x2, y2, size2.Width, size2.Height);
                            sb.Color = pnlMain.ForeColor;
                            g.DrawString(xx2, pnlMain.Font, sb, (float)x2, (float)y2);
                        }
                        else
                        {
                            int x1 = MouseRec.X;
                            int y1 = MouseRec.Y - size1.Height - 1 - size2.Height;
                            int x2 = MouseRec.X + MouseRec.Width - size1.Width - 1;
                            int y2 = MouseRec.Y - size1.Height - 1;
                            int x = zedGraphControl1.Location.X;
                            int x0 = zedGraphControl1.Location.X + zedGraphControl1.Width;
                            // A start label that would run past the control's right side is placed
                            // to the left of the rectangle instead; a stop label that would begin
                            // left of the control's left side is placed starting at the
                            // rectangle's right edge.
                            if (x1 + size1.Width + 1 > x0)
                            {
                                x1 = MouseRec.X - size1.Width - 1;
                                sb.Color = Color.Orange;
                                g.FillRectangle(sb, x1, y1, size1.Width, size1.Height);
                                sb.Color = pnlMain.ForeColor;
                                g.DrawString(xx1, pnlMain.Font, sb, (float)x1, (float)y1);
                            }
                            else
                            {

                                sb.Color = Color.Orange;
                                g.FillRectangle(sb, x1, y1, size1.Width, size1.Height);
                                sb.Color = pnlMain.ForeColor;
                                g.DrawString(xx1, pnlMain.Font, sb, (float)x1, (float)y1);
                            }
                            if (x2 < x)
                            {
                                x2 = MouseRec.X + MouseRec.Width - 1;
                                sb.Color = Color.Orange;
                                g.FillRectangle(sb, x2, y2, size2.Width, size2.Height);
                                sb.Color = pnlMain.ForeColor;
                                g.DrawString(xx2, pnlMain.Font, sb, (float)x2, (float)y2);
                            }
                            else
                            {
                                sb.Color = Color.Orange;
                                g.FillRectangle(sb, x2, y2, size2.Width, size2.Height);
                                sb.Color = pnlMain.ForeColor;
                                g.DrawString(xx2, pnlMain.Font, sb, (float)x2, (float)y2);
                            }

                        }
                        p.Dispose();

                    }

                }
            }

        }

        #endregion 绘图
    }
}
