using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// A DataGridView that draws neighbouring cells of the same text, one under the other, as one
    /// cell in the columns named in MergeColumnNames (the category column of the comparison
    /// summaries, whose text is repeated in every row of its block).
    /// </summary>
    public class RowMergeView : DataGridView
    {
        public RowMergeView()
        {
            MergeColumnNames = new List<string>();
        }

        /// <summary>
        /// Names of the columns whose equal neighbouring cells are merged.
        /// </summary>
        public List<string> MergeColumnNames { get; set; }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && MergeColumnNames.Contains(Columns[e.ColumnIndex].Name))
            {
                string text = CellText(e.RowIndex, e.ColumnIndex);
                bool sameAbove = e.RowIndex > 0 && CellText(e.RowIndex - 1, e.ColumnIndex) == text;
                bool sameBelow = e.RowIndex < Rows.Count - 1 && CellText(e.RowIndex + 1, e.ColumnIndex) == text;

                // The background and the side borders of every cell of the block; the text only
                // in the block's first cell, the bottom line only under its last.
                using (Brush back = new SolidBrush(e.CellStyle.BackColor))
                using (Pen grid = new Pen(GridColor))
                {
                    e.Graphics.FillRectangle(back, e.CellBounds);
                    e.Graphics.DrawLine(grid, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                    if (!sameBelow)
                        e.Graphics.DrawLine(grid, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                }
                if (!sameAbove && text != null)
                {
                    TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, e.CellBounds, e.CellStyle.ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak);
                }
                e.Handled = true;
                return;
            }
            base.OnCellPainting(e);
        }

        private string CellText(int row, int column)
        {
            object value = Rows[row].Cells[column].Value;
            return value == null ? null : value.ToString();
        }
    }
}
