/*
 * Options for a list-control binder already registered with the screen binder: the source of
 * options, the property shown for each option, a value format, and whether null is offered. Each
 * call forwards to the binder and returns this.
 */
using System.Collections.Generic;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class ListBinderExpression<T> : ScreenBinderTerminationExpression<T>
	{
		private readonly ListControlBinder<T> binder;

		internal ListBinderExpression(ListControlBinder<T> binder, ScreenBinderConfigurationExpression<T> parentExpression) : base(parentExpression)
		{
			this.binder = binder;
		}

		public ListBinderExpression<T> FillWith<U>(IEnumerable<U> dataSource)
		{
			binder.FillWith(dataSource);
			return this;
		}

		public ListBinderExpression<T> Display(string optionProperty)
		{
			binder.ShowOptionProperty(optionProperty);
			return this;
		}

		public ListBinderExpression<T> FormatWith(FormatFunction function)
		{
			binder.FormatValueWith(function);
			return this;
		}

		public ListBinderExpression<T> AllowNullValueWithText(string nullValueText)
		{
			// Both settings are made together, so enabling null values always gives null its
			// display text in the same step.
			binder.AllowNullValue = true;
			binder.NullValueText = nullValueText;
			return this;
		}
	}
}
