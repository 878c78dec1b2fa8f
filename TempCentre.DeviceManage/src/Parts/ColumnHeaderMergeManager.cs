/*
 * Merges column-header cells in a C1FlexGrid by widening a header cell's range over neighbouring
 * cells in the same row whose text is equal. Ranges for any other cell type come back unchanged.
 */
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

using C1.WPF.FlexGrid;


namespace TempCentre.DeviceManage.Parts
{
    public class ColumnHeaderMergeManager : IMergeManager
    {
        public CellRange GetMergedRange(C1FlexGrid grid, CellType cellType, CellRange rg)
        {
            if (cellType == CellType.ColumnHeader)
            {
                // This loop extends the range to the right while the next cell's text matches. For
                // example, headers A,B,B,B starting at column 1 give Column2 = 3.
                for (int c = rg.Column; c < grid.Columns.Count - 1; c++)
                {
                    if (GetDataDisplay(grid, rg.Row, c) != GetDataDisplay(grid, rg.Row, c + 1))
                    {
                        break;
                    }
                    rg.Column2 = c + 1;
                }
                for (int c = rg.Column; c > 0; c--)
                {
                    if (GetDataDisplay(grid, rg.Row, c) != GetDataDisplay(grid, rg.Row, c - 1))
                    {
                        break;
                    }
                    rg.Column = c - 1;
                }
            }
            return rg;
        }
        /// <summary>
        /// Null header values read as empty text, so two empty neighbouring cells also merge.
        /// </summary>
        private string GetDataDisplay(C1FlexGrid grid, int r, int c)
        {
            if (grid.ColumnHeaders.Rows[r][c] != null) return grid.ColumnHeaders.Rows[r][c].ToString();
            else return "";
        }
    }
}
