/*
 * Fluent front for an IScreenBinder<TModel>: each method either passes a setting straight to the
 * screen binder and returns this, or starts a PropertyBinderExpression. That expression shares the
 * same screen binder and can come back here through And. Only the screen binder is stored, so
 * every effect takes place at once.
 */
using System;
using System.Linq.Expressions;
using CALVILIO.Common.Validation;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class ScreenBinderConfigurationExpression<TModel> 
	{
		private readonly IScreenBinder<TModel> screenBinder;

		public ScreenBinderConfigurationExpression(IScreenBinder<TModel> screenBinder)
		{
			this.screenBinder = screenBinder;
		}

		public ScreenBinderConfigurationExpression<TModel> And
		{
			get { return this; }
		}

		public ScreenBinderConfigurationExpression<TModel> Add(IControlBinder<TModel> controlBinder)
		{
			screenBinder.AddControlBinder(controlBinder);
			return this;
		}

		public PropertyBinderExpression<TModel> BindProperty(Expression<Func<TModel, object>> expression)
		{
            // ToPropertyPath turns the lambda into a path string, so both BindProperty overloads
            // hand a string to PropertyBinderExpression.
            return new PropertyBinderExpression<TModel>(expression.ToPropertyPath<TModel>(), screenBinder, this);
		}

		public PropertyBinderExpression<TModel> BindProperty(string propertyName)
		{
			return new PropertyBinderExpression<TModel>(propertyName, screenBinder, this);
		}

		public ScreenBinderConfigurationExpression<TModel> ValidateWith(IValidator<TModel> validator)
		{
			screenBinder.SetValidator(validator);
			return this;
		}

		public ScreenBinderConfigurationExpression<TModel> UseAutoFocusOnError(bool autoFocusOnError)
		{
			screenBinder.SetAutoFocusOnError(autoFocusOnError);
			return this;
		}
	}
}
