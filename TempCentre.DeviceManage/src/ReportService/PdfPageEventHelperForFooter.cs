/*
 * Draws the header, footer, logo, status icon and page annotations onto each page of a PDF report
 * as iText page events fire. OnOpenDocument must run first, because it sets the shared contentByte
 * and template that every end-of-page pass places. OnEndPage then picks one of two layouts: the
 * single-report layout when LoggeRead has text, and the multi-report layout when it is blank.
 * After the layout it adds the annotations stored for that page in Annots. The creation-time text
 * is built once, when the handler is constructed, so every page shows the same timestamp.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Globalization;
using ElroTia;
using System.Windows;
using TempCentre.DeviceManage.Properties;
namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Hooks into iText page events, so an instance has to be registered as the writer's page event
    /// before pages are written.
    /// </summary>
    public class PdfPageEventHelperForFooter : PdfPageEventHelper
    {
        /// <summary>
        /// Only its blankness matters here, since it selects the single or multi layout in
        /// OnEndPage.
        /// </summary>
        string LoggeRead;
        /// <summary>
        /// Printed in the page header, with a translated label in the single layout and as raw text
        /// in the multi layout.
        /// </summary>
        string RecordID;

        /// <summary>
        /// Annotation marks grouped by page, where the outer index is the zero-based page number,
        /// so Annots[0] holds the marks for page 1.
        /// </summary>
        private List<List<AnnotationsMark>> Annots { get; set; }
        /// <summary>
        /// Builds a new Arial 8 black font on every read.
        /// </summary>
        protected iTextSharp.text.Font footerFont
        {
            get
            {
                return FontFactory.GetFont("Arial", 8, Font.NORMAL, BaseColor.Black);
            }
        }

        /// <summary>
        /// Bitmaps for the status icon; each one is turned into bytes again on every page it is
        /// drawn.
        /// </summary>
        private System.Drawing.Image reportCrossSmall = Resources.Report_cross;
        private System.Drawing.Image reportOkSmall = Resources.Report_ok;

        /// <summary>
        /// Decides whether the OK icon, the Alarm icon or no icon goes in the top-right corner.
        /// </summary>
        private ReportTitleIconStatus reportTitleIconStatus;

        #region 水印
        /// <summary>
        /// Set in OnOpenDocument, so any end-of-page call before the document opens would find it
        /// null.
        /// </summary>
        private PdfContentByte contentByte;
        //新建一个模板
        private PdfTemplate template;
        #endregion

        /// <summary>
        /// A field initializer, so it runs when the object is built and not when a page is
        /// rendered. It uses the current user's date-time format, and the resulting text is reused
        /// on every page.
        /// </summary>
        private string createTime = string.Format(PdfElementGenerator.Translate("FileCreatedBy") + "{0}",
           DordaRelCommon.DordaRelHelper.GetFormattedDateTime(System.DateTime.Now, GlobalCommon.GetCurrentUserProfile().DateTimeFormator));
        /// <summary>
        /// The total page count is supplied by the caller, so the "n/ total" text is only right if
        /// the caller counted the pages beforehand.
        /// </summary>
        private int _pageSum = 0;
        /// <summary>
        /// Overwritten on every page with the measured width of that page's page-number text.
        /// </summary>
        private float pageNumberLength = 0;

        /// <summary>
        /// Read each time a page ends, so a value set partway through writing shows only on later
        /// pages, and only in the single layout.
        /// </summary>
        public string errorCode = string.Empty;
        BaseFont baseFooterFont = PdfElementGenerator.GetNormalBaseFont();
        /// <summary>
        /// Used only to measure the width of the page-number string, not to draw it.
        /// </summary>
        float fontSize = 7 * PdfElementGenerator.FontAdjustParameter;

        private float PixTime = 1;
        /// <summary>
        /// A scale factor of about 0.654 that multiplies logo sizes and offsets. For example, a
        /// 100-unit-wide logo is drawn about 65.4 points wide.
        /// </summary>
        private float PoundTime = Convert.ToSingle(595) / Convert.ToSingle(910);
        /// <summary>
        /// Stores the arguments only; nothing is drawn until the document opens.
        /// </summary>
        public PdfPageEventHelperForFooter(string LoggeRead, string recordID, List<List<AnnotationsMark>> ms, int PageSum, ReportTitleIconStatus _reportTitleIconStatus)
        {
            reportTitleIconStatus = _reportTitleIconStatus;
            RecordID = recordID;
            this.LoggeRead = LoggeRead;
            this.Annots = ms;
            _pageSum = PageSum;
        }

        /// <summary>
        /// 页脚单元格生成
        /// </summary>
        /// <param name="content">页脚追加的内容</param>
        /// <returns></returns>
        private PdfPCell getFooterCell(string content)
        {
            // The border is removed so the footer shows as plain text with no table lines.
            PdfPCell cell = null;
            cell = new PdfPCell(PdfElementGenerator.createFooterPhrase(content));
            cell.Border = Rectangle.NO_BORDER;
            return cell;
        }

        /// <summary>
        /// 文档处理
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="document"></param>
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            // Calls the base handler before capturing the writer's direct content, which later
            // pages draw on.
            base.OnOpenDocument(writer, document);
            //初始化父模板和模板
            contentByte = writer.DirectContent;
            template = contentByte.CreateTemplate(30, 10);//10为字母高度，30为汉字高度，这里尽量大一点不然会切掉右侧边的部分汉字
        }

        /// <summary>
        /// Draws the single-report page, in this order: template, record ID, logo (not on page 1),
        /// the icon box and status icon, then a two-row footer table.
        /// </summary>
        private void OnEndPageForSigleReport(ref Document document, PdfWriter writer)
        {
            Rectangle pageSize = document.PageSize;//记录页面大小，最后定位时用到
            // Places the shared template near the bottom-right corner, 65 points in from the right
            // edge and 19.5 points up.
            contentByte.AddTemplate(template, document.PageSize.Width - 65, 19.5f);

            float pageFootHorizontalPos = 10;
            // Gives 50 points of padding, which keeps the left and right footer cells in from the
            // edges of the widened footer table.
            float FootervAlignment = 60 - pageFootHorizontalPos;

            PdfContentByte cb = writer.DirectContent;
            string footerAuthor = string.Format("{0}:{1}", PdfElementGenerator.Translate("RecordID"), RecordID);
            // The coordinates are parsed with the invariant culture, so "4.2" reads the same on
            // systems that use a comma decimal separator.
            ColumnText.ShowTextAligned(cb, Element.ALIGN_LEFT,
                PdfElementGenerator.createFooterPhrase(footerAuthor),Convert.ToSingle("400",CultureInfo.InvariantCulture), document.Top - Convert.ToSingle("4.2",CultureInfo.InvariantCulture), 0);
           
            //文件报告加logo
            if (GlobalCommon.GlobalProfile.Logo != null && document.PageNumber != 1)
            {
                Image imgLogo = PdfElementGenerator.getImage(GlobalCommon.GlobalProfile.Logo);
                //尺寸小于设置的规格大小则不缩放
                if (imgLogo.Width <= 115 && imgLogo.Height <= 30)
                {
                    // A logo already within 115×30 keeps its own size and is only multiplied by
                    // PoundTime. Its top sits lower as the logo gets taller.
                    imgLogo.ScaleAbsoluteWidth(imgLogo.Width * PoundTime);
                    imgLogo.ScaleAbsoluteHeight(imgLogo.Height * PoundTime);
                    imgLogo.SetAbsolutePosition(document.Left+38*PoundTime, document.PageSize.Height -(50+imgLogo.Height-20)* PoundTime);
                    document.Add(imgLogo);
                }
                else
                {
                    //Logo逐步缩小
                    double tmp1 = Convert.ToDouble((115)) / Convert.ToDouble((imgLogo.Width));
                    // Takes the smaller of the two fit ratios so that both sides fit. For a 230×40
                    // logo, tmp1 is 0.5 and tmp2 is 0.75, so tmp1 wins and the result is 115×20,
                    // rounded up by Math.Ceiling.
                    double tmp2 = Convert.ToDouble((30)) / Convert.ToDouble((imgLogo.Height));
                    int height = 0;
                    int width = 0;
                    if (tmp2 <= tmp1)
                    {
                        height = (int)Math.Ceiling(imgLogo.Height * tmp2);
                        width = (int)Math.Ceiling(imgLogo.Width * tmp2);            
                    }
                    else
                    {
                        height = (int)Math.Ceiling(imgLogo.Height * tmp1);
                        width = (int)Math.Ceiling(imgLogo.Width * tmp1);
                    }
                    // Resizes the logo from its raw bytes to the computed integer size, and the
                    // resized bytes become a new iText image.
                    System.Drawing.Bitmap bitMap = new System.Drawing.Bitmap(new System.IO.MemoryStream(GlobalCommon.GlobalProfile.Logo));
                     Image imgLogoNew = Image.GetInstance(DordaRelCommon.Common.KiBitmapResizebyte(bitMap, width,height));
                     imgLogoNew.ScaleAbsoluteWidth(imgLogoNew.Width * PoundTime);
                     imgLogoNew.ScaleAbsoluteHeight(imgLogoNew.Height * PoundTime);

                     // Resized logos use a fixed offset from the top, unlike the small-logo
                     // branch, where the offset depends on the logo height.
                     imgLogoNew.SetAbsolutePosition(document.Left + 42*PoundTime, document.PageSize.Height - 60*PoundTime);

                     document.Add(imgLogoNew);
                }
            }
            // Indexes Rows[0] directly, so createTable must return a table that already has a row.
            PdfPTable table = PdfElementGenerator.createTable(new float[] { 1f }, true);
            table.TotalWidth = 50 * PoundTime;
            PdfPCell[] tableCells = table.Rows[0].GetCells();
            foreach (PdfPCell cell in tableCells)
            {
                cell.FixedHeight = 50 * PoundTime;

            }
            // The heights are computed before WriteSelectedRows, so the fixed cell heights take
            // effect when the table is drawn at an absolute position.
            table.CalculateHeights(true);
            table.WriteSelectedRows(0, -1, document.Right - 89 * PoundTime, document.PageSize.Height - 20 * PoundTime, cb);
            // Any status other than OK or Alarm leaves the corner without an icon.
            if (reportTitleIconStatus == ReportTitleIconStatus.OK)
            {
                Image ok = PdfElementGenerator.getImage(DordaRelCommon.Utils.CopyToBinary(reportOkSmall));
                ok.SetAbsolutePosition(document.Right-51.55f, document.Top-20);
                ok.ScaleAbsoluteHeight(19.61f);
                ok.ScaleAbsoluteWidth(19.61f);
                cb.AddImage(ok);
            }
            else if (reportTitleIconStatus == ReportTitleIconStatus.Alarm)
            {
                Image img3 = PdfElementGenerator.getImage(DordaRelCommon.Utils.CopyToBinary(reportCrossSmall));
                img3.SetAbsolutePosition(document.Right-51.55f, document.Top-20);
                img3.ScaleAbsoluteHeight(19.61f);
                img3.ScaleAbsoluteWidth(19.61f);
                cb.AddImage(img3);
            }


            // Two equal columns, where the left cells are left-aligned and the right cells are
            // right-aligned.
            PdfPTable footer = new PdfPTable(new float[] { 0.5f, 0.5f });
            // Widening the table by 50 and writing it at x = -25 centres it on the page, with 25
            // points spilling past each edge.
            footer.TotalWidth = document.PageSize.Width + 50; //50为调整页脚距离文档边缘的距离
            PdfPCell[] arrayfirstFooter = new PdfPCell[2];

            // The first row pairs the local time-zone text with fixed text on the right.
            arrayfirstFooter[0] = getFooterCell(PdfElementGenerator.GetLocalTimeZoneString());
            arrayfirstFooter[1] = getFooterCell("www.logger-vendor.example");
            arrayfirstFooter[0].PaddingLeft = FootervAlignment;
            arrayfirstFooter[0].HorizontalAlignment = Element.ALIGN_LEFT;
            arrayfirstFooter[1].PaddingRight = FootervAlignment;
            arrayfirstFooter[1].HorizontalAlignment = Element.ALIGN_RIGHT;
            foreach (PdfPCell cell in arrayfirstFooter)
            {
                footer.AddCell(cell);
            }

            PdfPCell[] arraySecondFooter = new PdfPCell[2];
            // Argument {1} comes first in the format string, which gives text such as "Page: 3/
            // 10" after translation.
            string pageNumberStr = string.Format("{1}: {0}/ {2}", document.PageNumber.ToString(), PdfElementGenerator.Translate("Page"), _pageSum);
            pageNumberLength = baseFooterFont.GetWidthPoint(pageNumberStr, fontSize);
            // errorCode is added after the creation time and a space; when errorCode is empty,
            // only the trailing space remains.
            arraySecondFooter[0] = getFooterCell(createTime + " " + errorCode);
            arraySecondFooter[1] = getFooterCell(pageNumberStr);
            arraySecondFooter[0].PaddingLeft = FootervAlignment;
            arraySecondFooter[0].HorizontalAlignment = Element.ALIGN_LEFT;
            arraySecondFooter[1].PaddingRight = FootervAlignment;
            arraySecondFooter[1].HorizontalAlignment = Element.ALIGN_RIGHT;
            foreach (PdfPCell cell in arraySecondFooter)
            {
                footer.AddCell(cell);
            }

            // Writes all rows with their top at y = 39.5, near the bottom edge of the page.
            footer.WriteSelectedRows(0, -1, -25, Convert.ToSingle("39.5",CultureInfo.InvariantCulture), writer.DirectContent);
        }


        /// <summary>
        /// Draws the multi-report page, which differs from the single layout. The logo is placed at
        /// the right and on every page. There is no icon box or status icon. The header shows the
        /// raw record text at x = 25.2, and the footer rows come in the reverse order.
        /// </summary>
        private void OnEndPageForMultiReport(ref Document document, PdfWriter writer)
        {
            Rectangle pageSize = document.PageSize;//记录页面大小，最后定位时用到
            // Uses the same template placement as the single layout.
            contentByte.AddTemplate(template, document.PageSize.Width - 65, 19.5f);

            float pageFootHorizontalPos = 10;
            float FootervAlignment = 60 - pageFootHorizontalPos;

            PdfContentByte cb = writer.DirectContent;
            // The text is shown without the translated label that the single layout adds.
            string footerAuthor = RecordID;
            ColumnText.ShowTextAligned(cb, Element.ALIGN_LEFT,
                PdfElementGenerator.createFooterPhrase(footerAuthor), Convert.ToSingle("25.2", CultureInfo.InvariantCulture), document.Top - Convert.ToSingle("4.2", CultureInfo.InvariantCulture), 0);

            //文件报告加logo
            if (GlobalCommon.GlobalProfile.Logo != null)
            {
                // Uses the same fit rules as the single layout, but measures positions from
                // document.Right so the logo ends near the right margin.
                Image imgLogo = PdfElementGenerator.getImage(GlobalCommon.GlobalProfile.Logo);
                //尺寸小于设置的规格大小则不缩放
                if (imgLogo.Width <= 115 && imgLogo.Height <= 30)
                {
                    imgLogo.ScaleAbsoluteWidth(imgLogo.Width * PoundTime);
                    imgLogo.ScaleAbsoluteHeight(imgLogo.Height * PoundTime);
                    // Subtracting the scaled width from the right edge makes the right side of the
                    // logo end 38 scaled units in from document.Right.
                    imgLogo.SetAbsolutePosition(document.Right - (38 + imgLogo.Width) * PoundTime, document.PageSize.Height -(50+imgLogo.Height-20)* PoundTime);
                    document.Add(imgLogo);
                }
                else
                {
                    //Logo逐步缩小
                    double tmp1 = Convert.ToDouble((115)) / Convert.ToDouble((imgLogo.Width));
                    double tmp2 = Convert.ToDouble((30)) / Convert.ToDouble((imgLogo.Height));
                    int height = 0;
                    int width = 0;
                    if (tmp2 <= tmp1)
                    {
                        height = (int)Math.Ceiling(imgLogo.Height * tmp2);
                        width = (int)Math.Ceiling(imgLogo.Width * tmp2);
                    }
                    else
                    {
                        height = (int)Math.Ceiling(imgLogo.Height * tmp1);
                        width = (int)Math.Ceiling(imgLogo.Width * tmp1);
                    }
                    System.Drawing.Bitmap bitMap = new System.Drawing.Bitmap(new System.IO.MemoryStream(GlobalCommon.GlobalProfile.Logo));
                    Image imgLogoNew = Image.GetInstance(DordaRelCommon.Common.KiBitmapResizebyte(bitMap, width, height));
                    imgLogoNew.ScaleAbsoluteWidth(imgLogoNew.Width * PoundTime);
                    imgLogoNew.ScaleAbsoluteHeight(imgLogoNew.Height * PoundTime);

                    // The resized logo is kept 40 scaled units in from the right edge.
                    imgLogoNew.SetAbsolutePosition(document.Right-(40+imgLogoNew.Width)*PoundTime, document.PageSize.Height - 60 * PoundTime);

                    document.Add(imgLogoNew);
                }
            }
            

            // The table is widened and offset the same way as the single-layout footer.
            PdfPTable footer = new PdfPTable(new float[] { 0.5f, 0.5f });
            footer.TotalWidth = document.PageSize.Width + 50; //50为调整页脚距离文档边缘的距离
            PdfPCell[] arraySecondFooter = new PdfPCell[2];
            // There is no space after the colon here, unlike the single layout.
            string pageNumberStr = string.Format("{1}:{0}/ {2}", document.PageNumber.ToString(), PdfElementGenerator.Translate("Page"), _pageSum);
            pageNumberLength = baseFooterFont.GetWidthPoint(pageNumberStr, fontSize);
            // The creation time shows without errorCode in this layout.
            arraySecondFooter[0] = getFooterCell(createTime);
            arraySecondFooter[1] = getFooterCell(pageNumberStr);
            arraySecondFooter[0].PaddingLeft = FootervAlignment;
            arraySecondFooter[0].HorizontalAlignment = Element.ALIGN_LEFT;
            arraySecondFooter[1].PaddingRight = FootervAlignment;
            arraySecondFooter[1].HorizontalAlignment = Element.ALIGN_RIGHT;
            foreach (PdfPCell cell in arraySecondFooter)
            {
                footer.AddCell(cell);
            }

           
            PdfPCell[] arrayfirstFooter = new PdfPCell[2];
            // The second row puts fixed text on the left and an empty cell on the right, so the
            // row keeps both columns filled.
            arrayfirstFooter[0] = getFooterCell("www.logger-vendor.example");
            arrayfirstFooter[1] = getFooterCell("");
            arrayfirstFooter[0].PaddingLeft = FootervAlignment;
            arrayfirstFooter[0].HorizontalAlignment = Element.ALIGN_LEFT;
            arrayfirstFooter[1].PaddingRight = FootervAlignment;
            arrayfirstFooter[1].HorizontalAlignment = Element.ALIGN_RIGHT;
            foreach (PdfPCell cell in arrayfirstFooter)
            {
                footer.AddCell(cell);
            }
            

            // Written at the same position as the single-layout footer.
            footer.WriteSelectedRows(0, -1, -25, Convert.ToSingle("39.5", CultureInfo.InvariantCulture), writer.DirectContent);
        }



        /// <summary>
        /// 页面结束渲染
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="document"></param>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            // Always draws the header and footer before the annotations, so the annotations are
            // added after the page layout.
            base.OnEndPage(writer, document);
            //页眉，页脚  
            if (string.IsNullOrWhiteSpace(LoggeRead)) OnEndPageForMultiReport(ref document, writer);
            else OnEndPageForSigleReport(ref document, writer);
            //批注，打标
            AddAnnotation(writer, document);
        }

        /// <summary>
        /// Returns a copy, so the stored mark is never changed when a page is rendered.
        /// </summary>
        private AnnotationsMark FixRectForPdf(AnnotationsMark m, int index)
        {
            // A null mark passes through as null.
            if (m == null) return null;
            // Marks on the first page keep their rectangle. Marks on every later page are shifted
            // by (0, 20) through Offset.
            if (index == 0)
            {
                return m.Clone();
            }
            else
            {
                AnnotationsMark n = m.Clone();
                n.Offset(0, 20);
                return n;
            }
        }

        private void AddAnnotation(PdfWriter writer, Document document)
        {
            // Converts the one-based iText page number into the zero-based index used for Annots.
            int i = document.PageNumber - 1;
            // Skips the page when the list is null or empty, or when it has no entry for this
            // page, for example when there are 2 page lists and page 3 is being drawn.
            if (Annots != null && Annots.Count > 0 && Annots.Count > i)
            {
                List<AnnotationsMark> curAnnots = Annots[i];
                if (curAnnots != null && curAnnots.Count > 0)
                {
                    foreach (AnnotationsMark am in curAnnots)
                    {
                        // The y offset below is chosen by page: -18 on the first page and -12 on
                        // others. It adds to the shift already made in FixRectForPdf.
                        AnnotationsMark m = FixRectForPdf(am, i);

                        float xoffset = 0, yoffset = 0;
                        // The horizontal offset always stays 0; only the vertical offset differs
                        // between the first page and later pages.
                        if (i == 0)
                            yoffset = -18;
                        else
                            yoffset = -12;

                        // Converts the mark rectangle into PDF page coordinates for this page
                        // size, applying the offsets chosen above.
                        iTextSharp.text.Rectangle iRect = AnnotationsMarkUtils.ToPdfRect(m.Rect, document.PageSize, xoffset, yoffset);


                        float[] ContentPoints;
                        // The four corners, listed bottom pair first and then top pair, are used
                        // as the quad points for the highlight case.
                        ContentPoints = new float[] {
                            iRect.Left         , iRect.Bottom, iRect.Right, iRect.Bottom,
                            iRect.Left         , iRect.Top   , iRect.Right, iRect.Top
                        };

                        PdfAnnotation pm = null;
                        // A separate content byte, used only as the appearance context for
                        // free-text annotations.
                        PdfContentByte cb = new PdfContentByte(writer);
                        switch (m.OpType)
                        {
                            // OpType 1 passes true to CreateSquareCircle, which gives a square.
                            // OpType 2 passes false, which gives a circle. Both are red.
                            case 1:
                                pm = PdfAnnotation.CreateSquareCircle(writer, iRect, m.Content, true);
                                pm.Color = BaseColor.Red;
                                break;
                            // Rebuilds iRect with the same arguments as before, so the result
                            // equals the earlier value.
                            case 2:
                                iRect = AnnotationsMarkUtils.ToPdfRect(m.Rect, document.PageSize, xoffset, yoffset);
                                pm = PdfAnnotation.CreateSquareCircle(writer, iRect, m.Content, false);
                                pm.Color = BaseColor.Red;
                                break;
                            // OpType 4 is a plain free-text box that fills the whole rectangle,
                            // with a red fill set on its appearance context.
                            case 4:
                                cb.SetColorFill(BaseColor.Red);
                                pm = PdfAnnotation.CreateFreeText(writer, iRect, m.Content, cb);
                                break;
                            // OpType 8 builds a free-text callout. The text box takes half the
                            // rectangle's width, and a three-point leader line runs from a corner
                            // of the rectangle to the box.
                            case 8: //箭头并旋转文字
                                float[] CL;
                                iTextSharp.text.Rectangle tmpRect;
                                float metriceHeight = -1;
                                // The bitmap exists only to provide a Graphics object that can
                                // measure text. The string is wrapped at half the rectangle's
                                // width in Arial 12.
                                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(new System.Drawing.Bitmap(1000, 1000)))
                                {
                                    metriceHeight = g.MeasureString(m.Content, new System.Drawing.Font("Arial", 12), (int)(m.Rect.Width / 2)).Height;
                                }
                                // Sets a floor of 16 so that short or empty text still gets a box
                                // one line tall.
                                if (metriceHeight < 16)
                                    metriceHeight = 16;


                                float tmpLeft = 0, tmpWidth = 0, tmpBottom = 0, tmpHeight = 0;
                                // StartP decides which half of the rectangle holds the text and
                                // which corner the arrow starts from. In each case the leader
                                // bends 18 points away from the box edge, level with the box's
                                // middle.
                                switch (m.StartP)
                                {
                                    // StartP 1 puts the box at the top right and starts the line
                                    // at the bottom left. For iRect (100,200) sized 80×60 with
                                    // height 16, the box is 140..180 × 244..260 and CL is 100,200,
                                    // 122,252, 140,252.
                                    case 1:
                                        tmpLeft = iRect.Left + iRect.Width / 2;
                                        tmpWidth = iRect.Width / 2;
                                        tmpBottom = iRect.Bottom + (iRect.Height - metriceHeight);
                                        tmpHeight = metriceHeight;

                                        tmpRect = new iTextSharp.text.Rectangle(tmpLeft, tmpBottom, tmpLeft + tmpWidth, tmpBottom + tmpHeight);
                                        CL = new float[] { iRect.Left, iRect.Bottom, tmpRect.Left - 18, tmpRect.Bottom + tmpRect.Height / 2, tmpRect.Left, tmpRect.Bottom + tmpRect.Height / 2 };
                                        break;
                                    // StartP 0 puts the box at the bottom right and starts the
                                    // line at the top-left corner.
                                    case 0:
                                        tmpLeft = iRect.Left + iRect.Width / 2;
                                        tmpWidth = iRect.Width / 2;
                                        tmpBottom = iRect.Bottom;
                                        tmpHeight = metriceHeight;

                                        tmpRect = new iTextSharp.text.Rectangle(tmpLeft, tmpBottom, tmpLeft + tmpWidth, tmpBottom + tmpHeight);
                                        CL = new float[] { iRect.Left, iRect.Bottom + iRect.Height, tmpRect.Left - 18, tmpRect.Bottom + tmpRect.Height / 2, tmpRect.Left, tmpRect.Bottom + tmpRect.Height / 2 };
                                        break;
                                    // StartP 2 puts the box at the bottom left and starts the line
                                    // at the top-right corner, with the bend 18 points beyond the
                                    // box's right edge.
                                    case 2:
                                        tmpLeft = iRect.Left;
                                        tmpWidth = iRect.Width / 2;
                                        tmpBottom = iRect.Bottom;
                                        tmpHeight = metriceHeight;

                                        tmpRect = new iTextSharp.text.Rectangle(tmpLeft, tmpBottom, tmpLeft + tmpWidth, tmpBottom + tmpHeight);
                                        CL = new float[] { iRect.Left + iRect.Width, iRect.Bottom + iRect.Height, tmpRect.Right + 18, tmpRect.Bottom + tmpRect.Height / 2, tmpRect.Right, tmpRect.Bottom + tmpRect.Height / 2 };
                                        break;
                                    // StartP 3 puts the box at the top left and starts the line at
                                    // the bottom-right corner. The bend is at Right - 18, which is
                                    // inside the box.
                                    case 3:
                                        tmpLeft = iRect.Left;
                                        tmpWidth = iRect.Width / 2;
                                        tmpBottom = iRect.Bottom + (iRect.Height - metriceHeight);
                                        tmpHeight = metriceHeight;

                                        tmpRect = new iTextSharp.text.Rectangle(tmpLeft, tmpBottom, tmpLeft + tmpWidth, tmpBottom + tmpHeight);
                                        CL = new float[] { iRect.Left + iRect.Width, iRect.Bottom, tmpRect.Right - 18, tmpRect.Bottom + tmpRect.Height / 2, tmpRect.Right, tmpRect.Bottom + tmpRect.Height / 2 };
                                        break;
                                    // Any other StartP uses the whole rectangle and an empty
                                    // callout line.
                                    default:
                                        tmpRect = iRect;
                                        CL = new float[] { };
                                        break;

                                }




                                // Red fill for the callout's appearance, the same as in the plain
                                // free-text case.
                                cb.SetColorFill(BaseColor.Red);
                                pm = PdfAnnotation.CreateFreeText(writer, tmpRect, m.Content, cb);
                                // PdfAnnotation is a PdfDictionary, so the annotation can be
                                // edited directly to add the callout keys that CreateFreeText does
                                // not set.
                                PdfDictionary pmDict = (iTextSharp.text.pdf.PdfDictionary)iTextSharp.text.pdf.PdfReader.GetPdfObject(pm);

                                // IT marks the free text as a callout, LE gives the line an
                                // open-arrow ending, and CL holds the leader-line points in page
                                // coordinates.
                                pmDict.Put(new PdfName("IT"), new PdfName("FreeTextCallout"));
                                pmDict.Put(new PdfName("LE"), new PdfName("OpenArrow"));
                                pmDict.Put(new PdfName("CL"), new PdfArray(CL));
                                // Casts back to an annotation, so the edited object is the one
                                // added to the writer.
                                pm = (PdfAnnotation)pmDict;
                                break;
                            case 16://高亮
                                // No annotation content is given. The highlighted area comes from
                                // the quad points made from the four corners of iRect.
                                pm = PdfAnnotation.CreateMarkup(writer, iRect, null, PdfAnnotation.MARKUP_HIGHLIGHT, ContentPoints);
                                break;
                            // Erase marks, and any unknown type, leave pm null, so nothing is
                            // added for them.
                            case 3://擦除不认为是批注
                                break;
                            default:
                                break;
                        }
                        // Each annotation is attached to the page that is currently ending.
                        if (pm != null)
                            writer.AddAnnotation(pm);

                    }
                }

            }

        }
        /// <summary>
        /// 关闭documen
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="document"></param>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            // Only delegates to the base handler; nothing is drawn when the document closes.
            base.OnCloseDocument(writer, document);
        }
    }
}
