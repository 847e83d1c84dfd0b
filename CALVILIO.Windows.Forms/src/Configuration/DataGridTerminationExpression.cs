/*
 * Final step after an event handler is attached; it exposes only And, which returns the shared
 * grid configuration.
 */
namespace CALVILIO.Windows.Forms.Configuration
{
	public class DataGridTerminationExpression<T> where T : class 
	{
		private readonly DataGridConfigurationExpression<T> parentExpression;
		
		public DataGridTerminationExpression(DataGridConfigurationExpression<T> parentExpression)
		{
			this.parentExpression = parentExpression;
		}
		
		public DataGridConfigurationExpression<T> And
		{
			get { return parentExpression; }
		}
	}
}
