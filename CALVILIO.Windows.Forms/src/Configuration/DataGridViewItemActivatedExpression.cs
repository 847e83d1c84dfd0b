/*
 * Attaches a parameterless action to the grid's ItemActivated event and returns a termination
 * expression whose And leads back to the grid configuration; each Do call adds another subscriber.
 */
using System;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridViewItemActivatedExpression<T> where T : class
	{
		private readonly DataGridView<T> dataGridView;
		private readonly DataGridViewConfigurationExpression<T> parentExpression;

		public DataGridViewItemActivatedExpression(DataGridView<T> dataGridView, DataGridViewConfigurationExpression<T> parentExpression)
		{
			this.dataGridView = dataGridView;
			this.parentExpression = parentExpression;
		}

		public DataGridViewTerminationExpression<T> Do(Action action)
		{
			dataGridView.ItemActivated += action;
			return new DataGridViewTerminationExpression<T>(parentExpression);
		}
	}
}
