/*
 * Binds a control's Text to a model property of any type, turning the property value into text
 * with a replaceable Format function and turning text back into a value with a replaceable Coerce
 * function. Dirty checks and model updates both coerce the current text and compare it with, or
 * write it to, the model. A coercion failure counts as dirty, and during an update it shows an
 * invalid-format error on the control.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class ControlTextBinder<TModel> : BasicControlBinder<Control, TModel>
    {
        public ControlTextBinder(Control control, string propertyName, IErrorProvider errorProvider)
            : base(control, propertyName, errorProvider)
        {
            // Defaults that callers may replace through the public properties, for example to
            // format or parse values in another way.
            Format = FormattingUtility.Default;
            Coerce = CoercionUtility.Coerce;
        }

        public FormatFunction Format { get; set; }
        public CoerceFunction Coerce { get; set; }

        public override bool IsDirty
        {
            get
            {
                try
                {
                    string value = Control.Text;
                    object asPropertyType = Coerce(PropertyNavigator.PropertyType, value);
                    // An empty box over a null or empty original is not dirty, so clearing an
                    // untouched field does not mark the form as changed. Otherwise the coerced
                    // text is compared with the original value: "5" over an int 5 is clean, and
                    // "abc" over an int makes Coerce throw, which counts as dirty.
                    return (OriginalValue == null || OriginalValue.Equals(string.Empty)) && string.IsNullOrEmpty(value) ? false : !Equals(OriginalValue, asPropertyType);
                }
                catch
                {
                    return true;
                }
            }
        }

        public override void OnBindTo()
        {
            var value = PropertyNavigator.GetValue(Model);
            Control.Text = Format(value);
        }

        /// <summary>
        /// A read-only property counts as a success. When coercion fails, the error text is set on
        /// the control, false is returned and the model keeps its old value.
        /// </summary>
        public override bool UpdateModel()
        {
            if (!PropertyNavigator.CanWrite)
            {
                return true;
            }

            object coercedValue = null;
            bool coercionSucceed = false;
            try
            {
                var text = Control.Text;
                coercedValue = Coerce(PropertyNavigator.PropertyType, text);
                coercionSucceed = true;
            }
            catch
            {
                ErrorProvider.SetError(Control, Common.Loc.MSG.Err_InvalidFormat);
            }

            if (coercionSucceed)
            {
                PropertyNavigator.SetValue(Model, coercedValue);
            }

            return coercionSucceed;
        }

        #region Overrides of Object

        public override string ToString()
        {
            return string.Format("TextBoxBinder entre {0} y {1}",Control.Name,PropertyNavigator.PropertyPath);
        }

        #endregion
    }
}
