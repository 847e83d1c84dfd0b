/*
 * Shows modal OK dialogs for errors and information; message is a composite format string filled
 * from args, so any literal braces in it must be doubled.
 */
using System.Windows.Forms;

namespace AgFingerprint
{
    public static class Messages
    {
        public static DialogResult ShowError(string message, params object[] args)
        {
            return MessageBox.Show(string.Format(message, args), "Atención", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Show(string message, params object[] args)
        {
            return MessageBox.Show(null, string.Format(message, args), "Atención", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
