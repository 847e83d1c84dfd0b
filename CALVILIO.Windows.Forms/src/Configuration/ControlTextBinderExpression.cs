/*
 * Options for a text binder that PropertyBinderExpression has already registered with the screen
 * binder; FormatWith and CoerceWith overwrite the binder's Format and Coerce, so the last call
 * wins, and And returns to the binder configuration.
 */
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class ControlTextBinderExpression<T> : ScreenBinderTerminationExpression<T>
	{
		private readonly ControlTextBinder<T> textBoxBinder;

		internal ControlTextBinderExpression(ControlTextBinder<T> textBoxBinder, ScreenBinderConfigurationExpression<T> parentExpression) : base(parentExpression)
		{
			this.textBoxBinder = textBoxBinder;
		}

		public ControlTextBinderExpression<T> FormatWith(FormatFunction function)
		{
			textBoxBinder.Format = function;
			return this;
		}

		public ControlTextBinderExpression<T> CoerceWith(CoerceFunction function)
		{
			textBoxBinder.Coerce = function;
			return this;
		}
	}
}
