/*
 * Code-behind for the meanings grid, which shares an AdministrationViewModel through DataContext.
 * The grid starts read-only. The Edit button switches it to in-place editing and swaps in the Save
 * button, and leaving edit mode through ExitGridEdit or ExitGridEditAfterSave reverses both. While
 * the view model's isEditing flag is set, clicking a cell does not change CurrentMeanings, and
 * hiding the Operate panel clears that flag. Users without right "1" have the add, edit and delete
 * buttons disabled when the control is constructed.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;

using TempCentre.Model;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Parts.Administration
{
    /// <summary>
    /// Interaction logic for Meanings.xaml
    /// </summary>
    public partial class Meanings : UserControl
    {
        public Meanings()
        {
            InitializeComponent();
            InitController();
        }

        #region 初始化
        private void InitController()
        {
            string sUserRightID = "1";
            if (!GlobalCommon.GetUserRight(sUserRightID)) //系统管理权限控制
            {
                this.btnAdd.IsEnabled = false;
                this.btnEdit.IsEnabled = false;
                this.btnDel.IsEnabled = false;
            }
        }
        #endregion
        private void _dataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            DataGridControl dataGrid = sender as DataGridControl;
            ColumnBase column = dataGrid.CurrentColumn;

            // On a key release in the Desc column, the current item's Desc is assigned to itself
            // so that its property setter runs on each keystroke.
            if (null != column && column.FieldName == "Desc")
            {
                TempCentre.Model.Meanings item = dataGrid.CurrentContext.CurrentItem as TempCentre.Model.Meanings;
                item.Desc = item.Desc;
            }
        }
        private void My_MouseDownHandler(object sender, RoutedEventArgs e)
        {
            DataCell cell = null;
            if (sender is DataCell)
            {
                cell = (DataCell)sender;
                AdministrationViewModel vModel = this.DataContext as AdministrationViewModel;
                // While isEditing is true, the current record stays fixed, so clicking another row
                // does not replace the record being edited.
                if (!vModel.isEditing)
                    vModel.CurrentMeanings = cell.DataContext as TempCentre.Model.Meanings;
            }
        }
        //Grid EditMode control
        private void Control_Load(object sender, RoutedEventArgs e)
        {
            _dataGrid.ReadOnly = true;
            // None keeps cell editors hidden; SetGridEdit changes this to MouseOverCell, which
            // shows an editor when the pointer is over a cell.
            _dataGrid.CellEditorDisplayConditions = Xceed.Wpf.DataGrid.CellEditorDisplayConditions.None;
        }
        private void SetGridEdit(object sender, RoutedEventArgs e)
        {
            btnEdit.Visibility = Visibility.Hidden;
            btnSave.Visibility = Visibility.Visible;
            _dataGrid.ReadOnly = false;
            _dataGrid.CellEditorDisplayConditions = Xceed.Wpf.DataGrid.CellEditorDisplayConditions.MouseOverCell;
        }
        private void ExitGridEdit(object sender, RoutedEventArgs e)
        {
            btnEdit.Visibility = Visibility.Visible;
            btnSave.Visibility = Visibility.Hidden;
            _dataGrid.ReadOnly = true;
            _dataGrid.CellEditorDisplayConditions = Xceed.Wpf.DataGrid.CellEditorDisplayConditions.None;
        }
        /// <summary>
        /// Public counterpart of ExitGridEdit with the same steps, so code outside this control can
        /// leave edit mode after a save.
        /// </summary>
        public void ExitGridEditAfterSave()
        {
            btnEdit.Visibility = Visibility.Visible;
            btnSave.Visibility = Visibility.Hidden;
            _dataGrid.ReadOnly = true;
            _dataGrid.CellEditorDisplayConditions = Xceed.Wpf.DataGrid.CellEditorDisplayConditions.None;
        }
        private void UserList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AdministrationViewModel vModel = this.DataContext as AdministrationViewModel;
            vModel.MSelectionChanged.Execute(G);
        }
        private void HideCanvasCmd(object sender, RoutedEventArgs e)
        {
            AdministrationViewModel vModel = this.DataContext as AdministrationViewModel;
            // Clearing isEditing lets My_MouseDownHandler set CurrentMeanings from clicked cells
            // again.
            vModel.isEditing = false;
            Operate.Visibility = Visibility.Hidden;
        }

    }
}
