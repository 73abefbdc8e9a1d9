// Stand-in for the Infragistics WinForms grid (Infragistics.Win.UltraWinGrid.UltraGrid): a
// painted grid bound to a DataSet, DataTable or DataView. It shows the rows of the bound list
// (child bands under their expanded parent rows), sorts, selects rows with the mouse, paints
// value lists, check boxes and appearances, lets a draw filter paint cells, edits value-list
// cells through a drop-down menu and raises the grid events the project handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    #region Enums
    /// <summary>
    /// Binds to a DataView, a DataTable's default view or a table of a DataSet, and builds a band
    /// with columns for the table and for each child relation. On each list change Rebuild turns
    /// the sorted view into top-level rows, with child rows kept under them, keeping the row
    /// objects of unchanged data rows, and raises InitializeRow for all of them. Painting,
    /// hit-testing and selection all work on the flat list from Lines(), which is the top-level
    /// rows with the children of expanded rows inserted, scrolled by one vertical scroll bar. Cell
    /// values are read from and written straight to the bound DataRow, and unbound cells hold their
    /// value themselves.
    /// </summary>
    public enum ViewStyle { SingleBand, MultiBand }
    public enum AllowAddNew { Default, No, Yes }
    public enum SelectType { Default, None, Single, Extended }
    public enum RowSizing { Default, Fixed, Free, AutoFixed, AutoFree }
    public enum AllowColMoving { Default, NotAllowed, WithinBand }
    public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }
    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Default, Deferred, Immediate }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum ColumnStyle { Default, Edit, CheckBox, DropDownList, DropDown }
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum SortComparisonType { Default, CaseSensitive, CaseInsensitive }
    public enum SortIndicator { Default, None, Ascending, Descending, Disabled }
    public enum ButtonDisplayStyle { Default, Always, OnMouseEnter, OnCellActivate, OnRowActivate }
    public enum ColumnAutoSizeMode { Default, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }
    public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }
    public enum AllowColSizing { Default, None, Free, Synchronized }
    public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowGroupMoving { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowGroupSwapping { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowMultiCellOperation { Default, None, Copy, Cut, Paste, All }
    public enum AllowRowSummaries { Default, False, True, BasedOnDataType }
    public enum RowLayoutSizing { Default, None, Horizontal, Vertical, Both }
    public enum RowConnectorStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised }
    public enum Scrollbars { Default, None, Horizontal, Vertical, Both, Automatic }
    public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }
    public enum ExcludeFromColumnChooser { Default, True, False }
    public enum FixedHeaderIndicator { Default, None, Button, InSwapDropDown }
    public enum RowLayoutStyle { None, ColumnLayout, GroupLayout }
    public enum RowLayoutColumnInfoContext { Column, Group }

    /// <summary>Where a column sits in a row layout (kept; the stand-in grid shows one line per row).</summary>
    public class RowLayoutColumnInfo
    {
        public RowLayoutColumnInfo() { }
        /// <summary>
        /// Only the key is kept: the context, index and visibility arguments are ignored in this
        /// stub, and OriginX, SpanX and the other position values are stored but never used,
        /// because every row is painted on one line.
        /// </summary>
        public RowLayoutColumnInfo(RowLayoutColumnInfoContext context, string key, int index, DefaultableBoolean visible) { Key = key; }
        public string Key { get; }
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public int SpanX { get; set; }
        public int SpanY { get; set; }
        public System.Drawing.Size PreferredCellSize { get; set; }
        public System.Drawing.Size PreferredLabelSize { get; set; }
        public Infragistics.Win.Layout.LabelPosition LabelPosition { get; set; }
    }

    /// <summary>A named arrangement of a band's columns; applying it makes it the band's layout.</summary>
    public class RowLayout
    {
        public RowLayout(string key) { Key = key; }
        public string Key { get; }
        public RowLayoutStyle RowLayoutStyle { get; set; }
        public List<RowLayoutColumnInfo> ColumnInfos { get; } = new List<RowLayoutColumnInfo>();
        internal UltraGridBand Band { get; set; }
        /// <summary>
        /// Apply copies only the layout style to the band; the column infos are not used, unlike
        /// Infragistics, where applying a layout rearranges the band's columns.
        /// </summary>
        public void Apply() { if (Band != null) Band.RowLayoutStyle = RowLayoutStyle; }
    }

    public class RowLayoutsCollection : List<RowLayout>
    {
        private readonly UltraGridBand _band;
        internal RowLayoutsCollection(UltraGridBand band) { _band = band; }
        public RowLayout this[string key] => Find(l => l.Key == key);
        public void AddRange(RowLayout[] layouts) { foreach (RowLayout l in layouts) { l.Band = _band; Add(l); } }
    }
    #endregion

    #region Event args and handlers
    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
        public UltraGridRow Row { get; }
        public bool ReInitialize { get; }
    }
    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; }
    }
    public class BeforeSelectChangeEventArgs : CancelEventArgs
    {
        public BeforeSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; }
    }
    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows) { Rows = rows; }
        public UltraGridRow[] Rows { get; }
    }
    public class BeforeSortChangeEventArgs : CancelEventArgs
    {
        public BeforeSortChangeEventArgs(UltraGridBand band) { Band = band; }
        public UltraGridBand Band { get; }
    }
    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public enum PosChanged { Moved, Sized, Swapped, HiddenStateChanged }

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }

    public class AfterColPosChangedEventArgs : EventArgs
    {
        public AfterColPosChangedEventArgs(PosChanged posChanged, UltraGridColumn[] columns) { PosChanged = posChanged; Columns = columns; }
        public PosChanged PosChanged { get; }
        public UltraGridColumn[] Columns { get; }
    }

    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
    public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);

    public class RowScrollRegionEventArgs : EventArgs { }
    public class ColScrollRegionEventArgs : EventArgs { }

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
    public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
    public delegate void BeforeSortChangeEventHandler(object sender, BeforeSortChangeEventArgs e);
    public delegate void CellEventHandler(object sender, CellEventArgs e);
    #endregion

    #region Layout
    public class UltraGridOverride
    {
        public AllowAddNew AllowAddNew { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public RowSizing RowSizing { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance RowAlternateAppearance { get; set; } = new Appearance();
        public DefaultableBoolean RowSelectors { get; set; }
        public DefaultableBoolean ActiveAppearancesEnabled { get; set; }
        public int ActiveCellBorderThickness { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowGroupMoving AllowGroupMoving { get; set; }
        public AllowGroupSwapping AllowGroupSwapping { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutCellSpanSizing { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowRowLayoutColMoving { get; set; }
        public RowLayoutSizing AllowRowLayoutLabelSizing { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutLabelSpanSizing { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public DefaultableBoolean GroupByColumnsHidden { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeGroupByRow { get; set; }
        public Appearance SelectedCellAppearance { get; set; } = new Appearance();
        public Appearance SelectedRowAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
    }

    public class RowScrollRegion
    {
        private readonly UltraGrid _grid;
        internal RowScrollRegion(UltraGrid grid) { _grid = grid; }
        public void ScrollRowIntoView(UltraGridRow row) => _grid.ScrollIntoView(row);
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid _grid;
        internal UltraGridLayout(UltraGrid grid)
        {
            _grid = grid;
            RowScrollRegions = new List<RowScrollRegion> { new RowScrollRegion(grid) };
        }
        public ViewStyle ViewStyle { get; set; } = ViewStyle.MultiBand;
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public BandsCollection Bands { get; } = new BandsCollection();
        /// <summary>The designer's bands; their column settings are kept when data is bound.</summary>
        public BandsCollection BandsSerializer => Bands;
        public AppearancesCollection Appearances { get; } = new AppearancesCollection();
        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
        public List<RowScrollRegion> RowScrollRegions { get; }
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; }
        public System.Drawing.Color DefaultSelectedBackColor { get; set; }
        public System.Drawing.Color DefaultSelectedForeColor { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public Scrollbars Scrollbars { get; set; }
        public TabNavigation TabNavigation { get; set; }
        public bool UseFixedHeaders { get; set; }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        private readonly List<UltraGridBand> _bands = new List<UltraGridBand>();
        /// <summary>Adds the band; a band of the same key it replaces hands on the columns it lacks.</summary>
        public void Add(UltraGridBand band)
        {
            UltraGridBand old = Find(band.Key);
            if (old != null)
            {
                foreach (UltraGridColumn c in old.Columns.Where(c => !band.Columns.Exists(c.Key)).ToList()) band.Columns.Add(c);
                band.ChapteredKeys.UnionWith(old.ChapteredKeys);
                band.Table = old.Table;
                _bands.Remove(old);
            }
            _bands.Add(band);
        }
        public int Count => _bands.Count;
        public UltraGridBand this[int index] => _bands[index];
        public UltraGridBand this[string key] => _bands.FirstOrDefault(b => b.Key == key) ?? throw new ArgumentException("No band " + key);
        internal UltraGridBand Find(string key) => _bands.FirstOrDefault(b => b.Key == key);
        public IEnumerator<UltraGridBand> GetEnumerator() => _bands.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex) { Key = key; ParentIndex = parentIndex; Columns = new ColumnsCollection(this); SortedColumns = new SortedColumnsCollection(this); }
        public string Key { get; }
        public int ParentIndex { get; }
        public bool ColHeadersVisible { get; set; } = true;
        public bool GroupHeadersVisible { get; set; }
        public ColumnsCollection Columns { get; }
        public SortedColumnsCollection SortedColumns { get; }
        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
        public bool Expandable { get; set; } = true;
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public RowLayoutStyle RowLayoutStyle { get; set; }
        private RowLayoutsCollection _rowLayouts;
        public RowLayoutsCollection RowLayouts => _rowLayouts ?? (_rowLayouts = new RowLayoutsCollection(this));
        /// <summary>Columns named like a child relation show as child rows, not as cells.</summary>
        internal HashSet<string> ChapteredKeys { get; } = new HashSet<string>();
        /// <summary>The bound table; bound columns it lacks are not shown.</summary>
        internal DataTable Table { get; set; }
        internal IEnumerable<UltraGridColumn> VisibleColumns => Columns.Where(c => !c.Hidden && !ChapteredKeys.Contains(c.Key) && (!c.IsBound || Table == null || Table.Columns.Contains(c.Key))).OrderBy(c => c.Header.VisiblePosition).ToList();
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();
        private readonly UltraGridBand _band;
        internal ColumnsCollection(UltraGridBand band) { _band = band; }

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn c in columns) Add(c);
        }

        public UltraGridColumn Add(string key, string caption)
        {
            var column = new UltraGridColumn(key) { IsBound = false };
            column.Header.Caption = caption;
            column.Header.VisiblePosition = _columns.Count;
            Add(column);
            return column;
        }

        internal void Add(UltraGridColumn column) { column.Band = _band; _columns.Add(column); }
        public bool Exists(string key) => _columns.Any(c => c.Key == key);
        public UltraGridColumn this[string key] => _columns.FirstOrDefault(c => c.Key == key) ?? throw new ArgumentException("No column " + key);
        public UltraGridColumn this[int index] => _columns[index];
        public int Count => _columns.Count;
        public ColumnEnumerator GetEnumerator() => new ColumnEnumerator(_columns);
        IEnumerator<UltraGridColumn> IEnumerable<UltraGridColumn>.GetEnumerator() => GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ColumnEnumerator : IEnumerator<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> _columns;
        private int _index = -1;
        internal ColumnEnumerator(List<UltraGridColumn> columns) { _columns = columns; }
        public UltraGridColumn Current => _columns[_index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++_index < _columns.Count;
        public void Reset() { _index = -1; }
        public void Dispose() { }
    }

    public class SortedColumnsCollection : List<KeyValuePair<string, bool>>
    {
        private readonly UltraGridBand _band;
        internal SortedColumnsCollection(UltraGridBand band) { _band = band; }
        public void Add(string key, bool descending) => Add(new KeyValuePair<string, bool>(key, descending));
    }

    public class ColumnHeader
    {
        public int VisiblePosition { get; set; }
        public string Caption { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool Fixed { get; set; }
        public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
    }

    public class UltraGridColumn
    {
        public UltraGridColumn(string key) { Key = key; Header.Caption = key; }
        public UltraGridColumn(string key, int index) : this(key) { }
        public string Key { get; }
        public UltraGridBand Band { get; internal set; }
        internal bool IsBound { get; set; } = true;
        public ColumnHeader Header { get; } = new ColumnHeader();
        public bool Hidden { get; set; }
        public int Width { get; set; } = 100;
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public bool LockedWidth { get; set; }
        public ColumnStyle Style { get; set; }
        public Activation CellActivation { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public SortComparisonType SortComparisonType { get; set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public string NullText { get; set; }
        public SortIndicator SortIndicator { get; set; }
        public ValueList ValueList { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public Infragistics.Win.AutoCompleteMode AutoCompleteMode { get; set; }
        public object DefaultCellValue { get; set; }
        public string Format { get; set; }
        public RowLayoutColumnInfo RowLayoutColumnInfo { get; } = new RowLayoutColumnInfo();
        public bool TabStop { get; set; } = true;
        /// <summary>
        /// Empty in this stub: the column keeps its Width, whereas Infragistics widens or narrows
        /// the column to fit its cell contents and, if asked, its header.
        /// </summary>
        public void PerformAutoResize(PerformAutoSizeType type, bool includeHeader) { }
    }
    #endregion

    #region Rows and cells
    public class UltraGridRow
    {
        private readonly UltraGrid _grid;
        internal UltraGridRow(UltraGrid grid, UltraGridBand band, DataRowView view, UltraGridRow parent)
        {
            _grid = grid; Band = band; ListObject = view; ParentRow = parent;
            Cells = new CellsCollection(this);
        }
        public UltraGridBand Band { get; }
        public object ListObject { get; }
        internal DataRowView View => (DataRowView)ListObject;
        public UltraGridRow ParentRow { get; }
        public bool HasParent() => ParentRow != null;
        public int Index { get; internal set; }
        public CellsCollection Cells { get; }
        internal List<UltraGridRow> ChildRows { get; } = new List<UltraGridRow>();
        public Appearance Appearance { get; set; } = new Appearance();
        public bool Expanded { get => _expanded; set { _expanded = value; _grid.Invalidate(); } }
        private bool _expanded;
        /// <summary>Whether the row is selected; setting it adds it to or removes it from the selection.</summary>
        public bool Selected
        {
            get => _grid.Selected.Rows.Contains(this);
            set
            {
                if (value == Selected) return;
                if (value) _grid.Selected.Rows.List.Add(this); else _grid.Selected.Rows.List.Remove(this);
                _grid.Invalidate();
            }
        }
        /// <summary>
        /// Only repaints; all rows keep the fixed 22-pixel height, unlike Infragistics, which
        /// resizes the row to fit its contents.
        /// </summary>
        public void PerformAutoSize() => _grid.Invalidate();
        /// <summary>The row's position among the rows shown.</summary>
        public int VisibleIndex => _grid.Rows.List.IndexOf(this);
        /// <summary>
        /// A new element with no parent is built on each call from RowBounds; for a row scrolled
        /// above the view its rectangle is empty, but it is not null as it would be in Infragistics
        /// for a row that is not shown.
        /// </summary>
        public UIElement GetUIElement() => new UIElement(null, _grid.RowBounds(this));
        internal UltraGrid Grid => _grid;
    }

    public class CellsCollection
    {
        private readonly UltraGridRow _row;
        private readonly Dictionary<string, UltraGridCell> _cells = new Dictionary<string, UltraGridCell>();
        internal CellsCollection(UltraGridRow row) { _row = row; }
        public UltraGridCell this[string key]
        {
            get
            {
                if (!_cells.TryGetValue(key, out UltraGridCell cell))
                {
                    cell = new UltraGridCell(_row, _row.Band.Columns[key]);
                    _cells[key] = cell;
                }
                return cell;
            }
        }
    }

    public class UltraGridCell
    {
        private object _unboundValue;
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        /// <summary>
        /// Cells cannot be selected on their own here: reading or setting a cell's Selected reads
        /// or sets its whole row's selection, whereas Infragistics keeps a separate selection of
        /// cells.
        /// </summary>
        public bool Selected { get => Row.Selected; set { Row.Selected = value; } }
        public string ToolTipText { get; set; }
        public UIElement GetUIElement() => new UIElement(null, Row.Grid.RowBounds(Row));

        public object Value
        {
            get
            {
                if (!Column.IsBound || !Row.View.Row.Table.Columns.Contains(Column.Key)) return _unboundValue;
                object v = Row.View[Column.Key];
                return v == DBNull.Value ? null : v;
            }
            set
            {
                if (!Column.IsBound || !Row.View.Row.Table.Columns.Contains(Column.Key)) { _unboundValue = value; return; }
                Row.View.Row[Column.Key] = value ?? DBNull.Value;
                Row.Grid.RaiseCellUpdated(this);
            }
        }

        /// <summary>The shown text: the value list text, the date/number text or the null text.</summary>
        public string Text
        {
            get
            {
                object v = Value;
                if (v == null) return Column.NullText ?? string.Empty;
                string listText = Column.ValueList?.GetText(v);
                // Column.Format is not applied here: a date or number is shown by Convert.ToString
                // in the current culture, so a column formatted as "N2" still shows 3.5 rather
                // than 3.50, unlike Infragistics.
                return listText ?? Convert.ToString(v);
            }
        }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        internal readonly List<UltraGridRow> List = new List<UltraGridRow>();
        public int Count => List.Count;
        /// <summary>Rows shown (the stand-in filters through its data view, so all of them).</summary>
        public int FilteredInRowCount => List.Count;
        public UltraGridRow this[int index] => List[index];
        public IEnumerator<UltraGridRow> GetEnumerator() => List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGrid _grid;
        internal readonly List<UltraGridRow> List = new List<UltraGridRow>();
        internal SelectedRowsCollection(UltraGrid grid) { _grid = grid; }
        public int Count => List.Count;
        public UltraGridRow this[int index] => List[index];
        public bool Contains(UltraGridRow row) => List.Contains(row);
        public void Clear() { List.Clear(); _grid.Invalidate(); }
        public object[] All
        {
            get => List.Cast<object>().ToArray();
            set { List.Clear(); List.AddRange(value.Cast<UltraGridRow>()); _grid.Invalidate(); }
        }
        public IEnumerator<UltraGridRow> GetEnumerator() => List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Selected
    {
        internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }
        public SelectedRowsCollection Rows { get; }
    }

    public class CellUIElement : UIElement
    {
        public CellUIElement(UltraGridCell cell, Rectangle rect) : base(null, rect) { Cell = cell; }
        public UltraGridCell Cell { get; }
        public UltraGridRow Row => Cell.Row;
        public UltraGridColumn Column => Cell.Column;
    }
    #endregion

    public class UltraGrid : Control, ISupportInitialize
    {
        private const int RowHeight = 22, HeaderHeight = 22, Indent = 18;
        private object _dataSource;
        private string _dataMember;
        private DataView _view;
        private readonly List<UltraGridRow> _lines = new List<UltraGridRow>();
        private readonly VScrollBar _scroll = new VScrollBar { Dock = DockStyle.Right };
        private UltraGridRow _anchor;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout(this);
            Selected = new Selected(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Controls.Add(_scroll);
            _scroll.ValueChanged += (s, e) => Invalidate();
        }

        #region Properties
        public UltraGridLayout DisplayLayout { get; }
        public RowsCollection Rows { get; } = new RowsCollection();
        public Selected Selected { get; }
        public bool AutoApplySorting { get; set; }
        public bool GridLinesVisible { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }

        public object DataSource
        {
            get => _dataSource;
            set => SetDataBinding(value, _dataMember);
        }

        public string DataMember
        {
            get => _dataMember;
            set => SetDataBinding(_dataSource, value);
        }
        #endregion

        #region Events
        public event InitializeRowEventHandler InitializeRow;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event BeforeSelectChangeEventHandler BeforeSelectChange;
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event BeforeSortChangeEventHandler BeforeSortChange;
        public event CellEventHandler AfterCellUpdate;
        public event CellEventHandler CellChange;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event AfterColPosChangedEventHandler AfterColPosChanged;

        /// <summary>Raises AfterColPosChanged for columns whose position was changed in code.</summary>
        protected internal void OnAfterColPosChanged(PosChanged posChanged, params UltraGridColumn[] columns)
            => AfterColPosChanged?.Invoke(this, new AfterColPosChangedEventArgs(posChanged, columns));

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            CellUIElement element = CellElementFromPoint(e.Location);
            if (element != null) DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(element.Row));
        }

        protected virtual void OnInitializeRow(InitializeRowEventArgs e) => InitializeRow?.Invoke(this, e);
        /// <summary>
        /// This and the three empty methods below raise nothing in this stub, so row activation and
        /// scroll-region resizing never reach a handler as they do in Infragistics.
        /// </summary>
        protected virtual void OnBeforeRowActivate(RowEventArgs e) { }
        protected virtual void OnAfterRowActivate() { }
        protected virtual void OnAfterRowRegionSize(RowScrollRegionEventArgs e) { }
        protected virtual void OnAfterColRegionSize(ColScrollRegionEventArgs e) { }
        #endregion

        /// <summary>
        /// Empty here, so properties set between BeginInit and EndInit take effect at once instead
        /// of being deferred.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Commits pending cell edits; edits are written straight to the data here.</summary>
        public void UpdateData() { }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            if (_view != null)
            {
                _view.ListChanged -= View_ListChanged;
                foreach (DataRelation rel in _view.Table.ChildRelations) rel.ChildTable.RowChanged -= ChildTable_RowChanged;
            }
            _dataSource = dataSource;
            _dataMember = dataMember;
            _view = null;
            if (dataSource is DataView dv) _view = dv;
            else if (dataSource is DataTable dt) _view = dt.DefaultView;
            else if (dataSource is DataSet ds && ds.Tables.Count > 0)
            {
                _view = (string.IsNullOrEmpty(dataMember) ? ds.Tables[0] : ds.Tables[dataMember]).DefaultView;
            }
            if (_view != null)
            {
                EnsureBand(_view.Table, null);
                _view.ListChanged += View_ListChanged;
                foreach (DataRelation rel in _view.Table.ChildRelations) rel.ChildTable.RowChanged += ChildTable_RowChanged;
            }
            Selected.Rows.List.Clear();
            Rebuild();
        }

        private void EnsureBand(DataTable table, DataRelation relation)
        {
            string key = relation == null ? table.TableName : relation.RelationName;
            UltraGridBand band = DisplayLayout.Bands.Find(key);
            if (band == null)
            {
                band = new UltraGridBand(key, relation == null ? -1 : 0);
                DisplayLayout.Bands.Add(band);
            }
            band.Table = table;
            foreach (DataColumn c in table.Columns)
            {
                if (!band.Columns.Exists(c.ColumnName))
                {
                    var column = new UltraGridColumn(c.ColumnName);
                    column.Header.VisiblePosition = band.Columns.Count;
                    band.Columns.Add(column);
                }
            }
            foreach (DataRelation child in table.ChildRelations)
            {
                band.ChapteredKeys.Add(child.RelationName);
                EnsureBand(child.ChildTable, child);
            }
        }

        private void ChildTable_RowChanged(object sender, DataRowChangeEventArgs e) => View_ListChanged(sender, null);

        private void View_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (InvokeRequired) { BeginInvoke(new Action(() => View_ListChanged(sender, e))); return; }
            Rebuild();
        }

        private readonly object _rebuildLock = new object();

        private void Rebuild()
        {
            // A data change on a worker thread rebuilds here at once while the grid has no handle yet;
            // the UI thread may be rebuilding too, so the rows are built by one thread at a time.
            var created = new List<Tuple<UltraGridRow, bool>>();
            lock (_rebuildLock)
            {
                var old = Rows.List.ToDictionary(r => r.View.Row, r => r);
                var oldChildren = Rows.List.SelectMany(r => r.ChildRows).ToDictionary(r => r.View.Row, r => r);
                Rows.List.Clear();
                if (_view != null)
                {
                    UltraGridBand band = DisplayLayout.Bands[_view.Table.TableName];
                    foreach (DataRowView drv in Sorted(_view.Cast<DataRowView>(), band))
                    {
                        bool existed = old.TryGetValue(drv.Row, out UltraGridRow row);
                        if (!existed) row = new UltraGridRow(this, band, drv, null);
                        row.Index = Rows.List.Count;
                        Rows.List.Add(row);
                        created.Add(Tuple.Create(row, existed));
                        row.ChildRows.Clear();
                        foreach (DataRelation rel in _view.Table.ChildRelations)
                        {
                            UltraGridBand childBand = DisplayLayout.Bands[rel.RelationName];
                            foreach (DataRowView child in drv.CreateChildView(rel).Cast<DataRowView>())
                            {
                                bool childExisted = oldChildren.TryGetValue(child.Row, out UltraGridRow childRow);
                                if (!childExisted) childRow = new UltraGridRow(this, childBand, child, row);
                                childRow.Index = row.ChildRows.Count;
                                row.ChildRows.Add(childRow);
                                created.Add(Tuple.Create(childRow, childExisted));
                            }
                        }
                    }
                }
                Selected.Rows.List.RemoveAll(r => !Rows.List.Contains(r) && !Rows.List.Any(p => p.ChildRows.Contains(r)));
            }

            // Each row of the rebuilt list is reported, with ReInitialize true for rows that
            // already existed, even when only one row changed. Infragistics reports a row again
            // only when that row itself is refreshed or its data changes.
            foreach (var c in created) OnInitializeRow(new InitializeRowEventArgs(c.Item1, c.Item2));
            Invalidate();
        }

        private static IEnumerable<DataRowView> Sorted(IEnumerable<DataRowView> rows, UltraGridBand band)
        {
            IOrderedEnumerable<DataRowView> ordered = null;
            foreach (KeyValuePair<string, bool> sort in band.SortedColumns.Where(s => s.Key != null))
            {
                string key = sort.Key;
                Func<DataRowView, object> sel = r => r.Row.Table.Columns.Contains(key) ? r[key] : null;
                // Every sort key is compared as text, ignoring case, whatever the column's data
                // type or SortComparisonType, so 10 sorts before 9. Infragistics compares numbers
                // and dates by value.
                IComparer<object> cmp = Comparer<object>.Create((a, b) => string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase));
                ordered = ordered == null
                    ? (sort.Value ? rows.OrderByDescending(sel, cmp) : rows.OrderBy(sel, cmp))
                    : (sort.Value ? ordered.ThenByDescending(sel, cmp) : ordered.ThenBy(sel, cmp));
            }
            return ordered ?? rows;
        }

        internal void RaiseCellUpdated(UltraGridCell cell)
        {
            CellChange?.Invoke(this, new CellEventArgs(cell));
            AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
            Invalidate();
        }

        #region Layout and painting
        /// <summary>The rectangle a row takes on screen (empty when scrolled out).</summary>
        internal Rectangle RowBounds(UltraGridRow row)
        {
            int i = Lines().IndexOf(row) - (_scroll.Visible ? _scroll.Value : 0);
            return i < 0 ? Rectangle.Empty : new Rectangle(0, Top0 + i * RowHeight, ClientSize.Width, RowHeight);
        }

        private List<UltraGridRow> Lines()
        {
            _lines.Clear();
            foreach (UltraGridRow row in Rows.List)
            {
                _lines.Add(row);
                if (row.Expanded) _lines.AddRange(row.ChildRows);
            }
            return _lines;
        }

        private bool HeaderVisible => _view != null && DisplayLayout.Bands[_view.Table.TableName].ColHeadersVisible;
        private int Top0 => HeaderVisible ? HeaderHeight : 0;

        private List<Tuple<UltraGridColumn, Rectangle>> ColumnRects(UltraGridBand band, int left, int top, int height)
        {
            var cols = band.VisibleColumns.ToList();
            int width = ClientSize.Width - (_scroll.Visible ? _scroll.Width : 0) - left;
            int total = Math.Max(1, cols.Sum(c => Math.Max(c.Width, c.MinWidth)));
            var result = new List<Tuple<UltraGridColumn, Rectangle>>();
            int x = left;
            for (int i = 0; i < cols.Count; i++)
            {
                int w = DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns
                    ? (i == cols.Count - 1 ? left + width - x : Math.Max(cols[i].Width, cols[i].MinWidth) * width / total)
                    : i == cols.Count - 1 ? Math.Max(Math.Max(cols[i].Width, cols[i].MinWidth), left + width - x)
                    : Math.Max(cols[i].Width, cols[i].MinWidth);
                result.Add(Tuple.Create(cols[i], new Rectangle(x, top, w, height)));
                x += w;
            }
            return result;
        }

        private int LeftOf(UltraGridRow row) => row.HasParent() ? Indent : 0;

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            var lines = Lines();
            int visibleCount = Math.Max(1, (ClientSize.Height - Top0) / RowHeight);
            _scroll.Visible = lines.Count > visibleCount;
            _scroll.Maximum = Math.Max(0, lines.Count - 1);
            _scroll.LargeChange = visibleCount;
            if (_view == null) return;
            if (HeaderVisible)
            {
                foreach (var c in ColumnRects(DisplayLayout.Bands[_view.Table.TableName], 0, 0, HeaderHeight))
                {
                    ControlPaint.DrawButton(g, c.Item2, ButtonState.Normal);
                    TextRenderer.DrawText(g, c.Item1.Header.Caption, Font, Rectangle.Inflate(c.Item2, -3, 0), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
            int y = Top0;
            for (int i = _scroll.Visible ? _scroll.Value : 0; i < lines.Count && y < ClientSize.Height; i++, y += RowHeight)
            {
                UltraGridRow row = lines[i];
                Appearance alt = row.Index % 2 == 1 ? DisplayLayout.Override.RowAlternateAppearance : null;
                Color back = row.Appearance != null && !row.Appearance.BackColor.IsEmpty ? row.Appearance.BackColor
                    : alt != null && !alt.BackColor.IsEmpty ? alt.BackColor
                    : !DisplayLayout.Override.RowAppearance.BackColor.IsEmpty ? DisplayLayout.Override.RowAppearance.BackColor : BackColor;
                bool selected = row.Selected;
                int left = LeftOf(row);
                if (!row.HasParent() && row.ChildRows.Count > 0)
                {
                    left = Indent;
                    TextRenderer.DrawText(g, row.Expanded ? "-" : "+", Font, new Rectangle(0, y, Indent, RowHeight), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                else if (row.HasParent()) left = 2 * Indent;
                using (var b = new SolidBrush(selected ? SystemColors.Highlight : back))
                {
                    g.FillRectangle(b, left, y, ClientSize.Width - left, RowHeight);
                }
                foreach (var c in ColumnRects(row.Band, left, y, RowHeight))
                {
                    PaintCell(g, row.Cells[c.Item1.Key], c.Item2, selected);
                }
            }
        }

        private void PaintCell(Graphics g, UltraGridCell cell, Rectangle rect, bool selected)
        {
            UltraGridColumn column = cell.Column;
            if (GridLinesVisible)
            {
                g.DrawRectangle(SystemPens.ControlLight, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            var cellElement = new CellUIElement(cell, rect);
            var editorElement = new EditorWithTextUIElement(cellElement, rect);
            var drawParams = new UIElementDrawParams(editorElement, g);
            bool filtered = DrawFilter != null && (DrawFilter.GetPhasesToFilter(ref drawParams) & DrawPhase.AfterDrawChildElements) != 0;
            if (column.Style == ColumnStyle.CheckBox && column.ValueList == null)
            {
                // A check-box cell is only painted. A bool is shown as 1 or 0, and any other
                // non-null value is converted to a whole number and shown as checked when it is
                // not zero. Clicking the cell only selects the row, unlike Infragistics, which
                // toggles an editable check box.
                bool check = cell.Value != null && Convert.ToInt64(cell.Value is bool bv ? (bv ? 1 : 0) : cell.Value) != 0;
                ControlPaint.DrawCheckBox(g, new Rectangle(rect.X + (rect.Width - 13) / 2, rect.Y + (rect.Height - 13) / 2, 13, 13), check ? ButtonState.Checked : ButtonState.Normal);
            }
            else
            {
                Appearance a = column.CellAppearance;
                Color fore = selected ? SystemColors.HighlightText : a.ForeColor.IsEmpty ? ForeColor : a.ForeColor;
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
                    | (a.TextHAlign == HAlign.Center ? TextFormatFlags.HorizontalCenter : a.TextHAlign == HAlign.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
                Font font = a.FontData.Apply(Font);
                TextRenderer.DrawText(g, cell.Text, font, Rectangle.Inflate(rect, -3, 0), fore, flags);
                if (column.Style == ColumnStyle.DropDownList && column.ButtonDisplayStyle == ButtonDisplayStyle.Always)
                {
                    ControlPaint.DrawComboButton(g, new Rectangle(rect.Right - 16, rect.Y + 2, 15, rect.Height - 4), ButtonState.Normal);
                }
            }
            if (filtered) DrawFilter.DrawElement(DrawPhase.AfterDrawChildElements, ref drawParams);
        }

        public void ScrollIntoView(UltraGridRow row)
        {
            var lines = Lines();
            int index = lines.IndexOf(row);
            int visibleCount = Math.Max(1, (ClientSize.Height - Top0) / RowHeight);
            if (index >= 0 && lines.Count > visibleCount)
            {
                _scroll.Maximum = lines.Count - 1;
                _scroll.LargeChange = visibleCount;
                if (index < _scroll.Value) _scroll.Value = index;
                else if (index >= _scroll.Value + visibleCount) _scroll.Value = Math.Min(index - visibleCount + 1, _scroll.Maximum);
            }
            Invalidate();
        }
        #endregion

        #region Mouse and keyboard
        /// <summary>The cell element under the point, or null over the header or empty space.</summary>
        public CellUIElement CellElementFromPoint(Point p)
        {
            if (_view == null || p.Y < Top0) return null;
            var lines = Lines();
            int i = (p.Y - Top0) / RowHeight + (_scroll.Visible ? _scroll.Value : 0);
            if (i < 0 || i >= lines.Count) return null;
            UltraGridRow row = lines[i];
            int left = row.HasParent() ? 2 * Indent : row.ChildRows.Count > 0 ? Indent : 0;
            int top = Top0 + (i - (_scroll.Visible ? _scroll.Value : 0)) * RowHeight;
            foreach (var c in ColumnRects(row.Band, left, top, RowHeight))
            {
                if (c.Item2.Contains(p)) return new CellUIElement(row.Cells[c.Item1.Key], c.Item2);
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            if (_view == null) return;
            if (e.Y < Top0 && e.Button == MouseButtons.Left)
            {
                SortByHeader(e.Location);
                return;
            }
            CellUIElement element = CellElementFromPoint(e.Location);
            if (element == null)
            {
                if (e.Y >= Top0 && e.X < Indent)
                {
                    var lines = Lines();
                    int i = (e.Y - Top0) / RowHeight + (_scroll.Visible ? _scroll.Value : 0);
                    if (i < lines.Count && !lines[i].HasParent()) lines[i].Expanded = !lines[i].Expanded;
                }
                return;
            }
            UltraGridRow row = element.Row;
            if (!row.HasParent() && e.X < Indent && row.ChildRows.Count > 0) { row.Expanded = !row.Expanded; return; }
            // This stub has no in-place editor: CellClickAction and typed keys are ignored, and
            // only drop-down value-list cells can be changed through the menu built below.
            SelectRow(row, ModifierKeys);
            UltraGridColumn column = element.Column;
            if (column.Style == ColumnStyle.DropDownList && column.ValueList != null && column.CellActivation == Activation.AllowEdit)
            {
                var menu = new ContextMenuStrip();
                foreach (ValueListItem item in column.ValueList.ValueListItems)
                {
                    ValueListItem chosen = item;
                    // The chosen item's DataValue is converted to an Int32 before it is stored, so
                    // only whole-number value lists work here; Infragistics stores the data value
                    // as it is.
                    menu.Items.Add(item.DisplayText, null, (s, a) => element.Cell.Value = Convert.ToInt32(chosen.DataValue));
                }
                menu.Show(this, new Point(element.Rect.Left, element.Rect.Bottom));
            }
        }

        private void SortByHeader(Point p)
        {
            HeaderClickAction action = DisplayLayout.Override.HeaderClickAction;
            UltraGridBand band = DisplayLayout.Bands[_view.Table.TableName];
            var hit = ColumnRects(band, 0, 0, HeaderHeight).FirstOrDefault(c => c.Item2.Contains(p));
            if (hit == null || action == HeaderClickAction.Select || hit.Item1.SortIndicator == SortIndicator.Disabled) return;
            var args = new BeforeSortChangeEventArgs(band);
            BeforeSortChange?.Invoke(this, args);
            if (args.Cancel || action == HeaderClickAction.ExternalSortSingle || action == HeaderClickAction.ExternalSortMulti) return;
            // A click on the column that is already sorted ascending first in the band sorts it
            // descending; any other click sorts ascending on that column alone. The previous sort
            // is cleared even under SortMulti, so sorting by several columns from the header is
            // not available here as it is in Infragistics.
            bool descending = band.SortedColumns.Count > 0 && band.SortedColumns[0].Key == hit.Item1.Key && !band.SortedColumns[0].Value;
            band.SortedColumns.Clear();
            band.SortedColumns.Add(hit.Item1.Key, descending);
            Rebuild();
        }

        private void SelectRow(UltraGridRow row, Keys modifiers)
        {
            SelectType type = DisplayLayout.Override.SelectTypeRow;
            if (type == SelectType.None) return;
            var before = new BeforeSelectChangeEventArgs(typeof(UltraGridRow));
            BeforeSelectChange?.Invoke(this, before);
            if (before.Cancel) return;
            List<UltraGridRow> list = Selected.Rows.List;
            if (type != SelectType.Single && (modifiers & Keys.Control) != 0)
            {
                if (!list.Remove(row)) list.Add(row);
            }
            else if (type != SelectType.Single && (modifiers & Keys.Shift) != 0 && _anchor != null)
            {
                var lines = Lines();
                int a = lines.IndexOf(_anchor), b = lines.IndexOf(row);
                list.Clear();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) if (i >= 0) list.Add(lines[i]);
            }
            else
            {
                list.Clear();
                list.Add(row);
            }
            _anchor = row;
            Invalidate();
            AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
        }

        protected override bool IsInputKey(Keys keyData) => keyData == Keys.Delete || base.IsInputKey(keyData);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && DisplayLayout.Override.AllowDelete == DefaultableBoolean.True && Selected.Rows.Count > 0)
            {
                var args = new BeforeRowsDeletedEventArgs(Selected.Rows.List.ToArray());
                BeforeRowsDeleted?.Invoke(this, args);
                if (!args.Cancel)
                {
                    foreach (UltraGridRow row in args.Rows) row.View.Row.Delete();
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_scroll.Visible) _scroll.Value = Math.Max(0, Math.Min(_scroll.Maximum - _scroll.LargeChange + 1, _scroll.Value - Math.Sign(e.Delta) * 3));
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); Invalidate(); }

        /// <summary>Sorts set up after binding apply when the grid first shows.</summary>
        protected override void OnCreateControl() { base.OnCreateControl(); Rebuild(); }
        #endregion
    }
}
