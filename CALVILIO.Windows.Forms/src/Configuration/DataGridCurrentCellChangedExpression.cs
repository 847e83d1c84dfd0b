/*
 * Event step for current-cell changes: Do subscribes the action to CurrentCellChanged and returns
 * a termination step whose And leads back to the grid configuration.
 */
using System;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridCurrentCellChangedExpression<T> where T : class
	{
		private readonly DataGrid<T> dataGrid;
		private readonly DataGridConfigurationExpression<T> parentExpression;
		
		public DataGridCurrentCellChangedExpression(DataGrid<T> dataGridView, DataGridConfigurationExpression<T> parentExpression)
		{
			dataGrid = dataGridView;
			this.parentExpression = parentExpression;
		}
		
		public DataGridTerminationExpression<T> Do(Action action)
		{
			// The lambda drops sender and event arguments.
			dataGrid.CurrentCellChanged += (x, y) => action();
			
			return new DataGridTerminationExpression<T>(parentExpression);
		}
	}
}
