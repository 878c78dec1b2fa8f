// Stand-in for ComponentOne's C1.WPF.FlexGrid (assembly C1.WPF.FlexGrid.4): the grid control and the
// column, row, range and merge types the program's code and XAML (Parts/Rightdata.xaml,
// Parts/SummaryCompared.xaml) use. Compile-only: it keeps the values the program sets and reads back
// (columns, rows, header and cell values), but draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF.FlexGrid")]

namespace C1.WPF.FlexGrid
{
    public enum SelectionMode { Cell, CellRange, Row, RowRange }

    public enum GridLinesVisibility { None, Horizontal, Vertical, All }

    public enum HeadersVisibility { None, Column, Row, All }

    public enum AllowMerging { None, Cells, ColumnHeaders, RowHeaders, AllHeaders, All }

    public enum CellType { None, Cell, ColumnHeader, RowHeader, TopLeft }

    /// <summary>A block of cells from (Row, Column) to (Row2, Column2).</summary>
    public struct CellRange
    {
        public CellRange(int row, int column) : this(row, column, row, column) { }

        public CellRange(int row, int column, int row2, int column2)
        {
            Row = row; Column = column; Row2 = row2; Column2 = column2;
        }

        public int Row { get; set; }
        public int Column { get; set; }
        public int Row2 { get; set; }
        public int Column2 { get; set; }
    }

    /// <summary>Decides which cells are drawn merged with their neighbours.</summary>
    public interface IMergeManager
    {
        CellRange GetMergedRange(C1FlexGrid grid, CellType cellType, CellRange range);
    }

    public class CellRangeEventArgs : EventArgs
    {
        public CellRangeEventArgs(CellRange range) { CellRange = range; }

        public CellRange CellRange { get; }
        public int Row => CellRange.Row;
        public int Column => CellRange.Column;
    }

    public class Column
    {
        public string ColumnName { get; set; }
        /// <summary>The property the column shows; the column's name stands for it here.</summary>
        public string BoundPropertyName => ColumnName;
        public object Header { get; set; }
        public Type DataType { get; set; }
        public GridLength Width { get; set; } = GridLength.Auto;
        public bool Visible { get; set; } = true;
        public bool AllowDragging { get; set; } = true;
        public HorizontalAlignment? HorizontalAlignment { get; set; }
        public HorizontalAlignment? HeaderHorizontalAlignment { get; set; }
    }

    public class ColumnCollection : Collection<Column>
    {
        /// <summary>The column with this ColumnName, or null.</summary>
        public Column this[string columnName] => this.FirstOrDefault(c => c.ColumnName == columnName);

        public bool Contains(string columnName) => this[columnName] != null;

        /// <summary>How many leading columns stay in place when the grid scrolls sideways.</summary>
        public int Frozen { get; set; }
    }

    /// <summary>A grid row: its cells are read and written by column index or column name.</summary>
    public class Row
    {
        private readonly Dictionary<Column, object> _cells = new Dictionary<Column, object>();

        internal C1FlexGrid Grid { get; set; }

        public bool Visible { get; set; } = true;
        public Brush Foreground { get; set; }
        public FontWeight? FontWeight { get; set; }

        public object this[int column]
        {
            get => Get(Grid.Columns[column]);
            set => _cells[Grid.Columns[column]] = value;
        }

        public object this[string columnName]
        {
            get => Get(Grid.Columns[columnName]);
            set => _cells[Grid.Columns[columnName] ?? throw new ArgumentException("No column named " + columnName, nameof(columnName))] = value;
        }

        private object Get(Column column) => column != null && _cells.TryGetValue(column, out var value) ? value : null;
    }

    public class RowCollection : Collection<Row>
    {
        private readonly C1FlexGrid _grid;

        internal RowCollection(C1FlexGrid grid) { _grid = grid; }

        protected override void InsertItem(int index, Row item)
        {
            item.Grid = _grid;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Row item)
        {
            item.Grid = _grid;
            base.SetItem(index, item);
        }
    }

    /// <summary>The column-header part of the grid, with its own rows.</summary>
    public class GridPanel
    {
        internal GridPanel(C1FlexGrid grid) { Rows = new RowCollection(grid); }

        public RowCollection Rows { get; }

        public object this[int row, int column]
        {
            get => Rows[row][column];
            set => Rows[row][column] = value;
        }
    }

    public class C1FlexGrid : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(C1FlexGrid),
            new PropertyMetadata(null, (d, e) => ((C1FlexGrid)d).OnItemsSourceChanged()));

        public C1FlexGrid()
        {
            Columns = new ColumnCollection();
            Rows = new RowCollection(this);
            ColumnHeaders = new GridPanel(this);
            ColumnHeaders.Rows.Add(new Row());
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>The view over ItemsSource that sorting works on.</summary>
        public ICollectionView CollectionView { get; private set; }

        public event EventHandler ItemsSourceChanged;

        /// <summary>Raised after the user sorted by clicking a column header.</summary>
        public event EventHandler<CellRangeEventArgs> SortedColumn;

        public ColumnCollection Columns { get; }
        public RowCollection Rows { get; }
        public GridPanel ColumnHeaders { get; }

        public bool AutoGenerateColumns { get; set; } = true;
        public bool IsReadOnly { get; set; }
        public SelectionMode SelectionMode { get; set; } = SelectionMode.CellRange;
        public GridLinesVisibility GridLinesVisibility { get; set; }
        public HeadersVisibility HeadersVisibility { get; set; } = HeadersVisibility.All;
        public AllowMerging AllowMerging { get; set; }
        public IMergeManager MergeManager { get; set; }

        public Brush RowBackground { get; set; }
        public Brush AlternatingRowBackground { get; set; }
        public Brush SelectionBackground { get; set; }
        public Brush CursorBackground { get; set; }

        public int SelectedIndex { get; set; } = -1;
        public object SelectedItem { get; set; }
        public IList SelectedItems { get; } = new List<object>();

        private void OnItemsSourceChanged()
        {
            CollectionView = ItemsSource == null ? null : CollectionViewSource.GetDefaultView(ItemsSource);
            ItemsSourceChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
