/*
 * Fluent configuration for a DataGridView<T>: it adds columns, subscribes row-style, activation
 * and selection handlers, and sets the grid's keep and allow flags, each call changing the grid at
 * once. Adding a column leads to DataGridViewColumnBoundExpression and then the format expression.
 * Event steps lead to a termination expression, and both paths return here through And.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridViewConfigurationExpression<T> where T : class
	{
		private readonly DataGridView<T> dataGridView;
		
		public DataGridViewConfigurationExpression(DataGridView<T> dataGridView)
		{
			this.dataGridView = dataGridView;
		}

		public DataGridViewItemActivatedExpression<T> OnItemActivated
		{
			// Each read builds a new expression tied to this grid and this configuration object.
			get { return new DataGridViewItemActivatedExpression<T>(dataGridView, this); }
		}

		public DataGridViewSelectedItemChangedExpression<T> OnSelectedItemChanged
		{
			get { return new DataGridViewSelectedItemChangedExpression<T>(dataGridView, this); }
		}

		public DataGridViewConfigurationExpression<T> And
		{
			get { return this; }
		}

		public DataGridViewConfigurationExpression<T> ApplyRowStyleWith(Action<T, DataGridViewCellStyle> styleDelegate)
		{
			// Uses +=, so each call adds one more style delegate instead of replacing an earlier
			// one.
			dataGridView.ApplyRowStyle += styleDelegate;
			return this;
		}

		public DataGridViewColumnBoundExpression<T> AddColumn(string headerText)
		{
			return new DataGridViewColumnBoundExpression<T>(CreateColumn(headerText), this);
		}

        public DataGridViewColumnBoundExpression<T> AddColumn(Func<DataGridViewColumn, string> headerTextProvider)
        {
            // The header starts empty, and the provider is registered with the grid together with
            // the column.
            DataGridViewColumn column = CreateColumn(string.Empty);
            dataGridView.AddColumnHeaderTextProvider(column, headerTextProvider);
            return new DataGridViewColumnBoundExpression<T>(column, this);
        }

		/// <summary>
		/// Se guardara el registro seleccionado en el refresh al actualizar el grid
		/// </summary>
		public DataGridViewConfigurationExpression<T> KeepSelectedItemAfterRefresh()
		{
			dataGridView.KeepSelectedItemAfterRefresh = true;
			return this;
		}

		/// <summary>
		/// Guarda el orden de las columnas
		/// </summary>
		public DataGridViewConfigurationExpression<T> KeepSortOrderAfterRefresh()
		{
			dataGridView.KeepSortOrderAfterRefresh = true;
			return this;
		}

		/// <summary>
		/// Guarda el scroll y lo deja en el mismo punto tras un refresh
		/// </summary>
		public DataGridViewConfigurationExpression<T> KeepScrollAfterRefresh()
		{
			dataGridView.KeepScrollAfterRefresh = true;
			return this;
		}

		public DataGridViewConfigurationExpression<T> KeepFilterAfterRefresh()
		{
			dataGridView.KeepFilterAfterRefresh = true;
			return this;
		}

		public DataGridViewConfigurationExpression<T> AllowFilter()
		{
			dataGridView.AllowFilter = true;
			return this;
		}

		public DataGridViewConfigurationExpression<T> AllowMultipleSelection()
		{
			dataGridView.MultiSelect = true;
			return this;
		}

		public DataGridViewConfigurationExpression<T> SetSelectionMode(DataGridViewSelectionMode mode)
		{
			dataGridView.SelectionMode = mode;
			return this;
		}

		private DataGridViewColumn CreateColumn(string headerText)
		{
            // The column name is the current column count followed by the header, e.g. two
            // existing columns and header "Total" give "2Total", so the same header added twice
            // gets two different names.
            string columnName = dataGridView.Columns.Count.ToString() + headerText;
			int index = dataGridView.Columns.Add(columnName, headerText);
			DataGridViewColumn column = dataGridView.Columns[index];
			// Columns are read-only, and Programmatic sort mode means a header click does not sort
			// by itself; sorting has to come from code.
			column.ReadOnly = true;
			column.SortMode = DataGridViewColumnSortMode.Programmatic;
			return column;
		}
	}
}
