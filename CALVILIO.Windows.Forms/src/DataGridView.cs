using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Specification;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using CALVILIO.Windows.Forms.DataGridViewFilter;

namespace CALVILIO.Windows.Forms
{
    /// <summary>
    /// Read-only grid of records of type T. Columns are added through Configure.The(grid) and
    /// bound by property path (nested paths such as "Customer.Name" work too); cells show the
    /// column's format function. The rows are a FilteredBindingList, so they can be sorted by a
    /// header click and filtered without losing the filled records.
    /// </summary>
    public class DataGridView<T> : System.Windows.Forms.DataGridView where T : class
    {
        private readonly Dictionary<DataGridViewColumn, DataGridViewFormatDelegate> columnFormats = new Dictionary<DataGridViewColumn, DataGridViewFormatDelegate>();
        private readonly Dictionary<DataGridViewColumn, Func<DataGridViewColumn, string>> headerTextProviders = new Dictionary<DataGridViewColumn, Func<DataGridViewColumn, string>>();
        private FilteredBindingList<T> items;
        private DataGridViewColumn sortColumn;
        private ListSortDirection sortDirection;
        private ISpecification<T> filter;
        private GridFilterControl<T> filterControl;
        private bool allowFilter;
        private bool filling;

        public DataGridView()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            AllowSort = true;
        }

        /// <summary>
        /// Raised by Enter or by a double click on a row.
        /// </summary>
        public event Action ItemActivated = () => { };

        /// <summary>
        /// Raised with the new selected record, or null when no row is selected.
        /// </summary>
        public event Action<T> SelectedItemChanged = x => { };

        /// <summary>
        /// Called for every painted cell with its record, so the handler can colour the row.
        /// </summary>
        public event Action<T, DataGridViewCellStyle> ApplyRowStyle;

        public bool AllowSort { get; set; }

        public bool KeepSelectedItemAfterRefresh { get; set; }

        public bool KeepSortOrderAfterRefresh { get; set; }

        public bool KeepScrollAfterRefresh { get; set; }

        public bool KeepFilterAfterRefresh { get; set; }

        /// <summary>
        /// Shows a filter panel above the grid, in the grid's parent.
        /// </summary>
        public bool AllowFilter
        {
            get { return allowFilter; }
            set
            {
                allowFilter = value;
                EnsureFilterControl();
            }
        }

        public T SelectedItem
        {
            get
            {
                var row = CurrentRow;
                return row == null || row.Index < 0 ? null : row.DataBoundItem as T;
            }
            set
            {
                int index = value == null || items == null ? -1 : items.IndexOf(value);
                if (index < 0)
                {
                    ClearSelection();
                    return;
                }
                var column = Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).OrderBy(x => x.DisplayIndex).FirstOrDefault();
                if (column != null)
                {
                    CurrentCell = Rows[index].Cells[column.Index];
                }
                Rows[index].Selected = true;
            }
        }

        /// <summary>
        /// Shows the records, keeping selection, sort, scroll and filter when the Keep options ask
        /// for it. The records are copied, so later changes to the caller's list are not shown.
        /// </summary>
        public void FillWith(IEnumerable<T> records)
        {
            T selectedItem = SelectedItem;
            int firstRow = FirstDisplayedScrollingRowIndex;

            filling = true;
            try
            {
                UpdateColumnHeaders();
                UpdateColumnTypes();
                items = new FilteredBindingList<T>(records.ToList());
                if (!KeepFilterAfterRefresh)
                {
                    filter = null;
                }
                if (!KeepSortOrderAfterRefresh && sortColumn != null)
                {
                    sortColumn.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
                    sortColumn = null;
                }
                ApplyFilterAndSort();
                DataSource = items;

                if (KeepSelectedItemAfterRefresh && selectedItem != null)
                {
                    SelectedItem = selectedItem;
                }
                if (KeepScrollAfterRefresh && firstRow >= 0 && RowCount > 0)
                {
                    FirstDisplayedScrollingRowIndex = Math.Min(firstRow, RowCount - 1);
                }
            }
            finally
            {
                filling = false;
            }
            SelectedItemChanged(SelectedItem);
        }

        public void DisableHeaderStyles()
        {
            EnableHeadersVisualStyles = false;
        }

        public void AddColumnFormat(DataGridViewColumn column, DataGridViewFormatDelegate format)
        {
            columnFormats[column] = format;
        }

        /// <summary>
        /// Without a format of its own a column shows the value's text, using the column's format
        /// string when it has one.
        /// </summary>
        public DataGridViewFormatDelegate GetColumnFormat(DataGridViewColumn column)
        {
            DataGridViewFormatDelegate format;
            if (columnFormats.TryGetValue(column, out format))
            {
                return format;
            }
            return value =>
            {
                if (value == null)
                {
                    return (column.DefaultCellStyle.NullValue ?? string.Empty).ToString();
                }
                var formattable = value as IFormattable;
                return formattable != null && !string.IsNullOrEmpty(column.DefaultCellStyle.Format)
                    ? formattable.ToString(column.DefaultCellStyle.Format, null)
                    : value.ToString();
            };
        }

        public void AddColumnHeaderTextProvider(DataGridViewColumn column, Func<DataGridViewColumn, string> headerTextProvider)
        {
            headerTextProviders[column] = headerTextProvider;
        }

        public Func<DataGridViewColumn, string> GetColumnHeaderTextProvider(DataGridViewColumn column)
        {
            Func<DataGridViewColumn, string> provider;
            return headerTextProviders.TryGetValue(column, out provider) ? provider : x => x.HeaderText;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Header texts are asked for late, so they come in the language in force when shown.
            UpdateColumnHeaders();
            base.OnHandleCreated(e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            EnsureFilterControl();
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && items != null && e.RowIndex < items.Count)
            {
                T item = items[e.RowIndex];
                var column = Columns[e.ColumnIndex];
                if (!string.IsNullOrEmpty(column.DataPropertyName) && column is DataGridViewTextBoxColumn)
                {
                    var value = PropertyNavigator.Create(typeof(T), column.DataPropertyName).GetValue(item);
                    e.Value = GetColumnFormat(column)(value);
                    e.FormattingApplied = true;
                }
                if (ApplyRowStyle != null)
                {
                    ApplyRowStyle(item, e.CellStyle);
                }
            }
            base.OnCellFormatting(e);
        }

        /// <summary>
        /// A click on a bound column's header sorts by it: ascending first, then flipping.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (!AllowSort || items == null || e.ColumnIndex < 0)
            {
                return;
            }
            var column = Columns[e.ColumnIndex];
            if (string.IsNullOrEmpty(column.DataPropertyName))
            {
                return;
            }

            sortDirection = column == sortColumn && sortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;
            if (sortColumn != null && sortColumn != column)
            {
                sortColumn.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
            }
            sortColumn = column;

            T selectedItem = SelectedItem;
            ApplySort();
            SelectedItem = selectedItem;
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            if (e.RowIndex >= 0 && SelectedItem != null)
            {
                ItemActivated();
            }
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Enter activates the record instead of moving to the next row.
            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
            {
                ItemActivated();
                return true;
            }
            return base.ProcessDataGridViewKey(e);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!filling)
            {
                SelectedItemChanged(SelectedItem);
            }
        }

        private void FilterBy(ISpecification<T> specification)
        {
            filter = specification;
            if (items == null)
            {
                return;
            }
            filling = true;
            try
            {
                ApplyFilterAndSort();
            }
            finally
            {
                filling = false;
            }
            SelectedItemChanged(SelectedItem);
        }

        private void ApplyFilterAndSort()
        {
            if (filter != null)
            {
                items.FilterBy(filter);
            }
            else
            {
                items.RemoveFilter();
            }
            // Filtering rebuilds the rows in their filled order, so the sort is applied again.
            ApplySort();
        }

        private void ApplySort()
        {
            if (sortColumn == null)
            {
                return;
            }
            items.Sort(sortColumn.DataPropertyName, sortDirection);
            sortColumn.HeaderCell.SortGlyphDirection = sortDirection == ListSortDirection.Ascending
                ? System.Windows.Forms.SortOrder.Ascending
                : System.Windows.Forms.SortOrder.Descending;
        }

        private void EnsureFilterControl()
        {
            if (!allowFilter || filterControl != null || Parent == null)
            {
                return;
            }
            filterControl = new GridFilterControl<T> { Dock = DockStyle.Top };
            filterControl.AttachTo(this);
            filterControl.ApplyFilter += () => FilterBy(filterControl.GetSpecification());
            filterControl.AllFiltersRemoved += () => FilterBy(null);
            Parent.Controls.Add(filterControl);
        }

        private void UpdateColumnHeaders()
        {
            foreach (var pair in headerTextProviders)
            {
                pair.Key.HeaderText = pair.Value(pair.Key);
            }
        }

        /// <summary>
        /// Gives each bound column the type of its property, which the filter panel reads to offer
        /// conditions and parse values.
        /// </summary>
        private void UpdateColumnTypes()
        {
            foreach (DataGridViewColumn column in Columns)
            {
                if (!string.IsNullOrEmpty(column.DataPropertyName))
                {
                    column.ValueType = PropertyNavigator.Create(typeof(T), column.DataPropertyName).PropertyType;
                }
            }
        }
    }
}
