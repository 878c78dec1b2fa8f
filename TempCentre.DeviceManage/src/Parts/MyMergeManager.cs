using C1.WPF.FlexGrid;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Merge rules of the comparison summary grid: the cells of the first (category) column merge
    /// with the cells above and below them that hold the same text, and column headers merge with
    /// their neighbours of the same text.
    /// </summary>
    public class MyMergeManager : IMergeManager
    {
        private readonly ColumnHeaderMergeManager headers = new ColumnHeaderMergeManager();

        public CellRange GetMergedRange(C1FlexGrid grid, CellType cellType, CellRange rg)
        {
            if (cellType == CellType.ColumnHeader)
                return headers.GetMergedRange(grid, cellType, rg);

            if (cellType == CellType.Cell && rg.Column == 0)
            {
                for (int r = rg.Row; r < grid.Rows.Count - 1; r++)
                {
                    if (GetDataDisplay(grid, r, rg.Column) != GetDataDisplay(grid, r + 1, rg.Column))
                        break;
                    rg.Row2 = r + 1;
                }
                for (int r = rg.Row; r > 0; r--)
                {
                    if (GetDataDisplay(grid, r, rg.Column) != GetDataDisplay(grid, r - 1, rg.Column))
                        break;
                    rg.Row = r - 1;
                }
            }
            return rg;
        }

        private string GetDataDisplay(C1FlexGrid grid, int r, int c)
        {
            object value = grid.Rows[r][c];
            return value == null ? "" : value.ToString();
        }
    }
}
