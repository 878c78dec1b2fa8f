using System;
using System.Collections.Generic;
using System.Drawing;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// A child control of a report page passes a left-button press, release or move on to the page.
    /// </summary>
    public delegate void PMouseEventHandler(object sender, Point p);

    /// <summary>
    /// A mark on a report page was added, moved, resized, edited or deleted.
    /// </summary>
    public delegate void AnnotEventHandler();

    /// <summary>
    /// The user dragged on a report page from S to E.
    /// </summary>
    public delegate void MDragEventHandler(object sender, MDragEventArgs e);

    /// <summary>
    /// The kinds of mark (AnnotationsMark.OpType, PagePanelControl.OpType; 0 is no tool). The values are
    /// the ones the PDF writers switch on: 1 rectangle, 2 ellipse, 4 text box, 8 arrow with text,
    /// 16 highlight.
    /// </summary>
    public static class AnnotationsOperationType
    {
        public const int Marker = 1;
        public const int Ellipse = 2;
        public const int TextBox = 4;
        public const int ArrowLine = 8;
        public const int Highlighter = 16;
        public const int TextField = 32;
    }

    /// <summary>
    /// A mark the user drew on a report page, in the page's pixels (top-left origin). The marks of a
    /// report are kept in ReportEditor.Annot, one list a page.
    /// </summary>
    [Serializable]
    public class AnnotationsMark
    {
        public string Title { get; set; }
        /// <summary>The text of a text box or an arrow.</summary>
        public string Content { get; set; }
        /// <summary>An AnnotationsOperationType value.</summary>
        public int OpType { get; set; }
        public bool Enable { get; set; }
        public RectangleF Rect { get; set; }
        /// <summary>
        /// The corner the drag started from: bit 2 set when it started right of its end, bit 1 when it
        /// started below it (0 top left ... 3 bottom right).
        /// </summary>
        public int StartP { get; set; }

        public AnnotationsMark Clone()
        {
            return (AnnotationsMark)MemberwiseClone();
        }

        /// <summary>Moves the mark by x, y pixels.</summary>
        public void Offset(float x, float y)
        {
            RectangleF rect = Rect;
            rect.Offset(x, y);
            Rect = rect;
        }

        /// <summary>
        /// The marks of a report, one list a page, as stored in ReportEditor.Annot.
        /// </summary>
        public static byte[] PeportmarksToBytes(List<List<AnnotationsMark>> marks)
        {
            return DordaRelCommon.Utils.SerializeToBinary(marks ?? new List<List<AnnotationsMark>>());
        }

        /// <summary>
        /// The marks PeportmarksToBytes stored; an empty list for none.
        /// </summary>
        public static List<List<AnnotationsMark>> GetPeportmarks(byte[] data)
        {
            List<List<AnnotationsMark>> marks = DordaRelCommon.Utils.DeserializeFromBinary<List<List<AnnotationsMark>>>(data, null);
            return marks ?? new List<List<AnnotationsMark>>();
        }
    }

    /// <summary>
    /// Conversions of mark positions between the report page on screen and the PDF page.
    /// </summary>
    public static class AnnotationsMarkUtils
    {
        /// <summary>Width in pixels of a report page on screen (ReportEditorExporterCompare.PageWidth).</summary>
        public const float PageWidth = 910;

        public static Point ToPoint(PointF p)
        {
            return Point.Round(p);
        }

        /// <summary>
        /// The mark's rectangle on the PDF page: scaled from the 910-pixel screen page to the PDF page's
        /// width, turned to the PDF's bottom-left origin, then moved by xoffset, yoffset points.
        /// </summary>
        public static iTextSharp.text.Rectangle ToPdfRect(RectangleF rect, iTextSharp.text.Rectangle pageSize, float xoffset, float yoffset)
        {
            float scale = pageSize.Width / PageWidth;
            return new iTextSharp.text.Rectangle(
                rect.Left * scale + xoffset,
                pageSize.Height - rect.Bottom * scale + yoffset,
                rect.Right * scale + xoffset,
                pageSize.Height - rect.Top * scale + yoffset);
        }
    }
}
