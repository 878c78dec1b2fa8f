/*
 * Code-behind for a control with a main FlexGrid and a pop-up FlexGrid. On construction it
 * disables the rename and delete controls according to user rights, sets selection modes and
 * localized headers, then reads the view model from DataContext. Each grid keeps its sort across
 * reloads. SortedColumn saves the column and direction into the view model, and ItemsSourceChanged
 * reapplies that sort to the new collection view and clears the selection.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using C1.WPF.FlexGrid;
using TempCentre.DeviceManage.ViewModels;
using TempCentre.Model;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// DatabaseLeft.xaml 的交互逻辑
    /// </summary>
    public partial class DatabaseLeft : UserControl
    {
        /// <summary>
        /// This stays null unless DataContext holds a DatabaseLeftViewModel when InitFlexGrid runs.
        /// The sort handlers then neither save nor restore anything.
        /// </summary>
        private DatabaseLeftViewModel viewModel = null;
        public DatabaseLeft()
        {
            InitializeComponent();

            InitController();
            InitFlexGrid();
        }

        /// <summary>
        /// Rights "2" and "4" gate the rename and delete controls. Each control stays enabled only
        /// when GlobalCommon.GetUserRight returns true for its right.
        /// </summary>
        private void InitController()
        {
            string strUserRightID = "2";
            if (!GlobalCommon.GetUserRight(strUserRightID))
            {
                this.EditRecordName.IsEnabled = false;
            }

            string strUserRightID2 = "4";
            if (!GlobalCommon.GetUserRight(strUserRightID2))
            {
                this.DeleData.IsEnabled = false;
            }
        }

        private void InitFlexGrid()
        {
            // The main grid selects row ranges, while the pop-up grid below selects single rows.
            // Copying the selection background onto the cursor background makes the current cell
            // look like the selection.
            this.flexGrid.SelectionMode = C1.WPF.FlexGrid.SelectionMode.RowRange;
            this.flexGrid.CursorBackground = this.flexGrid.SelectionBackground;
            this.flexGridPop.CursorBackground = this.flexGridPop.SelectionBackground;

            this.flexGrid.Columns["RecordName"].Header = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DatabaseLeft", "StrRecordname").ToString();
            this.flexGrid.Columns["AlarmStatus"].Header = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DatabaseLeft", "StrAlarm").ToString();

            this.flexGridPop.SelectionMode = C1.WPF.FlexGrid.SelectionMode.Row;
            // Pop-up headers are set by index starting at 1, so column 0 keeps whatever header it
            // already has.
            this.flexGridPop.Columns[1].Header = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataList", "StrRecordname").ToString();
            this.flexGridPop.Columns[2].Header = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataList", "StrRecordID").ToString();
            this.flexGridPop.Columns[3].Header = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataList", "StrTripDescription").ToString();
            this.flexGridPop.Columns[4].Header = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataList", "StrStartTime").ToString();
            this.flexGridPop.Columns[5].Header = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataList", "StrCreateTime").ToString();
            this.flexGridPop.Columns[6].Header = DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataList", "StrAlarm").ToString();

            // DataContext is read only once, here at the end of construction, so a DataContext
            // assigned later is not picked up.
            viewModel =DataContext as  DatabaseLeftViewModel;
        }

        /// <summary>
        /// A newly bound items source gets a fresh collection view with no sort. So the last stored
        /// sort is added back, and the selection is reset to none in every case.
        /// </summary>
        private void flexGrid_ItemsSourceChanged(object sender, EventArgs e)
        {            
           
            if (viewModel != null)
            {
                if (viewModel.CurrentSort != null)
                {
                    if (flexGrid.CollectionView != null)
                        flexGrid.CollectionView.SortDescriptions.Add(new SortDescription(viewModel.CurrentSort.SortColumnName, viewModel.CurrentSort.SortDirection));
                }
            }
            flexGrid.SelectedIndex = -1;
        }

        /// <summary>
        /// Records the sort the grid has just applied. Only the first SortDescription is read, so
        /// with several sort keys only the primary direction is kept. It is paired with the bound
        /// property name of the sorted column.
        /// </summary>
        private void flexGrid_SortedColumn(object sender, C1.WPF.FlexGrid.CellRangeEventArgs e)
        {            
            var Fgrid = sender as C1FlexGrid;
            System.Console.WriteLine(Fgrid.Columns.Count);
            int index = e.Column;
            string ColumnName = this.flexGrid.Columns[index].BoundPropertyName;

            SortedStatus sortstatus = new SortedStatus();
            sortstatus.SortDirection = this.flexGrid.CollectionView.SortDescriptions[0].Direction;
            sortstatus.SortColumnName = ColumnName;
            if (viewModel != null)
                viewModel.CurrentSort = sortstatus;
        }

        /// <summary>
        /// Same restore as the main grid, but using CurrentSortPop, so the two grids remember their
        /// sorts separately.
        /// </summary>
        private void flexGridPop_ItemsSourceChanged(object sender, EventArgs e)
        {
           
            if (viewModel != null )
            {
                if (viewModel.CurrentSortPop != null)
                {
                    if (flexGridPop.CollectionView != null)
                        flexGridPop.CollectionView.SortDescriptions.Add(new SortDescription(viewModel.CurrentSortPop.SortColumnName, viewModel.CurrentSortPop.SortDirection));
                }
            }
            flexGridPop.SelectedIndex = -1;
        }

        /// <summary>
        /// Mirrors flexGrid_SortedColumn for the pop-up grid, saving into CurrentSortPop instead.
        /// </summary>
        private void flexGridPop_SortedColumn(object sender, C1.WPF.FlexGrid.CellRangeEventArgs e)
        {
            int index = e.Column;
            string ColumnName = this.flexGridPop.Columns[index].BoundPropertyName;
            
            SortedStatus sortstatus = new SortedStatus();
            sortstatus.SortDirection = this.flexGridPop.CollectionView.SortDescriptions[0].Direction;
            sortstatus.SortColumnName = ColumnName;

            if (viewModel != null)
                viewModel.CurrentSortPop  = sortstatus;
        }

    }
}
