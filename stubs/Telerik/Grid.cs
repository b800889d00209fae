// Stand-in for Telerik UI for WinForms (RadGridView): a grid over System.Windows.Forms.DataGridView, written from the program's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum GridViewAutoSizeColumnsMode { None, Fill }
    public enum GridViewSelectionMode { FullRowSelect, CellSelect }
    public enum BestFitColumnMode { None, AllCells, DisplayedCells, DisplayedDataCells, HeaderCells }
    public enum ConditionTypes { None, Equal, NotEqual, StartsWith, EndsWith, Contains, Greater, GreaterOrEqual, Less, LessOrEqual, Between, NotBetween }

    /// <summary>A formatting rule a column keeps.</summary>
    public class BaseFormattingObject
    {
        public string Name { get; set; }
        public bool ApplyToRow { get; set; }
        public Color CellBackColor { get; set; }
        public Color CellForeColor { get; set; }
        public Color RowBackColor { get; set; }
        public Color RowForeColor { get; set; }
    }
    public class ConditionalFormattingObject : BaseFormattingObject
    {
        public ConditionalFormattingObject(string name, ConditionTypes type, string tvalue1, string tvalue2, bool applyToRow)
        { Name = name; ConditionType = type; TValue1 = tvalue1; TValue2 = tvalue2; ApplyToRow = applyToRow; }
        public ConditionTypes ConditionType { get; set; }
        public string TValue1 { get; set; }
        public string TValue2 { get; set; }
    }
    public class ExpressionFormattingObject : BaseFormattingObject
    {
        public ExpressionFormattingObject(string name, string expression, bool applyToRow) { Name = name; Expression = expression; ApplyToRow = applyToRow; }
        public string Expression { get; set; }
    }

    public class GridViewColumn : DataGridViewTextBoxColumn
    {
        public GridViewColumn() { }
        public GridViewColumn(string fieldName) { Name = fieldName; DataPropertyName = fieldName; HeaderText = fieldName; }
        public bool IsVisible { get => Visible; set => Visible = value; }
        public string FieldName { get => DataPropertyName; set => DataPropertyName = value; }
        public new int Width { get => base.Width; set => base.Width = Math.Max(MinimumWidth, value); } // a narrower width shows the least
        public new BestFitColumnMode AutoSizeMode
        {
            get => mode;
            set
            {
                mode = value;
                base.AutoSizeMode = value == BestFitColumnMode.AllCells ? DataGridViewAutoSizeColumnMode.AllCells : value == BestFitColumnMode.DisplayedCells ? DataGridViewAutoSizeColumnMode.DisplayedCells
                    : value == BestFitColumnMode.DisplayedDataCells ? DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader : value == BestFitColumnMode.HeaderCells ? DataGridViewAutoSizeColumnMode.ColumnHeader : DataGridViewAutoSizeColumnMode.NotSet;
            }
        }
        BestFitColumnMode mode;
    }
    public class GridViewDataColumn : GridViewColumn
    {
        public GridViewDataColumn() { }
        public GridViewDataColumn(string fieldName) : base(fieldName) { }
        public string FormatString { get; set; }
        public bool WrapText { get => DefaultCellStyle.WrapMode == DataGridViewTriState.True; set => DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        public bool IsPinned { get => Frozen; set => Frozen = value; }
        public int MinWidth { get => MinimumWidth; set => MinimumWidth = Math.Max(2, value); }
        public ContentAlignment TextAlignment { get => (ContentAlignment)DefaultCellStyle.Alignment; set => DefaultCellStyle.Alignment = (DataGridViewContentAlignment)value; }
        public ContentAlignment HeaderTextAlignment { get => (ContentAlignment)HeaderCell.Style.Alignment; set => HeaderCell.Style.Alignment = (DataGridViewContentAlignment)value; }
        public List<BaseFormattingObject> ConditionalFormattingObjectList { get; } = new List<BaseFormattingObject>();
        public bool DisableHTMLRendering { get; set; }
    }
    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn() { }
        public GridViewTextBoxColumn(string fieldName) : base(fieldName) { }
    }
    public class GridViewDecimalColumn : GridViewDataColumn
    {
        public GridViewDecimalColumn() { }
        public GridViewDecimalColumn(string fieldName) : base(fieldName) { }
        public int DecimalPlaces { get; set; }
    }
    public class GridViewDateTimeColumn : GridViewDataColumn
    {
        public GridViewDateTimeColumn() { }
        public GridViewDateTimeColumn(string fieldName) : base(fieldName) { }
    }

    public class GridViewColumnCollection : IEnumerable<GridViewDataColumn>
    {
        readonly DataGridView grid;
        internal GridViewColumnCollection(DataGridView grid) { this.grid = grid; }
        public int Count => grid.Columns.Count;
        public GridViewDataColumn this[int index] => (GridViewDataColumn)grid.Columns[index];
        public GridViewDataColumn this[string name] => (GridViewDataColumn)grid.Columns[name];
        public void Add(GridViewDataColumn column) => grid.Columns.Add(column);
        public GridViewDataColumn Add(string name) { var c = new GridViewTextBoxColumn(name); grid.Columns.Add(c); return c; }
        public void AddRange(params GridViewDataColumn[] columns) => grid.Columns.AddRange(columns);
        public void Insert(int index, GridViewDataColumn column) => grid.Columns.Insert(index, column);
        public void Remove(GridViewDataColumn column) => grid.Columns.Remove(column);
        public void RemoveAt(int index) => grid.Columns.RemoveAt(index);
        public void Clear() => grid.Columns.Clear();
        public bool Contains(string name) => grid.Columns.Contains(name);
        public IEnumerator<GridViewDataColumn> GetEnumerator() { foreach (DataGridViewColumn c in grid.Columns) yield return (GridViewDataColumn)c; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A cell of a row: value, text and an image drawn in the cell.</summary>
    public class GridViewCellInfo
    {
        readonly DataGridViewCell cell;
        internal GridViewCellInfo(DataGridViewCell cell) { this.cell = cell; }
        public object Value { get => cell.Value; set => cell.Value = value; }
        public string Text => Convert.ToString(cell.FormattedValue);
        public Image Image { get => cell.Tag as Image; set { cell.Tag = value; cell.DataGridView?.InvalidateCell(cell); } }
        public GridViewDataColumn ColumnInfo => cell.OwningColumn as GridViewDataColumn;
        public GridViewRowInfo RowInfo => cell.OwningRow as GridViewRowInfo;
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<DataGridViewCell, GridViewCellStyle> styles = new System.Runtime.CompilerServices.ConditionalWeakTable<DataGridViewCell, GridViewCellStyle>();
        public GridViewCellStyle Style => styles.GetValue(cell, c => new GridViewCellStyle(c));
    }
    /// <summary>A cell's own style: colours go to the cell's DataGridView style.</summary>
    public class GridViewCellStyle
    {
        readonly DataGridViewCell cell;
        internal GridViewCellStyle(DataGridViewCell cell) { this.cell = cell; }
        public float BorderWidth { get; set; } = 1f;
        public Color BackColor { get => cell.Style.BackColor; set => cell.Style.BackColor = value; }
        public Color ForeColor { get => cell.Style.ForeColor; set => cell.Style.ForeColor = value; }
    }

    public class GridViewCellInfoCollection : IEnumerable<GridViewCellInfo>
    {
        readonly DataGridViewRow row;
        internal GridViewCellInfoCollection(DataGridViewRow row) { this.row = row; }
        public int Count => row.Cells.Count;
        public GridViewCellInfo this[int index] => new GridViewCellInfo(row.Cells[index]);
        public GridViewCellInfo this[string name] => new GridViewCellInfo(row.Cells[name]);
        public IEnumerator<GridViewCellInfo> GetEnumerator() { foreach (DataGridViewCell c in row.Cells) yield return new GridViewCellInfo(c); }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A grid row; every row of a RadGridView is one (the grid's row template).</summary>
    public class GridViewRowInfo : DataGridViewRow
    {
        public new GridViewCellInfoCollection Cells => new GridViewCellInfoCollection(this);
        GridViewRowCollection childRows;
        public GridViewTemplate ViewTemplate => (DataGridView as RadGridView)?.MasterTemplate;
        public GridViewRowCollection ChildRows => childRows ?? (childRows = new GridViewRowCollection(new DataGridView()));
        public bool IsSelected { get => Selected; set => Selected = value; }
        public bool IsExpanded { get; set; }
        /// <summary>The row's cells by column index, as its callers index them (they skip the hidden columns themselves).</summary>
        public IList<GridViewCellInfo> VisibleCells { get { var l = new List<GridViewCellInfo>(); foreach (DataGridViewCell c in base.Cells) l.Add(new GridViewCellInfo(c)); return l; } }
        public bool IsVisible { get => Visible; set => Visible = value; }
        public bool IsCurrent { get => DataGridView != null && DataGridView.CurrentRow == this; set { if (value && DataGridView is RadGridView g) g.CurrentRow = this; } }
    }
    public class GridViewDataRowInfo : GridViewRowInfo { }
    public enum PageViewMode { Strip, ExplorerBar }
    public class GridViewNewRowInfo : GridViewRowInfo { }

    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
    {
        readonly DataGridView grid;
        internal GridViewRowCollection(DataGridView grid) { this.grid = grid; }
        public int Count => grid.Rows.Count;
        public GridViewRowInfo this[int index] => (GridViewRowInfo)grid.Rows[index];
        public GridViewRowInfo Add(params object[] values) => this[grid.Rows.Add(values)];
        public GridViewRowInfo AddNew() => this[grid.Rows.Add()];
        public void Add(GridViewRowInfo row) => grid.Rows.Add(row);
        public void RemoveAt(int index) => grid.Rows.RemoveAt(index);
        public void Remove(GridViewRowInfo row) => grid.Rows.Remove(row);
        public void Clear() => grid.Rows.Clear();
        public IEnumerator<GridViewRowInfo> GetEnumerator() { for (int i = 0; i < grid.Rows.Count; i++) yield return this[i]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RadDataView<T> { }
    public class GridViewListSource
    {
        public RadDataView<GridViewRowInfo> CollectionView { get; } = new RadDataView<GridViewRowInfo>();
    }
    public class GridViewElement : RadElement
    {
        internal GridViewElement(GridViewTemplate template) { Template = template; }
        public GridViewTemplate Template { get; }
    }
    public class GridTableHeaderRowElement : GridRowElement
    {
        readonly DataGridView grid;
        internal GridTableHeaderRowElement(DataGridView grid) { this.grid = grid; }
        public int Height { get => grid.ColumnHeadersHeight; set => grid.ColumnHeadersHeight = Math.Max(4, value); } // a header row takes any height; the grid's least is 4
    }
    public class GridViewInfo
    {
        internal GridViewInfo(DataGridView grid) { TableHeaderRow = new GridTableHeaderRowElement(grid); }
        public GridTableHeaderRowElement TableHeaderRow { get; }
    }

    public class ViewDefinition { }
    public class TableViewDefinition : ViewDefinition { }
    public class CellDefinition
    {
        public CellDefinition(string uniqueName, int width, int colSpan, int rowSpan) { UniqueName = uniqueName; Width = width; ColSpan = colSpan; RowSpan = rowSpan; }
        public string UniqueName { get; set; }
        public int Width { get; set; }
        public int ColSpan { get; set; }
        public int RowSpan { get; set; }
    }
    public class RowDefinition
    {
        public int Height { get; set; }
        public List<CellDefinition> Cells { get; } = new List<CellDefinition>();
    }
    public class RowTemplate
    {
        public List<RowDefinition> Rows { get; } = new List<RowDefinition>();
    }
    /// <summary>Keeps its row and cell layout; the stand-in grid shows rows as a table.</summary>
    public class HtmlViewDefinition : ViewDefinition
    {
        public RowTemplate RowTemplate { get; } = new RowTemplate();
    }

    public class GridViewRelation
    {
        public GridViewRelation() { }
        public GridViewRelation(GridViewTemplate parent) { ParentTemplate = parent; }
        public GridViewRelation(GridViewTemplate parent, GridViewTemplate child) { ParentTemplate = parent; ChildTemplate = child; }
        public string RelationName { get; set; }
        public GridViewTemplate ParentTemplate { get; set; }
        public GridViewTemplate ChildTemplate { get; set; }
        public List<string> ParentColumnNames { get; } = new List<string>();
        public List<string> ChildColumnNames { get; } = new List<string>();
    }

    /// <summary>Columns, rows and options of a grid; a template made on its own keeps a grid of its own.</summary>
    public class GridViewTemplate : ISupportInitialize, IDisposable
    {
        readonly DataGridView grid;
        public GridViewTemplate() : this(new DataGridView { RowTemplate = new GridViewRowInfo() }) { }
        internal GridViewTemplate(DataGridView grid)
        {
            this.grid = grid;
            Columns = new GridViewColumnCollection(grid);
            Rows = new GridViewRowCollection(grid);
        }
        public GridViewColumnCollection Columns { get; }
        public GridViewRowCollection Rows { get; }
        public List<GridViewTemplate> Templates { get; } = new List<GridViewTemplate>();
        public string Caption { get; set; }
        public string Name { get; set; }
        public ViewDefinition ViewDefinition { get; set; }
        public object DataSource { get => grid.DataSource; set => RadGridView.Bind(grid, value); }
        public bool AllowAddNewRow { get => grid.AllowUserToAddRows; set => grid.AllowUserToAddRows = value; }
        public bool AllowDeleteRow { get => grid.AllowUserToDeleteRows; set => grid.AllowUserToDeleteRows = value; }
        public bool AllowEditRow { get => !grid.ReadOnly; set => grid.ReadOnly = !value; }
        public bool AllowColumnReorder { get => grid.AllowUserToOrderColumns; set => grid.AllowUserToOrderColumns = value; }
        public bool AllowColumnResize { get => grid.AllowUserToResizeColumns; set => grid.AllowUserToResizeColumns = value; }
        public bool AllowRowResize { get => grid.AllowUserToResizeRows; set => grid.AllowUserToResizeRows = value; }
        public bool ShowRowHeaderColumn { get => grid.RowHeadersVisible; set => grid.RowHeadersVisible = value; }
        public bool ShowColumnHeaders { get => grid.ColumnHeadersVisible; set => grid.ColumnHeadersVisible = value; }
        public bool AutoGenerateColumns { get => grid.AutoGenerateColumns; set => grid.AutoGenerateColumns = value; }
        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None;
            set => grid.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        }
        public bool EnableSorting
        {
            get => enableSorting;
            set { enableSorting = value; foreach (DataGridViewColumn c in grid.Columns) c.SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable; }
        }
        bool enableSorting = true;
        public bool AllowCellContextMenu { get; set; } = true;
        public bool AllowColumnChooser { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool EnableGrouping { get; set; }
        public bool EnableAlternatingRowColor
        {
            get => !grid.AlternatingRowsDefaultCellStyle.BackColor.IsEmpty;
            set => grid.AlternatingRowsDefaultCellStyle.BackColor = value ? SystemColors.ControlLight : Color.Empty;
        }
        public bool EnableFiltering { get; set; }
        public bool ShowFilteringRow { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowChildViewCaptions { get; set; }
        public bool ShowSortingIndicators { get; set; } = true;
        public bool SelectLastAddedRow { get; set; }
        public bool HasData => grid.Rows.Count > 0;
        public bool ShowHeaderCellButtons { get; set; }
        public bool AllowSearchRow { get; set; }
        public bool EnablePaging { get; set; }
        public int PageSize { get; set; } = 20;
        public ScrollState HorizontalScrollState { get => Get(ScrollBars.Horizontal); set => Set(ScrollBars.Horizontal, value); }
        public ScrollState VerticalScrollState { get => Get(ScrollBars.Vertical); set => Set(ScrollBars.Vertical, value); }
        ScrollState Get(ScrollBars bar) => (grid.ScrollBars & bar) != 0 ? ScrollState.AutoHide : ScrollState.AlwaysHide;
        void Set(ScrollBars bar, ScrollState s) => grid.ScrollBars = s == ScrollState.AlwaysHide ? grid.ScrollBars & ~bar : grid.ScrollBars | bar;
        public GridViewListSource ListSource => new GridViewListSource();
        public void Reset() { grid.DataSource = null; grid.Rows.Clear(); grid.Columns.Clear(); Templates.Clear(); }
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }

    public class GridCellElement : RadElement
    {
        readonly DataGridViewCellFormattingEventArgs args;
        internal GridCellElement(DataGridViewCellFormattingEventArgs args, DataGridViewColumn column, DataGridViewRow row)
        {
            this.args = args; ColumnInfo = column as GridViewDataColumn; RowInfo = row as GridViewRowInfo;
        }
        public GridViewDataColumn ColumnInfo { get; }
        public GridViewRowInfo RowInfo { get; }
        public object Value => args.Value;
        public override string Text { get => Convert.ToString(args.Value); set { args.Value = value; args.FormattingApplied = true; } }
        public Font Font { get => args.CellStyle.Font; set => args.CellStyle.Font = value; }
        public Color ForeColor { get => args.CellStyle.ForeColor; set => args.CellStyle.ForeColor = value; }
        public Color BackColor { get => args.CellStyle.BackColor; set => args.CellStyle.BackColor = value; }
        public Padding Padding { get => args.CellStyle.Padding; set => args.CellStyle.Padding = value; }
        public Padding Margin { get; set; }
        public bool TextWrap { get => args.CellStyle.WrapMode == DataGridViewTriState.True; set => args.CellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        public ContentAlignment TextAlignment
        {
            get => (ContentAlignment)args.CellStyle.Alignment;
            set => args.CellStyle.Alignment = (DataGridViewContentAlignment)value;
        }
        public bool DrawText { get; set; } = true;
        public bool ShouldPaint { get; set; } = true;
    }
    public class GridDataCellElement : GridCellElement
    {
        internal GridDataCellElement(DataGridViewCellFormattingEventArgs a, DataGridViewColumn c, DataGridViewRow r) : base(a, c, r) { }
    }
    public class GridHeaderRowCellElement : GridCellElement
    {
        internal GridHeaderRowCellElement(DataGridViewCellFormattingEventArgs a, DataGridViewColumn c, DataGridViewRow r) : base(a, c, r) { }
    }
    public class GridDetailViewCellElement : GridCellElement
    {
        internal GridDetailViewCellElement(DataGridViewCellFormattingEventArgs a, DataGridViewColumn c, DataGridViewRow r) : base(a, c, r) { }
        public RadPageViewElement PageViewElement { get; } = new RadPageViewElement();
    }

    public class CellFormattingEventArgs : EventArgs
    {
        internal CellFormattingEventArgs(GridCellElement cell) { CellElement = cell; }
        public GridCellElement CellElement { get; }
        public GridViewDataColumn Column => CellElement.ColumnInfo;
        public GridViewRowInfo Row => CellElement.RowInfo;
    }
    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public class GridRowElement : RadElement
    {
        public GridViewRowInfo RowInfo { get; internal set; }
        public Color BackColor { get; set; }
        public void ResetValue(RadProperty property) { BackColor = Color.Empty; }
    }
    public class GridDataRowElement : GridRowElement { }
    public class RowFormattingEventArgs : EventArgs
    {
        internal RowFormattingEventArgs(GridRowElement row) { RowElement = row; }
        public GridRowElement RowElement { get; }
    }
    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);

    public class GridViewCreateRowEventArgs : EventArgs
    {
        internal GridViewCreateRowEventArgs(GridViewRowInfo row) { RowInfo = row; }
        public GridViewRowInfo RowInfo { get; }
    }
    public delegate void GridViewCreateRowEventHandler(object sender, GridViewCreateRowEventArgs e);

    public class CurrentRowChangingEventArgs : CancelEventArgs
    {
        internal CurrentRowChangingEventArgs(GridViewRowInfo current, GridViewRowInfo next) { CurrentRow = current; NewRow = next; }
        public GridViewRowInfo CurrentRow { get; }
        public GridViewRowInfo NewRow { get; }
    }
    public delegate void CurrentRowChangingEventHandler(object sender, CurrentRowChangingEventArgs e);

    public class GridViewCellEventArgs : EventArgs
    {
        internal GridViewCellEventArgs(GridViewRowInfo row, GridViewDataColumn column, int rowIndex, int columnIndex)
        { Row = row; Column = column; RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public GridViewRowInfo Row { get; }
        public GridViewDataColumn Column { get; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
        public object Value => Row?.Cells[ColumnIndex].Value;
    }
    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);
    public class GridViewCellCancelEventArgs : CancelEventArgs
    {
        internal GridViewCellCancelEventArgs(GridViewRowInfo row, int rowIndex, int columnIndex) { Row = row; RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public GridViewRowInfo Row { get; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }
    public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);

    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        internal ContextMenuOpeningEventArgs(RadDropDownMenu menu) { ContextMenu = menu; }
        public RadDropDownMenu ContextMenu { get; }
    }
    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);

    public class ChildViewExpandedEventArgs : EventArgs { }
    public delegate void ChildViewExpandedEventHandler(object sender, ChildViewExpandedEventArgs e);
    public class GroupExpandedEventArgs : EventArgs { }
    public delegate void GroupExpandedEventHandler(object sender, GroupExpandedEventArgs e);

    public class GridTableElement : RadElement
    {
        readonly DataGridView grid;
        internal GridTableElement(DataGridView grid) { this.grid = grid; }
        public Color AlternatingRowColor { get => grid.AlternatingRowsDefaultCellStyle.BackColor; set => grid.AlternatingRowsDefaultCellStyle.BackColor = value; }
        public int RowHeight { get => grid.RowTemplate.Height; set => grid.RowTemplate.Height = value; }
        public PageViewMode PageViewMode { get; set; }
    }

    /// <summary>A DataGridView whose rows, columns and events take the shape the program calls.</summary>
    public class RadGridView : DataGridView
    {
        GridViewRowInfo current;
        public RadGridView()
        {
            RowTemplate = new GridViewRowInfo();
            MasterTemplate = new GridViewTemplate(this);
            TableElement = new GridTableElement(this);
            GridViewElement = new GridViewElement(MasterTemplate);
            MasterView = new GridViewInfo(this);
            AllowUserToAddRows = false;
            ContextMenuStrip = new RadDropDownMenu();
            ContextMenuStrip.Opening += (s, e) =>
            {
                var args = new ContextMenuOpeningEventArgs((RadDropDownMenu)ContextMenuStrip);
                ContextMenuOpening?.Invoke(this, args);
                e.Cancel = args.Cancel || ContextMenuStrip.Items.Count == 0;
            };
        }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public GridViewTemplate MasterTemplate { get; }
        public GridTableElement TableElement { get; }
        public GridViewElement GridViewElement { get; }
        public GridViewInfo MasterView { get; }
        public bool ShowSearchRow { get; set; }
        public bool ShowItemToolTips { get => ShowCellToolTips; set => ShowCellToolTips = value; }
        public bool ShowColumnHeaders { get => ColumnHeadersVisible; set => ColumnHeadersVisible = value; }
        public bool EnableKineticScrolling { get; set; }
        public bool AutoScroll { get; set; }
        public void BestFitColumns() => AutoResizeColumns();
        public void BestFitColumns(BestFitColumnMode mode)
        {
            if (mode == BestFitColumnMode.None) return;
            AutoResizeColumns(mode == BestFitColumnMode.AllCells ? DataGridViewAutoSizeColumnsMode.AllCells : mode == BestFitColumnMode.DisplayedCells ? DataGridViewAutoSizeColumnsMode.DisplayedCells
                : mode == BestFitColumnMode.DisplayedDataCells ? DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader : DataGridViewAutoSizeColumnsMode.ColumnHeader);
        }
        public List<GridViewTemplate> Templates => MasterTemplate.Templates;
        public bool ShowRowHeaderColumn { get => MasterTemplate.ShowRowHeaderColumn; set => MasterTemplate.ShowRowHeaderColumn = value; }
        public bool AllowRowResize { get => MasterTemplate.AllowRowResize; set => MasterTemplate.AllowRowResize = value; }
        public bool AutoSizeRows { get => AutoSizeRowsMode != DataGridViewAutoSizeRowsMode.None; set => AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None; }
        /// <summary>Whether the selection is shown only while the grid has the focus.</summary>
        public bool HideSelection { get => hideSelection; set { hideSelection = value; Invalidate(); } }
        bool hideSelection;
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); if (hideSelection) Invalidate(); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); if (hideSelection) Invalidate(); }
        public GridViewDataColumn CurrentColumn
        {
            get => base.CurrentCell?.OwningColumn as GridViewDataColumn;
            set { if (value == null) base.CurrentCell = null; else if (base.CurrentRow != null) base.CurrentCell = base.CurrentRow.Cells[value.Index]; }
        }
        public void SetCurrentRow(GridViewRowInfo row) => CurrentRow = row;
        public new GridDataCellElement CurrentCell
        {
            get { DataGridViewCell c = base.CurrentCell; return c == null ? null : new GridDataCellElement(new DataGridViewCellFormattingEventArgs(c.ColumnIndex, c.RowIndex, c.Value, typeof(string), c.InheritedStyle), c.OwningColumn, c.OwningRow); }
        }
        public List<GridViewRelation> Relations { get; } = new List<GridViewRelation>();
        sealed class Deferral : IDisposable { readonly Control c; internal Deferral(Control c) { this.c = c; c.SuspendLayout(); } public void Dispose() { c.ResumeLayout(); c.Invalidate(); } }
        public IDisposable DeferRefresh() => new Deferral(this);
        public new GridViewColumnCollection Columns => MasterTemplate.Columns;
        public new GridViewRowCollection Rows => MasterTemplate.Rows;
        public new GridViewRowInfo CurrentRow { get => base.CurrentRow as GridViewRowInfo; set { if (value != null && value.Cells.Count > 0) base.CurrentCell = base.Rows[value.Index].Cells[0]; } }
        public int RowCount => base.Rows.Count;
        public new IList<GridViewRowInfo> SelectedRows { get { var l = new List<GridViewRowInfo>(); foreach (DataGridViewRow r in base.SelectedRows) l.Add((GridViewRowInfo)r); return l; } }
        public bool AllowAddNewRow { get => MasterTemplate.AllowAddNewRow; set => MasterTemplate.AllowAddNewRow = value; }
        public bool AllowDeleteRow { get => MasterTemplate.AllowDeleteRow; set => MasterTemplate.AllowDeleteRow = value; }
        public bool AllowEditRow { get => MasterTemplate.AllowEditRow; set => MasterTemplate.AllowEditRow = value; }
        public bool AllowColumnReorder { get => MasterTemplate.AllowColumnReorder; set => MasterTemplate.AllowColumnReorder = value; }
        public bool AllowColumnHeaderContextMenu { get => MasterTemplate.AllowColumnHeaderContextMenu; set => MasterTemplate.AllowColumnHeaderContextMenu = value; }
        public bool EnableGrouping { get => MasterTemplate.EnableGrouping; set => MasterTemplate.EnableGrouping = value; }
        public bool EnableSorting { get => MasterTemplate.EnableSorting; set => MasterTemplate.EnableSorting = value; }
        public bool ShowGroupPanel { get => MasterTemplate.ShowGroupPanel; set => MasterTemplate.ShowGroupPanel = value; }
        public new GridViewAutoSizeColumnsMode AutoSizeColumnsMode { get => MasterTemplate.AutoSizeColumnsMode; set => MasterTemplate.AutoSizeColumnsMode = value; }
        public new GridViewSelectionMode SelectionMode
        {
            get => base.SelectionMode == DataGridViewSelectionMode.CellSelect ? GridViewSelectionMode.CellSelect : GridViewSelectionMode.FullRowSelect;
            set => base.SelectionMode = value == GridViewSelectionMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
        }
        public bool EnableHotTracking { get; set; }
        public bool EnableGestures { get; set; }
        public bool ShowNoDataText { get; set; }

        public new event CellFormattingEventHandler CellFormatting;
        public event CellFormattingEventHandler ViewCellFormatting;
        public event RowFormattingEventHandler RowFormatting;
        public event GridViewCreateRowEventHandler CreateRow;
        public event CurrentRowChangingEventHandler CurrentRowChanging;
        public event ContextMenuOpeningEventHandler ContextMenuOpening;
        public event ChildViewExpandedEventHandler ChildViewExpanded;
        public event GroupExpandedEventHandler GroupExpanded;
        public new event GridViewCellEventHandler CellValueChanged;
        public new event GridViewCellCancelEventHandler CellBeginEdit;
        public new event GridViewCellEventHandler CellClick;
        public new event GridViewCellEventHandler CellDoubleClick;

        GridViewCellEventArgs CellArgs(int row, int col) =>
            new GridViewCellEventArgs(row >= 0 ? Rows[row] : null, col >= 0 ? Columns[col] : null, row, col);

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var cell = new GridDataCellElement(e, base.Columns[e.ColumnIndex], base.Rows[e.RowIndex]);
            var args = new CellFormattingEventArgs(cell);
            CellFormatting?.Invoke(this, args);
            ViewCellFormatting?.Invoke(this, args);
        }
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);
            if (RowFormatting == null) return;
            var row = new GridDataRowElement { RowInfo = Rows[e.RowIndex] };
            RowFormatting(this, new RowFormattingEventArgs(row));
            if (!row.BackColor.IsEmpty) base.Rows[e.RowIndex].DefaultCellStyle.BackColor = row.BackColor;
        }
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (hideSelection && !ContainsFocus) { e.CellStyle.SelectionBackColor = e.CellStyle.BackColor; e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor; }
            base.OnCellPainting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(base.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag is Image image)) return;
            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
            e.Graphics.DrawImage(image, e.CellBounds.X + 2, e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2, image.Width, image.Height);
            e.Handled = true;
        }
        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            if (CreateRow == null) return;
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++) CreateRow(this, new GridViewCreateRowEventArgs(Rows[i]));
        }
        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            var next = e.RowIndex >= 0 ? Rows[e.RowIndex] : null;
            if (next != current)
            {
                var args = new CurrentRowChangingEventArgs(current, next);
                CurrentRowChanging?.Invoke(this, args);
                if (args.Cancel && current != null && current.Index >= 0 && e.ColumnIndex >= 0)
                {
                    BeginInvoke(new Action(() => base.CurrentCell = base.Rows[current.Index].Cells[e.ColumnIndex]));
                    return;
                }
                current = next;
            }
            base.OnCellEnter(e);
        }
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0) CellValueChanged?.Invoke(this, CellArgs(e.RowIndex, e.ColumnIndex));
        }
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            var args = new GridViewCellCancelEventArgs(e.RowIndex >= 0 ? Rows[e.RowIndex] : null, e.RowIndex, e.ColumnIndex);
            CellBeginEdit?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }
        protected override void OnCellClick(DataGridViewCellEventArgs e) { base.OnCellClick(e); CellClick?.Invoke(this, CellArgs(e.RowIndex, e.ColumnIndex)); }
        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e) { base.OnCellDoubleClick(e); CellDoubleClick?.Invoke(this, CellArgs(e.RowIndex, e.ColumnIndex)); }
        public new object DataSource { get => base.DataSource; set => Bind(this, value); }
        /// <summary>Binds a grid: bound columns are made as GridViewTextBoxColumns before the data comes (Mono makes its own columns while binding).</summary>
        internal static void Bind(DataGridView grid, object source)
        {
            bool auto = grid.AutoGenerateColumns;
            if (auto && source != null)
                foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(source, grid.DataMember)))
                    if (!grid.Columns.Contains(p.Name)) grid.Columns.Add(new GridViewTextBoxColumn(p.Name));
            grid.AutoGenerateColumns = false;
            grid.DataSource = source;
            grid.AutoGenerateColumns = auto;
        }
        public void BeginInit() => ((ISupportInitialize)this).BeginInit();
        public void EndInit() => ((ISupportInitialize)this).EndInit();
    }
}
