/*
 * Entry point of the fluent grid setup, wrapping one DataGrid<T>. Option methods set grid state
 * directly and return this same object. Event, key and column methods return step objects that
 * keep a reference back to it, so their And or Do leads back here. AddColumn appends a text column
 * to the grid's table style and returns its column step.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridConfigurationExpression<T> where T : class
	{
		private readonly DataGrid<T> dataGrid;
		
		public DataGridConfigurationExpression(DataGrid<T> dataGridView)
		{
			dataGrid = dataGridView;
		}
		
		public DataGridItemActivatedExpression<T> OnItemActivated 
		{
			get { return new DataGridItemActivatedExpression<T>(dataGrid, this); }
		}
		
		public DataGridCurrentCellChangedExpression<T> OnCurrentCellChanged 
		{
			get { return new DataGridCurrentCellChangedExpression<T>(dataGrid, this); }
		}

        public DataGridConfigurationExpression<T> And
        {
            get { return this; }
        }
        
		public DataGridColumnBoundExpression<T> AddColumn(string columnName)
		{
			// The current column count becomes the new column's zero-based index, which the
			// column's Paint compares with the current cell to decide on highlighting.
			// TableStyles[0] is the table style the grid constructor adds.
			var columnStyle = new DataGridTextBoxStyleColumn<T>(dataGrid, dataGrid.TableStyles[0].GridColumnStyles.Count)
			                  {
			                  	HeaderText = columnName
			                  };
			
			dataGrid.AddColumnStyle(columnStyle);
			
			return new DataGridColumnBoundExpression<T>(dataGrid, columnStyle, this);
		}
		
		public DataGridConfigurationExpression<T> KeepSelectedItemAfterRefresh()
		{
			dataGrid.KeepSelectedItemAfterRefresh = true;
			
			return this;
		}
		
		public DataGridConfigurationExpression<T> WithSelectionMode(SelectionMode mode)
		{
			dataGrid.SelectionMode = mode;
			
			return this;
		}
		
		public DataGridConfigurationExpression<T> ShowRowHeader()
		{
            dataGrid.RowHeadersVisible = true;

            return this;
		}

        public DataGridKeyDownExpression<T> KeyDown(Keys key)
        {
            return new DataGridKeyDownExpression<T>(dataGrid, key, this);
        }
	}
}
