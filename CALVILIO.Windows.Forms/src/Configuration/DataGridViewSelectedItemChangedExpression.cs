/*
 * Subscribes an Action<T> to the grid's SelectedItemChanged, so the handler takes a value of the
 * grid's model type, and returns a termination expression that leads back through And to the grid
 * configuration.
 */
using System;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridViewSelectedItemChangedExpression<T> where T : class
	{
		private readonly DataGridView<T> dataGridView;
		private readonly DataGridViewConfigurationExpression<T> parentExpression;

		public DataGridViewSelectedItemChangedExpression(DataGridView<T> dataGridView, DataGridViewConfigurationExpression<T> parentExpression)
		{
			this.dataGridView = dataGridView;
			this.parentExpression = parentExpression;
		}

		public DataGridViewTerminationExpression<T> Do(Action<T> action)
		{
			dataGridView.SelectedItemChanged += action;
			return new DataGridViewTerminationExpression<T>(parentExpression);
		}
	}
}
