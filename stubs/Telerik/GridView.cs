// Stand-in for Telerik's RadGridView: a WinForms DataGridView (read-only, full-row selection)
// showing the template's rows after custom filtering and sorting, with the current and selected
// rows, the empty-grid text, header-click sorting, double click and the context menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>The table view: row height, the text shown when no rows show, scrolling.</summary>
    public class GridTableElement : RadElement
    {
        private readonly RadGridView owner;
        private int rowHeight = 24;

        internal GridTableElement(RadGridView owner) { this.owner = owner; }

        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = value; owner.ApplyRowHeight(); }
        }

        /// <summary>Shown in the middle of the grid while it has no rows to show.</summary>
        public new string Text
        {
            get { return base.Text; }
            set { base.Text = value; owner.InvalidateView(); }
        }

        public void ScrollToRow(int index) { owner.ScrollToRow(index); }
    }

    /// <summary>The selected rows, in the order they show.</summary>
    public class GridViewSelectedRowsCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly List<GridViewRowInfo> rows;

        internal GridViewSelectedRowsCollection(List<GridViewRowInfo> rows) { this.rows = rows; }

        public int Count { get { return rows.Count; } }

        public IEnumerator<GridViewRowInfo> GetEnumerator() { return rows.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class PropertyGridTextBoxEditor
    {
        public bool Multiline { get; set; }
    }

    public class PropertyGridItemEditorInitializedEventArgs : EventArgs
    {
        public PropertyGridItemEditorInitializedEventArgs(object editor) { Editor = editor; }

        public object Editor { get; private set; }
    }

    [DefaultEvent("SelectionChanged")]
    public class RadGridView : UserControl, ISupportInitialize
    {
        private readonly ViewGrid grid;
        private readonly GridViewTemplate template = new GridViewTemplate();
        private readonly GridTableElement tableElement;
        private readonly RadElement rootElement = new RadElement();
        private List<GridViewRowInfo> shown = new List<GridViewRowInfo>();
        private GridViewRowInfo wantedCurrent;
        private GridViewRowInfo lastCurrent;
        private bool rebuilding;
        private bool userActed;
        private bool columnsDirty = true;
        private int initDepth;

        public RadGridView()
        {
            tableElement = new GridTableElement(this);
            template.Owner = this;
            grid = new ViewGrid(this)
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = SystemColors.Window,
                RowHeadersWidth = 24
            };
            grid.SelectionChanged += (s, e) => OnGridSelectionChanged();
            grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.RowIndex < shown.Count)
                {
                    CellDoubleClick?.Invoke(this, new GridViewCellEventArgs());
                }
            };
            grid.DoubleClick += (s, e) => OnDoubleClick(e);
            grid.Click += (s, e) => OnClick(e);
            grid.KeyDown += (s, e) => OnKeyDown(e);
            grid.KeyUp += (s, e) => OnKeyUp(e);
            grid.CellMouseDown += (s, e) =>
            {
                // A right click makes the row under the mouse current before the context menu opens.
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.RowIndex < shown.Count)
                {
                    CurrentRow = shown[e.RowIndex];
                }
            };
            grid.ColumnHeaderMouseClick += (s, e) => SortByHeader(e.ColumnIndex);
            Controls.Add(grid);
        }

        public event EventHandler SelectionChanged;

        public event GridViewCollectionChangedEventHandler RowsChanged;

        public event GridViewCellEventHandler CellDoubleClick;

        public event GridViewCustomFilteringEventHandler CustomFiltering;

        public event GridViewCustomSortingEventHandler CustomSorting;

        public GridViewTemplate MasterTemplate { get { return template; } }

        public GridViewColumnCollection Columns { get { return template.Columns; } }

        public GridViewRowCollection Rows { get { return template.Rows; } }

        public GridTableElement TableElement { get { return tableElement; } }

        internal List<GridViewRowInfo> ShownRows
        {
            get
            {
                if (initDepth > 0 || template.Initializing)
                {
                    return template.ComputeView();
                }
                return shown;
            }
        }

        public RadElement RootElement { get { return rootElement; } }

        public object DataSource
        {
            get { return template.DataSource; }
            set { template.DataSource = value; }
        }

        /// <summary>All rows of the grid, shown or filtered out.</summary>
        public int RowCount { get { return template.Rows.Count; } }

        public bool EnableFiltering
        {
            get { return template.EnableFiltering; }
            set { template.EnableFiltering = value; }
        }

        public bool EnableCustomFiltering
        {
            get { return template.EnableCustomFiltering; }
            set { template.EnableCustomFiltering = value; template.Refresh(); }
        }

        public bool EnableCustomSorting
        {
            get { return template.EnableCustomSorting; }
            set { template.EnableCustomSorting = value; template.Refresh(); }
        }

        public bool EnableGrouping
        {
            get { return template.EnableGrouping; }
            set { template.EnableGrouping = value; }
        }

        /// <summary>Cells are never edited in place here; kept for the forms that set it.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Stored only: no group panel is drawn. Telerik shows a panel above the grid where column
        /// headers are dragged to group rows.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        public bool AutoSizeRows
        {
            get { return grid.AutoSizeRowsMode != DataGridViewAutoSizeRowsMode.None; }
            set { grid.AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None; }
        }

        /// <summary>The row with the focus, or null; setting it selects that row (null clears).</summary>
        public GridViewRowInfo CurrentRow
        {
            get
            {
                DataGridViewRow row = grid.CurrentRow;
                return row != null && row.Index >= 0 && row.Index < shown.Count ? shown[row.Index] : null;
            }
            set
            {
                wantedCurrent = value;
                userActed = false;
                SelectWanted();
                NotifySelection();
            }
        }

        public GridViewSelectedRowsCollection SelectedRows
        {
            get
            {
                List<GridViewRowInfo> rows = new List<GridViewRowInfo>();
                for (int i = 0; i < grid.Rows.Count && i < shown.Count; i++)
                {
                    if (grid.Rows[i].Selected)
                    {
                        rows.Add(shown[i]);
                    }
                }
                return new GridViewSelectedRowsCollection(rows);
            }
        }

        public void ClearSelection()
        {
            grid.ClearSelection();
            NotifySelection();
        }

        public void BeginInit()
        {
            initDepth++;
        }

        public void EndInit()
        {
            if (initDepth > 0 && --initDepth == 0)
            {
                RebuildView(true);
            }
        }

        internal bool HasCustomFiltering { get { return CustomFiltering != null; } }

        internal bool HasCustomSorting { get { return CustomSorting != null; } }

        internal void RaiseCustomFiltering(GridViewCustomFilteringEventArgs args) { CustomFiltering?.Invoke(this, args); }

        internal void RaiseCustomSorting(GridViewCustomSortingEventArgs args) { CustomSorting?.Invoke(this, args); }

        internal void RaiseRowsChanged()
        {
            RowsChanged?.Invoke(this, new GridViewCollectionChangedEventArgs());
        }

        /// <summary>A new data source makes its first shown row current.</summary>
        internal void OnRebound()
        {
            wantedCurrent = null;
            RebuildView(false);
            wantedCurrent = shown.FirstOrDefault();
            SelectWanted();
            NotifySelection();
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            // Only the assigned strip reaches the inner grid, so with none set there is no menu
            // here. Telerik's grid opens its own default context menus.
            grid.ContextMenuStrip = ContextMenuStrip;
        }

        /// <summary>Filters, sorts and refills the shown rows, keeping the current row when it still shows.</summary>
        internal void RebuildView(bool columnsChanged)
        {
            columnsDirty |= columnsChanged;
            if (initDepth > 0 || template.Initializing || rebuilding)
            {
                return;
            }
            rebuilding = true;
            try
            {
                if (CurrentRow != null)
                {
                    wantedCurrent = CurrentRow;
                }
                if (columnsDirty)
                {
                    BuildColumns();
                }
                shown = template.ComputeView();
                grid.Rows.Clear();
                foreach (GridViewRowInfo row in shown)
                {
                    object[] cells = new object[template.Columns.Count];
                    for (int i = 0; i < cells.Length; i++)
                    {
                        GridViewDataColumn column = template.Columns[i];
                        cells[i] = column.FormatValue(column.GetValue(row));
                    }
                    grid.Rows.Add(cells);
                }
                ApplyRowHeight();
                SelectWanted();
            }
            finally
            {
                rebuilding = false;
            }
            NotifySelection();
            grid.Invalidate();
        }

        private void BuildColumns()
        {
            columnsDirty = false;
            grid.Columns.Clear();
            bool fill = template.AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill;
            foreach (GridViewDataColumn column in template.Columns)
            {
                // Every column becomes a text column that holds the formatted value. Check box,
                // image or combo-box columns therefore show as text here, unlike Telerik, which
                // draws each column type with its own kind of cell.
                DataGridViewTextBoxColumn view = new DataGridViewTextBoxColumn
                {
                    Name = column.Name,
                    HeaderText = column.HeaderText,
                    SortMode = DataGridViewColumnSortMode.Programmatic,
                    Visible = column.IsVisible && column.Width > 1,
                    MinimumWidth = Math.Max(2, column.MinWidth),
                    Width = Math.Max(2, Math.Max(column.MinWidth, column.Width))
                };
                if (fill)
                {
                    view.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    view.FillWeight = Math.Max(1, column.Width);
                }
                view.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)(int)column.TextAlignment;
                if (column.WrapText)
                {
                    view.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                }
                grid.Columns.Add(view);
            }
            grid.RowHeadersVisible = template.ShowRowHeaderColumn;
            grid.AllowUserToOrderColumns = template.AllowColumnReorder;
            grid.AlternatingRowsDefaultCellStyle.BackColor = template.EnableAlternatingRowColor ? Color.FromArgb(242, 245, 250) : Color.Empty;
        }

        /// <summary>Selects the wanted current row when it shows; otherwise leaves no current row.</summary>
        private void SelectWanted()
        {
            bool was = rebuilding;
            rebuilding = true;
            try
            {
                int index = wantedCurrent == null ? -1 : shown.IndexOf(wantedCurrent);
                int column = FirstVisibleColumn();
                if (index >= 0 && column >= 0 && index < grid.Rows.Count)
                {
                    grid.CurrentCell = grid.Rows[index].Cells[column];
                    grid.Rows[index].Selected = true;
                }
                else
                {
                    grid.CurrentCell = null;
                    grid.ClearSelection();
                }
            }
            finally
            {
                rebuilding = was;
            }
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                {
                    return column.Index;
                }
            }
            return -1;
        }

        private GridViewDataColumn ColumnAt(int index)
        {
            return index >= 0 && index < template.Columns.Count ? template.Columns[index] : null;
        }

        private void OnGridSelectionChanged()
        {
            if (rebuilding)
            {
                return;
            }
            GridViewRowInfo current = CurrentRow;
            if (current != null && wantedCurrent == null && !userActed && grid.IsHandleCreated)
            {
                // The inner grid makes a row current by itself when it is shown or entered; with
                // no row wanted and no click or key from the user, that is undone.
                grid.BeginInvoke((Action)(() =>
                {
                    if (wantedCurrent == null && !userActed)
                    {
                        SelectWanted();
                        NotifySelection();
                    }
                }));
                return;
            }
            if (current != null)
            {
                wantedCurrent = current;
            }
            NotifySelection(true);
        }

        private void NotifySelection(bool force = false)
        {
            if (rebuilding)
            {
                return;
            }
            GridViewRowInfo current = CurrentRow;
            if (current != lastCurrent)
            {
                lastCurrent = current;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
            else if (force)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>A header click sorts by that column: ascending, then descending, then (when the
        /// column allows natural order) unsorted.</summary>
        private void SortByHeader(int columnIndex)
        {
            GridViewDataColumn column = ColumnAt(columnIndex);
            if (column == null)
            {
                return;
            }
            SortDescriptor current = template.SortDescriptors.FirstOrDefault(d => d.PropertyName == column.Name);
            ListSortDirection? next = ListSortDirection.Ascending;
            if (current != null && template.SortDescriptors.Count == 1)
            {
                next = current.Direction == ListSortDirection.Ascending ? ListSortDirection.Descending
                     : column.AllowNaturalSort ? (ListSortDirection?)null : ListSortDirection.Ascending;
            }
            template.BeginInit();
            template.SortDescriptors.Clear();
            if (next.HasValue)
            {
                template.SortDescriptors.Add(new SortDescriptor(column.Name, next.Value));
            }
            foreach (GridViewDataColumn c in template.Columns)
            {
                c.SortOrder = c != column || !next.HasValue ? RadSortOrder.None
                            : next.Value == ListSortDirection.Ascending ? RadSortOrder.Ascending : RadSortOrder.Descending;
            }
            template.EndInit();
            if (columnIndex < grid.Columns.Count)
            {
                grid.Columns[columnIndex].HeaderCell.SortGlyphDirection = !next.HasValue ? SortOrder.None
                    : next.Value == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            }
        }

        internal void ApplyRowHeight()
        {
            grid.RowTemplate.Height = tableElement.RowHeight;
            if (!AutoSizeRows)
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    row.Height = tableElement.RowHeight;
                }
            }
        }

        internal void InvalidateView() { grid.Invalidate(); }

        internal void ScrollToRow(int index)
        {
            if (index >= 0 && index < grid.Rows.Count)
            {
                grid.FirstDisplayedScrollingRowIndex = index;
            }
        }

        /// <summary>The inner grid; it paints the table text while no rows show.</summary>
        private sealed class ViewGrid : DataGridView
        {
            private readonly RadGridView owner;

            public ViewGrid(RadGridView owner) { this.owner = owner; }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                owner.userActed = true;
                base.OnMouseDown(e);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                owner.userActed = true;
                base.OnKeyDown(e);
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                owner.userActed = true;
                return base.ProcessDialogKey(keyData);
            }

            protected override void OnHandleCreated(EventArgs e)
            {
                base.OnHandleCreated(e);
                owner.SelectWanted();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                string text = owner.tableElement.Text;
                if (Rows.Count == 0 && !string.IsNullOrEmpty(text))
                {
                    TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, SystemColors.GrayText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
