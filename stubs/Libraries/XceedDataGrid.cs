// Stand-in for Xceed.Wpf.DataGrid (Xceed DataGrid for WPF): DataGridControl, DataCell, ColumnBase,
// DataGridContext and CellEditorDisplayConditions as Page/MarkDataList, Parts/Administration/Meanings and
// the view models use them (XAML prefix xcdg). A WPF DataGrid shows the items in columns of their
// properties, editable unless ReadOnly; each cell is drawn inside a DataCell.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    public enum CellEditorDisplayConditions { None = 0, MouseOverCell = 2 }

    public class ColumnBase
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

    public class DataGridControl : System.Windows.Controls.DataGrid
    {
        /// <summary>The look of a DataGrid cell, with a DataCell around it, so a style for DataCell (Meanings.xaml's) reaches every cell.</summary>
        private const string CellStyleXaml =
            "<Style TargetType='DataGridCell' xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'" +
            " xmlns:xcdg='clr-namespace:Xceed.Wpf.DataGrid;assembly=Libraries'><Setter Property='Template'><Setter.Value>" +
            "<ControlTemplate TargetType='DataGridCell'><xcdg:DataCell Focusable='False'><Border Background='{TemplateBinding Background}'" +
            " BorderBrush='{TemplateBinding BorderBrush}' BorderThickness='{TemplateBinding BorderThickness}'><ContentPresenter /></Border>" +
            "</xcdg:DataCell></ControlTemplate></Setter.Value></Setter></Style>";

        public DataGridControl()
        {
            // Rows come and go through the view models only (Meanings.xaml gives the Delete key its own command).
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            ColumnWidth = DataGridLength.Auto;
            CellStyle = (Style)XamlReader.Parse(CellStyleXaml);
            // The selection is this grid's own; it does not reach a TabControl around it (Rightdata.xaml's).
            SelectionChanged += (s, e) => e.Handled = true;
        }

        public bool ReadOnly { get => IsReadOnly; set => IsReadOnly = value; }
        public CellEditorDisplayConditions CellEditorDisplayConditions { get; set; }

        /// <summary>The column of the current cell.</summary>
        public new ColumnBase CurrentColumn => base.CurrentColumn == null ? null : new ColumnBase { FieldName = base.CurrentColumn.SortMemberPath };

        /// <summary>The item of the current cell.</summary>
        public DataGridContext CurrentContext => new DataGridContext { CurrentItem = CurrentItem };

        /// <summary>
        /// A DataGrid cell takes the mouse clicks on it for itself, so a double-click runs the
        /// InputBindings (Meanings.xaml's) here, before the cell gets it.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            foreach (InputBinding binding in InputBindings)
                if (binding.Gesture.Matches(this, e) && binding.Command?.CanExecute(binding.CommandParameter) == true)
                {
                    binding.Command.Execute(binding.CommandParameter);
                    e.Handled = true;
                }
            base.OnPreviewMouseLeftButtonDown(e);
        }
    }
}
