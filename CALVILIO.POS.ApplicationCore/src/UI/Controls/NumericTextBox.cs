using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI.Controls
{
    /// <summary>
    /// Text box that takes only a number: digits, with AllowDecimal one decimal separator of the
    /// current culture and with AllowNegative a leading minus sign. Control keys such as backspace
    /// pass through.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        [DefaultValue(true)]
        public bool AllowDecimal { get; set; } = true;

        [DefaultValue(true)]
        public bool AllowNegative { get; set; } = true;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !Accepts(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Whether the character may replace the current selection. For example, with "12" typed
        /// and the caret at the end, a second decimal separator or a minus sign is refused.
        /// </summary>
        internal bool Accepts(char c)
        {
            if (char.IsDigit(c))
            {
                return true;
            }

            var text = Text.Remove(SelectionStart, SelectionLength);
            var decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (AllowDecimal && decimalSeparator.Length == 1 && c == decimalSeparator[0])
            {
                return !text.Contains(decimalSeparator);
            }

            if (AllowNegative && c == '-')
            {
                return SelectionStart == 0 && !text.Contains("-");
            }

            return false;
        }
    }
}
