using System.Windows.Forms;

namespace CALVILIO.Windows.Forms
{
    /// <summary>
    /// Shows errors with the standard WinForms error icon beside the control; an empty message
    /// clears it.
    /// </summary>
    public class DefaultErrorProvider : IErrorProvider
    {
        private readonly ErrorProvider errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        public void SetError(Control control, string message)
        {
            errorProvider.SetError(control, message);
        }

        public string GetError(Control control)
        {
            return errorProvider.GetError(control);
        }
    }
}
