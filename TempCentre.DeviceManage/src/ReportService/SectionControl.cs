using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// A block of a report page drawn as a table: an optional title row in bold, then rows of
    /// text cells. Callers set the size, font and flags, add the rows, and then call
    /// InitializeLayout, which fixes the column widths (fractions of Width) and the height (one
    /// DefaultRowHeight per row, the title row included). Until then the section is 0 px high.
    /// </summary>
    public class SectionControl : UserControl
    {
        /// <summary>
        /// Space between a cell's edge and its text. Header sections use none, because their width
        /// is measured to the text they hold.
        /// </summary>
        private const int CellPadding = 2;

        private readonly bool isGridShown;
        private readonly List<string[]> rows = new List<string[]>();
        private string[] sectionTitle;
        private float[] columnWidths = new float[0];

        /// <summary>
        /// isGridShown draws a line between every two rows and every two columns, on top of the
        /// outer border set by IsBorderShown or IsTopBorderShown.
        /// </summary>
        public SectionControl(bool isGridShown)
        {
            this.isGridShown = isGridShown;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Margin = new Padding(0);
            DefaultRowHeight = 20;
            Height = 0;
        }

        /// <summary>Draws a frame round the whole section.</summary>
        public bool IsBorderShown { get; set; }

        /// <summary>Draws a line along the top edge only (a full frame already includes it).</summary>
        public bool IsTopBorderShown { get; set; }

        /// <summary>
        /// Page header content: its text is drawn without cell padding.
        /// </summary>
        public bool IsHeaderSection { get; set; }

        /// <summary>
        /// Page footer content: the last column is right-aligned, so the page number ends at the
        /// right margin as it does in the PDF footer.
        /// </summary>
        public bool IsFootSection { get; set; }

        /// <summary>Height in pixels of every row, the title row included.</summary>
        public int DefaultRowHeight { get; set; }

        /// <summary>
        /// One title per column, drawn in bold above the rows.
        /// </summary>
        public void SetSectionTitle(string[] titles)
        {
            sectionTitle = titles;
        }

        /// <summary>
        /// One text per column. Cells beyond the column count are not drawn; missing cells are
        /// left empty.
        /// </summary>
        public void AddRow(string[] cells)
        {
            rows.Add(cells ?? new string[0]);
        }

        /// <summary>
        /// Takes the column widths as fractions of Width (for example 0.45, 0.3, 0.25) and sizes
        /// the section to its rows. Rows added afterwards need another call.
        /// </summary>
        public void InitializeLayout(float[] columnWidths)
        {
            this.columnWidths = columnWidths ?? new float[0];
            var rowCount = rows.Count + (sectionTitle != null ? 1 : 0);
            Height = rowCount * DefaultRowHeight;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (columnWidths.Length == 0)
                return;

            var g = e.Graphics;
            var top = 0;
            if (sectionTitle != null)
            {
                using (var titleFont = new Font(Font, FontStyle.Bold))
                {
                    DrawRow(g, sectionTitle, top, titleFont);
                }
                top += DefaultRowHeight;
            }

            foreach (var row in rows)
            {
                DrawRow(g, row, top, Font);
                top += DefaultRowHeight;
            }

            using (var pen = new Pen(ForeColor))
            {
                if (isGridShown)
                {
                    for (var y = DefaultRowHeight; y < Height; y += DefaultRowHeight)
                        g.DrawLine(pen, 0, y, Width - 1, y);
                    for (var i = 1; i < columnWidths.Length; i++)
                        g.DrawLine(pen, ColumnLeft(i), 0, ColumnLeft(i), Height - 1);
                }

                if (IsBorderShown)
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                else if (IsTopBorderShown)
                    g.DrawLine(pen, 0, 0, Width - 1, 0);
            }
        }

        /// <summary>
        /// Each text runs on across the empty cells to its right, up to the next cell with text
        /// (or the right edge), so a long text beside empty cells is not cut at its own column.
        /// Text is drawn on one line and ends in an ellipsis when it still does not fit.
        /// </summary>
        private void DrawRow(Graphics g, string[] cells, int top, Font font)
        {
            var padding = IsHeaderSection ? 0 : CellPadding;
            var count = System.Math.Min(cells.Length, columnWidths.Length);
            for (var i = 0; i < count; i++)
            {
                if (string.IsNullOrEmpty(cells[i]))
                    continue;

                var right = Width;
                for (var j = i + 1; j < count; j++)
                {
                    if (!string.IsNullOrEmpty(cells[j]))
                    {
                        right = ColumnLeft(j);
                        break;
                    }
                }

                var flags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
                if (IsHeaderSection)
                    flags |= TextFormatFlags.NoPadding;
                if (IsFootSection && i == columnWidths.Length - 1)
                    flags |= TextFormatFlags.Right;

                var left = ColumnLeft(i) + padding;
                var bounds = new Rectangle(left, top, right - padding - left, DefaultRowHeight);
                TextRenderer.DrawText(g, cells[i], font, bounds, ForeColor, flags);
            }
        }

        private int ColumnLeft(int column)
        {
            float fraction = 0;
            for (var i = 0; i < column; i++)
                fraction += columnWidths[i];
            return (int)(Width * fraction);
        }
    }
}
