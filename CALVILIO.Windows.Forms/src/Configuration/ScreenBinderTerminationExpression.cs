/*
 * Base of the per-binder option expressions; it keeps only the binder configuration so that And
 * can return to it and bind another property.
 */
namespace CALVILIO.Windows.Forms.Configuration
{
	public class ScreenBinderTerminationExpression<T>
	{
		private readonly ScreenBinderConfigurationExpression<T> parentExpression;

		public ScreenBinderTerminationExpression(ScreenBinderConfigurationExpression<T> parentExpression)
		{
			this.parentExpression = parentExpression;
		}

		public ScreenBinderConfigurationExpression<T> And
		{
			get { return parentExpression; }
		}
	}
}
