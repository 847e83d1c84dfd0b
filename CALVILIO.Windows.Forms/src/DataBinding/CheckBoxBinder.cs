/*
 * Binds a CheckBox's Checked state to a model property, converting the stored value with
 * Convert.ToBoolean when binding and writing a bool back only when the property can be written.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class CheckBoxBinder<T> : BasicControlBinder<CheckBox, T>
    {
        public CheckBoxBinder(CheckBox control, string propertyName, IErrorProvider errorProvider)
            : base(control, propertyName, errorProvider) {}

        public override void OnBindTo()
        {
            var value = PropertyNavigator.GetValue(Model);
            Control.Checked = Convert.ToBoolean(value);
        }

        /// <summary>
        /// Always reports success; when the property is read-only the model is left unchanged.
        /// </summary>
        public override bool UpdateModel()
        {
            if (PropertyNavigator.CanWrite)
            {
                PropertyNavigator.SetValue(Model, Control.Checked);
            }

            return true;
        }

        /// <summary>
        /// Reporting Checked as a bool lets the base IsDirty compare it with the original model
        /// value.
        /// </summary>
        protected override object GetControlValue()
        {
            return Control.Checked;
        }
    }
}
