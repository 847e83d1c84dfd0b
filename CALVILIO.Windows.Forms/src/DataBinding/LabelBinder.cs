/*
 * Shows a model property in a Label as read-only text. OnBindTo formats the property value with
 * Format, which starts as FormattingUtility.Default, and the binder never reports changes nor
 * writes anything back to the model.
 */
using System.Windows.Forms;
using CALVILIO.Common.Validation;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class LabelBinder<T> : BasicControlBinder<Label, T>
    {
        public LabelBinder(Label control, string propertyName, IErrorProvider errorProvider)
            : base(control, propertyName, errorProvider)
        {
            Format = FormattingUtility.Default;
        }

        /// <summary>
        /// A new Format only shows after the next bind, since OnBindTo is the only place that sets
        /// the text.
        /// </summary>
        public FormatFunction Format { get; set; }

        public override bool IsDirty
        {
            get { return false; }
        }

        public override void OnBindTo()
        {
            var modelValue = PropertyNavigator.GetValue(Model);
            Control.Text = Format(modelValue);
        }

        public override bool UpdateModel()
        {
            return true;
        }

        protected override object GetControlValue()
        {
            return Control.Text;
        }
    }
}
