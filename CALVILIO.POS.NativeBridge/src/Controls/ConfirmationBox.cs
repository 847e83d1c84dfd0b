using System.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Controls
{
    /// <summary>
    /// Asks the user to confirm with a two-button box: Yes/No or OK/Cancel.
    /// </summary>
    public static class ConfirmationBox
    {
        public static DialogResult ShowYesNo(string text, string caption)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult ShowOkCancel(string text, string caption)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
