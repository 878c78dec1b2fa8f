/*
 * Builds an on-screen joint report that compares several logger devices, laid out as WinForms
 * controls on fixed-size white page panels stacked inside a host panel. GenerateReport runs a
 * fixed sequence: title, overall summary, overall alarms, graphs, per-device record blocks, then
 * footer text and page annotations. The layout steps share a vertical cursor (currentSectionTop),
 * the page being filled (currentPagePanel), a page counter and a list of footers. AddSection
 * places controls and, when one would run into the footer band, closes the page with a footer and
 * header before opening a new one. Footers stay empty during layout and get their text only at the
 * end, once the total page count is known.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElroTia;
using System.Windows.Forms;
using System.Drawing;
using TempCentre.Model;
using System.IO;
using DordaRelCommon;
using DordaRelCommon.Localization;
using Localization = DordaRelCommon.Localization;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Each call of GenerateReport appends more controls, pages and footers to the same panel and
    /// lists, because after the constructor nothing here clears documentPages, footerSections or
    /// pageCount.
    /// </summary>
    public class ReportEditorExporterCompare : IReportExportService
    {
        /// <summary>
        /// Host panel that holds every page. The constructor clears its controls and subscribes to
        /// its SizeChanged event, which keeps the pages centred horizontally.
        /// </summary>
        public Panel documentPanel;
        /// <summary>
        /// Page that receives new controls. AddNewPage replaces it, so anything added after a page
        /// break lands on the new page.
        /// </summary>
        private Panel currentPagePanel;
        #region Constants
        //Report Title
        private const int ReportTitleWidth = 830;
        private const int ReportTitleHeight = 25;
        //Page
        private const int PageWidth = 910;
        /// <summary>
        /// With PageHeight 1280, AddSection breaks the page when a control's bottom reaches 1280 -
        /// 75 = 1205. That is also the fixed Top of each footer (PageHeight - FooterHeight).
        /// </summary>
        private const int PageHeight = 1280;
        /// <summary>
        /// Y position the cursor returns to on every new page. A control moved by a page break is
        /// set to this Top, and the record-number label borrows it as its width.
        /// </summary>
        private const int PageTopPadding = 50;
        /// <summary>
        /// Left inset of content. AddSection adds it only to controls whose Left is 0; AddControl
        /// adds it to every control it places.
        /// </summary>
        private const int PageHorizonalPadding = 40;
        /// <summary>
        /// Height of the footer band at the bottom of each page. GenerateOverallAlarms also uses it
        /// as the vertical gap above its boxes.
        /// </summary>
        private const int FooterHeight = 75;        
        //Header section:
        private const int ReportHeaderHeight = 30;
        private const int ReportHeaderPadding = 40;
        //Section size
        private const int DefaultSectionWidth = 830;
        #endregion
        #region Variables

        #region new add
        public bool IsDatalist { get; set; }
        /// <summary>
        /// Pages in creation order. The position in this list sets each page's Top in AddNewPage
        /// and matches page i to annotation group i in GenerateAnnotations.
        /// </summary>
        private IList<PagePanelControl> documentPages = new List<PagePanelControl>();
        /// <summary>
        /// Vertical cursor in pixels on the current page. AddSection and AddControl set it to the
        /// bottom of the control just placed, and AddNewPage resets it to PageTopPadding.
        /// </summary>
        private int currentSectionTop = 0;
        /// <summary>
        /// Incremented once per AddNewPage, so it equals the 1-based number of the current page. A
        /// footer stores its value when the footer is created, and OnGenerateFinished reads the
        /// final value as the page total.
        /// </summary>
        private int pageCount = 0;
        /// <summary>
        /// Gap added above a control only when it arrives with Top 0 and is placed at the cursor.
        /// </summary>
        private int sectionMargin = 10;
        /// <summary>
        /// Last title text that fitted the text box. The title TextChanged handler restores it when
        /// an edit makes the text too wide.
        /// </summary>
        private string originalTitleString = string.Empty;
        /// <summary>
        /// Marker stored in each page's Tag. It lets the resize and centring loops tell page panels
        /// apart from any other child of documentPanel.
        /// </summary>
        private const string PagePanelTag = "Page_Panel_Tag";
        #endregion

        private float dataListContentCellHeight = 11.2f;

        private int rowsInfectedBySignature = 0;

        public IList<DigitalSignature> SignatureList { get; set;}
        /// <summary>
        /// Editor that supplies the initial title and comment text and, in GenerateAnnotations, the
        /// annotation marks.
        /// </summary>
        public ReportEditor ReEditor { get; set; }

        /// <summary>
        /// Left offset given to new pages, recomputed on each resize. It starts at 0, so pages
        /// created before any resize sit at the left edge until GenerateReport centres them.
        /// </summary>
        private int panelLeft = 0;


        #region Resources

        /// <summary>
        /// Per-device palette picked by a device's position in devicelist. It holds 53 entries, and
        /// several colours appear more than once.
        /// </summary>
        private readonly List<OxyPlot.OxyColor> Colors = new List<OxyPlot.OxyColor>()
            {
                OxyPlot.OxyColor.Parse("#FF0000"),
                OxyPlot.OxyColor.Parse("#FFD700"),
                OxyPlot.OxyColor.Parse("#0000FF"),
                OxyPlot.OxyColor.Parse("#EEC591"),
                OxyPlot.OxyColor.Parse("#EE1289"),

                OxyPlot.OxyColor.Parse("#E066FF"),
                OxyPlot.OxyColor.Parse("#D2691E"),
                OxyPlot.OxyColor.Parse("#CDCD00"),
                OxyPlot.OxyColor.Parse("#CAFF70"),
                OxyPlot.OxyColor.Parse("#C5C1AA"),

                OxyPlot.OxyColor.Parse("#C0FF3E"),
                OxyPlot.OxyColor.Parse("#BF3EFF"),
                OxyPlot.OxyColor.Parse("#B23AEE"),
                OxyPlot.OxyColor.Parse("#AAAAAA"),
                OxyPlot.OxyColor.Parse("#8B1A1A"),

                OxyPlot.OxyColor.Parse("#87CEEB"),
                OxyPlot.OxyColor.Parse("#525252"),
                OxyPlot.OxyColor.Parse("#4EEE94"),
                OxyPlot.OxyColor.Parse("#0A0A0A"),
                OxyPlot.OxyColor.Parse("#00FF00"),

                OxyPlot.OxyColor.Parse("#00CDCD"),
                OxyPlot.OxyColor.Parse("#008B8B"),
                OxyPlot.OxyColor.Parse("#6959CD"),
                OxyPlot.OxyColor.Parse("#7CFC00"),
                OxyPlot.OxyColor.Parse("#E066FF"),

                OxyPlot.OxyColor.Parse("#EE6A50"),
                OxyPlot.OxyColor.Parse("#FF00FF"),
                OxyPlot.OxyColor.Parse("#FF7F24"),
                OxyPlot.OxyColor.Parse("#FFD700"),
                OxyPlot.OxyColor.Parse("#FF0000"),

                OxyPlot.OxyColor.Parse("#FFD700"),
                OxyPlot.OxyColor.Parse("#0000FF"),
                OxyPlot.OxyColor.Parse("#EEC591"),
                OxyPlot.OxyColor.Parse("#EE1289"),
                OxyPlot.OxyColor.Parse("#E066FF"),

                OxyPlot.OxyColor.Parse("#D2691E"),
                OxyPlot.OxyColor.Parse("#CDCD00"),
                OxyPlot.OxyColor.Parse("#CAFF70"),
                OxyPlot.OxyColor.Parse("#C5C1AA"),
                OxyPlot.OxyColor.Parse("#C0FF3E"),

                OxyPlot.OxyColor.Parse("#BF3EFF"),
                OxyPlot.OxyColor.Parse("#B23AEE"),
                OxyPlot.OxyColor.Parse("#AAAAAA"),
                OxyPlot.OxyColor.Parse("#8B1A1A"),
                OxyPlot.OxyColor.Parse("#87CEEB"),

                OxyPlot.OxyColor.Parse("#525252"),
                OxyPlot.OxyColor.Parse("#4EEE94"),
                OxyPlot.OxyColor.Parse("#0A0A0A"),
                OxyPlot.OxyColor.Parse("#00FF00"),
                OxyPlot.OxyColor.Parse("#00CDCD"),

                OxyPlot.OxyColor.Parse("#008B8B"),
                OxyPlot.OxyColor.Parse("#6959CD"),
                OxyPlot.OxyColor.Parse("#7CFC00"),
                OxyPlot.OxyColor.Parse("#E066FF"),
                OxyPlot.OxyColor.Parse("#EE6A50"),

                OxyPlot.OxyColor.Parse("#FF00FF"),
                OxyPlot.OxyColor.Parse("#FF7F24"),
                OxyPlot.OxyColor.Parse("#FFD700")
            };

        /// <summary>
        /// Converts an OxyPlot colour to System.Drawing, keeping alpha and RGB. The index must be
        /// 0–52, or the List indexer throws ArgumentOutOfRangeException.
        /// GenerateIndiviualDataRecord passes recordNumber - 1, so the 53rd device uses index 52.
        /// </summary>
        private Color GetColor(int index)
        {
            var color = Colors[index];
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Font sizes are given in pixels (GraphicsUnit.Pixel), so text scales with the fixed pixel
        /// page layout rather than with screen DPI.
        /// </summary>
        private static readonly Font ReportTitleFont = new Font("Arial", 18, FontStyle.Bold, GraphicsUnit.Pixel);
        private static readonly Font ReportTitleAlarmFont = new Font("Arial", 26, FontStyle.Bold, GraphicsUnit.Pixel);
        private static readonly Font DefaultFont = new Font("Arial", 12, GraphicsUnit.Pixel);
        private static readonly Font HearderContentFont = new Font("Arial", 9, GraphicsUnit.Pixel);
        private static readonly Font SectionTitleFont = new Font("Arial", 13, FontStyle.Bold, GraphicsUnit.Pixel);

        /// <summary>
        /// Status icons for the record blocks. GenerateIndiviualDataRecord checks each one for null
        /// and places no icon if it is missing.
        /// </summary>
        protected Image reportCrossSmall = Properties.Resources.Report_cross;
        protected Image reportOkSmall = Properties.Resources.Report_ok;

        #endregion

        //Start data region toggle from preview mode
        protected List<ISuperDevice> devicelist;
        protected ReportDataGenerator reportdataGenerator;
        protected string fileNameWithFullPath;
        protected string unit;
        protected bool IsTempFile;
        
        #region Optional
        protected IList<DigitalSignature> signatureList;
        protected bool isHeaderShown;
        protected bool isDescriptionShown = true;
        protected bool isAlarmShown;
        protected bool isCommentShown;
        protected bool isSignatureShown;
        #endregion

        #region ...

        /// <summary>
        /// Title and comment boxes are created in the constructor, not taken from a designer. The
        /// title box is placed on the first page by GenerateReportTitle.
        /// </summary>
        TextBox tbReportTitle;
        TextBox tbReportComment;

        #endregion

        /// <summary>
        /// Backing field for ReportName. It stays null until the first read or an explicit set.
        /// </summary>
        private string _ReportName;
        #endregion

        /// <summary>
        /// The report number shown in every page header.
        /// </summary>
        public string ReportName
        {
            get
            {
                // Generated once on first read, then cached, so every page header made by
                // CreateReportHeader shows the same number. The form is "JR" followed by two-digit
                // year, month, day, 24-hour hour, minute and second of local time.
                if (_ReportName == null)
                {
                    _ReportName = "JR" + DateTime.Now.ToString("yyMMddHHmmss");
                }
                return _ReportName;
            }
            set
            {
                _ReportName = value;
            }
        }

        /// <summary>
        /// One entry per footer created, with the page it sits on. OnGenerateFinished fills the
        /// rows later.
        /// </summary>
        private IList<ReportEditorExporter.FooterSection> footerSections = new List<ReportEditorExporter.FooterSection>();
        public string Title { get; set; }
        public string CurrentComment { get; set; }

        /// <summary>
        /// The order in the constructor matters. The first page must exist before any AddSection
        /// call, because AddSection writes into currentPagePanel. The title's TextChanged handler
        /// is attached after the initial text is copied, so the editor's title is not width-checked
        /// at this point.
        /// </summary>
        public ReportEditorExporterCompare(List<ISuperDevice> devicelist, Panel documentPanel, ReportEditor editor)
        {
            ReEditor = editor;
            tbReportTitle = new TextBox();
            tbReportTitle.Name = "tbReportTitle";

            tbReportComment = new TextBox();
            tbReportComment.Name = "tbReportComment";

            // With no editor, both boxes keep empty text, and GenerateReportTitle then treats the
            // title as blank.
            if (editor != null)
            {
                tbReportTitle.Text = editor.ReportTitle;
                tbReportComment.Text = editor.Comments;
            }

            this.documentPanel = documentPanel;
            this.devicelist = devicelist;
            this.IsTempFile = false;
            this.unit = "°C";
            
            checkWhetherSectionShouldBeShown();
            calculateSectionMargin();
            documentPanel.SizeChanged += new EventHandler(documentPanel_SizeChanged);
            // Removes whatever the host panel held before the first page of this report is added.
            documentPanel.Controls.Clear();
            AddNewPage();

            if (tbReportTitle != null)
            {
                tbReportTitle.TextChanged += new EventHandler(tbReportTitle_TextChanged);
            }
            // Disables both text boxes when GlobalCommon.GetUserRight returns false for the right
            // passed in InitController.
            InitController();
        }

        private void InitController()
        {
            var reportedit = "2";
            if (!GlobalCommon.GetUserRight(reportedit))
            {
                tbReportComment.Enabled = false;
                tbReportTitle.Enabled = false;
            }
        }
        /// <summary>
        /// Stacks pages vertically with a 20 px gap. Page n (0-based) gets Top n × (1280 + 20), so
        /// the third page sits at 2600, and the first keeps the default Top 0. It also resets the
        /// cursor and increments pageCount.
        /// </summary>
        private void AddNewPage()
        {
            var newPage = new PagePanelControl();
            newPage.Tag = PagePanelTag;
            newPage.Width = PageWidth;
            newPage.Height = PageHeight;
            newPage.BackColor = Color.White;
            if (documentPages.Count > 0)
            {
                newPage.Top = documentPages.Count * (PageHeight + 20);
            }

            newPage.Left = panelLeft;
            newPage.BorderStyle = BorderStyle.FixedSingle;
            newPage.Left = panelLeft;

            documentPanel.Controls.Add(newPage);
            documentPages.Add(newPage);
            currentPagePanel = newPage;
            currentSectionTop = PageTopPadding;
            pageCount++;
        }

        /// <summary>
        /// Centres pages when the host is wider than a page. For example, a width of 1110 gives
        /// (1110 − 910) / 2 = 100, and any width up to 910 gives 0. Only controls tagged as pages
        /// are moved, and Suspend/ResumeLayout batch the moves.
        /// </summary>
        void documentPanel_SizeChanged(object sender, EventArgs e)
        {
            documentPanel.SuspendLayout();

            if (documentPanel.Width > PageWidth)
            {
                panelLeft = (documentPanel.Width - PageWidth) / 2;
            }
            else
            {
                panelLeft = 0;
            }

            foreach (Control control in documentPanel.Controls)
            {
                if (control.Tag != null && PagePanelTag.Equals(control.Tag.ToString(), StringComparison.Ordinal))
                {
                    control.Left = panelLeft;
                }
            }

            documentPanel.ResumeLayout();
        }

        /// <summary>
        /// Rejects an edit that makes the trimmed title wider than the box's client width minus 4
        /// px. It restores the last text that fitted and puts the caret at the end. Setting Text
        /// raises TextChanged again, but the restored text was already measured as fitting, so the
        /// second pass just stores it.
        /// </summary>
        private void tbReportTitle_TextChanged(object sender, EventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                var testString = tb.Text.TrimEnd();

                using (Graphics screenGraphics = tb.CreateGraphics())
                {
                    var testWidth = Math.Ceiling(screenGraphics.MeasureString(testString, tb.Font).Width);
                    // Math.Ceiling rounds the measured width up, so even a fraction of a pixel
                    // over the limit counts as overflow.
                    if (testWidth > tb.ClientSize.Width - 4)
                    {
                        tb.Text = originalTitleString;
                        tb.SelectionStart = tb.Text.Length;
                    }
                    else
                    {
                        originalTitleString = testString;
                    }
                }
            }
        }

        protected void calculateSectionMargin()
        {
        }

        protected void checkWhetherSectionShouldBeShown()
        {
        }

        /// <summary>
        /// Fills the top of the first page: a bordered one-row box with the local time-zone text,
        /// the translated report heading below it, then the editable title box. At the end it moves
        /// the cursor 20 px further down before the summary.
        /// </summary>
        protected void GenerateReportTitle()
        {
            var title = new SectionControl(false);

            var sectionHeight = 20;

            // The box width follows the measured pixel width of the time-zone text in DefaultFont,
            // less 22 px.
            title.Width = ReportDataGenerator.GetFontWidth(title.CreateGraphics(), DefaultFont, ReportDataGenerator.GetLocalTimeZoneString()) - 22;
            title.Top = PageTopPadding;
            title.IsBorderShown = true;
            title.DefaultRowHeight = sectionHeight;
            title.Left = PageHorizonalPadding;
            title.IsHeaderSection = true;
            title.Font = DefaultFont;
            title.AddRow(new string[] {
                ReportDataGenerator.GetLocalTimeZoneString(),
                string.Empty,
                string.Empty
            });

            // Column fractions 0.45 / 0.3 / 0.25 add up to 1. The same split is used by the page
            // header and the footers.
            title.InitializeLayout(new float[] { (float)0.45, (float)0.3, (float)0.25 });
            // Passed with the footer flag so the fixed-position box skips the page-break check.
            AddSection(title, true);

            var titleTitle = new Font("Arial", 18, FontStyle.Bold, GraphicsUnit.Pixel);
            var titleLabel = new Label();
            titleLabel.Text = ReportDataGeneratorCompare.Translate("JOINTREPORT");
            titleLabel.Font = titleTitle;
            titleLabel.Height = sectionHeight;
            titleLabel.AutoSize = true;
            titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // Placed 20 px below the box. Because its Top is non-zero, AddSection keeps this
            // position instead of using the cursor.
            titleLabel.Top = title.Bottom + 20;
            titleLabel.Left = title.Left;
            AddSection(titleLabel);
            
            if (tbReportTitle != null)
            {
                // The title box sits ReportHeaderHeight (30 px) below the heading label.
                tbReportTitle.Top = titleLabel.Bottom + ReportHeaderHeight;
                tbReportTitle.Left = PageHorizonalPadding;
                tbReportTitle.Width = ReportTitleWidth;
                tbReportTitle.Height = ReportTitleHeight;
                tbReportTitle.Font = ReportTitleFont;
                // Blank text is first replaced by the default string, and text equal to that
                // default after trimming is then cleared. So an empty title and a default title
                // both end up as an empty box. Each assignment also runs the TextChanged width
                // check.
                if (string.IsNullOrWhiteSpace(tbReportTitle.Text))
                {
                    tbReportTitle.Text = ReportConstString.TitleDefaultString;
                }

                if (ReportConstString.TitleDefaultString.Equals(tbReportTitle.Text.TrimEnd()))
                {
                    tbReportTitle.Text = "";
                }
                AddSection(tbReportTitle);
            }
            // Shifts the cursor so the summary boxes, which start at cursor − 10, begin 10 px
            // below the title box.
            currentSectionTop += 20;
        }

        /// <summary>
        /// Normal placement, including the page-break check.
        /// </summary>
        private void AddSection(Control control)
        {
            AddSection(control, false);
        }

        /// <summary>
        /// A control with Top 0 goes at the cursor plus sectionMargin; for example, cursor 400
        /// gives Top 410. Unless isFooter is true, a control whose bottom reaches 1205 closes the
        /// page and is moved to Top 50 on a new one. Many non-footer sections pass true only to
        /// skip that check. The cursor always ends at the control's bottom.
        /// </summary>
        private void AddSection(Control control, bool isFooter)
        {
            if (control.Top == 0)
            {
                control.Top = currentSectionTop;
                control.Top += sectionMargin;
            }

            if (control.Bottom >= PageHeight - 75 && !isFooter)
            {
                // Footer and header must be added before AddNewPage switches currentPagePanel, so
                // both land on the page being closed. Both use the isFooter path, so this cannot
                // recurse.
                GenerateReportFooter();
                CreateReportHeader();
                AddNewPage();
                control.Top = PageTopPadding;
            }

            if (control.Left == 0)
            {
                control.Left += PageHorizonalPadding;
            }

            currentPagePanel.Controls.Add(control);
            currentSectionTop = control.Bottom;
        }

        /// <summary>
        /// Places a control with no page-break check. It always adds the left inset, so a Left of
        /// −60 becomes −20. The cursor moves only when stepTop is true.
        /// </summary>
        private void AddControl(Control control, bool stepTop = true)
        {
            control.Left += PageHorizonalPadding;
            currentPagePanel.Controls.Add(control);
            if(stepTop)
                currentSectionTop = control.Bottom;
        }

        /// <summary>
        /// Adds the report-number row at Top 30 and the logo at the upper right of the current
        /// page. Callers run it just before a new page is opened, so each page gets its header when
        /// it is closed rather than when it is started.
        /// </summary>
        private void CreateReportHeader()
        {
            var title = new SectionControl(false);
            int sectionHeight = 12;
            if (!int.TryParse("12", out sectionHeight))
                sectionHeight = 12;

            title.Width = 260;
            title.Top = ReportHeaderHeight;
            title.IsBorderShown = false;
            title.DefaultRowHeight = sectionHeight;
            title.Left = PageHorizonalPadding;
            title.Font = DefaultFont;
            title.IsHeaderSection = true;
            title.AddRow(new string[] { 
                ReportDataGeneratorCompare.Translate("ReportNumber") +": "+ ReportName,
                string.Empty,
                string.Empty
            });

            title.InitializeLayout(new[] { (float)0.45, (float)0.3, (float)0.25 });

            AddSection(title, true);

            //Logo here
            //load logo
            byte[] imagebyte = GlobalCommon.GlobalProfile.Logo;
            // The logo comes from the global profile. Without one, the header shows only the
            // report number.
            if (imagebyte != null)
            {
                Image logo = new Bitmap(new MemoryStream(imagebyte));

                // A logo within 115 × 30 px is used at its own size.
                if (logo.Width <= 115 && logo.Height <= ReportHeaderHeight)
                {
                    PictureBox logoPictureBox = new PictureBox();
                    logoPictureBox.Width = logo.Width;
                    logoPictureBox.Height = logo.Height;
                    logoPictureBox.Image = logo;
                    logoPictureBox.Margin = new System.Windows.Forms.Padding(0);
                    logoPictureBox.Top = ReportHeaderHeight;
                    // Right-aligned: Left = 910 − w − 35 − 40 − 8 = 827 − w, and AddControl then
                    // adds 40. A 100 px wide logo therefore ends up at Left 767 with its right
                    // edge at 867.
                    logoPictureBox.Left = PageWidth - logoPictureBox.Width - 35 - PageHorizonalPadding - 8;
                    AddControl(logoPictureBox, true);
                }
                else
                {
                    //跟据高度或宽度等比缩小
                    var widthBaisi = Convert.ToDouble(115) / Convert.ToDouble(logo.Width);
                    var heightBaisi = Convert.ToDouble(ReportHeaderHeight) / Convert.ToDouble(logo.Height);

                    // The smaller of the two factors wins, so both sides fit the 115 × 30 box. A
                    // 230 × 30 logo has factors 0.5 (width) and 1.0 (height) and becomes 115 × 15.
                    // A 100 × 60 logo has factors 1.15 and 0.5 and becomes 50 × 30.
                    int newHeight = 0, newWidth = 0;
                    if (heightBaisi <= widthBaisi) //根据height来处理
                    {
                        newHeight = (int)Math.Ceiling((logo.Height * heightBaisi));
                        newWidth = (int)Math.Ceiling(logo.Width * heightBaisi);
                    }
                    else
                    {
                        newHeight = (int)Math.Ceiling((logo.Height * widthBaisi));
                        newWidth = (int)Math.Ceiling(logo.Width * widthBaisi);
                    }

                    //根据高度的缩小比例
                    Image logoNew = DordaRelCommon.Common.KiResizeImage(logo, newWidth, newHeight);

                    // The resized image keeps the same right alignment as an unscaled logo.
                    PictureBox logoPictureBox = new PictureBox();
                    logoPictureBox.Width = newWidth;
                    logoPictureBox.Height = newHeight;
                    logoPictureBox.Image = logoNew;
                    logoPictureBox.Margin = new System.Windows.Forms.Padding(0);
                    logoPictureBox.Top = ReportHeaderHeight;
                    logoPictureBox.Left = PageWidth - logoPictureBox.Width - 35 - PageHorizonalPadding - 8;
                    AddControl(logoPictureBox, true);
                }
            }

        }

        /// <summary>
        /// Creates an empty footer at the fixed Top 1205 on the current page and records the page
        /// number. Its rows are added later by OnGenerateFinished, once the total page count is
        /// known.
        /// </summary>
        protected void GenerateReportFooter()
        {
            SectionControl footer = new SectionControl(false);
            int sectionHeight = 12;
            if (!int.TryParse("12", out sectionHeight))
                sectionHeight = 12;

            footer.Width = ReportTitleWidth;
            footer.Top = PageHeight - FooterHeight;
            footer.IsBorderShown = false;
            footer.DefaultRowHeight = sectionHeight;
            footer.IsFootSection = true;

            // pageCount at this moment is the 1-based number of the page that holds this footer.
            footerSections.Add(new ReportEditorExporter.FooterSection() { FooterSectionControl = footer, PageNumber = pageCount });

            AddSection(footer, true);
        }

        /// <summary>
        /// Starts on a fresh page and lays out one block per device: a coloured "n/total" label,
        /// serial and trip, name, a status square with an icon, and a four-row data table. After
        /// every seventh block the page is closed, and a new page is opened unless that block was
        /// the last.
        /// </summary>
        private void GenerateIndiviualDataRecord()
        {
            AddNewPage();
            var sectionHeight = 20;
            var font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            var recordTitle = new Label();
            recordTitle.Height = sectionHeight;
            recordTitle.Font = font;
            recordTitle.Text = ReportDataGeneratorCompare.Translate("IndiviualDataRecord");
            recordTitle.AutoSize = true;
            recordTitle.TextAlign = ContentAlignment.MiddleLeft;
            // Explicit Top, so AddSection does not add the section margin to it.
            recordTitle.Top = currentSectionTop + 5;
            recordTitle.Left = PageHorizonalPadding;
            AddSection(recordTitle);

            // Fixed Y for the first block on each later page (records 8, 15, …). There the cursor
            // is only 50 after AddNewPage, so cursor + 32 would sit too high.
            var recordNumberTop = 120;
            var recordNumber = 1;
            var recordStatus = ReportTitleIconStatus.None;
            foreach (var i in devicelist)
            {
                var recordNum = new Label();
                recordNum.Height = sectionHeight;
                Color color = GetColor(recordNumber - 1);
                recordNum.ForeColor = color;
                recordNum.Font = font;
                // For example, "3/10" is drawn in the third palette colour, the same colour used
                // for serial and trip.
                recordNum.Text = recordNumber + "/" + devicelist.Count;
                recordNum.TextAlign = ContentAlignment.MiddleLeft;
                // (n % 7) == 1 with n ≠ 1 selects records 8, 15, 22, …, the first block on each
                // continuation page. Every other block goes 32 px below the previous block's
                // table.
                if ((recordNumber % 7) == 1 && recordNumber != 1)
                {
                    recordNum.Top = recordNumberTop;
                }
                else
                {
                    recordNum.Top = currentSectionTop + 32;
                }
                recordNum.Width = PageTopPadding;
                recordNum.Left = PageHorizonalPadding;
                AddSection(recordNum);

                //The line
                var line = new Panel();
                // A 1 px wide, 40 px tall black separator just right of the number label. The
                // footer flag skips the page-break check.
                line.Top = recordNum.Top;
                line.Left = recordNum.Right;
                line.Width = 1;
                line.Height = 40;
                line.BorderStyle = BorderStyle.None;
                line.BackColor = Color.Black;
                AddSection(line, true);

                //serial number+trip number
                var snTrip = new Label();
                snTrip.Height = sectionHeight;
                snTrip.Font = font;
                snTrip.ForeColor = color;
                // Shows the serial number and trip number joined by "_".
                snTrip.Text = i.SerialNumber + "_" + i.TripNumber;
                snTrip.AutoSize = true;
                snTrip.Top = recordNum.Top;
                snTrip.Left = line.Right + 5;
                AddSection(snTrip);

                //Trip name
                var tripName = new Label();
                tripName.Height = sectionHeight;
                tripName.Font = font;
                tripName.AutoSize = true;
                tripName.Text = i.DeviceName;
                tripName.TextAlign = ContentAlignment.MiddleLeft;
                tripName.Top = snTrip.Bottom;
                tripName.Left = snTrip.Left;
                AddSection(tripName);

                //Status
                recordStatus = ReportDataGenerator.GetIconStatus(i);
                //right-top of status
                var statusShow1T = new Panel();
                // Four 1 px panels draw a 60 × 60 square from x 810 to 870, with its bottom at the
                // name label's bottom. Its Left is non-zero, so no inset is added.
                statusShow1T.Top = tripName.Bottom - 60;
                statusShow1T.Left = 810;
                statusShow1T.Width = 60;
                statusShow1T.Height = 1;
                statusShow1T.BorderStyle = BorderStyle.None;
                statusShow1T.BackColor = Color.Black;
                AddSection(statusShow1T, true);

                //right-bottom
                var statusShow1B = new Panel();
                statusShow1B.Top = tripName.Bottom;
                statusShow1B.Left = 810;
                statusShow1B.Width = 60;
                statusShow1B.Height = 1;
                statusShow1B.BorderStyle = BorderStyle.None;
                statusShow1B.BackColor = Color.Black;
                AddSection(statusShow1B, true);

                //left of status
                var statusShow2L = new Panel();
                statusShow2L.Top = tripName.Bottom - 60;
                statusShow2L.Left = 810;
                statusShow2L.Width = 1;
                statusShow2L.Height = 60;
                statusShow2L.BorderStyle = BorderStyle.None;
                statusShow2L.BackColor = Color.Black;
                AddSection(statusShow2L, true);

                //right of status
                var statusShow2R = new Panel();
                statusShow2R.Top = tripName.Bottom - 60;
                statusShow2R.Left = statusShow1B.Right;
                statusShow2R.Width = 1;
                // Height 61 rather than 60 reaches down to the 1 px bottom edge and closes the
                // lower-right corner.
                statusShow2R.Height = 61;
                statusShow2R.BorderStyle = BorderStyle.None;
                statusShow2R.BackColor = Color.Black;
                AddSection(statusShow2R, true);

                // A cross icon for Alarm and a tick icon for OK; any other status, or a missing
                // image, draws no icon. Top = square bottom − 45 and Left = 910 − 30 − 35 − 40 +
                // 20 = 825, so the 30 px icon sits inside the square, 15 px above its bottom edge.
                if (recordStatus == ReportTitleIconStatus.Alarm && reportCrossSmall != null)
                {
                    var cross = new PictureBox();
                    cross.Height = ReportHeaderHeight;
                    cross.Width = ReportHeaderHeight;
                    cross.Top = statusShow1B.Bottom - cross.Height - 15;
                    cross.Left = PageWidth - cross.Width - 35 - PageHorizonalPadding + 20;
                    cross.SizeMode = PictureBoxSizeMode.StretchImage;
                    cross.Image = reportCrossSmall;
                    AddSection(cross);
                }
                else if (recordStatus == ReportTitleIconStatus.OK && reportOkSmall != null)
                {
                    var ok = new PictureBox();
                    ok.Height = ReportHeaderHeight;
                    ok.Width = ReportHeaderHeight;
                    ok.Top = statusShow1B.Bottom - ok.Height - 15;
                    ok.Left = PageWidth - ok.Width - 35 - PageHorizonalPadding + 20;
                    ok.SizeMode = PictureBoxSizeMode.StretchImage;
                    ok.Image = reportOkSmall;
                    AddSection(ok);
                }

                //info
                var indivualDataSS = new SectionControl(false);
                indivualDataSS.Width = ReportTitleWidth;
                indivualDataSS.Top = statusShow1B.Bottom + 10;
                indivualDataSS.IsBorderShown = false;
                indivualDataSS.DefaultRowHeight = sectionHeight;
                indivualDataSS.Left = PageHorizonalPadding;
                indivualDataSS.IsTopBorderShown = true;
                indivualDataSS.Font = DefaultFont;

                if (i.IsHumidity) //for super
                {
                    indivualDataSS.AddRow(new[]
                        {
                            string.Format(ReportDataGeneratorCompare.Translate("StartTime")+
                                          ":{0}", i.LoggingStart.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator,System.Globalization.CultureInfo.InvariantCulture)),
                            string.Format(ReportDataGeneratorCompare.Translate("Highest")+
                                          ":{0}",DordaRelHelper.SetTempTimeFormat(i.HighestC,GlobalCommon.GlobalProfile.DateTimeFormator,GlobalCommon.GlobalProfile.symbol)),
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Highest")+
                                          ":{0}%",DordaRelHelper.SetTempTimeFormat(i.HighestH,GlobalCommon.GlobalProfile.DateTimeFormator,GlobalCommon.GlobalProfile.symbol))
                        });
                    indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","StopTime")+
                                          ": {0}", i.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator,System.Globalization.CultureInfo.InvariantCulture)),
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Lowest")+
                                          ":{0}",DordaRelHelper.SetTempTimeFormat(i.LowestC,GlobalCommon.GlobalProfile.DateTimeFormator,GlobalCommon.GlobalProfile.symbol)),
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Lowest")+
                                          ":{0}%",DordaRelHelper.SetTempTimeFormat(i.LowestH,GlobalCommon.GlobalProfile.DateTimeFormator,GlobalCommon.GlobalProfile.symbol))

                        });
                    indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","DataPoints")+
                                          ":{0}", i.CH1DataPoints),
                            //Average ch1
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Average")+
                                          ":{0}°{1}",DordaRelHelper.SetSymbol(i.AverageC,false,GlobalCommon.GlobalProfile.symbol),i.TempUnit),
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Average")+
                                          ":{0}%",DordaRelHelper.SetSymbol(i.AverageH,true,GlobalCommon.GlobalProfile.symbol))
                        });
                    // Only RunMode 1 adds an MKT cell. Any other mode leaves that cell empty.
                    if (i.RunMode == 1)
                        indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","TripLength")+
                                          ":{0}", i.TripLength),
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","MKT")+
                                          ":{0}°{1}",DordaRelHelper.SetSymbol(i.MKT, false, GlobalCommon.GlobalProfile.symbol),i.TempUnit),
                            string.Empty
                        });
                    else
                        indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","TripLength")+
                                          ":{0}", i.TripLength),
                            string.Empty,
                            string.Empty
                        });
                }
                else //for temp only
                {
                    indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","StartTime")+
                                          ":{0}", i.LoggingStart.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator,System.Globalization.CultureInfo.InvariantCulture)),
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Highest")+
                                          ":{0}",DordaRelHelper.SetTempTimeFormat(i.HighestC,GlobalCommon.GlobalProfile.DateTimeFormator,GlobalCommon.GlobalProfile.symbol)),
                            string.Empty
                        });
                    indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","StopTime")+
                                          ": {0}", i.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator,System.Globalization.CultureInfo.InvariantCulture)),
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Lowest")+
                                          ":{0}",DordaRelHelper.SetTempTimeFormat(i.LowestC,GlobalCommon.GlobalProfile.DateTimeFormator,GlobalCommon.GlobalProfile.symbol)),
                            string.Empty
                        });
                    indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","DataPoints")+
                                          ":{0}", i.CH1DataPoints),
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Average")+
                                          ":{0}°{1}",DordaRelHelper.SetSymbol(i.AverageC,false,GlobalCommon.GlobalProfile.symbol),i.TempUnit),
                            string.Empty
                        });
                    if (i.RunMode == 1)
                        indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","TripLength")+
                                          ":{0}", i.TripLength),
                             string.Format(Localization.ThemResExt.GetThemeRes("Comparison","MKT")+
                                          ":{0}°{1}",DordaRelHelper.SetSymbol(i.MKT, false, GlobalCommon.GlobalProfile.symbol),i.TempUnit),
                            string.Empty
                        });
                    else
                        indivualDataSS.AddRow(new[]
                        {
                            string.Format(Localization.ThemResExt.GetThemeRes("Comparison","TripLength")+
                                          ":{0}", i.TripLength),
                            string.Empty,
                            string.Empty
                        });
                }

                // Three equal columns (0.33 each, total 0.99).
                indivualDataSS.InitializeLayout(new float[] { (float)0.33, (float)0.33, (float)0.33 });

                // The table skips the page-break check. The limit of seven blocks per page is what
                // keeps blocks off the footer band.
                AddSection(indivualDataSS, true);

                // Every seventh record closes the page. No new page follows the last record, so no
                // empty trailing page is created.
                if (recordNumber % 7 == 0)
                {
                    GenerateReportFooter();
                    CreateReportHeader();
                    if (recordNumber != devicelist.Count)
                        AddNewPage();
                }
                else if (recordNumber == devicelist.Count)
                {
                    // The last record on a part-filled page also closes that page, so it gets a
                    // footer and header.
                    GenerateReportFooter();
                    CreateReportHeader();
                }

                recordNumber++;
            }
        }

        /// <summary>
        /// Draws a 960 × 300 temperature graph for all devices, then a humidity graph if any device
        /// records humidity. It then closes the current page. A null device list returns before
        /// anything is drawn, including the footer.
        /// </summary>
        protected void GenerateDataGraph()
        {
            if (devicelist == null)
            {
                return;
            }

            var humidity = devicelist.Any(q => q.IsHumidity);

            var markList = new List<MarkList>();
            var graph = new TempCentre.DeviceManage.GraphHelper.Graph();
            graph.XAxisType = GraphHelper.XAxis.XAxisType.Date;
            graph.IsShowElpasedTime = true;

            graph.IsShowHumidity = false;
            graph.IsShowIdealRange = false;
            graph.IsShowLimitLine = true;
            graph.IsShowLimitLineLabel = false;
            graph.IsShowMarkers = false;

            graph.IsShowTemperature = true;

            // An empty mark list is passed, so the graph carries no marks.
            var imgBytes = graph.NewGenerateImage(960, 300, markList, devicelist.ToArray());

            if (imgBytes != null)
            {
                Image img = new Bitmap(new MemoryStream(imgBytes));
                PictureBox graphPictureBox = new PictureBox();
                graphPictureBox.Width = 960;
                graphPictureBox.Height = 300;
                graphPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                graphPictureBox.Image = img;
                graphPictureBox.Margin = new System.Windows.Forms.Padding(0);
                // Left −60 becomes −20 after AddControl's inset, so the 960 px picture extends
                // past both edges of the 910 px page. Graphs skip the page-break check and stack
                // using the cursor.
                graphPictureBox.Top = currentSectionTop + 20;
                graphPictureBox.Left = -60 ;
                AddControl(graphPictureBox, true);
            }

            //for humidity
            if(devicelist.ToArray().Any(q => q.IsHumidity))
            {
                // The same Graph instance is reused with its flags swapped, so this second image
                // shows humidity only.
                graph.IsShowHumidity = true;
                graph.IsShowTemperature = false;
                var imgBytes2 = graph.NewGenerateImage(960, 300, markList, devicelist.ToArray());
                if (imgBytes2 != null)
                {
                    Image img = new Bitmap(new MemoryStream(imgBytes2));
                    PictureBox graphPictureBox = new PictureBox();
                    graphPictureBox.Width = 960;
                    graphPictureBox.Height = 300;
                    graphPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                    graphPictureBox.Image = img;
                    graphPictureBox.Margin = new System.Windows.Forms.Padding(0);
                    graphPictureBox.Top = currentSectionTop + 20;
                    graphPictureBox.Left = -60;
                    AddControl(graphPictureBox, true);
                }
            }
            // Closes the first page. GenerateIndiviualDataRecord opens the next page itself.
            GenerateReportFooter();
            CreateReportHeader();

        }

        /// <summary>
        /// Two boxes side by side at the same Top, 75 px below the cursor. The left box shows
        /// overall alarm figures (channel argument 0), and the right one has temperature and
        /// humidity columns (arguments 1 and 2).
        /// </summary>
        protected void GenerateOverallAlarms()
        {
            var overallAlarm_ss = new SectionControl(false);
            var sectionHeight = 20;
            overallAlarm_ss.Width = 266;
            overallAlarm_ss.Top = currentSectionTop + FooterHeight;
            overallAlarm_ss.IsBorderShown = false;
            overallAlarm_ss.DefaultRowHeight = sectionHeight;
            overallAlarm_ss.Left = PageHorizonalPadding;
            overallAlarm_ss.IsTopBorderShown = true;
            overallAlarm_ss.Font = DefaultFont;
            overallAlarm_ss.SetSectionTitle(new[]{
                Localization.ThemResExt.GetThemeRes("Comparison","OverallAlarms").ToString()
            });

            // Counts devices whose AlarmStatus is exactly "Alarm" against all devices; for
            // example, "3/8".
            overallAlarm_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Alarm")
                +":{0}/{1}",devicelist.Count(P=>P.AlarmStatus=="Alarm"),devicelist.Count)
            });

            overallAlarm_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","FirstTriggered")+": {0}" ,ReportDataGeneratorCompare.GetFirstTriggered(devicelist, 0))
            });

            overallAlarm_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","ViolationTime")+":  {0}",ReportDataGeneratorCompare.ViolationTime(devicelist, 0))
            });

            overallAlarm_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","ViaolationEvents")+ ":  {0}",ReportDataGeneratorCompare.ViaolationEvents(devicelist, 0))
            });

            overallAlarm_ss.InitializeLayout(new[] { (float)1 });
            // The footer flag skips the page-break check, so the box is not moved to a new page.
            AddSection(overallAlarm_ss, true);

            var overallAlarmTR_ss = new SectionControl(false);
            overallAlarmTR_ss.Width = 543;
            overallAlarmTR_ss.Top = overallAlarm_ss.Top;
            overallAlarmTR_ss.IsBorderShown = false;
            overallAlarmTR_ss.DefaultRowHeight = sectionHeight;
            // Left = 40 + 266 + 10 = 316, so the 543 px box spans x 316 to 859.
            overallAlarmTR_ss.Left = overallAlarm_ss.Left + overallAlarm_ss.Width + 10;
            overallAlarmTR_ss.IsTopBorderShown = true;
            overallAlarmTR_ss.Font = DefaultFont;
            overallAlarmTR_ss.SetSectionTitle(new[] {
                Localization.ThemResExt.GetThemeRes("Comparison","TemperatureAlarms").ToString(), Localization.ThemResExt.GetThemeRes("Comparison","RelativeHumidityAlarms").ToString()
            });

            // The humidity column's denominator counts only humidity-capable devices.
            overallAlarmTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Alarm")+":  {0}/{1}",ReportDataGeneratorCompare.AlarmCount(devicelist, 1),devicelist.Count),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Alarm")+
                              ":  {0}/{1}",ReportDataGeneratorCompare.AlarmCount(devicelist, 2),devicelist.Count(P=>P.IsHumidity))
            });

            overallAlarmTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","FirstTriggered")+": {0}" ,ReportDataGeneratorCompare.GetFirstTriggered(devicelist, 1)),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","FirstTriggered")+": {0}",ReportDataGeneratorCompare.GetFirstTriggered(devicelist, 2))
            });

            overallAlarmTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","ViolationTime")+":  {0}",ReportDataGeneratorCompare.ViolationTime(devicelist, 1)),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","ViolationTime")+": {0}",ReportDataGeneratorCompare.ViolationTime(devicelist, 2))
            });

            overallAlarmTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","ViaolationEvents")+ ": {0}",ReportDataGeneratorCompare.ViaolationEvents(devicelist, 1)),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","ViaolationEvents")+": {0}",ReportDataGeneratorCompare.ViaolationEvents(devicelist, 2))
            });

            overallAlarmTR_ss.InitializeLayout(new float[] { 0.5f, 0.5f });

            // The cursor ends at the right box's bottom, so later content is positioned only
            // against the right column's height.
            AddSection(overallAlarmTR_ss, true);

        }

        /// <summary>
        /// Same two-box layout as the alarms, starting 10 px above the cursor. Min, Max and
        /// devicelist[0] need at least one device; on an empty list, Min throws
        /// InvalidOperationException.
        /// </summary>
        protected void GenerateOverallSummary()
        {
            var overallSummarySS = new SectionControl(false);
            var sectionHeight = 20;

            overallSummarySS.Width = 266;
            overallSummarySS.Top = currentSectionTop - 10;
            overallSummarySS.IsBorderShown = false;
            overallSummarySS.DefaultRowHeight = sectionHeight;
            overallSummarySS.Left = PageHorizonalPadding;
            overallSummarySS.IsTopBorderShown = true;
            overallSummarySS.Font = DefaultFont;
            overallSummarySS.SetSectionTitle(new[] {
                Localization.ThemResExt.GetThemeRes("Comparison","OverallSummary").ToString()
            });

            overallSummarySS.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","NumberofRecords")+": {0}",devicelist.Count)
            });

            // The summary spans from the earliest start of any device to the latest end of any
            // device.
            overallSummarySS.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","StartFrom")+": {0}",devicelist.Min(p=>p.LoggingStart).ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator))
            });

            overallSummarySS.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Endat")+": {0}" ,devicelist.Max(p=>p.LoggingEnd).ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator))
            });

            // The left box and the temperature column both call GetTotalTime with argument 0. The
            // humidity column uses argument 1.
            overallSummarySS.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","TotalTime")+": {0}" , ReportDataGeneratorCompare.GetTotalTime(devicelist, 0))
            });

            overallSummarySS.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","TotalDataPoints")+":{0}",devicelist.Sum(P=>P.CH1DataPoints))
            });

            overallSummarySS.InitializeLayout(new float[] { (float)1 });

            AddSection(overallSummarySS, true);

            //ss right part start
            var overallSummaryTR_ss = new SectionControl(false);
            overallSummaryTR_ss.Width = 543;
            overallSummaryTR_ss.Top = overallSummarySS.Top;
            overallSummaryTR_ss.IsBorderShown = false;
            overallSummaryTR_ss.DefaultRowHeight = sectionHeight;
            overallSummaryTR_ss.Left = overallSummarySS.Left + overallSummarySS.Width + 10;
            overallSummaryTR_ss.IsTopBorderShown = true;
            overallSummaryTR_ss.Font = DefaultFont;
            overallSummaryTR_ss.SetSectionTitle(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","TemperatureRecord")+"({0})",devicelist.Count),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","RelativeHumidityRecord")+"({0})",devicelist.Count(P=>P.IsHumidity))
            });

            overallSummaryTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","DurationTime")+":  {0}" ,ReportDataGeneratorCompare.GetTotalTime(devicelist, 0)),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","DurationTime")+":  {0}" , ReportDataGeneratorCompare.GetTotalTime(devicelist, 1))
            });

            overallSummaryTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","DataPoints")+":  {0}",devicelist.Sum(P=>P.CH1DataPoints)),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","DataPoints")+":  {0}",ReportDataGeneratorCompare.GetHumidityDataPoints(devicelist))
            });

            overallSummaryTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Highest")+":  {0}",ReportDataGeneratorCompare.MaxMinData(devicelist, true,false)),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Highest")+":  {0}",ReportDataGeneratorCompare.MaxMinData(devicelist, true,true))
            });

            // The following average row is a plain mean of each device's own average, not weighted
            // by data points. Averages of 20.0 and 24.6 give 22.3. The decimal point is replaced
            // by the profile's symbol, and the unit comes from the first device. The humidity cell
            // stays empty when no device records humidity.
            overallSummaryTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Lowest")+": {0}",ReportDataGeneratorCompare.MaxMinData(devicelist, false,false)),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Lowest")+": {0}",ReportDataGeneratorCompare.MaxMinData(devicelist, false,true))
            });
            //Average overall here
            overallSummaryTR_ss.AddRow(new[] {
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Average")+":{0}°{1}",devicelist.Average(P=>Convert.ToDecimal(P.AverageC)).ToString("0.0").Replace(".",GlobalCommon.GlobalProfile.symbol),devicelist[0].TempUnit),
                string.Format(Localization.ThemResExt.GetThemeRes("Comparison","Average")+":{0}",devicelist.Count(P=>P.IsHumidity)==0?string.Empty:devicelist.Where(P=>P.IsHumidity).ToList().Average(P=>Convert.ToDecimal(P.AverageH)).ToString("0.0").Replace(".",GlobalCommon.GlobalProfile.symbol)+"%")
            });
            overallSummaryTR_ss.InitializeLayout(new float[] { 0.5f, 0.5f });

            // As with the alarms, the cursor ends at the right box's bottom.
            AddSection(overallSummaryTR_ss, true);
        }

        /// <summary>
        /// First wires every page's child controls through InitSubControllEvent, whether or not an
        /// editor exists. Then it applies the editor's annotation groups by page index. Groups
        /// beyond the page count are dropped, and empty groups are skipped.
        /// </summary>
        protected void GenerateAnnotations()
        {
            var pages = documentPages;
            foreach (var pagePanelControl in pages)
            {
                pagePanelControl.InitSubControllEvent(pagePanelControl.Controls);
                
            }

            if (ReEditor == null)
                return;
            if (ReEditor.Annot == null)
                return;
            List<List<AnnotationsMark>> reportmarks = AnnotationsMark.GetPeportmarks(ReEditor.Annot);
            if (reportmarks != null && reportmarks.Count > 0)
            {
                for (int i = 0; i < reportmarks.Count; i++)
                {
                    // Guards against annotation groups for pages this report does not have.
                    if (pages.Count > i)
                    {
                        PagePanelControl pagePanelControl = pages[i];
                        var marks = reportmarks[i];
                        if (marks != null && marks.Count > 0)
                        {
                            pagePanelControl.AddAnnotMark(marks);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after layout, when pageCount is final. Each footer gets a powered-by row and a row
        /// with a site text and the page label; for example, the footer on page 2 of a 5-page
        /// report reads "2 / 5".
        /// </summary>
        protected void OnGenerateFinished()
        {
            string strPage = string.Empty;
            int index = 0;

            foreach (var footerSection in footerSections)
            {
                strPage = string.Format("{0} / {1}", footerSection.PageNumber.ToString(), pageCount.ToString());
                footerSection.FooterSectionControl.AddRow(new string[] { ReportConstString.PoweredBy, string.Empty, string.Empty });
                footerSection.FooterSectionControl.AddRow(new string[] { "www.logger-vendor.example", string.Empty, Localization.ThemResExt.GetThemeRes("Comparison", "Page") + ":" + strPage });
                // Same 0.45 / 0.3 / 0.25 split as the headers, so the page label sits in the
                // right-hand column.
                footerSection.FooterSectionControl.InitializeLayout(new float[] { (float)0.45, (float)0.3, (float)0.25 });

                index++;
            }
        }

        //Main function
        public bool GenerateReport()
        {
            // The call order matters. The title sets the cursor used by the summary, and the
            // alarms are placed below the summary. The graph closes the first page, and the
            // records open their own pages. Footer text must wait until every page exists, and
            // annotations come last, so the wiring covers all controls, including the footer rows.
            var result = true;

            #region generate report data section
            GenerateReportTitle();
            GenerateOverallSummary();
            GenerateOverallAlarms();
            GenerateDataGraph();
            GenerateIndiviualDataRecord();
            OnGenerateFinished();
            GenerateAnnotations();  //Annotations on page
            #endregion

            // adjust all pages' left
            var docPanelWidth = documentPanel.Width;
            // Centres each page as (panel width − 910) / 2. Unlike the SizeChanged handler, this
            // does not clamp to 0, so an 800 px panel gives Left −55.
            foreach (Control control in documentPanel.Controls)
            {
                if (control.Tag != null && PagePanelTag.Equals(control.Tag.ToString(), StringComparison.Ordinal))
                {
                    control.Left = (docPanelWidth - control.Width) / 2;
                }
            }

            documentPanel.ResumeLayout();

            return result;
        }
    }
}
