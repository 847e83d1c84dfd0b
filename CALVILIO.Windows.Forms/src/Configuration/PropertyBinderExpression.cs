/*
 * Second step in binding one model property: it holds the property path from BindProperty and,
 * once a target control is given, creates the matching binder with the screen binder's error
 * provider. The binder is registered at once through AddControlBinder, and the method returns an
 * expression for that binder's options. Because registration comes first, calls like FormatWith
 * change a binder the screen binder already holds. Overloads are chosen by the control's static
 * type, so a control typed only as Control has no To overload and goes through ToTextOf.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class PropertyBinderExpression<TModel>
	{
		private readonly ScreenBinderConfigurationExpression<TModel> parentExpression;
		private readonly string propertyName;
		private readonly IScreenBinder<TModel> screenBinder;

		public PropertyBinderExpression(string propertyName, IScreenBinder<TModel> screenBinder, ScreenBinderConfigurationExpression<TModel> parentExpression)
		{
			this.propertyName = propertyName;
			this.screenBinder = screenBinder;
			this.parentExpression = parentExpression;
		}

		public ControlTextBinderExpression<TModel> ToTextOf(Control control)
		{
			ControlTextBinder<TModel> binder = new ControlTextBinder<TModel>(control, propertyName, screenBinder.GetErrorProvider());
			screenBinder.AddControlBinder(binder);
			return new ControlTextBinderExpression<TModel>(binder, parentExpression);
		}

		public ControlTextBinderExpression<TModel> To(TextBoxBase textBox)
		{
			// TextBox controls get the same text binder as any other control; this overload only
			// shortens the call.
			return ToTextOf(textBox);
		}

		public DateTimePickerBinderExpression<TModel> To(DateTimePicker dtPicker)
		{
			DateTimePickerBinder<TModel> binder = new DateTimePickerBinder<TModel>(dtPicker, propertyName, screenBinder.GetErrorProvider());
			screenBinder.AddControlBinder(binder);
			return new DateTimePickerBinderExpression<TModel>(binder, parentExpression);
		}

		public ScreenBinderTerminationExpression<TModel> To(CheckBox checkBox)
		{
			CheckBoxBinder<TModel> binder = new CheckBoxBinder<TModel>(checkBox, propertyName, screenBinder.GetErrorProvider());
			screenBinder.AddControlBinder(binder);
			// The checkbox binder has no extra options, so only the plain termination expression
			// is returned.
			return new ScreenBinderTerminationExpression<TModel>(parentExpression);
		}

		public LabelBinderExpression<TModel> To(Label label)
		{
			LabelBinder<TModel> binder = new LabelBinder<TModel>(label, propertyName, screenBinder.GetErrorProvider());
			screenBinder.AddControlBinder(binder);
			return new LabelBinderExpression<TModel>(binder, parentExpression);
		}

		public ListBinderExpression<TModel> To(ListControl listControl)
		{
			// The check compares the exact runtime type, so only a CheckedListBox itself is
			// refused, and it is refused before any binder is created or registered.
			if (listControl.GetType() == typeof(CheckedListBox))
			{
				throw new NotSupportedException("No se puede utilizar el configurador para añadir CheckedListBoxBinder. Cree el CheckedListBoxBinder manualmente y añádalo a los controles de ScreenBinder");
			}

			ListControlBinder<TModel> binder = new ListControlBinder<TModel>(listControl, propertyName, screenBinder.GetErrorProvider());
			screenBinder.AddControlBinder(binder);
			return new ListBinderExpression<TModel>(binder, parentExpression);
		}

		public RadioButtonGroupBinderExpression<TModel> ToRadioButtons()
		{
			// No control is passed here; buttons join the group later through
			// RadioButtonGroupBinderExpression.RadioButton.
			RadioButtonGroupBinder<TModel> binder = new RadioButtonGroupBinder<TModel>(propertyName, screenBinder.GetErrorProvider());
			screenBinder.AddControlBinder(binder);
			return new RadioButtonGroupBinderExpression<TModel>(binder, parentExpression);
		}
	}
}
