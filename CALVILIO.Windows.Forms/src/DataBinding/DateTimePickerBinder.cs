/*
 * Binds a DateTimePicker to a date property, using the picker's Checked state to stand for a null
 * value. Binding unchecks the picker for null, and otherwise sets Value and checks it; UpdateModel
 * and GetControlValue both read the picker back as null when it is unchecked and as its Value when
 * it is checked.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class DateTimePickerBinder<T> : BasicControlBinder<DateTimePicker, T>
    {
        public DateTimePickerBinder(DateTimePicker control, string propertyName, IErrorProvider errorProvider)
            : base(control, propertyName, errorProvider) {}

        public override void OnBindTo()
        {
            object value = PropertyNavigator.GetValue(Model);
            // For a null value the picker's Value is left as it was; only Checked is cleared.
            if (value == null)
            {
                Control.Checked = false;
                return;
            }

            Control.Value = System.Convert.ToDateTime(value);
            Control.Checked = true;
        }

        public override bool UpdateModel()
        {
            if (!PropertyNavigator.CanWrite)
            {
                return true;
            }
            
            // The cast to DateTime? gives both branches one type, so an unchecked picker writes
            // null to the model.
            PropertyNavigator.SetValue(Model, Control.Checked ? Control.Value : (System.DateTime?) null);
            return true;
        }

        /// <summary>
        /// Must match what UpdateModel writes, so that IsDirty sees an unchecked picker over a null
        /// original as unchanged.
        /// </summary>
        protected override object GetControlValue()
        {
            return Control.Checked ? Control.Value : (System.DateTime?) null;
        }
    }
}
