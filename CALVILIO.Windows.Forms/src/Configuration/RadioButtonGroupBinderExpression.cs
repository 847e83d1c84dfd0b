/*
 * Registers radio buttons with a group binder and gives each one the value it stands for. Is
 * applies to the button from the most recent RadioButton call, so calls go in pairs as
 * RadioButton(a).Is(x).RadioButton(b).Is(y).
 */
using System.Windows.Forms;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class RadioButtonGroupBinderExpression<T> : ScreenBinderTerminationExpression<T>
	{
		private readonly RadioButtonGroupBinder<T> binder;
		private RadioButtonBinder<T> lastRadioButtonBinder;

		internal RadioButtonGroupBinderExpression(RadioButtonGroupBinder<T> binder, ScreenBinderConfigurationExpression<T> parentExpression) : base(parentExpression)
		{
			this.binder = binder;
		}

		public RadioButtonGroupBinderExpression<T> RadioButton(RadioButton button)
		{
			lastRadioButtonBinder = binder.Register(button);
			return this;
		}

		public RadioButtonGroupBinderExpression<T> Is(object enumValue)
		{
			// Until the first RadioButton call, lastRadioButtonBinder is still null.
			lastRadioButtonBinder.BoundValue = enumValue;
			return this;
		}
	}
}
