/*
 * Options for a DateTimePicker binder already registered with the screen binder; each method
 * writes straight onto the binder's Control and returns this, and And leads back to the binder
 * configuration.
 */
using System.Windows.Forms;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class DateTimePickerBinderExpression<T> : ScreenBinderTerminationExpression<T>
	{
		private readonly DateTimePickerBinder<T> binder;

		internal DateTimePickerBinderExpression(DateTimePickerBinder<T> binder, ScreenBinderConfigurationExpression<T> parentExpression) : base(parentExpression)
		{
			this.binder = binder;
		}

		public DateTimePickerBinderExpression<T> UseCustomFormat(string format)
		{
			// Format is set to Custom first because a DateTimePicker applies CustomFormat only
			// while Format is Custom.
			this.binder.Control.Format = DateTimePickerFormat.Custom;
			this.binder.Control.CustomFormat = format;
			return this;
		}

		public DateTimePickerBinderExpression<T> ShowCheckBox()
		{
			binder.Control.ShowCheckBox = true;
			return this;
		}

		public DateTimePickerBinderExpression<T> ShowUpDownBox()
		{
			binder.Control.ShowUpDown = true;
			return this;
		}
	}
}
