/*
 * Ends an event step of grid configuration; its only member, And, returns the grid configuration
 * the chain came from.
 */
namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridViewTerminationExpression<T> where T : class
	{
		private readonly DataGridViewConfigurationExpression<T> parentExpression;

		public DataGridViewTerminationExpression(DataGridViewConfigurationExpression<T> parentExpression)
		{
			this.parentExpression = parentExpression;
		}

		public DataGridViewConfigurationExpression<T> And
		{
			get { return parentExpression; }
		}
	}
}
