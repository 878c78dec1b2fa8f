/*
 * Shows a device report inside a WPF user control. It builds a WinForms toolbar strip and a
 * scrollable LargePanel canvas inside plReport, and has ReportService exporters draw the report
 * pages onto that canvas. Four picture-box tool buttons set AnnotOpType, which is pushed to every
 * PagePanelControl page on the canvas. The GetData methods read the canvas back, taking annotation
 * marks and the title and comment text boxes, to build ReportEditor models. The constructor must
 * call initUI before InitEvents, because InitEvents hooks the picture boxes that initUI creates.
 * The data-list toggle re-renders only after the three-argument SetData has stored a device in
 * _device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using TempCentre.Model;
using TempCentre.BLL;
using ElroTia;
using WinForm = System.Windows.Forms;
using PagePanel = TempCentre.DeviceManage;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Report.xaml 的交互逻辑
    /// </summary>
    public partial class Report : UserControl
    {
        private LargePanel reportCanvasPanel;
        private WinForm.Panel p_graphmaker;
        private WinForm.CheckBox lb_GraphicMarker;
        private WinForm.CheckBox lb_Datalist;
        private WinForm.PictureBox pb_annot_a;
        private WinForm.PictureBox pb_annot_t;
        private WinForm.PictureBox pb_annot_0;
        private WinForm.PictureBox pb_annot_4;
        private ISuperDevice SuperDevice;
        private ViewModels.RightdataViewModel _viewModel;
        /// <summary>
        /// Device last loaded by the three-argument SetData, or null. lb_Datalist_CheckedChanged
        /// re-renders from it and does nothing while it is null.
        /// </summary>
        private ISuperDevice _device;
        /// <summary>
        /// Set to false while an exporter regenerates the canvas, so that annotation-change events
        /// raised during the rebuild do not mark the record as unsaved. The annotation handlers
        /// check it before touching the view model.
        /// </summary>
        private bool ischang = true;

        public Report()
        {
            InitializeComponent();
            initUI();
            InitEvents();
        }
        //当前操作类型
        private int AnnotOpType = 0;

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal in the
        /// filter strings built below. For example A'B becomes A''B, and null becomes an empty
        /// string.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        void initUI()
        {
            // Starts checked, so annotation marks are visible and the tool buttons are enabled
            // until the user unchecks it.
            lb_GraphicMarker = new WinForm.CheckBox();
            lb_GraphicMarker.Checked = true;
            lb_GraphicMarker.CheckState = WinForm.CheckState.Checked;
            lb_GraphicMarker.Location = new System.Drawing.Point(650, 9);
            lb_GraphicMarker.Name = "lb_GraphicMarker";
            lb_GraphicMarker.Size = new System.Drawing.Size(109, 19);
            lb_GraphicMarker.AutoSize = true;
            lb_GraphicMarker.TabIndex = 4;
            lb_GraphicMarker.Text = "Graphic Marker";
            lb_GraphicMarker.UseVisualStyleBackColor = true;
            lb_GraphicMarker.CheckedChanged+=new EventHandler(lb_GraphicMarker_CheckedChanged);

            lb_Datalist = new WinForm.CheckBox();
            lb_Datalist.Checked = true;
            // CheckState overrides the Checked value set just above, so the saved profile setting
            // decides the initial state. The CheckedChanged handler is attached only after this,
            // so the initial state does not trigger a re-render.
            if(GlobalCommon.GlobalProfile.IsDatalist)
                lb_Datalist.CheckState = WinForm.CheckState.Checked;
            else
                lb_Datalist.CheckState = WinForm.CheckState.Unchecked;

            lb_Datalist.Location = new System.Drawing.Point(84, 9);
            lb_Datalist.Name = "lb_Datalist";
            lb_Datalist.Size = new System.Drawing.Size(200, 19);
            lb_Datalist.TabIndex = 4;
            lb_Datalist.Text = ReportService.ReportDataGenerator.Translate("ShowTabular");
            lb_Datalist.UseVisualStyleBackColor = true;
            lb_Datalist.CheckedChanged += new EventHandler(lb_Datalist_CheckedChanged);
            // The four tool buttons are 24x24 and anchored top-right. Their Left values are
            // recomputed in p_graphmaker_SizeChanged whenever the strip resizes.
            pb_annot_a = new WinForm.PictureBox();
            pb_annot_a.Anchor = ((WinForm.AnchorStyles)((WinForm.AnchorStyles.Top | WinForm.AnchorStyles.Right)));
            pb_annot_a.BackColor = System.Drawing.Color.Transparent;
            pb_annot_a.BackgroundImage = global::TempCentre.DeviceManage.Properties.Resources.annot_a;
            pb_annot_a.BackgroundImageLayout = WinForm.ImageLayout.Stretch;
            pb_annot_a.Location = new System.Drawing.Point(970, 6);
            pb_annot_a.Name = "pb_annot_a";
            pb_annot_a.Size = new System.Drawing.Size(24, 24);
            pb_annot_a.TabIndex = 0;
            pb_annot_a.TabStop = false;
            // 
            // pb_annot_t
            // 
            pb_annot_t = new WinForm.PictureBox();
            pb_annot_t.Anchor = ((WinForm.AnchorStyles)((WinForm.AnchorStyles.Top | WinForm.AnchorStyles.Right)));
            pb_annot_t.BackColor = System.Drawing.Color.Transparent;
            pb_annot_t.BackgroundImage = global::TempCentre.DeviceManage.Properties.Resources.annot_t;
            pb_annot_t.BackgroundImageLayout = WinForm.ImageLayout.Stretch;
            pb_annot_t.Location = new System.Drawing.Point(928, 6);
            pb_annot_t.Name = "pb_annot_t";
            pb_annot_t.Size = new System.Drawing.Size(24, 24);
            pb_annot_t.TabIndex = 0;
            pb_annot_t.TabStop = false;
            // 
            // pb_annot_0
            // 
            pb_annot_0 = new WinForm.PictureBox();
            pb_annot_0.Anchor = ((WinForm.AnchorStyles)((WinForm.AnchorStyles.Top | WinForm.AnchorStyles.Right)));
            pb_annot_0.BackColor = System.Drawing.Color.Transparent;
            pb_annot_0.BackgroundImage = global::TempCentre.DeviceManage.Properties.Resources.annot_0;
            pb_annot_0.BackgroundImageLayout = WinForm.ImageLayout.Stretch;
            pb_annot_0.Location = new System.Drawing.Point(886, 6);
            pb_annot_0.Name = "pb_annot_0";
            pb_annot_0.Size = new System.Drawing.Size(24, 24);
            pb_annot_0.TabIndex = 0;
            pb_annot_0.TabStop = false;
            // 
            // pb_annot_4
            // 
            pb_annot_4 = new WinForm.PictureBox();
            pb_annot_4.Anchor = ((WinForm.AnchorStyles)((WinForm.AnchorStyles.Top | WinForm.AnchorStyles.Right)));
            pb_annot_4.BackColor = System.Drawing.Color.Transparent;
            pb_annot_4.BackgroundImage = global::TempCentre.DeviceManage.Properties.Resources.annot_4;
            pb_annot_4.BackgroundImageLayout = WinForm.ImageLayout.Stretch;
            pb_annot_4.Location = new System.Drawing.Point(846, 6);
            pb_annot_4.Name = "pb_annot_4";
            pb_annot_4.Size = new System.Drawing.Size(24, 24);
            pb_annot_4.TabIndex = 0;
            pb_annot_4.TabStop = false;
            // 
            // p_graphmaker
            // 
            p_graphmaker = new WinForm.Panel();
            p_graphmaker.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            p_graphmaker.Controls.Add(this.lb_GraphicMarker);
            p_graphmaker.Controls.Add(this.lb_Datalist);
            p_graphmaker.Controls.Add(this.pb_annot_a);
            p_graphmaker.Controls.Add(this.pb_annot_t);
            p_graphmaker.Controls.Add(this.pb_annot_0);
            p_graphmaker.Controls.Add(this.pb_annot_4);
            p_graphmaker.Dock = WinForm.DockStyle.Top;
            p_graphmaker.Location = new System.Drawing.Point(3, 20);
            p_graphmaker.Name = "p_graphmaker";
            p_graphmaker.Height = 34;
            p_graphmaker.ResumeLayout(false);
            p_graphmaker.PerformLayout();
            p_graphmaker.SuspendLayout();
            p_graphmaker.TabIndex = 10;

            // Repositions the data-list checkbox and the tool buttons each time the docked strip
            // changes width.
            p_graphmaker.SizeChanged+=new EventHandler(p_graphmaker_SizeChanged);

            // Canvas that the exporters fill with PagePanelControl pages. AutoScroll lets it
            // scroll when the pages are larger than the visible area.
            reportCanvasPanel = new LargePanel();

            reportCanvasPanel.AutoScroll = true;
            reportCanvasPanel.Dock = WinForm.DockStyle.Fill;
            reportCanvasPanel.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            reportCanvasPanel.displayRectangle = new System.Drawing.Rectangle(0, 0, 695, 452);
            reportCanvasPanel.Location = new System.Drawing.Point(0, 34);
            reportCanvasPanel.Name = "reportCanvasPanel";
            reportCanvasPanel.Size = new System.Drawing.Size(300, 585);
            reportCanvasPanel.GotFocus += (sender, e) =>
            {
                // The cross cursor appears only while an annotation tool is selected, that is,
                // while AnnotOpType is nonzero.
                if (AnnotOpType > 0)
                    WinForm.Cursor.Current = WinForm.Cursors.Cross;
            };
            reportCanvasPanel.LostFocus += (sender, e) =>
            {
                WinForm.Cursor.Current = WinForm.Cursors.Arrow;
            };
            reportCanvasPanel.MouseDown += (object o, WinForm.MouseEventArgs e) =>
            {
                // Clicking the canvas gives it focus, which runs the GotFocus handler above and
                // applies the cursor for the current tool.
                reportCanvasPanel.Focus();
                if (e.Button == WinForm.MouseButtons.Right)
                {
                }

            };

            // Subscribes to a static event, so this handler runs for page annotation changes from
            // any PagePanelControl. It refreshes the host first, and in compare mode it stops
            // there. Otherwise it marks the record unsaved only when IsSave is -1 and FormType
            // matches the window: FormType 0 for WindowType 0 and FormType 1 for WindowType 2.
            // Setting IsSave to 1 means the trailing asterisk is added once, not on every change.
            PagePanel.PagePanelControl.OnAnnotChange += new PagePanel.AnnotEventHandler(() =>
                {
                    
                    plReport.Parent.Refresh();
                    if (GlobalCommon.IsCompare)
                        return;

                    if (ischang && _viewModel != null)
                    {
                        if (GlobalCommon.WindowType == 0)
                        {
                            if (_viewModel.Device.IsSave == -1 && _viewModel.FormType == 0)
                            {
                                _viewModel.Device.IsSave = 1;
                                _viewModel.DataRecordName = _viewModel.DataRecordName + "*";
                            }
                        }
                        else if (GlobalCommon.WindowType == 2)
                        {
                            if (_viewModel.Device.IsSave == -1 && _viewModel.FormType == 1)
                            {
                                _viewModel.Device.IsSave = 1;
                                _viewModel.DataRecordName = _viewModel.DataRecordName + "*";
                            }
                        }
                    }
                });

            // Same unsaved-marking rule for changes raised by individual AnnotationsMarkControl
            // marks. This handler does not refresh the host and does not check compare mode.
            AnnotationsMarkControl.OnAnnotChange += new PagePanel.AnnotEventHandler(() =>
            {
                
                if (ischang && _viewModel != null)
                {
                    if (GlobalCommon.WindowType == 0)
                    {
                        if (_viewModel.Device.IsSave == -1 && _viewModel.FormType == 0)
                        {
                            _viewModel.Device.IsSave = 1;
                            _viewModel.DataRecordName = _viewModel.DataRecordName + "*";
                        }
                    }
                    else if (GlobalCommon.WindowType == 2)
                    {
                        if (_viewModel.Device.IsSave == -1 && _viewModel.FormType == 1)
                        {
                            _viewModel.Device.IsSave = 1;
                            _viewModel.DataRecordName = _viewModel.DataRecordName + "*";
                        }
                    }
                }
            });

            // WinForms docks the last-added control first, so the Top strip takes its 34-pixel
            // band and the Fill canvas gets the rest. Reversing these two Adds would let the
            // canvas take the whole area under the strip.
            this.plReport.Controls.Add(reportCanvasPanel);
            this.plReport.Controls.Add(p_graphmaker);


            // Authority "4" controls whether the annotation tool buttons are shown.
            if (!GlobalCommon.ISauthority("4"))
            {
                pb_annot_a.Visible = false;
                pb_annot_t.Visible = false;
                pb_annot_0.Visible = false;
                pb_annot_4.Visible = false;
            }
            else
            {
                pb_annot_a.Visible = true;
                pb_annot_t.Visible = true;
                pb_annot_0.Visible = true;
                pb_annot_4.Visible = true;
            }

            // After initUI the graphic-marker checkbox and all four tool buttons are hidden,
            // whatever the authority branch above set.
            lb_GraphicMarker.Visible = false;
            pb_annot_a.Visible = false;
            pb_annot_t.Visible = false;
            pb_annot_0.Visible = false;
            pb_annot_4.Visible = false;
        }

        /// <summary>
        /// Above 910 pixels the buttons are placed from the strip's centre, and below that from its
        /// right edge. For w = 1200 the data-list checkbox goes to (1200-910)/2 = 145 and the
        /// buttons to 899, 943, 987 and 1031, spaced 44 apart. For w = 800 the buttons go to 644,
        /// 688, 732 and 776, and the marker checkbox to 644-110 = 534. At exactly 910, w/2 and
        /// w-455 are both 455, so the two branches meet with no jump.
        /// </summary>
        void p_graphmaker_SizeChanged(object sender, EventArgs e)
        {
            int w = p_graphmaker.Width;
            int buttonw = 910;
            if (w > buttonw)
            {
                lb_Datalist.Left = (w - buttonw)/2;
                pb_annot_4.Left = w / 2 + 299;
                pb_annot_0.Left = w / 2 + 299 + 44;
                pb_annot_t.Left = w / 2 + 299 + 88;
                pb_annot_a.Left = w / 2 + 299 + 132;
            }
            else
            {
                pb_annot_4.Left = w-455 + 299;
                pb_annot_0.Left = w-455 + 299 + 44;
                pb_annot_t.Left = w-455 + 299 + 88;
                pb_annot_a.Left = w-455 + 299 + 132;
                lb_GraphicMarker.Left = w-455 + 299 - 104 - 6;
            }
        }

        void lb_Datalist_CheckedChanged(object sender, EventArgs e)
        {
            // Nothing to re-render until the three-argument SetData has stored a device.
            if (_device == null)
                return;
            // GetData with text-box reading reads the current title, comment and annotation marks
            // off the canvas before it is rebuilt, so the user's edits carry into the regenerated
            // report.
            var report = GetData(_device);
            var isDatalist = lb_Datalist.Checked;
            TempCentre.BLL.DigitalSignature dBll = new TempCentre.BLL.DigitalSignature();
            // Loads the stored signatures for this serial and trip number, with both values
            // quote-escaped through SqlText.
            var signaturelist = dBll.GetModelList(string.Format(" SN='{0}' and TN='{1}'", SqlText(_device.SerialNumber), SqlText(_device.TripNumber)));
            // Suppresses unsaved-marking for the rebuild and turns it back on once GenerateReport
            // returns.
            ischang = false;
            ReportService.ReportEditorExporter reportEditorExporter =
                new ReportService.ReportEditorExporter(_device, signaturelist, reportCanvasPanel, report.ReportTitle, report.Comments, report,
                _viewModel, isDatalist);
            
                reportEditorExporter.SignatureList = null;
                reportEditorExporter.GenerateReport();

            ischang = true;
        }

        void lb_GraphicMarker_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox state drives three things: whether the tool buttons are enabled, and
            // whether annotation marks are visible on every page.
            bool checd = lb_GraphicMarker.Checked;
            pb_annot_4.Enabled = checd;
            pb_annot_0.Enabled = checd;
            pb_annot_t.Enabled = checd;
            pb_annot_a.Enabled = checd;
            // Resets all four buttons to their normal images, then SetAnnotOpType(0) clears the
            // active tool so no tool stays selected while marks are hidden.
            pb_annot_t.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_t;
            pb_annot_a.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_a;
            pb_annot_4.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_4;
            pb_annot_0.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_0;
            SetAnnotOpType(0);
            int cont = reportCanvasPanel.Controls.Count;
            for (int i = 0; i < cont; i++)
            {
                try
                {
                    // Only PagePanelControl children are pages; other canvas children are skipped.
                    // Within each page only its direct AnnotationsMarkControl children are shown
                    // or hidden.
                    if (reportCanvasPanel.Controls[i] is PagePanel.PagePanelControl)
                    {
                        PagePanel.PagePanelControl pagepanel = (PagePanel.PagePanelControl)reportCanvasPanel.Controls[i];
                        foreach (var c in pagepanel.Controls)
                        {
                            if (c is AnnotationsMarkControl)
                                ((WinForm.Control)c).Visible = checd;
                        }
                    }
                }
                catch { }
            }
        }


        /// <summary>
        /// Records the tool and copies it into each PagePanelControl's OpType so every page uses
        /// the same tool. It then focuses the canvas, so the GotFocus handler can show the cross
        /// cursor when optype is nonzero.
        /// </summary>
        public void SetAnnotOpType(int optype)
        {
            AnnotOpType = optype;
            int cont = reportCanvasPanel.Controls.Count;
            for (int i = 0; i < cont; i++)
            {
                try
                {
                    if (reportCanvasPanel.Controls[i] is PagePanel.PagePanelControl)
                    {
                        PagePanel.PagePanelControl pagepanel = (PagePanel.PagePanelControl)reportCanvasPanel.Controls[i];
                        pagepanel.OpType = optype;
                    }
                }
                catch { }
            }
            reportCanvasPanel.Focus();
        }




        /// <summary>
        /// Hover swaps in the _h image and leaving restores the normal image. The AnnotOpType check
        /// skips both on the selected button, so its _c image is not overwritten.
        /// </summary>
        public void InitEvents()
        {
            pb_annot_0.MouseHover += (object sender, EventArgs args) =>
            {
                if (AnnotOpType != 2)
                    pb_annot_0.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_0_h;
            };
            pb_annot_4.MouseHover += (object sender, EventArgs args) =>
            {
                if (AnnotOpType != 1)
                    pb_annot_4.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_4_h;
            };
            pb_annot_a.MouseHover += (object sender, EventArgs args) =>
            {
                if (AnnotOpType != 8)
                    pb_annot_a.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_a_h;
            };
            pb_annot_t.MouseHover += (object sender, EventArgs args) =>
            {
                if (AnnotOpType != 4)
                    pb_annot_t.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_t_h;
            };

            pb_annot_0.MouseLeave += (object sender, EventArgs args) =>
            {
                if (AnnotOpType != 2)
                    pb_annot_0.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_0;
            };
            pb_annot_4.MouseLeave += (object sender, EventArgs args) =>
            {
                if (AnnotOpType != 1)
                    pb_annot_4.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_4;
            };
            pb_annot_a.MouseLeave += (object sender, EventArgs args) =>
            {
                if (AnnotOpType != 8)
                    pb_annot_a.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_a;
            };
            pb_annot_t.MouseLeave += (object sender, EventArgs args) =>
            {
                if (AnnotOpType != 4)
                    pb_annot_t.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_t;
            };

            // Each click handler first restores all four normal images. Clicking the active tool
            // again sets AnnotOpType to 0. Clicking another tool selects it and shows its _c
            // image, which makes the buttons behave as a single-choice toggle group.
            pb_annot_0.Click += (object sender, EventArgs args) =>
            {
                pb_annot_t.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_t;
                pb_annot_a.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_a;
                pb_annot_4.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_4;
                pb_annot_0.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_0;

                if (AnnotOpType == 2)
                {
                    SetAnnotOpType(0);
                }
                else
                {
                    SetAnnotOpType(2);
                    pb_annot_0.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_0_c;
                }
            };

            pb_annot_4.Click += (object sender, EventArgs args) =>
            {
                pb_annot_t.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_t;
                pb_annot_a.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_a;
                pb_annot_4.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_4;
                pb_annot_0.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_0;

                if (AnnotOpType == 1)
                {
                    SetAnnotOpType(0);
                }
                else
                {
                    SetAnnotOpType(1);
                    pb_annot_4.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_4_c;
                }
            };

            pb_annot_a.Click += (object sender, EventArgs args) =>
            {
                pb_annot_t.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_t;
                pb_annot_a.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_a;
                pb_annot_4.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_4;
                pb_annot_0.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_0;

                if (AnnotOpType == 8)
                {
                    SetAnnotOpType(0);
                }
                else
                {
                    SetAnnotOpType(8);
                    pb_annot_a.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_a_c;
                }
            };

            pb_annot_t.Click += (object sender, EventArgs args) =>
            {
                pb_annot_t.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_t;
                pb_annot_a.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_a;
                pb_annot_4.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_4;
                pb_annot_0.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_0;
                if (AnnotOpType == 4)
                {
                    SetAnnotOpType(0);
                }
                else
                {
                    SetAnnotOpType(4);
                    pb_annot_t.Image = global::TempCentre.DeviceManage.Properties.Resources.annot_t_c;
                }
            };

        }


        /// <summary>
        /// Returns one mark list per PagePanelControl, in control-collection order, taken from each
        /// page's Marks. Other children are skipped, and a canvas with no pages gives an empty
        /// list.
        /// </summary>
        public static List<List<AnnotationsMark>> GetAnnots(WinForm.Panel p)
        {
            List<List<AnnotationsMark>> lst = new List<List<AnnotationsMark>>();

            int cont = p.Controls.Count;
            for (int i = 0; i < cont; i++)
            {
                try
                {
                    if (p.Controls[i] is PagePanel.PagePanelControl)
                    {
                        PagePanel.PagePanelControl pagepanel = (PagePanel.PagePanelControl)p.Controls[i];
                        lst.Add(pagepanel.Marks);
                    }
                }
                catch { }
            }

            return lst;
        }


        /// <summary>
        /// Starts from the stored editor for the device's serial and trip number, or from a new one
        /// if none is stored. It replaces the annotations with those on the canvas and sets fixed
        /// display flags. Remark gets the current UTC time as text, and an existing ReportID is
        /// kept while an empty one gets a new GUID. With isUpdata the title and comments come from
        /// the canvas text boxes, and an absent box gives an empty string. Otherwise the title
        /// falls back from PDFReportTitle to RecordName and the stored comments are kept. The model
        /// is returned without being saved here.
        /// </summary>
        public TempCentre.Model.ReportEditor GetData(ISuperDevice Device,bool isUpdata)
        {
            TempCentre.BLL.ReportEditor reportEditorBll = new TempCentre.BLL.ReportEditor();
            TempCentre.Model.ReportEditor reportEditorModel = reportEditorBll.GetModel(Device.SerialNumber, Device.TripNumber);
            if (reportEditorModel == null)
                reportEditorModel = new TempCentre.Model.ReportEditor();
            #region
            //获取图形标记
            reportEditorModel.Annot = AnnotationsMark.PeportmarksToBytes(GetAnnots(this.reportCanvasPanel));
            //是否显示
            reportEditorModel.IsContactInfoChecked = false;
            reportEditorModel.IsDeviceInfoChecked = false;
            reportEditorModel.IsLogoExist = true;
            reportEditorModel.IsSummaryChecked = true;
            reportEditorModel.MsgStatus = 0;
            reportEditorModel.Remark = DateTime.UtcNow.ToString();
            if (reportEditorModel.ReportID == null || reportEditorModel.ReportID == "")
                reportEditorModel.ReportID = Guid.NewGuid().ToString();
            reportEditorModel.SN = Device.SerialNumber;
            reportEditorModel.TN = Device.TripNumber;
            if (isUpdata)
            {
                reportEditorModel.Comments = GetContent("tbReportComment");
                reportEditorModel.ReportTitle = GetContent("tbReportTitle");
            }
            else
            {
                if (Device.PDFReportTitle == null || Device.PDFReportTitle == "")
                    reportEditorModel.ReportTitle = Device.RecordName;
                else
                {
                    reportEditorModel.ReportTitle = Device.PDFReportTitle;
                }
            }
            #endregion
            return reportEditorModel;
        }

        public bool GetIsDatalist()
        {
            // Gives false when the checkbox has not been created, otherwise its Checked state.
            bool isDatalist = false;
            if (lb_Datalist != null)
            {
                if (lb_Datalist.Checked)
                    isDatalist = true;
                else
                    isDatalist = false;
            }
            return isDatalist;
        }

        /// <summary>
        /// Convenience overload that always reads the title and comments from the canvas text
        /// boxes.
        /// </summary>
        public TempCentre.Model.ReportEditor GetData(ISuperDevice Device)
        {
            return GetData(Device, true);
        }


        public string GetContent(string ControlName)
        {
            // Searches the whole control tree under the canvas by name. The result is the text of
            // the first match that is a TextBox, and an empty string when no match is a TextBox.
            WinForm.Control[] cs = reportCanvasPanel.Controls.Find(ControlName, true);
            if (cs == null || cs.Count() == 0)
                return "";
            string temp = "";
            foreach (var c in cs)
            {
                if (c is WinForm.TextBox)
                {
                    temp = ((WinForm.TextBox)c).Text;
                    break;
                }
            }
            return temp;
        }

        /// <summary>
        /// Writes only the comment box, tbReportComment, into the first matching TextBox. It does
        /// nothing when the report has no such box.
        /// </summary>
        public void SetContent(string content)
        {
            WinForm.Control[] cs = reportCanvasPanel.Controls.Find("tbReportComment", true);
            if (cs == null || cs.Count() == 0)
                return;
            foreach (var c in cs)
            {
                if (c is WinForm.TextBox)
                {
                    ((WinForm.TextBox)c).Text = content;
                    break;
                }
            }
        }



        public void SetData(ISuperDevice Device, TempCentre.Model.ReportEditor editor, List<TempCentre.Model.DigitalSignature> signatureList, ViewModels.RightdataViewModel ViewMode)
        {
            // With no device the canvas is emptied and the stored view model is left as it was.
            if (Device == null)
            {
                reportCanvasPanel.Controls.Clear();
                return;
            }
            // _device is not updated here, so the data-list toggle keeps using the device from the
            // three-argument overload.
            SuperDevice = Device;
            _viewModel = ViewMode;
            ischang = false;
            // Renders from the supplied editor with the data list always shown. The title and
            // comment arguments are passed empty.
            ReportService.ReportEditorExporter reportEditorExporter =
                new ReportService.ReportEditorExporter(Device, signatureList, reportCanvasPanel, "", "", editor,
                ViewMode, true);
            reportEditorExporter.SignatureList = null;
            reportEditorExporter.GenerateReport();

            ischang = true;
        }

        public void SetCompareData(List<ISuperDevice> Devicelist)
        {
            // Comparison reports have no data-list option.
            lb_Datalist.Visible = false;
            if (Devicelist == null)
            {
                reportCanvasPanel.Controls.Clear();
                return;
            }
            TempCentre.Model.ReportEditor reportEditorModel=null;
            // If a report is already on the canvas, its annotations and text are captured before
            // the canvas is cleared, so they carry into the new comparison report. On the first
            // render the exporter gets a null model.
            if(reportCanvasPanel.Controls!= null && reportCanvasPanel.Controls.Count!=0)
            {
                  reportEditorModel=GetCompareData(Devicelist);
                  reportCanvasPanel.Controls.Clear();
            }
            ReportService.ReportEditorExporterCompare reportEditorExporter =
                new ReportService.ReportEditorExporterCompare(Devicelist, reportCanvasPanel, reportEditorModel);
            reportEditorExporter.GenerateReport();
            // The report name comes from the compare exporter after it has generated the report.
            this.ReportName = reportEditorExporter.ReportName;
        }

        public string ReportName { get; private set; }


        /// <summary>
        /// Always builds a new model with no serial or trip number, so ReportID is always a new
        /// GUID. Annotations, title and comments are read from the canvas the same way GetData
        /// reads them.
        /// </summary>
        public TempCentre.Model.ReportEditor GetCompareData(List<ISuperDevice>Devicelist)
        {
            TempCentre.Model.ReportEditor reportEditorModel = new Model.ReportEditor();
            if (reportEditorModel == null)
                reportEditorModel = new TempCentre.Model.ReportEditor();
            #region
            //获取图形标记
            reportEditorModel.Annot = AnnotationsMark.PeportmarksToBytes(GetAnnots(this.reportCanvasPanel));
            //是否显示
            reportEditorModel.IsContactInfoChecked = false;
            reportEditorModel.IsDeviceInfoChecked = false;
            reportEditorModel.IsLogoExist = true;
            reportEditorModel.IsSummaryChecked = true;
            reportEditorModel.MsgStatus = 0;
            reportEditorModel.Remark = DateTime.UtcNow.ToString();
            if (reportEditorModel.ReportID == null || reportEditorModel.ReportID == "")
            {
                reportEditorModel.ReportID = Guid.NewGuid().ToString();
            }
            reportEditorModel.Comments = GetContent("tbReportComment");
            reportEditorModel.ReportTitle = GetContent("tbReportTitle");
            #endregion
            return reportEditorModel;
        }





        public void SetData(ISuperDevice Device, ViewModels.RightdataViewModel ViewMode, bool ShowDataList)
        {
            // Setting CheckState raises lb_Datalist_CheckedChanged when the state actually
            // changes. That handler works on _device as it stands before this call, because the
            // new device is stored further down.
            lb_Datalist.Visible = true;
            if (ShowDataList)
            {
                lb_Datalist.CheckState = WinForm.CheckState.Checked;
            }
            else
            {
                lb_Datalist.CheckState = WinForm.CheckState.Unchecked;
            }

            if (Device == null)
            {
                reportCanvasPanel.Controls.Clear();
                // Storing null makes later data-list toggles do nothing.
                this._device = Device;
            }
            else
            {
                bool hasReport = true;
                // Run statuses that have no report yet clear the view: new devices use 0–3 and 9,
                // older ones 0 and 1. The early return clears the stored device and keeps the view model.
                if (Device.IsNewDevice)
                {
                    if (Device.RunStatus == 0 || Device.RunStatus == 1 || Device.RunStatus == 2 || Device.RunStatus == 3 || Device.RunStatus == 9)
                        hasReport = false;
                }
                else
                {
                    if (Device.RunStatus == 0 || Device.RunStatus == 1)
                        hasReport = false;
                }
                if (!hasReport)
                {
                    reportCanvasPanel.Controls.Clear();
                    this._device = null;
                    return;
                }
                SuperDevice = Device;

                TempCentre.BLL.ReportEditor reportEditorBll = new TempCentre.BLL.ReportEditor();
                // With no stored editor, the title falls back from PDFReportTitle to RecordName
                // and the comments stay unset.
                var editModel = reportEditorBll.GetModel(Device.SerialNumber, Device.TripNumber);
                if (editModel == null)
                {
                    editModel = new TempCentre.Model.ReportEditor();
                    if (Device.PDFReportTitle == null || Device.PDFReportTitle == "")
                        editModel.ReportTitle = Device.RecordName;
                    else
                    {
                        editModel.ReportTitle = Device.PDFReportTitle;
                    }
                }
                // Device and view model are stored before rendering, so later toggles and the
                // annotation-change handlers act on this record.
                this._device = Device;
                this._viewModel = ViewMode;
                TempCentre.BLL.DigitalSignature dBll = new TempCentre.BLL.DigitalSignature();
                // Signatures are looked up by escaped serial and trip number, as in the data-list
                // handler.
                var signaturelist = dBll.GetModelList(string.Format(" SN='{0}' and TN='{1}'", SqlText(Device.SerialNumber), SqlText(Device.TripNumber)));
                // Unsaved-marking stays off for the whole GenerateReport call and is turned back
                // on afterwards.
                ischang = false;
                ReportService.ReportEditorExporter reportEditorExporter =
                    new ReportService.ReportEditorExporter(Device, signaturelist, reportCanvasPanel, editModel.ReportTitle, editModel.Comments, editModel,
                    ViewMode, ShowDataList);
                reportEditorExporter.SignatureList = null;
                reportEditorExporter.GenerateReport();

                ischang = true;
            }
        }
    }
}
