/*
 * Gives a label binder that is already registered a format function; repeated FormatWith calls
 * overwrite Format, and And returns to the binder configuration.
 */
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class LabelBinderExpression<T> : ScreenBinderTerminationExpression<T>
	{
		private readonly LabelBinder<T> labelBinder;

		public LabelBinderExpression(LabelBinder<T> labelBinder, ScreenBinderConfigurationExpression<T> parentExpression) : base(parentExpression)
		{
			this.labelBinder = labelBinder;
		}

		public LabelBinderExpression<T> FormatWith(FormatFunction function)
		{
			labelBinder.Format = function;
			return this;
		}
	}
}
