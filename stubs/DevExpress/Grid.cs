// Stand-in for DevExpress.XtraGrid: GridControl is a DataGridView bound to its data source; the GridView
// (its main view) owns the columns and answers in row handles (the DataGridView's row indices).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public class ViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var v in views) if (!Contains(v)) Add(v); }
    }

    public class GridControl : DataGridView, ISupportInitialize
    {
        private BaseView mainView;
        private bool initializing;
        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersWidth = 24;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            ViewCollection = new ViewCollection();
            DataError += (s, e) => e.ThrowException = false;
        }
        public ViewCollection ViewCollection { get; private set; }
        public ViewCollection Views { get { return ViewCollection; } }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null && !ViewCollection.Contains(value)) ViewCollection.Insert(0, value);
                if (value != null && value.GridControl != this) value.GridControl = this;
            }
        }
        public BaseView DefaultView { get { return mainView; } }
        public bool UseEmbeddedNavigator { get; set; }
        void ISupportInitialize.BeginInit() { initializing = true; }
        void ISupportInitialize.EndInit() { initializing = false; (mainView as ColumnView)?.BuildColumns(); }
        internal bool Initializing { get { return initializing; } }
        /// <summary>The rows to show; the data member set before stays (Mono's grid drops it once it has a window).</summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                string member = DataMember;
                base.DataSource = value;
                if (DataMember != member) DataMember = member;
            }
        }
        protected override void OnDataSourceChanged(EventArgs e) { base.OnDataSourceChanged(e); (mainView as ColumnView)?.OnDataSourceChanged(); }
        protected override void OnDataMemberChanged(EventArgs e) { base.OnDataMemberChanged(e); (mainView as ColumnView)?.OnDataSourceChanged(); }
        public new void Refresh() { base.Refresh(); }
        /// <summary>Prints the grid's rows as a plain table.</summary>
        public void ShowPrintPreview()
        {
            var view = mainView as ColumnView;
            if (view == null) return;
            int row = 0;
            var doc = new System.Drawing.Printing.PrintDocument();
            doc.PrintPage += (s, e) =>
            {
                float y = e.MarginBounds.Top;
                using (var font = new Font("Arial", 9))
                {
                    while (row < Rows.Count && y < e.MarginBounds.Bottom)
                    {
                        var cells = new List<string>();
                        foreach (DataGridViewCell c in Rows[row].Cells) cells.Add(Convert.ToString(c.FormattedValue));
                        e.Graphics.DrawString(string.Join("   ", cells), font, Brushes.Black, e.MarginBounds.Left, y);
                        y += font.GetHeight(e.Graphics) + 2;
                        row++;
                    }
                }
                e.HasMorePages = row < Rows.Count;
            };
            using (var dlg = new PrintPreviewDialog { Document = doc }) dlg.ShowDialog();
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        internal GridColumn Owner;
        private bool allowEdit = true, readOnly;
        public bool AllowEdit { get { return allowEdit; } set { allowEdit = value; Owner?.Changed(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; Owner?.Changed(); } }
        public bool AllowFocus { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class GridColumn : Component
    {
        private string fieldName = "", caption;
        private bool visible;
        private int visibleIndex = -1, width = 75;
        private RepositoryItem columnEdit;
        public GridColumn() { OptionsColumn = new OptionsColumn { Owner = this }; }
        public string Name { get; set; }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
        public string Caption { get { return caption ?? fieldName; } set { caption = value; Changed(); } }
        public string CustomizationCaption { get; set; }
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (value && visibleIndex < 0) visibleIndex = View == null ? 0 : View.Columns.NextVisibleIndex();
                if (!value) visibleIndex = -1;
                Changed();
            }
        }
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value; visible = value >= 0; Changed(); }
        }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public int MaxWidth { get; set; }
        public int MinWidth { get; set; }
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(); } }
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public int SortIndex { get; set; } = -1;
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }
        public ColumnView View { get; internal set; }
        public object Tag { get; set; }
        public Type ColumnType { get; set; }
        internal void Changed() { View?.ColumnsChanged(); }
        public void BestFit() { View?.BestFitColumns(); }
        public override string ToString() { return Caption; }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        internal ColumnView Owner;
        public void AddRange(GridColumnSortInfo[] infos) { foreach (var i in infos) base.InsertItem(Count, i); Owner?.ApplySort(); }
        protected override void InsertItem(int index, GridColumnSortInfo item) { base.InsertItem(index, item); Owner?.ApplySort(); }
        protected override void ClearItems() { base.ClearItems(); Owner?.ApplySort(); }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView view;
        internal GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (var c in this) if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }
        public GridColumn ColumnByName(string name) { foreach (var c in this) if (c.Name == name) return c; return null; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) { c.View = view; base.InsertItem(Count, c); } view.ColumnsChanged(); }
        public GridColumn AddField(string fieldName)
        {
            var c = new GridColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(c);
            return c;
        }
        public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        protected override void InsertItem(int index, GridColumn item) { item.View = view; base.InsertItem(index, item); view.ColumnsChanged(); }
        protected override void RemoveItem(int index) { this[index].View = null; base.RemoveItem(index); view.ColumnsChanged(); }
        protected override void ClearItems() { foreach (var c in this) c.View = null; base.ClearItems(); view.ColumnsChanged(); }
        internal int NextVisibleIndex() { int max = -1; foreach (var c in this) if (c.Visible) max = Math.Max(max, c.VisibleIndex); return max + 1; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public string Name { get; set; }
        public virtual GridControl GridControl { get; set; }
        public object Tag { get; set; }
    }

    public class CustomColumnDataEventArgs : EventArgs
    {
        internal CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
        { Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGetData; }
        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Row { get; private set; }
        public object Value { get; set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        internal RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, int rowHandle, GridColumn column, object cellValue, string displayText)
        { Graphics = graphics; Bounds = bounds; RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; Appearance = new AppearanceObject(); }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
    }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prev, int focused) { PrevFocusedRowHandle = prev; FocusedRowHandle = focused; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>Columns over the grid's DataGridView: builds its columns and maps row handles to data rows.</summary>
    public class ColumnView : BaseView
    {
        private GridControl grid;
        private bool building;
        private int updating;
        internal bool Dirty;
        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection { Owner = this };
        }
        public GridColumnCollection Columns { get; private set; }
        public GridColumnSortInfoCollection SortInfo { get; private set; }
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public const int InvalidRowHandle = -2147483648;
        public const int NewItemRowHandle = -2147483647;

        public override GridControl GridControl
        {
            get { return grid; }
            set
            {
                if (grid == value) return;
                grid = value;
                if (grid == null) return;
                if (grid.MainView == null) grid.MainView = this;
                grid.CellFormatting += OnCellFormatting;
                grid.CellValueChanged += (s, e) =>
                {
                    if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                    CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, ColumnOf(e.ColumnIndex), grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
                };
                grid.RowValidated += (s, e) =>
                {
                    if (e.RowIndex >= 0 && e.RowIndex < grid.Rows.Count && grid.IsCurrentRowDirty) RowUpdated?.Invoke(this, new RowObjectEventArgs(e.RowIndex, grid.Rows[e.RowIndex].DataBoundItem));
                };
                grid.CellBeginEdit += (s, e) =>
                {
                    var c = new CancelEventArgs();
                    ShowingEditor?.Invoke(this, c);
                    e.Cancel = c.Cancel;
                };
                grid.CellEndEdit += (s, e) => HiddenEditor?.Invoke(this, EventArgs.Empty);
                grid.CellPainting += OnCellPainting;
                grid.CurrentCellChanged += (s, e) => FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(InvalidRowHandle, FocusedRowHandle));
                grid.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
                grid.KeyPress += (s, e) => KeyPress?.Invoke(this, e);
                grid.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
                grid.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
                BuildColumns();
            }
        }

        public event CellValueChangedEventHandler CellValueChanged;
        public event RowObjectEventHandler RowUpdated;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event EventHandler DoubleClick;
        public event KeyPressEventHandler KeyPress;
        public event KeyEventHandler KeyDown;
        public event MouseEventHandler MouseDown;

        internal void ColumnsChanged() { Dirty = true; if (updating == 0) BuildColumns(); }
        internal void OnDataSourceChanged()
        {
            if (OptionsBehavior.AutoPopulateColumns && Columns.Count == 0) PopulateColumns();
            else BuildColumns();
            ApplySort();
        }

        /// <summary>Makes the DataGridView's columns from the visible grid columns.</summary>
        internal void BuildColumns()
        {
            if (grid == null || grid.Initializing || building) return;
            building = true;
            try
            {
                grid.Columns.Clear();
                var visible = new List<GridColumn>();
                foreach (var c in Columns) if (c.Visible) visible.Add(c);
                visible.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
                foreach (var c in visible)
                {
                    DataGridViewColumn dc;
                    var lookup = c.ColumnEdit as RepositoryItemLookUpEdit;
                    if (c.ColumnEdit is RepositoryItemCheckEdit) dc = new DataGridViewCheckBoxColumn();
                    else if (lookup != null && lookup.DataSource != null && !string.IsNullOrEmpty(lookup.ValueMember))
                    {
                        var cc = new DataGridViewComboBoxColumn { CellTemplate = new LookUpCell(), DisplayMember = lookup.DisplayMember, ValueMember = lookup.ValueMember, DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                        cc.DataSource = RepositoryItemLookUpEditViews.View(lookup.DataSource);
                        dc = cc;
                    }
                    else if (c.ColumnEdit is RepositoryItemPictureEdit || c.UnboundType == UnboundColumnType.Object) dc = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
                    else dc = new DataGridViewTextBoxColumn();
                    dc.Name = c.Name ?? c.FieldName;
                    dc.HeaderText = c.Caption;
                    dc.Width = Math.Max(5, c.Width);
                    dc.Tag = c;
                    dc.ReadOnly = !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly || !OptionsBehavior.Editable;
                    dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    if (c.UnboundType == UnboundColumnType.Bound) dc.DataPropertyName = c.FieldName;
                    dc.Resizable = c.OptionsColumn.AllowSize && !c.OptionsColumn.FixedWidth ? DataGridViewTriState.True : DataGridViewTriState.False;
                    grid.Columns.Add(dc);
                }
                grid.ReadOnly = !OptionsBehavior.Editable;
                Dirty = false;
            }
            finally { building = false; }
        }

        internal GridColumn ColumnOf(int columnIndex)
        {
            return columnIndex >= 0 && columnIndex < grid.Columns.Count ? grid.Columns[columnIndex].Tag as GridColumn : null;
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var col = ColumnOf(e.ColumnIndex);
            if (col == null) return;
            if (col.UnboundType != UnboundColumnType.Bound)
            {
                // The grid's empty row for a new record holds no data yet.
                if (grid.Rows[e.RowIndex].IsNewRow) return;
                var item = grid.Rows[e.RowIndex].DataBoundItem;
                var a = new CustomColumnDataEventArgs(col, GetDataSourceRowIndex(e.RowIndex), item, null, true);
                CustomUnboundColumnData?.Invoke(this, a);
                object v = a.Value;
                if (grid.Columns[e.ColumnIndex] is DataGridViewImageColumn) { e.Value = v as Image; e.FormattingApplied = true; return; }
                e.Value = col.ColumnEdit != null ? col.ColumnEdit.GetDisplayText(v) : Convert.ToString(v);
                e.FormattingApplied = true;
                return;
            }
            // (a lookup column shows the display member: Mono's combo box cell shows the raw value)
            if (col.ColumnEdit != null && !(col.ColumnEdit is RepositoryItemCheckEdit) && !(grid.Columns[e.ColumnIndex] is DataGridViewImageColumn))
            {
                e.Value = col.ColumnEdit.GetDisplayText(e.Value);
                e.FormattingApplied = true;
            }
            else if (!string.IsNullOrEmpty(col.DisplayFormat.FormatString) && e.Value != null && e.Value != DBNull.Value)
            {
                e.Value = col.DisplayFormat.Format(e.Value);
                e.FormattingApplied = true;
            }
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var a = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, e.RowIndex, ColumnOf(e.ColumnIndex), e.Value, Convert.ToString(e.FormattedValue));
            CustomDrawCell(this, a);
            e.Handled = a.Handled;
        }

        internal void ApplySort()
        {
            if (grid == null || SortInfo.Count == 0) return;
            var view = DataView;
            if (view == null) return;
            var parts = new List<string>();
            foreach (var s in SortInfo)
                if (s.Column != null && s.SortOrder != ColumnSortOrder.None && view.Table.Columns.Contains(s.Column.FieldName))
                    parts.Add("[" + s.Column.FieldName + "]" + (s.SortOrder == ColumnSortOrder.Descending ? " DESC" : ""));
            if (parts.Count > 0) view.Sort = string.Join(", ", parts);
        }

        /// <summary>The DataView the grid shows (through a BindingSource or a DataSet member).</summary>
        internal DataView DataView
        {
            get
            {
                if (grid == null) return null;
                object ds = grid.DataSource;
                var bs = ds as BindingSource;
                if (bs != null) return bs.List as DataView;
                if (ds is DataView) return (DataView)ds;
                if (ds is DataTable) return ((DataTable)ds).DefaultView;
                var set = ds as DataSet;
                if (set != null)
                {
                    string member = string.IsNullOrEmpty(grid.DataMember) ? null : grid.DataMember;
                    DataTable t = member != null && set.Tables.Contains(member) ? set.Tables[member] : (set.Tables.Count > 0 ? set.Tables[0] : null);
                    return t?.DefaultView;
                }
                return null;
            }
        }

        public int RowCount { get { return grid == null ? 0 : grid.Rows.Count; } }
        public int DataRowCount { get { return RowCount; } }
        public virtual int FocusedRowHandle
        {
            get { return grid == null || grid.CurrentCell == null ? InvalidRowHandle : grid.CurrentCell.RowIndex; }
            set
            {
                if (grid == null || value < 0 || value >= grid.Rows.Count) return;
                int col = grid.CurrentCell != null ? grid.CurrentCell.ColumnIndex : FirstVisibleColumn();
                if (col < 0) return;
                try { grid.CurrentCell = grid.Rows[value].Cells[col]; } catch (InvalidOperationException) { }
            }
        }
        private int FirstVisibleColumn() { foreach (DataGridViewColumn c in grid.Columns) if (c.Visible) return c.Index; return -1; }
        public GridColumn FocusedColumn
        {
            get { return grid == null || grid.CurrentCell == null ? null : ColumnOf(grid.CurrentCell.ColumnIndex); }
            set { int i = IndexOfColumn(value); if (i >= 0 && grid.CurrentCell != null) grid.CurrentCell = grid.Rows[grid.CurrentCell.RowIndex].Cells[i]; }
        }
        private int IndexOfColumn(GridColumn c)
        {
            if (grid == null || c == null) return -1;
            foreach (DataGridViewColumn dc in grid.Columns) if (dc.Tag == c) return dc.Index;
            return -1;
        }
        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }
        public object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? grid.Rows[rowHandle].DataBoundItem : null; }
        public DataRow GetDataRow(int rowHandle) { return (GetRow(rowHandle) as DataRowView)?.Row; }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        /// <summary>Index of the row in its table (deleted rows included), as CustomUnboundColumnData is told.</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            var row = GetDataRow(rowHandle);
            return row == null ? -1 : row.Table.Rows.IndexOf(row);
        }
        public int GetVisibleIndex(int rowHandle) { return rowHandle; }
        public int GetVisibleRowHandle(int visibleIndex) { return visibleIndex; }
        public int GetNextVisibleRow(int visibleIndex) { return visibleIndex + 1 < RowCount ? visibleIndex + 1 : InvalidRowHandle; }
        public int GetPrevVisibleRow(int visibleIndex) { return visibleIndex > 0 ? visibleIndex - 1 : InvalidRowHandle; }
        public bool IsFirstRow { get { return FocusedRowHandle == 0; } }
        public bool IsLastRow { get { return FocusedRowHandle == RowCount - 1; } }
        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = RowCount - 1; }
        public void MoveNext() { FocusedRowHandle = FocusedRowHandle + 1; }
        public void MovePrev() { FocusedRowHandle = FocusedRowHandle - 1; }
        public object GetRowCellValue(int rowHandle, GridColumn column) { return column == null ? null : GetRowCellValue(rowHandle, column.FieldName); }
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var row = GetDataRow(rowHandle);
            if (row != null && row.Table.Columns.Contains(fieldName)) return row[fieldName];
            var col = Columns[fieldName];
            if (col != null && col.UnboundType != UnboundColumnType.Bound && IsValidRowHandle(rowHandle))
            {
                var a = new CustomColumnDataEventArgs(col, GetDataSourceRowIndex(rowHandle), GetRow(rowHandle), null, true);
                CustomUnboundColumnData?.Invoke(this, a);
                return a.Value;
            }
            return null;
        }
        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value) { if (column != null) SetRowCellValue(rowHandle, column.FieldName, value); }
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            var row = GetDataRow(rowHandle);
            if (row == null || !row.Table.Columns.Contains(fieldName)) return;
            row[fieldName] = value ?? DBNull.Value;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, Columns[fieldName], value));
        }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }
        public void AddNewRow()
        {
            var bs = grid?.DataSource as BindingSource;
            if (bs != null) { bs.AddNew(); return; }
            var view = DataView;
            if (view == null) return;
            // The row joins the table at once, so a second new row does not drop the first.
            view.AddNew().EndEdit();
            MoveLast();
        }
        public void DeleteRow(int rowHandle)
        {
            var drv = GetRow(rowHandle) as DataRowView;
            drv?.Delete();
        }
        public void DeleteSelectedRows()
        {
            if (grid == null) return;
            var rows = new List<DataRowView>();
            foreach (DataGridViewRow r in grid.SelectedRows) if (r.DataBoundItem is DataRowView) rows.Add((DataRowView)r.DataBoundItem);
            if (rows.Count == 0 && GetFocusedRow() is DataRowView) rows.Add((DataRowView)GetFocusedRow());
            foreach (var r in rows) r.Delete();
        }
        public bool IsRowSelected(int rowHandle) { return IsValidRowHandle(rowHandle) && (grid.Rows[rowHandle].Selected || rowHandle == FocusedRowHandle); }
        public int[] GetSelectedRows()
        {
            var list = new List<int>();
            if (grid != null) foreach (DataGridViewRow r in grid.SelectedRows) list.Add(r.Index);
            list.Sort();
            return list.ToArray();
        }
        public void SelectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) grid.Rows[rowHandle].Selected = true; }
        public void ClearSelection() { grid?.ClearSelection(); }
        public void MakeRowVisible(int rowHandle) { MakeRowVisible(rowHandle, false); }
        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            if (IsValidRowHandle(rowHandle) && !grid.Rows[rowHandle].Displayed)
                try { grid.FirstDisplayedScrollingRowIndex = rowHandle; } catch (InvalidOperationException) { }
        }
        public bool CloseEditor() { return grid == null || grid.EndEdit(); }
        public bool PostEditor() { return CloseEditor(); }
        public bool UpdateCurrentRow()
        {
            if (grid == null) return true;
            grid.EndEdit();
            var bs = grid.DataSource as BindingSource;
            if (bs != null) bs.EndEdit();
            else (GetFocusedRow() as DataRowView)?.EndEdit();
            return true;
        }
        public void CancelUpdateCurrentRow() { grid?.CancelEdit(); (GetFocusedRow() as DataRowView)?.CancelEdit(); }
        public void RefreshData() { grid?.Refresh(); }
        public void RefreshRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) grid.InvalidateRow(rowHandle); }
        public void BeginUpdate() { updating++; grid?.SuspendLayout(); }
        public void EndUpdate() { if (updating > 0) updating--; grid?.ResumeLayout(); if (updating == 0 && Dirty) BuildColumns(); }
        public void BeginSort() { BeginUpdate(); }
        public void EndSort() { EndUpdate(); ApplySort(); }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }
        public void ClearSorting() { SortInfo.Clear(); var v = DataView; if (v != null) v.Sort = ""; }
        /// <summary>A column for each column of the data source.</summary>
        public void PopulateColumns()
        {
            var view = DataView;
            if (view == null) return;
            updating++;
            Columns.Clear();
            int i = 0;
            foreach (DataColumn dc in view.Table.Columns)
            {
                var c = new GridColumn { FieldName = dc.ColumnName, Caption = dc.Caption, Name = "col" + dc.ColumnName };
                Columns.Add(c);
                c.VisibleIndex = i++;
            }
            updating--;
            BuildColumns();
        }
        public void PopulateColumns(DataTable table)
        {
            updating++;
            Columns.Clear();
            int i = 0;
            foreach (DataColumn dc in table.Columns)
            {
                var c = new GridColumn { FieldName = dc.ColumnName, Caption = dc.Caption, Name = "col" + dc.ColumnName };
                Columns.Add(c);
                c.VisibleIndex = i++;
            }
            updating--;
            BuildColumns();
        }
        public void BestFitColumns() { grid?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells); }

        /// <summary>Saves the columns' order, visibility and widths under HKCU\path.</summary>
        public void SaveLayoutToRegistry(string path)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(path))
            {
                if (key == null) return;
                foreach (var c in Columns)
                    key.SetValue(c.Name ?? c.FieldName, c.VisibleIndex + ";" + c.Width);
            }
        }
        public void RestoreLayoutFromRegistry(string path)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(path))
            {
                if (key == null) return;
                updating++;
                foreach (var c in Columns)
                {
                    var v = key.GetValue(c.Name ?? c.FieldName) as string;
                    if (v == null) continue;
                    var parts = v.Split(';');
                    int vi, w;
                    if (parts.Length == 2 && int.TryParse(parts[0], out vi) && int.TryParse(parts[1], out w)) { c.VisibleIndex = vi; c.Width = w; }
                }
                updating--;
                BuildColumns();
            }
        }

        /// <summary>Writes the shown rows as a tab-separated file that spreadsheets open.</summary>
        public void ExportToExcelOld(string fileName)
        {
            if (grid == null) return;
            var sb = new StringBuilder();
            var headers = new List<string>();
            foreach (DataGridViewColumn c in grid.Columns) headers.Add(c.HeaderText);
            sb.AppendLine(string.Join("\t", headers));
            foreach (DataGridViewRow r in grid.Rows)
            {
                var cells = new List<string>();
                foreach (DataGridViewCell cell in r.Cells) cells.Add(Convert.ToString(cell.FormattedValue).Replace('\t', ' ').Replace("\r", " ").Replace("\n", " "));
                sb.AppendLine(string.Join("\t", cells));
            }
            File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
        }
        public void ExportToXls(string fileName) { ExportToExcelOld(fileName); }

        /// <summary>A window listing the hidden columns; a double click shows one again.</summary>
        public void ColumnsCustomization()
        {
            DestroyCustomization();
            customization = new Form { Text = "Customization", Width = 200, Height = 300, FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.CenterParent };
            var list = new ListBox { Dock = DockStyle.Fill };
            foreach (var c in Columns) if (!c.Visible && c.OptionsColumn.ShowInCustomizationForm) list.Items.Add(c);
            list.DoubleClick += (s, e) => { var c = list.SelectedItem as GridColumn; if (c != null) { c.Visible = true; list.Items.Remove(c); } };
            customization.Controls.Add(list);
            customization.Show(grid?.FindForm());
        }
        private Form customization;
        public void DestroyCustomization() { customization?.Close(); customization = null; }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo();
            if (grid == null) return info;
            var hit = grid.HitTest(point.X, point.Y);
            info.HitPoint = point;
            info.RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : InvalidRowHandle;
            info.Column = ColumnOf(hit.ColumnIndex);
            info.InRow = hit.RowIndex >= 0;
            info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
            info.InColumn = hit.Type == DataGridViewHitTestType.ColumnHeader;
            return info;
        }
    }

    public class OptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowAddRows { get; set; }
        public bool AllowDeleteRows { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
    }

    /// <summary>A lookup column's cell: the picked text goes back as its value (Mono's combo box cell parses the text as the value).</summary>
    internal class LookUpCell : DataGridViewComboBoxCell
    {
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            var column = (DataGridViewComboBoxColumn)OwningColumn;
            if (column.DataSource is DataView items)
                foreach (DataRowView r in items)
                    if (Convert.ToString(r[column.DisplayMember]) == Convert.ToString(formattedValue)) return r[column.ValueMember];
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }

    internal static class RepositoryItemLookUpEditViews
    {
        internal static DataView View(object dataSource)
        {
            if (dataSource is DataView) return new DataView(((DataView)dataSource).Table);
            if (dataSource is DataTable) return new DataView((DataTable)dataSource);
            var bs = dataSource as BindingSource;
            if (bs != null && bs.List is DataView) return new DataView(((DataView)bs.List).Table);
            return null;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public class GridOptionsView
    {
        internal GridView Owner;
        private bool showIndicator = true, columnAutoWidth = true, showColumnHeaders = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get { return showIndicator; } set { showIndicator = value; if (Owner?.GridControl != null) Owner.GridControl.RowHeadersVisible = value; } }
        public bool ColumnAutoWidth { get { return columnAutoWidth; } set { columnAutoWidth = value; if (Owner?.GridControl != null) Owner.GridControl.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; } }
        public bool ShowColumnHeaders { get { return showColumnHeaders; } set { showColumnHeaders = value; if (Owner?.GridControl != null) Owner.GridControl.ColumnHeadersVisible = value; } }
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowFooter { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool RowAutoHeight { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
    }
    public enum NewItemRowPosition { None, Top, Bottom }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }
    public class GridOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; }
    public class GridOptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceFocusedRow { get; set; } = true; public bool MultiSelect { get; set; } }

    public class GridView : ColumnView
    {
        private int rowHeight = -1;
        public GridView() { OptionsView = new GridOptionsView { Owner = this }; }
        public GridView(GridControl grid) : this() { GridControl = grid; }
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = value; if (GridControl != null && value > 0) GridControl.RowTemplate.Height = value; }
        }
        public override GridControl GridControl
        {
            get { return base.GridControl; }
            set
            {
                base.GridControl = value;
                if (value == null) return;
                value.RowHeadersVisible = OptionsView.ShowIndicator;
                if (rowHeight > 0) value.RowTemplate.Height = rowHeight;
            }
        }
        public AppearanceObject Appearance { get { return appearance; } }
        private readonly GridViewAppearances appearance = new GridViewAppearances();
    }

    public class GridViewAppearances : AppearanceObject
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public int RowHandle { get; internal set; } = int.MinValue;
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; internal set; }
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public bool InColumn { get; internal set; }
        public Point HitPoint { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutView : DevExpress.XtraGrid.Views.Base.ColumnView { }
}
