/*
 * Builds the on-screen report of one logger record as a stack of fixed-size page panels inside a
 * host panel, with each section a WinForms control. GenerateReport calls the section builders in
 * page order, and each builder hands its control to AddSection. AddSection stacks the control
 * under the previous one; when the control would reach the footer band, it closes the page by
 * adding that page's footer and header, then opens a new page. Footers are created empty and kept
 * in footerSections, and OnGenerateFinished fills them once pageCount is final; the stored marks
 * are then attached to their pages. The title and comments boxes are the only editable parts:
 * comment edits are copied to the view model, and the title is held to what fits on one line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElroTia;
using DordaRelCommon;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.ViewModels;
using TempCentre.Model;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Lays out the on-screen report of a single record (Parts/Report), the counterpart of
    /// ReportEditorExporterCompare: pages of 910 × 1280 px in the document panel, each with the
    /// report number and logo at the top and a footer, holding the title (editable, tbReportTitle),
    /// the trip, device and logging summary, the alarms, the graph, the comments (editable,
    /// tbReportComment), the signatures, the events and, when IsDatalist, the readings. The graphic
    /// marks stored in the report editor data are put back on their pages.
    /// </summary>
    public partial class ReportEditorExporter : IReportExportService
    {
        /// <summary>
        /// The host panel that receives the pages; the constructor clears it and follows its
        /// SizeChanged event to keep the pages centred.
        /// </summary>
        public Panel documentPanel;
        /// <summary>
        /// The page that AddSection and AddControl write to; AddNewPage replaces it, so new
        /// controls always land on the newest page.
        /// </summary>
        private Panel currentPagePanel;
        #region Constants
        /// <summary>
        /// Width of the title box and of each footer: the page width minus two 40 px side paddings
        /// (910 − 2 × 40 = 830).
        /// </summary>
        private const int ReportTitleWidth = 830;
        private const int ReportTitleHeight = 25;
        private const int PageWidth = 910;
        /// <summary>
        /// Together with FooterHeight this sets where a page breaks: a control whose bottom reaches
        /// 1280 − 75 = 1205 moves to the next page.
        /// </summary>
        private const int PageHeight = 1280;
        /// <summary>
        /// Where the first section of each page starts; AddNewPage resets currentSectionTop to this
        /// value.
        /// </summary>
        private const int PageTopPadding = 50;
        private const int PageHorizonalPadding = 40;
        private const int FooterHeight = 75;
        /// <summary>
        /// Top of the header row and logo, and also the side of the status icon and the gap below
        /// the time-zone box.
        /// </summary>
        private const int ReportHeaderHeight = 30;
        private const int DefaultSectionWidth = 830;
        /// <summary>
        /// Marks the page panels among the host panel's controls, so resizing and centring move
        /// only the pages.
        /// </summary>
        private const string PagePanelTag = "Page_Panel_Tag";
        /// <summary>Readings per row of the data list, and rows per section of it.</summary>
        private const int DataListColumns = 3;
        /// <summary>
        /// With three readings per row this gives 120 readings per section.
        /// </summary>
        private const int DataListRowsPerSection = 40;
        #endregion

        #region Variables
        /// <summary>
        /// Kept in creation order, so index i is page i + 1; GenerateAnnotations matches mark list
        /// i to this index.
        /// </summary>
        private IList<PagePanelControl> documentPages = new List<PagePanelControl>();
        private IList<FooterSection> footerSections = new List<FooterSection>();
        /// <summary>
        /// Bottom, in page pixels, of the last control placed in the flow; a section with Top 0 is
        /// put sectionMargin below it.
        /// </summary>
        private int currentSectionTop = 0;
        /// <summary>
        /// Pages made so far: the current page's number while building, and the total once
        /// GenerateReport has run.
        /// </summary>
        private int pageCount = 0;
        private int sectionMargin = 10;
        /// <summary>
        /// Left of every page. The resize handler recomputes it, and AddNewPage uses it for pages
        /// added later.
        /// </summary>
        private int panelLeft = 0;
        /// <summary>
        /// The last title text that fitted on one line, trimmed at the end; the title handler
        /// restores it when an edit is too wide.
        /// </summary>
        private string originalTitleString = string.Empty;

        /// <summary>
        /// Sizes are in pixels, matching the pixel coordinates of the page layout.
        /// </summary>
        private static readonly Font ReportTitleFont = new Font("Arial", 18, FontStyle.Bold, GraphicsUnit.Pixel);
        private static readonly Font DefaultFont = new Font("Arial", 12, GraphicsUnit.Pixel);
        private static readonly Font SectionTitleFont = new Font("Arial", 13, FontStyle.Bold, GraphicsUnit.Pixel);

        /// <summary>
        /// Title icons for a record in alarm (cross) and one without alarm (tick), chosen in
        /// GenerateReportTitle.
        /// </summary>
        protected Image reportCrossSmall = Properties.Resources.Report_cross;
        protected Image reportOkSmall = Properties.Resources.Report_ok;

        protected ISuperDevice device;
        /// <summary>The signatures shown on the report.</summary>
        protected IList<DigitalSignature> signatureList;
        /// <summary>
        /// May be null; then alarms and events are left out, the graph gets no marks and comment
        /// edits are not passed on.
        /// </summary>
        private RightdataViewModel viewModel;
        private string _ReportName;

        /// <summary>
        /// Created in the constructor, but sized and placed only by GenerateReportTitle and
        /// GenerateComments.
        /// </summary>
        TextBox tbReportTitle;
        TextBox tbReportComment;
        #endregion

        /// <summary>
        /// Shows the readings (the data list) at the end of the report.
        /// </summary>
        public bool IsDatalist { get; set; }
        /// <summary>
        /// Not used by the on-screen report, which shows the signatures given to the constructor.
        /// </summary>
        public IList<DigitalSignature> SignatureList { get; set; }
        /// <summary>
        /// The stored report editor data: its graphic marks are put back on the pages.
        /// </summary>
        public ReportEditor ReEditor { get; set; }
        public string Title { get; set; }
        public string CurrentComment { get; set; }

        /// <summary>
        /// The number the pages show, made on first read from the local time ("JR" +
        /// "yyMMddHHmmss").
        /// </summary>
        public string ReportName
        {
            get
            {
                // The first read fixes the number, so headers built at different times all show
                // the same one; the format adds twelve digits, two each for year, month, day,
                // hour, minute and second.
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
        /// Clears the document panel and starts the first page. The title and comments given here
        /// fill the two editable boxes; the record screen's view model gives the marks of the
        /// graph, the alarm rows and the events, and follows the edits of the comments. Call
        /// GenerateReport once.
        /// </summary>
        public ReportEditorExporter(ISuperDevice device, List<DigitalSignature> signatures, Panel documentPanel, string title, string comments,
            ReportEditor editor, RightdataViewModel viewModel, bool isDatalist)
        {
            this.device = device;
            this.signatureList = signatures;
            this.documentPanel = documentPanel;
            this.viewModel = viewModel;
            ReEditor = editor;
            IsDatalist = isDatalist;
            Title = title;
            CurrentComment = comments;

            // Both boxes get their initial text before their TextChanged handlers are attached, so
            // these assignments neither write the view model nor measure the title.
            tbReportTitle = new TextBox();
            tbReportTitle.Name = "tbReportTitle";
            tbReportTitle.Text = title;

            tbReportComment = new TextBox();
            tbReportComment.Name = "tbReportComment";
            tbReportComment.Multiline = true;
            tbReportComment.Text = comments;

            // Pages are placed at panelLeft, which stays 0 until the host panel is first resized.
            documentPanel.SizeChanged += new EventHandler(documentPanel_SizeChanged);
            // Removes whatever the host panel already holds, so the document starts empty.
            documentPanel.Controls.Clear();
            // Page one must exist before any section is added, because AddSection writes to
            // currentPagePanel.
            AddNewPage();

            // From here on, every change to the boxes' text runs the handlers, including the
            // assignments in GenerateReportTitle.
            tbReportTitle.TextChanged += new EventHandler(tbReportTitle_TextChanged);
            tbReportComment.TextChanged += new EventHandler(tbReportComment_TextChanged);
            InitController();
        }

        private void InitController()
        {
            // When GlobalCommon.GetUserRight returns false for right "2", both boxes are disabled:
            // their texts still show but cannot be edited.
            var reportedit = "2";
            if (!GlobalCommon.GetUserRight(reportedit))
            {
                tbReportComment.Enabled = false;
                tbReportTitle.Enabled = false;
            }
        }

        #region Pages
        private void AddNewPage()
        {
            var newPage = new PagePanelControl();
            newPage.Tag = PagePanelTag;
            newPage.Width = PageWidth;
            newPage.Height = PageHeight;
            newPage.BackColor = Color.White;
            // Pages are stacked downward with a 20 px gap: page n (counting from 0) gets Top n ×
            // 1300, so the third page sits at 2600; the first keeps Top 0.
            if (documentPages.Count > 0)
            {
                newPage.Top = documentPages.Count * (PageHeight + 20);
            }
            newPage.Left = panelLeft;
            newPage.BorderStyle = BorderStyle.FixedSingle;

            documentPanel.Controls.Add(newPage);
            documentPages.Add(newPage);
            currentPagePanel = newPage;
            // Each new page starts its sections at PageTopPadding, below the header that is drawn
            // when the page closes.
            currentSectionTop = PageTopPadding;
            // Incremented after the page is added, so pageCount equals the new page's number,
            // which GenerateReportFooter records.
            pageCount++;
        }

        void documentPanel_SizeChanged(object sender, EventArgs e)
        {
            // Centres the pages when the panel is wider than one page: a 1110 px panel gives Left
            // (1110 − 910) / 2 = 100, and a narrower panel gives 0.
            documentPanel.SuspendLayout();
            if (documentPanel.Width > PageWidth)
                panelLeft = (documentPanel.Width - PageWidth) / 2;
            else
                panelLeft = 0;

            foreach (Control control in documentPanel.Controls)
            {
                // Only tagged page panels move; any other control in the host panel keeps its
                // place.
                if (control.Tag != null && PagePanelTag.Equals(control.Tag.ToString(), StringComparison.Ordinal))
                {
                    control.Left = panelLeft;
                }
            }
            documentPanel.ResumeLayout();
        }

        private void AddSection(Control control)
        {
            AddSection(control, false);
        }

        /// <summary>
        /// As in ReportEditorExporterCompare: Top 0 places the control under the previous one, a
        /// control reaching the footer band starts a new page (unless isFooter), Left 0 becomes the
        /// page padding.
        /// </summary>
        private void AddSection(Control control, bool isFooter)
        {
            // Top 0 means "not yet placed": the control goes sectionMargin (10 px) below the last
            // placed control. A control with a preset Top keeps it.
            if (control.Top == 0)
            {
                control.Top = currentSectionTop;
                control.Top += sectionMargin;
            }

            // Example: with currentSectionTop at 1100, a 120 px section gets Bottom 1230 ≥ 1205,
            // so the page closes and the section moves to Top 50 on a new page. Header parts and
            // footers pass isFooter, so they never start a break themselves.
            if (control.Bottom >= PageHeight - FooterHeight && !isFooter)
            {
                // The footer and header must be added while currentPagePanel is still the closing
                // page, before AddNewPage switches it.
                GenerateReportFooter();
                CreateReportHeader();
                AddNewPage();
                // The control moves to the new page's top without sectionMargin.
                control.Top = PageTopPadding;
            }

            // Left 0 gets the 40 px padding; a control that set its own Left keeps it.
            if (control.Left == 0)
            {
                control.Left += PageHorizonalPadding;
            }

            currentPagePanel.Controls.Add(control);
            // The next Top-0 section stacks under this control's bottom.
            currentSectionTop = control.Bottom;
        }

        private void AddControl(Control control, bool stepTop = true)
        {
            // Unlike AddSection, this always adds the padding, so callers give Left relative to
            // the padding; it also never checks for a page break.
            control.Left += PageHorizonalPadding;
            currentPagePanel.Controls.Add(control);
            // With stepTop false the control sits beside the flow, as the status icon does, and
            // does not push the next section down.
            if (stepTop)
                currentSectionTop = control.Bottom;
        }

        /// <summary>
        /// The report number at the top left and the profile's logo at the top right of the
        /// current page (scaled down to fit 115 × 30 px).
        /// </summary>
        private void CreateReportHeader()
        {
            // The header row sits at Top 30, above the first section at 50. It is added as
            // isFooter, so it never breaks the page it belongs to.
            var title = new SectionControl(false);
            title.Width = 260;
            title.Top = ReportHeaderHeight;
            title.IsBorderShown = false;
            title.DefaultRowHeight = 12;
            title.Left = PageHorizonalPadding;
            title.Font = DefaultFont;
            title.IsHeaderSection = true;
            // Translate can return null, hence the English fallback.
            title.AddRow(new string[] { (ReportDataGenerator.Translate("ReportNumber") ?? "Report Number") + ": " + ReportName, string.Empty, string.Empty });
            title.InitializeLayout(new[] { (float)0.45, (float)0.3, (float)0.25 });
            AddSection(title, true);

            // The logo is optional; when the profile holds no bytes, the header shows only the
            // report number.
            byte[] imagebyte = GlobalCommon.GlobalProfile.Logo;
            if (imagebyte != null)
            {
                // The stream stays open because a Bitmap read from a stream needs it for the
                // image's lifetime.
                Image logo = new Bitmap(new MemoryStream(imagebyte));
                // Scales by the smaller of the two ratios to keep the aspect: 230 × 60 gives
                // min(0.5, 0.5) and becomes 115 × 30, while 300 × 30 gives 0.383 and becomes 115 ×
                // 12. Smaller logos keep their size.
                if (logo.Width > 115 || logo.Height > ReportHeaderHeight)
                {
                    double ratio = Math.Min(115.0 / logo.Width, (double)ReportHeaderHeight / logo.Height);
                    logo = DordaRelCommon.Common.KiResizeImage(logo, (int)Math.Ceiling(logo.Width * ratio), (int)Math.Ceiling(logo.Height * ratio));
                }
                PictureBox logoPictureBox = new PictureBox();
                logoPictureBox.Width = logo.Width;
                logoPictureBox.Height = logo.Height;
                logoPictureBox.Image = logo;
                logoPictureBox.Margin = new Padding(0);
                logoPictureBox.Top = ReportHeaderHeight;
                // After AddControl adds 40 px, the logo's right edge ends 43 px from the page's
                // right edge (910 − 35 − 8 = 867).
                logoPictureBox.Left = PageWidth - logoPictureBox.Width - 35 - PageHorizonalPadding - 8;
                AddControl(logoPictureBox, true);
            }
        }

        /// <summary>
        /// An empty footer on the current page; OnGenerateFinished fills it once the page count is
        /// known.
        /// </summary>
        protected void GenerateReportFooter()
        {
            SectionControl footer = new SectionControl(false);
            footer.Width = ReportTitleWidth;
            // Placed at the top of the footer band, 1205 px; AddSection turns its Left 0 into 40.
            footer.Top = PageHeight - FooterHeight;
            footer.IsBorderShown = false;
            footer.DefaultRowHeight = 12;
            footer.IsFootSection = true;
            // pageCount is the current page's number here, so each footer records the page it sits
            // on.
            footerSections.Add(new FooterSection() { FooterSectionControl = footer, PageNumber = pageCount });
            AddSection(footer, true);
        }

        protected void OnGenerateFinished()
        {
            // Runs after the last footer is made, so pageCount is the total: with 3 pages the
            // footers read "1 / 3", "2 / 3" and "3 / 3".
            foreach (var footerSection in footerSections)
            {
                string strPage = string.Format("{0} / {1}", footerSection.PageNumber, pageCount);
                // Row one holds the record's LoggerRead text; row two holds the "Powered by" text
                // and the page label.
                footerSection.FooterSectionControl.AddRow(new string[] { device.LoggerRead, string.Empty, string.Empty });
                footerSection.FooterSectionControl.AddRow(new string[] { ReportConstString.PoweredBy, string.Empty, (ReportDataGenerator.Translate("Page") ?? "Page") + ": " + strPage });
                // The three column widths match the header row's, so footer and header columns
                // line up.
                footerSection.FooterSectionControl.InitializeLayout(new float[] { (float)0.45, (float)0.3, (float)0.25 });
            }
        }

        /// <summary>
        /// Mark list i of the stored report editor data goes on page i.
        /// </summary>
        protected void GenerateAnnotations()
        {
            foreach (var pagePanelControl in documentPages)
            {
                // Runs for every page, even when no marks are stored.
                pagePanelControl.InitSubControllEvent(pagePanelControl.Controls);
            }
            if (ReEditor == null || ReEditor.Annot == null)
                return;
            List<List<AnnotationsMark>> reportmarks = AnnotationsMark.GetPeportmarks(ReEditor.Annot);
            if (reportmarks == null)
                return;
            // Stops at the shorter of the two lists: mark lists past the last page are dropped,
            // and null or empty lists are skipped.
            for (int i = 0; i < reportmarks.Count && i < documentPages.Count; i++)
            {
                if (reportmarks[i] != null && reportmarks[i].Count > 0)
                    documentPages[i].AddAnnotMark(reportmarks[i]);
            }
        }
        #endregion

        #region Editable boxes
        /// <summary>
        /// Keeps the title on one line, as ReportEditorExporterCompare does.
        /// </summary>
        private void tbReportTitle_TextChanged(object sender, EventArgs e)
        {
            var tb = sender as TextBox;
            if (tb == null)
                return;
            // Trailing spaces are not measured, so a title may end in spaces without using up
            // width.
            var testString = tb.Text.TrimEnd();
            using (Graphics screenGraphics = tb.CreateGraphics())
            {
                var testWidth = Math.Ceiling(screenGraphics.MeasureString(testString, tb.Font).Width);
                // A title wider than the client width minus 4 px is refused. Restoring the last
                // fitting text runs this handler again; that text fits and is stored again, and
                // the caret goes to the end.
                if (testWidth > tb.ClientSize.Width - 4)
                {
                    tb.Text = originalTitleString;
                    tb.SelectionStart = tb.Text.Length;
                }
                else
                {
                    // Stored trimmed, so a later restore drops any trailing spaces.
                    originalTitleString = testString;
                }
            }
        }

        /// <summary>
        /// The record screen's comments box follows the report's.
        /// </summary>
        private void tbReportComment_TextChanged(object sender, EventArgs e)
        {
            // Writes only when the texts differ, so equal text does not re-set the view model's
            // property.
            if (viewModel != null && viewModel.strComments != tbReportComment.Text)
                viewModel.strComments = tbReportComment.Text;
        }
        #endregion

        #region Sections
        /// <summary>
        /// Default section: the full 830 px width at the 40 px padding, with a top border; Top
        /// stays 0, so AddSection stacks it.
        /// </summary>
        private SectionControl NewSection(int rowHeight)
        {
            var section = new SectionControl(false);
            section.Width = DefaultSectionWidth;
            section.Left = PageHorizonalPadding;
            section.DefaultRowHeight = rowHeight;
            section.IsTopBorderShown = true;
            section.Font = DefaultFont;
            return section;
        }

        private static string Text(string key, string fallback)
        {
            // Unlike Translate, this never returns null: a key missing from the "Report" group
            // gives the English fallback.
            return ReportDataGenerator.ThemeText("Report", key, fallback);
        }

        private static string Time(DateTime utc)
        {
            // Treats the value as UTC and converts it to the computer's zone, the one the
            // time-zone box names. ToLocalTime treats kind Unspecified as UTC and returns kind
            // Local unchanged.
            return utc.ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator);
        }

        /// <summary>
        /// The time zone, the record's alarm state (a cross or a tick), and the title box.
        /// </summary>
        protected void GenerateReportTitle()
        {
            var zone = new SectionControl(false);
            // The box fits the zone text plus 8 px: a 70 px measurement gives a 78 px box.
            zone.Width = ReportDataGenerator.GetFontWidth(zone.CreateGraphics(), DefaultFont, ReportDataGenerator.GetLocalTimeZoneString()) + 8;
            zone.Top = PageTopPadding;
            zone.IsBorderShown = true;
            zone.DefaultRowHeight = 20;
            zone.Left = PageHorizonalPadding;
            zone.IsHeaderSection = true;
            zone.Font = DefaultFont;
            zone.AddRow(new string[] { ReportDataGenerator.GetLocalTimeZoneString() });
            zone.InitializeLayout(new float[] { 1 });
            // Added as isFooter; it is the first section, at PageTopPadding, so no page break can
            // be needed.
            AddSection(zone, true);

            ReportTitleIconStatus status = ReportDataGenerator.GetIconStatus(device);
            // None (no alarm set or no record) shows no icon.
            Image icon = status == ReportTitleIconStatus.Alarm ? reportCrossSmall : status == ReportTitleIconStatus.OK ? reportOkSmall : null;
            if (icon != null)
            {
                var statusBox = new PictureBox();
                statusBox.Width = ReportHeaderHeight;
                statusBox.Height = ReportHeaderHeight;
                statusBox.SizeMode = PictureBoxSizeMode.StretchImage;
                statusBox.Image = icon;
                statusBox.Top = zone.Top;
                // 910 − 30 − 35 − 40 = 805, and AddControl's 40 px makes it 845, so the icon ends
                // 35 px inside the page's right edge, level with the time-zone box.
                statusBox.Left = PageWidth - statusBox.Width - 35 - PageHorizonalPadding;
                AddControl(statusBox, false);
            }

            // Starts 30 px below the time-zone box; this Top is not 0, so AddSection keeps it.
            tbReportTitle.Top = zone.Bottom + ReportHeaderHeight;
            tbReportTitle.Left = PageHorizonalPadding;
            tbReportTitle.Width = ReportTitleWidth;
            tbReportTitle.Height = ReportTitleHeight;
            tbReportTitle.Font = ReportTitleFont;
            // A blank title becomes the default text, which the next check then empties; a title
            // equal to the default is emptied too. Each assignment runs the title handler, which
            // records the new text.
            if (string.IsNullOrWhiteSpace(tbReportTitle.Text))
            {
                tbReportTitle.Text = ReportConstString.TitleDefaultString;
            }
            if (ReportConstString.TitleDefaultString.Equals(tbReportTitle.Text.TrimEnd()))
            {
                tbReportTitle.Text = "";
            }
            AddSection(tbReportTitle);
            // Adds 10 px on top of sectionMargin before the next section.
            currentSectionTop += 10;
        }

        /// <summary>
        /// Record ID and description, then the device and its settings.
        /// </summary>
        protected void GenerateDeviceInformation()
        {
            var section = NewSection(20);
            section.SetSectionTitle(new[] { Text("DeviceInformation", "Device Information"), string.Empty });
            // The record ID joins serial and trip number with "_": serial A123 with trip 4 gives
            // "A123_4".
            section.AddRow(new[] {
                string.Format("{0}: {1}_{2}", Text("RecordID", "Record ID"), device.SerialNumber, device.TripNumber),
                device.Description });
            section.AddRow(new[] {
                string.Format("{0}: {1}", Text("Device", "Device"), device.DeviceName),
                string.Format("{0}: {1}", Text("SN", "Serial Number"), device.SerialNumber) });
            section.AddRow(new[] {
                string.Format("{0}: {1}", Text("Firmware", "Firmware"), device.FirmwareVersion),
                string.Format("{0}: {1}", Text("LoggingInterval", "Logging Interval"), DordaRelHelper.ConvertSencondToFormmatedTime(device.LogInterval)) });
            section.AddRow(new[] {
                string.Format("{0}: {1}", Text("StartMode", "Start Mode"), ReportDataGenerator.GetStartModel(device)),
                string.Format("{0}: {1}", Text("LoggingCycle", "Logging Cycle"), device.LogCycle) });
            // Two equal columns, matching the two cells of every row.
            section.InitializeLayout(new float[] { 0.5f, 0.5f });
            AddSection(section);
        }

        /// <summary>
        /// Start, stop, data points and trip length beside the temperature (and humidity) figures.
        /// </summary>
        protected void GenerateLoggingSummary()
        {
            string symbol = GlobalCommon.GlobalProfile.symbol;
            string format = GlobalCommon.GlobalProfile.DateTimeFormator;
            var section = NewSection(20);
            // Without humidity, the third column's title and cells are empty, but the column still
            // takes a third of the width.
            section.SetSectionTitle(new[] {
                Text("LoggingSummary", "Logging Summary"),
                Text("Temperature", "Temperature"),
                device.IsHumidity ? Text("RelativeHumidity", "Relative Humidity") : string.Empty });
            section.AddRow(new[] {
                string.Format("{0}: {1}", Text("StartTime", "Start Time"), Time(device.LoggingStart)),
                string.Format("{0}: {1}", Text("TMax", "T Max"), DordaRelHelper.SetTempTimeFormat(device.HighestC, format, symbol)),
                device.IsHumidity ? string.Format("{0}: {1}", Text("HMax", "H Max"), DordaRelHelper.SetTempTimeFormat(device.HighestH, format, symbol)) : string.Empty });
            section.AddRow(new[] {
                string.Format("{0}: {1}", Text("StopTime", "Stop Time"), Time(device.LoggingEnd)),
                string.Format("{0}: {1}", Text("TMin", "T Min"), DordaRelHelper.SetTempTimeFormat(device.LowestC, format, symbol)),
                device.IsHumidity ? string.Format("{0}: {1}", Text("HMin", "H Min"), DordaRelHelper.SetTempTimeFormat(device.LowestH, format, symbol)) : string.Empty });
            // The data-point count shown is channel 1's.
            section.AddRow(new[] {
                string.Format("{0}: {1}", Text("DataPoints", "Data Points"), device.CH1DataPoints),
                string.Format("{0}: {1}°{2}", Text("TAverage", "Average"), DordaRelHelper.SetSymbol(device.AverageC, false, symbol), device.TempUnit),
                device.IsHumidity ? string.Format("{0}: {1} %", Text("TAverage", "Average"), DordaRelHelper.SetSymbol(device.AverageH, true, symbol)) : string.Empty });
            // Trip length and MKT have no humidity counterpart, so the third cell is always empty.
            section.AddRow(new[] {
                string.Format("{0}: {1}", Text("TripLength", "Trip Length"), device.TripLength),
                string.Format("{0}: {1}°{2}", Text("MKT", "MKT"), DordaRelHelper.SetSymbol(device.MKT, false, symbol), device.TempUnit),
                string.Empty });
            section.InitializeLayout(new float[] { 1f / 3, 1f / 3, 1f / 3 });
            AddSection(section);
        }

        /// <summary>
        /// One row per alarm zone, as the record screen's alarm tab lists them.
        /// </summary>
        protected void GenerateAlarms()
        {
            // With no view model or no alarm rows, the section is left out and the flow goes
            // straight on.
            if (viewModel == null)
                return;
            var alarms = viewModel.GetAlarmsValue(device);
            if (alarms.Count == 0)
                return;
            var section = NewSection(20);
            section.SetSectionTitle(new[] {
                Text("AlarmZones", "Alarm Zones"), Text("AlarmDelay", "Alarm Delay"), Text("ViolationEvents", "Violation Events"),
                Text("TotalTime", "Total Time"), Text("FirstTriggered", "First Triggered"), Text("AlarmStatus", "Alarm Status") });
            foreach (AlarmsModel alarm in alarms)
            {
                section.AddRow(new[] { alarm.DataAlarmZones, alarm.DataAlarmDelay, alarm.DataViolationEvents, alarm.DataTotalTime, alarm.DataAlarmFirstTriggered, alarm.DataAlarmStatus });
            }
            // Six column widths that add up to 1.0.
            section.InitializeLayout(new float[] { 0.22f, 0.18f, 0.13f, 0.15f, 0.2f, 0.12f });
            AddSection(section);
        }

        /// <summary>
        /// The graph of the readings with the record's marks, as a picture.
        /// </summary>
        protected void GenerateDataGraph()
        {
            GraphHelper.Graph graph = new GraphHelper.Graph();
            graph.XAxisType = GraphHelper.XAxis.XAxisType.Date;
            graph.IsShowTemperature = true;
            graph.IsShowHumidity = device.IsHumidity;
            graph.IsShowLimitLine = GlobalCommon.GlobalProfile.IsShowAlarmLimit;
            graph.IsShowLimitLineLabel = GlobalCommon.GlobalProfile.IsShowAlarmLimitLabel;
            graph.IsShowIdealRange = GlobalCommon.GlobalProfile.IsFillIdealRange;
            graph.IsShowMarkers = GlobalCommon.GlobalProfile.IsShowMark;
            // Marks come from the view model; without one the graph is drawn with none.
            List<MarkList> markList = viewModel == null ? null : viewModel.MarkListCollection.ToList();
            // Drawn at 829 × 270, the picture box's own size, so Zoom does not rescale it; a null
            // image leaves the graph out.
            byte[] imgBytes = graph.GenerateImage(829, 270, markList, new ISuperDevice[] { device });
            if (imgBytes == null)
                return;
            PictureBox graphPictureBox = new PictureBox();
            graphPictureBox.Width = 829;
            graphPictureBox.Height = 270;
            graphPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            graphPictureBox.Image = new Bitmap(new MemoryStream(imgBytes));
            graphPictureBox.Margin = new Padding(0);
            AddSection(graphPictureBox);
        }

        /// <summary>
        /// The comments box.
        /// </summary>
        protected void GenerateComments()
        {
            // Top and Left stay 0, so AddSection stacks and pads the label like a section.
            var label = new Label();
            label.Text = Text("Comments", "Comments");
            label.Font = SectionTitleFont;
            label.AutoSize = true;
            AddSection(label);

            // AddSection may move the 60 px box to a new page, apart from its label.
            tbReportComment.Width = DefaultSectionWidth;
            tbReportComment.Height = 60;
            tbReportComment.Font = DefaultFont;
            AddSection(tbReportComment);
        }

        /// <summary>
        /// Who signed the record, when, and what the signature means.
        /// </summary>
        protected void GenerateSignatures()
        {
            // With no signatures, the section is left out.
            if (signatureList == null || signatureList.Count == 0)
                return;
            var section = NewSection(20);
            section.SetSectionTitle(new[] { Text("Signatures", "Signatures"), string.Empty, string.Empty });
            foreach (DigitalSignature signature in signatureList)
            {
                // Sign times are formatted as stored, with no ToLocalTime, unlike the times that
                // go through Time.
                section.AddRow(new[] {
                    string.Format("{0} ({1})", signature.UserName, signature.FullName),
                    signature.MeaningDesc,
                    signature.SignTime.HasValue ? signature.SignTime.Value.GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator) : string.Empty });
            }
            section.InitializeLayout(new float[] { 0.4f, 0.3f, 0.3f });
            AddSection(section);
        }

        /// <summary>
        /// The record's events, as the record screen's event tab lists them.
        /// </summary>
        protected void GenerateEvents()
        {
            if (viewModel == null)
                return;
            // The rows come from the view model, so the report lists the same events as the record
            // screen.
            var events = viewModel.GetEventsValue(device);
            if (events.Count == 0)
                return;
            var section = NewSection(20);
            section.SetSectionTitle(new[] { Text("Events", "Events"), Text("DateTime", "Date/Time") });
            foreach (EventsModel item in events)
            {
                section.AddRow(new[] { item.EventDesc, item.StampTimeStr });
            }
            section.InitializeLayout(new float[] { 0.6f, 0.4f });
            AddSection(section);
        }

        /// <summary>
        /// The readings, DataListColumns to a row, in sections of DataListRowsPerSection rows so
        /// they break across pages.
        /// </summary>
        protected void GenerateDataList()
        {
            // A null list leaves the data list out; an empty list adds no section because the loop
            // does not run.
            List<TempCentreData> list = Parts.DataTable.ReadDataList(device, false);
            if (list == null)
                return;
            string symbol = GlobalCommon.GlobalProfile.symbol;
            // One cell per reading: its name, local time, and temperature with unit, plus humidity
            // with "%" when the reading has one.
            List<string> cells = list.Select(p =>
                string.Format("{0}  {1}  {2}°{3}{4}", p.DataNamu, Time(p.PointTime), DordaRelHelper.SetSymbol(p.PointTemp, symbol), device.TempUnit,
                    p.PointRH.HasValue ? "  " + DordaRelHelper.SetSymbol(p.PointRH.Value, symbol) + "%" : string.Empty)).ToList();

            float[] widths = Enumerable.Repeat(1f / DataListColumns, DataListColumns).ToArray();
            SectionControl section = null;
            // Example: 250 readings make 84 rows; rows 40 and 80 close sections, giving sections
            // of 40, 40 and 4 rows, and the last row holds one cell. Each section goes through
            // AddSection on its own, so a page can break between any two of them.
            for (int i = 0; i < cells.Count; i += DataListColumns)
            {
                if (section == null)
                {
                    section = NewSection(16);
                    section.IsTopBorderShown = false;
                }
                // Near the end Take returns fewer than three cells, giving a short last row.
                section.AddRow(cells.Skip(i).Take(DataListColumns).ToArray());
                if ((i / DataListColumns + 1) % DataListRowsPerSection == 0)
                {
                    section.InitializeLayout(widths);
                    AddSection(section);
                    section = null;
                }
            }
            // Adds the rows left after the last full section.
            if (section != null)
            {
                section.InitializeLayout(widths);
                AddSection(section);
            }
        }
        #endregion

        /// <summary>
        /// Lays out every section in order on the pages, fills the footers and puts the graphic
        /// marks back.
        /// </summary>
        public bool GenerateReport()
        {
            // The order of these calls is the order of the sections on the pages.
            GenerateReportTitle();
            GenerateDeviceInformation();
            GenerateLoggingSummary();
            GenerateAlarms();
            GenerateDataGraph();
            GenerateComments();
            GenerateSignatures();
            GenerateEvents();
            if (IsDatalist)
                GenerateDataList();
            // The pages closed while the sections were laid out got their header and footer then;
            // the last page gets them here.
            CreateReportHeader();
            GenerateReportFooter();
            // Must follow the last GenerateReportFooter, so every footer shows the final page
            // total.
            OnGenerateFinished();
            // Marks are placed last, once every page exists.
            GenerateAnnotations();

            // Centres each page in the panel: a 1010 px panel gives Left (1010 − 910) / 2 = 50.
            // Unlike the resize handler, this has no lower bound of 0.
            var docPanelWidth = documentPanel.Width;
            foreach (Control control in documentPanel.Controls)
            {
                if (control.Tag != null && PagePanelTag.Equals(control.Tag.ToString(), StringComparison.Ordinal))
                {
                    control.Left = (docPanelWidth - control.Width) / 2;
                }
            }
            documentPanel.ResumeLayout();
            // Always returns true.
            return true;
        }

        /// <summary>
        /// A page footer, created empty while the pages are built and tagged with the number of the
        /// page it sits on. Its rows are added once the total page count is known.
        /// </summary>
        public class FooterSection
        {
            public SectionControl FooterSectionControl { get; set; }
            /// <summary>
            /// The value of pageCount when the footer was made, counting from 1.
            /// </summary>
            public int PageNumber { get; set; }
        }
    }
}
