/*
 * Event step for item activation: Do adds the action to ItemActivated, which is raised on Enter or
 * on a double-click with a selected item, then offers And.
 */
using System;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridItemActivatedExpression<T> where T : class
	{
		private readonly DataGrid<T> dataGrid;
		private readonly DataGridConfigurationExpression<T> parentExpression;
		
		public DataGridItemActivatedExpression(DataGrid<T> dataGridView, DataGridConfigurationExpression<T> parentExpression)
		{
			dataGrid = dataGridView;
			this.parentExpression = parentExpression;
		}
		
		public DataGridTerminationExpression<T> Do(Action action)
		{
			dataGrid.ItemActivated += action;
			
			return new DataGridTerminationExpression<T>(parentExpression);
		}
	}
}
