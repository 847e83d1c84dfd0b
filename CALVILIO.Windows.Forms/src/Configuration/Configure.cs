/*
 * Entry points for fluent configuration: each method wraps its argument in the matching expression
 * object, chosen by the argument's static type, a screen binder, a typed grid, or nothing for the
 * stateless screen expression.
 */
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Configuration
{
	public static class Configure
	{
		public static ScreenBinderConfigurationExpression<T> The<T>(IScreenBinder<T> screenBinder)
		{
			return new ScreenBinderConfigurationExpression<T>(screenBinder);
		}

		public static DataGridViewConfigurationExpression<T> The<T>(DataGridView<T> dataGridView) where T : class
		{
			return new DataGridViewConfigurationExpression<T>(dataGridView);
		}

		public static ScreenConfigurationExpression TheScreen()
		{
			return new ScreenConfigurationExpression();
		}
	}
}
