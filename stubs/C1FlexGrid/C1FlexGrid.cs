// Stand-in for ComponentOne's C1.WPF.FlexGrid (assembly C1.WPF.FlexGrid.4): the grid control and the
// column, row, range and merge types the program's code and XAML (Parts/DatabaseLeft.xaml,
// Parts/Rightdata.xaml, Parts/SummaryCompared.xaml) use. A WPF DataGrid inside shows the items of
// ItemsSource in the Columns given or, where the code fills Rows and ColumnHeaders itself, those cells
// (merged cells are not drawn merged); the user's selection and header-click sorting reach the program
// through the members it reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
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

    public class ColumnCollection : ObservableCollection<Column>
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
            set { _cells[Grid.Columns[column]] = value; Grid.Refresh(); }
        }

        public object this[string columnName]
        {
            get => Get(Grid.Columns[columnName]);
            set { _cells[Grid.Columns[columnName] ?? throw new ArgumentException("No column named " + columnName, nameof(columnName))] = value; Grid.Refresh(); }
        }

        private object Get(Column column) => column != null && _cells.TryGetValue(column, out var value) ? value : null;
    }

    public class RowCollection : ObservableCollection<Row>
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

    public class C1FlexGrid : UserControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(C1FlexGrid),
            new PropertyMetadata(null, (d, e) => ((C1FlexGrid)d).OnItemsSourceChanged()));

        /// <summary>What the user sees; Refresh makes its columns (and rows, without ItemsSource) again.</summary>
        private readonly DataGrid _grid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true };
        private bool _refreshQueued;

        public C1FlexGrid()
        {
            Columns = new ColumnCollection();
            Rows = new RowCollection(this);
            ColumnHeaders = new GridPanel(this);
            ColumnHeaders.Rows.Add(new Row());
            Content = _grid;
            Columns.CollectionChanged += (s, e) => Refresh();
            Rows.CollectionChanged += (s, e) => Refresh();
            // The selection is this grid's own; it does not reach a TabControl around it (Rightdata.xaml's).
            _grid.SelectionChanged += (s, e) => e.Handled = true;
            // A header click sorts CollectionView by that column; then SortedColumn tells the page which one.
            _grid.Sorting += (s, e) => Dispatcher.BeginInvoke(new Action(() => SortedColumn?.Invoke(this,
                new CellRangeEventArgs(new CellRange(0, Columns.IndexOf(Columns[e.Column.SortMemberPath]))))));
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

        public int SelectedIndex { get => _grid.SelectedIndex; set => _grid.SelectedIndex = value; }
        public object SelectedItem => _grid.SelectedItem;
        public IList SelectedItems => _grid.SelectedItems;

        private void OnItemsSourceChanged()
        {
            CollectionView = ItemsSource == null ? null : CollectionViewSource.GetDefaultView(ItemsSource);
            _grid.ItemsSource = ItemsSource;
            ItemsSourceChanged?.Invoke(this, EventArgs.Empty);
            Refresh();
        }

        /// <summary>
        /// Makes the DataGrid's columns again from the visible Columns (title: Header, else the
        /// ColumnHeaders cells, else ColumnName; a fixed Width kept, else sized to the content) once the
        /// changes in hand are done. With ItemsSource they show each item's ColumnName property; without
        /// it each visible row of Rows, as its cells.
        /// </summary>
        internal void Refresh()
        {
            if (_refreshQueued) return;
            _refreshQueued = true;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _refreshQueued = false;
                bool bound = ItemsSource != null;
                _grid.Columns.Clear();
                for (int i = 0; i < Columns.Count; i++)
                {
                    string title = string.Join("\n", ColumnHeaders.Rows.Select(r => r[i]).Where(h => h != null));
                    if (Columns[i].Visible)
                        _grid.Columns.Add(new DataGridTextColumn
                        {
                            Header = Columns[i].Header ?? (title == "" ? Columns[i].ColumnName : title),
                            Binding = new Binding(bound ? Columns[i].ColumnName : "[" + i + "]"),
                            SortMemberPath = Columns[i].ColumnName,
                            Width = Columns[i].Width.IsAbsolute ? new DataGridLength(Columns[i].Width.Value) : DataGridLength.Auto,
                        });
                }
                _grid.CanUserSortColumns = bound;
                _grid.ItemsSource = bound ? ItemsSource : Rows.Where(r => r.Visible).Select(r => Enumerable.Range(0, Columns.Count).Select(c => r[c]).ToArray()).ToList();
            }));
        }

        /// <summary>
        /// A DataGrid cell takes the mouse clicks on it for itself, so a double-click runs the
        /// InputBindings (DatabaseLeft.xaml's) here, before the DataGrid gets it.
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
