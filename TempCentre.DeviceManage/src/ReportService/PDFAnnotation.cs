/*
 * Adds annotations to an existing PDF file and replaces that file with the annotated copy. The
 * constructor stores the path and a per-page list of marks. AttachAnnots reads the PDF and maps
 * each mark's rectangle into PDF page coordinates. It builds an iTextSharp annotation according to
 * the mark's OpType and adds it to the page numbered one more than the outer list index. Output
 * goes to a sibling file ending in .new.pdf, which is then moved over the original.
 */
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace TempCentre.DeviceManage.ReportService
{
    public class PDFAnnotation
    {
        /// <summary>
        /// Path of the PDF to annotate; the same path receives the annotated result.
        /// </summary>
        private string _file;
        /// <summary>
        /// The outer index is the zero-based page index, and each inner list holds the marks for
        /// that page; empty inner lists are skipped.
        /// </summary>
        private List<List<AnnotationsMark>> _ans;

        public PDFAnnotation(string file, List<List<AnnotationsMark>> Annots)
        {
            _file = file;
            _ans = Annots;
        }


        public void AttachAnnots()
        {
            // FileMode.CreateNew below throws if this sibling file already exists, so the method
            // fails rather than overwrite it.
            string newFile = _file + ".new.pdf";
            PdfReader reader = new PdfReader(_file);
            reader.SelectPages(string.Format("{0}-{1}", 1, reader.NumberOfPages));
            using (FileStream fs = new FileStream(newFile, FileMode.CreateNew))
            {
                using (PdfStamper stamper = new PdfStamper(reader, fs))
                {
                    Document document = new Document(PageSize.A4);
                    document.Open();

                    PdfWriter writer = stamper.Writer;
                    Rectangle psize = reader.GetPageSize(1);


                    // Pages past the end of the outer list get no annotations.
                    for (int pIndex = 0; pIndex < _ans.Count; pIndex++)
                    {
                        List<AnnotationsMark> pAns = _ans[pIndex];
                        if (pAns.Count == 0)
                            continue;
                        pAns.ForEach(M =>
                        {
                            // The mark's rectangle has its top above its bottom in y-down
                            // coordinates, so it is flipped against page 1's height, shifted 18
                            // left and 30 up. For example, a page height of 842 and a mark of Left
                            // 118, Top 100, Right 218, Bottom 150 give (100, 722) to (200, 772).
                            PdfAnnotation an = null;
                            //Figure Rect of PDF page
                            Rectangle rect = new Rectangle(
                                M.Rect.Left - 18,
                                psize.Height - M.Rect.Bottom + 30 /*Caption*/,
                                M.Rect.Right - 18,
                                psize.Height - M.Rect.Top + 30/*Caption*/
                                );
                            // The over-content of the one-based page is used only to set the red
                            // fill that free-text annotations take as their default appearance.
                            PdfContentByte oCB = stamper.GetOverContent(pIndex + 1);

                            switch (M.OpType)
                            {
                                // Values 1 and 2 both make a red square-or-circle annotation and
                                // differ only in the boolean passed to CreateSquareCircle; value 4
                                // is plain free text.
                                case 1:
                                    an = PdfAnnotation.CreateSquareCircle(
                                        writer, rect, M.Content, true);
                                    an.Color = BaseColor.Red;
                                    break;
                                case 2:
                                    an = PdfAnnotation.CreateSquareCircle(
                                        writer, rect, M.Content, false);
                                    an.Color = BaseColor.Red;
                                    break;
                                case 4:
                                    oCB.SetColorFill(BaseColor.Red);
                                    an = PdfAnnotation.CreateFreeText(
                                        writer, rect, M.Content, oCB);
                                    break;
                                case 8:
                                    float[] p = new float[6];
                                    Rectangle target;
                                    // The caption height is estimated with GDI+ as text in
                                    // 12-point Arial wrapped to half the mark's width, with a
                                    // minimum of 16.
                                    System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(new System.Drawing.Bitmap(1000, 1000));
                                    float th = g.MeasureString(M.Content, new System.Drawing.Font("Arial", 12), (int)(M.Rect.Width / 2)).Height;
                                    g.Dispose();
                                    if (th < 16) th = 16;
                                    #region calculate annotation point
                                    float x = 0, w = 0, y = 0, h = 0;
                                    // StartP picks which half of rect holds the text box: the
                                    // right half for 0 and 1, the left half for 2 and 3. It also
                                    // sets whether the box sits at rect's top (1, 3) or bottom (0,
                                    // 2) and which rect corner the callout line starts from. The
                                    // line p has three points: the start, a knee 18 units from the
                                    // box edge, and the box edge at mid-height.
                                    switch (M.StartP)
                                    {
                                        // Example: rect (100, 50) to (300, 150) with th 20 gives
                                        // target (200, 130) to (300, 150) and line points (100,
                                        // 50), (182, 140), (200, 140).
                                        case 1:
                                            x = rect.Left + rect.Width / 2;
                                            w = rect.Width / 2;
                                            y = rect.Bottom + (rect.Height - th);
                                            h = th;
                                            target = new Rectangle(x, y, x + w, y + h);
                                            p = new float[]
                                            {
                                                    rect.Left,
                                                    rect.Bottom,

                                                    target.Left - 18,
                                                    target.Bottom + target.Height / 2,

                                                    target.Left,
                                                    target.Bottom + target.Height / 2
                                            };
                                            break;
                                        case 0:
                                            x = rect.Left + rect.Width / 2;
                                            w = rect.Width / 2;
                                            y = rect.Bottom;
                                            h = th;
                                            target = new Rectangle(x, y, x + w, y + h);
                                            p = new float[]
                                            {
                                                    rect.Left,
                                                    rect.Bottom+rect.Height,

                                                    target.Left - 18,
                                                    target.Bottom + target.Height / 2,

                                                    target.Left,
                                                    target.Bottom + target.Height / 2
                                            };
                                            break;
                                        case 2:
                                            x = rect.Left;
                                            w = rect.Width / 2;
                                            y = rect.Bottom;
                                            h = th;
                                            target = new Rectangle(x, y, x + w, y + h);
                                            p = new float[]
                                            {
                                                    rect.Left+rect.Width ,
                                                    rect.Bottom + rect.Height,

                                                    target.Right + 18,
                                                    target.Bottom + target.Height / 2,

                                                    target.Right,
                                                    target.Bottom + target.Height / 2
                                            };
                                            break;
                                        case 3:
                                            x = rect.Left;
                                            w = rect.Width / 2;
                                            y = rect.Bottom + (rect.Height - th);
                                            h = th;
                                            target = new Rectangle(x, y, x + w, y + h);
                                            p = new float[]
                                            {
                                                    rect.Left+ rect.Width,
                                                    rect.Bottom,

                                                    target.Right - 18,
                                                    target.Bottom + target.Height / 2,

                                                    target.Right,
                                                    target.Bottom + target.Height / 2
                                            };
                                            break;
                                        // Any other StartP uses the whole rect as the box, with an
                                        // empty callout line.
                                        default:
                                            target = rect;
                                            p = new float[] { };
                                            break;
                                    }
                                    #endregion
                                    oCB.SetColorFill(BaseColor.Red);
                                    an = PdfAnnotation.CreateFreeText(
                                        writer, target, M.Content, oCB);
                                    // The free-text annotation becomes a callout through added PDF
                                    // entries: intent FreeTextCallout, an open-arrow line ending,
                                    // and the callout line points in CL. The dictionary is the
                                    // annotation object itself, so the cast back keeps these
                                    // entries.
                                    PdfDictionary pDict = (PdfDictionary)PdfReader.GetPdfObject(an);
                                    pDict.Put(new PdfName("IT"), new PdfName("FreeTextCallout"));
                                    pDict.Put(new PdfName("LE"), new PdfName("OpenArrow"));
                                    pDict.Put(new PdfName("CL"), new PdfArray(p));
                                    an = (PdfAnnotation)pDict;
                                    break;
                                case 16:
                                    // The quad points run top-left, top-right, bottom-left,
                                    // bottom-right, and no contents are attached.
                                    an = PdfAnnotation.CreateMarkup(writer, rect, null, PdfAnnotation.MARKUP_HIGHLIGHT, new float[] { rect.Left, rect.Top, rect.Right, rect.Top, rect.Left, rect.Bottom, rect.Right, rect.Bottom });
                                    break;
                                // OpType 3 and any unlisted value leave an null, so no annotation
                                // is added for them.
                                case 3:
                                    break;
                            }
                            if (an != null)
                                stamper.AddAnnotation(an, pIndex + 1);
                        });
                    }
                    document.Close();
                }
            }
            // After the stamper has written and closed, the reader is closed, the original file is
            // deleted, and the new file is moved onto its path.
            reader.Close();
            File.Delete(_file);
            File.Move(newFile, _file);
        }

    }
}
