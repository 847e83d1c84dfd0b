/*
 * Binds one radio button to a model property by one value, BoundValue: the button is checked when
 * the property equals that value, and writes that value back when it is checked.
 */
using System.Windows.Forms;
using CALVILIO.Common.Validation;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class RadioButtonBinder<T> : BasicControlBinder<RadioButton, T>
    {
        /// <summary>
        /// Set this before binding, since OnBindTo compares the property against it.
        /// </summary>
        private object boundValue;

        public RadioButtonBinder(RadioButton control, string propertyName, IErrorProvider errorProvider)
            : base(control, propertyName, errorProvider)
        {
        }

        public object BoundValue
        {
            get { return boundValue; }
            set { boundValue = value; }
        }

        public override void OnBindTo()
        {
            var modelValue = PropertyNavigator.GetValue(Model);
            // A null model value matches only a null BoundValue.
            Control.Checked = object.Equals(modelValue, boundValue);
        }

        public override bool UpdateModel()
        {
            // An unchecked button leaves the model alone, so in a group only the checked button
            // writes.
            if (Control.Checked && PropertyNavigator.CanWrite)
            {
                PropertyNavigator.SetValue(Model, boundValue);
            }

            return true;
        }

        protected override object GetControlValue()
        {
            return Control.Checked;
        }
    }
}
