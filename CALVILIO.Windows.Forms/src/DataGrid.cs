/*
 * WinForms DataGrid bound to a list of T, with a single table style, created in the constructor,
 * that holds every column style. FillWith binds a list, sizes the columns when auto sizing is on,
 * and restores or sets the current row. Header clicks sort a copy of the list by the clicked
 * column's property, alternating direction per property. Selection follows the current cell,
 * covering whole rows in Row mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms
{
    public enum SelectionMode
    {
        Row,
        SingleCell
    }
    public class DataGrid<T> : System.Windows.Forms.DataGrid where T : class
    {
        /// <summary>
        /// Last direction used for each sorted property, so the next header click on the same
        /// column reverses it.
        /// </summary>
        private readonly Dictionary<string, SortOrder> sortOrders;
        private readonly DataGridTableStyle tableStyle;
        private bool autoSizeColumns;
        private bool keepSelectedItemAfterRefresh;
        private SelectionMode selectionMode;
    
        public DataGrid()
        {
            tableStyle = new DataGridTableStyle();
            TableStyles.Add(tableStyle);
            RowHeadersVisible = false;
            autoSizeColumns = true;
            selectionMode = SelectionMode.Row;
            sortOrders = new Dictionary<string, SortOrder>();
            AllowSort = true;
        }
    
        public bool AllowSort { get; set; }
    
        public bool KeepSelectedItemAfterRefresh
        {
            get { return keepSelectedItemAfterRefresh; }
            set { keepSelectedItemAfterRefresh = value; }
        }
    
        public bool AutoSizeColumns
        {
            get { return autoSizeColumns; }
            set { autoSizeColumns = value; }
        }
    
        public SelectionMode SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; }
        }
    
        public T SelectedItem
        {
            get
            {
                // Null when the data source isn't an IList<T> or is empty; otherwise the item at
                // the current cell's row.
                var items = DataSource as IList<T>;
                if (items == null || items.Count == 0)
                    return default(T);
    
                return items[CurrentCell.RowNumber];
            }
        }
    
        public event Action ItemActivated = () => { };
    
        public void AddColumnStyle(DataGridColumnStyle columnStyle)
        {
            tableStyle.GridColumnStyles.Add(columnStyle);
        }
    
        public void FillWith(IList<T> dataSource)
        {
            // A DataGrid applies a table style only when its MappingName matches the bound list's
            // type name, so it is set before binding.
            tableStyle.MappingName = dataSource.GetType().UnderlyingSystemType.Name;
            if (autoSizeColumns)
                ConfigureColumnWidth(dataSource);
            // Read before DataSource changes, so it still refers to the item selected in the
            // previous list.
            T selectedItem = SelectedItem;
            DataSource = dataSource;
            Update();
            if (dataSource.Count == 0)
                return;
            
            int row = 0;
            if (keepSelectedItemAfterRefresh)
            {
                // Example: if the old selection sits at index 5 of the new list, row 5 becomes
                // current; if IndexOf gives -1, row 0 is used.
                int selectedIndex = dataSource.IndexOf(selectedItem);
                if (selectedIndex != -1)
                    row = selectedIndex;
            }
            CurrentCell = new DataGridCell(row, 0);
            if (selectionMode == SelectionMode.Row)
                Select(row);
        }
        
        /// <summary>
        /// Splits the control width evenly across the columns, giving any remainder to the last
        /// one.
        /// </summary>
        private void ConfigureColumnWidth(ICollection<T> dataSource)
        {
            if (tableStyle.GridColumnStyles.Count == 0)
                return;
            // Row height estimated from the font plus padding; multiplied by the row count, it
            // decides whether a vertical scroll bar will appear.
            var rowHeight = CreateGraphics().MeasureString(" ", Font).Height + 4;
            var allRowsHeight = (int)((rowHeight + 1) * dataSource.Count);
            bool verticalScrollBarVisible = allRowsHeight > Height;
            // Subtracts the scroll bar width, or 2 without one, and 2 pixels per gap between
            // columns. Example: width 301, 3 columns, no scroll bar: 301 - (2 + 4) = 295, so the
            // first two columns get 98 each and the last gets 295 - 196 = 99.
            int totalColumnWidth = Size.Width - ((verticalScrollBarVisible ? VerticalScrollBarWidth : 2) + 2 * (tableStyle.GridColumnStyles.Count - 1));
            int pieceForOneColumn = totalColumnWidth / tableStyle.GridColumnStyles.Count;

            for (int i = 0; i < tableStyle.GridColumnStyles.Count - 1; i++)
                tableStyle.GridColumnStyles[i].Width = pieceForOneColumn;

            tableStyle.GridColumnStyles[tableStyle.GridColumnStyles.Count - 1].Width =
                totalColumnWidth - pieceForOneColumn * (tableStyle.GridColumnStyles.Count - 1);
        }
    
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A header click sorts by the clicked column's MappingName when sorting is allowed. A
            // cell click moves the current cell before the base handler runs.
            HitTestInfo hitTestInfo = HitTest(e.X, e.Y);
            if (hitTestInfo.Type == HitTestType.ColumnHeader)
            {
                if (AllowSort)
                {
                    var columnName = tableStyle.GridColumnStyles[hitTestInfo.Column].MappingName;
                    SortByProperty(columnName, CalculateSortOrder(columnName));
                }
            }
            else if (hitTestInfo.Type == HitTestType.Cell)
            {
                CurrentCell = new DataGridCell(hitTestInfo.Row, hitTestInfo.Column);
            }
            base.OnMouseDown(e);
        }
    
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            // Clears every row's selection on each cell change, then selects the new current row
            // in Row mode. When the data source isn't an IList<T>, nothing is cleared or selected.
            if (UnSelectAll() && selectionMode == SelectionMode.Row)
            {
                Select(CurrentCell.RowNumber);
            }
            base.OnCurrentCellChanged(e);
        }
    
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Compares KeyCode, which ignores modifier keys.
            if (e.KeyCode == Keys.Enter)
                ItemActivated();
            base.OnKeyDown(e);
        }
    
        protected override void OnDoubleClick(EventArgs e)
        {
            if (SelectedItem != null)
                ItemActivated();
            base.OnDoubleClick(e);
        }
    
        /// <summary>
        /// Returns false without doing anything when the data source isn't an IList&lt;T&gt;;
        /// otherwise it unselects each row index.
        /// </summary>
        private bool UnSelectAll()
        {
            var items = DataSource as IList<T>;
            if (items == null)
                return false;
    
            for (int row = 0; row < items.Count; row++)
                UnSelect(row);
    
            return true;
        }
    
        public void SortByProperty(string propertyName, SortOrder sortOrder)
        {
            var dataSource = DataSource as IList<T>;
            if (dataSource == null)
                return;
    
            // Sorts a copy, so the list passed to FillWith keeps its order; List.Sort is unstable,
            // so rows with equal keys may change order.
            dataSource = new List<T>(dataSource);
            (dataSource as List<T>).Sort(new PropertyComparer<T>(propertyName, sortOrder));
    
            // The new List<T> becomes the data source, so MappingName is reset to its type name to
            // keep the column styles applied.
            tableStyle.MappingName = dataSource.GetType().UnderlyingSystemType.Name;
            DataSource = dataSource;
    
            Update();
            if (dataSource.Count > 0)
            {
                CurrentCell = new DataGridCell(0, 0);
                if (selectionMode == SelectionMode.Row)
                    Select(0);
            }
        }
    
        private SortOrder CalculateSortOrder(string propertyName)
        {
            // Example: the first click on a column gives Ascending, the second Descending, and the
            // third Ascending again; each property keeps its own state.
            if (sortOrders.ContainsKey(propertyName))
                sortOrders[propertyName] = sortOrders[propertyName] == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else
                sortOrders[propertyName] = SortOrder.Ascending;
    
            return sortOrders[propertyName];
        }
    
        private static int VerticalScrollBarWidth
        {
            get { return SystemInformation.VerticalScrollBarWidth; }
        }
    }
    
    public delegate void CheckStyleCellEventHandler<T>(object sender, DataGridStyleEventArgs<T> e) where T : class;
    
    public class DataGridStyleEventArgs<T> : EventArgs where T : class
    {
        private readonly DataGrid<T> dataGrid;
        private int row;
        public DataGridStyleEventArgs(DataGrid<T> dataGrid, int row, int column)
        {
            this.row = row;
            this.dataGrid = dataGrid;
            this.Column = column;
        }
        public int Row
        {
            get { return row; }
            set { row = value; }
        }
    
        public int Column { get; set; }
    
        public System.Windows.Forms.DataGrid DataGrid
        {
            get { return dataGrid; }
        }
    
        public T SelectedValue
        {
            get 
            {
                // Indexes a copy of the bound IList<T> by Row, giving the item of the row being
                // painted rather than the grid's current selection.
                return new List<T>(dataGrid.DataSource as IList<T>)[row];
            }
        }
    }

    public class DataGridTextBoxStyleColumn<T> : DataGridTextBoxColumn where T : class
    {
        /// <summary>
        /// Zero-based position of this column in the table style, compared with the current cell's
        /// column when painting.
        /// </summary>
        private readonly int column;
        private readonly DataGrid<T> dataGrid;
        private Color backgroundColor;
        public DataGridTextBoxStyleColumn(DataGrid<T> dataGrid, int column)
        {
            this.dataGrid = dataGrid;
            this.column = column;
        }
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }
        public event CheckStyleCellEventHandler<T> ApplyColumnStyle;
    
        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source,
            int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            // Without handlers, the default brushes are used. Otherwise the handlers run first so
            // they can set BackgroundColor, and the cell in the current row and this column gets
            // the system highlight colour instead.
            if (ApplyColumnStyle != null)
            {
                var eventArgs = new DataGridStyleEventArgs<T>(dataGrid, RowNum, column);
                ApplyColumnStyle(this, eventArgs);
                BackBrush = new SolidBrush(backgroundColor);
                DataGridCell currentCell = dataGrid.CurrentCell;
                if (currentCell.RowNumber == RowNum)
                    if (dataGrid.CurrentCell.ColumnNumber == column)
                        BackBrush = new SolidBrush(SystemColors.Highlight);
            }
            base.Paint(g, Bounds, Source, RowNum, BackBrush, ForeBrush, AlignToRight);
        }
    }
}
