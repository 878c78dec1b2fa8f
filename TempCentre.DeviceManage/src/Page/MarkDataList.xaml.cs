/*
 * Code-behind for a WPF window showing an Xceed data grid of MarkList rows, which caps the
 * MarkName of the current row at 18 characters after each key release in the grid.
 */
using System.Windows;
using TempCentre.DeviceManage.ViewModels;
using System.ComponentModel;
using TempCentre.Model;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// MarkDataList.xaml 的交互逻辑
    /// </summary>
    public partial class MarkDataList : Window
    {
        public MarkDataList()
        {
            InitializeComponent();
        }

        private void Column_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string name = "";
        }

        /// <summary>
        /// 文字长度控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dataGrid_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The handler reads the grid from sender, so it works for whichever grid raises KeyUp.
            var datagrid=sender as Xceed.Wpf.DataGrid.DataGridControl;
            var con =datagrid.CurrentColumn;
            var vm = datagrid.DataContext as MarkDataListViewModels;
            // Only the MarkName column is limited; keys typed in other columns change nothing
            // here.
            if (con != null && con.FieldName == "MarkName")
            {
                MarkList c = datagrid.CurrentContext.CurrentItem as MarkList;
                if (c.MarkName.Length > 18)
                {
                    var parameter = con.DisplayedValueConverterParameter;
                    // Keeps the first 18 characters, so a 20-character name loses its last 2,
                    // while names of 18 or fewer stay as typed.
                    c.MarkName = c.MarkName.Substring(0, 18);
                }
            }
        }
    }
}
