// Stand-in for Xceed.Wpf.DataGrid (Xceed DataGrid for WPF): DataGridControl, DataCell, ColumnBase,
// DataGridContext and CellEditorDisplayConditions as Page/MarkDataList, Parts/Administration/Meanings and
// the view models use them (XAML prefix xcdg). Compile-only: it holds the values set, draws nothing.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    public enum CellEditorDisplayConditions { None = 0, MouseOverCell = 2 }

    public abstract class ColumnBase
    {
        /// <summary>The property of the item that the column shows.</summary>
        public string FieldName { get; set; }
        public object DisplayedValueConverterParameter { get; set; }
    }

    /// <summary>The grid's current position: the item being edited or selected.</summary>
    public class DataGridContext
    {
        public object CurrentItem { get; set; }
    }

    /// <summary>A cell showing one field of one item; its DataContext is the item.</summary>
    public class DataCell : ContentControl { }

    public class DataGridControl : ItemsControl
    {
        public bool ReadOnly { get; set; }
        public CellEditorDisplayConditions CellEditorDisplayConditions { get; set; }
        public ColumnBase CurrentColumn { get; set; }
        public DataGridContext CurrentContext { get; } = new DataGridContext();
    }
}
