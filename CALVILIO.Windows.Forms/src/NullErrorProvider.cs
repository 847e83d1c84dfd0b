/*
 * An IErrorProvider that ignores every error and always reports an empty message.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms
{
    public class NullErrorProvider : IErrorProvider
    {
        public void SetError(Control control, string message)
        {
        }

        public string GetError(Control control)
        {
            return string.Empty;
        }
    }
}
