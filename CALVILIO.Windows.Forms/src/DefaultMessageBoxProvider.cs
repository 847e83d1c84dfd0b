/*
 * Forwards each request to the Windows Forms MessageBox.Show, with the button set picked by the
 * method and the user's choice returned unchanged. Each pair of overloads differs only in whether
 * an IView is passed as the owner.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms
{
    public class DefaultMessageBoxProvider : IMessageBoxProvider
    {
        public DialogResult Show(IView owner, string text, string caption, MessageBoxIcon icon)
        {
			// Only an OK button is shown, so the returned result is always OK.
			return MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, icon);
        }

        public DialogResult ShowYesNo(IView owner, string text, string caption, MessageBoxIcon icon)
        {
			// The result is DialogResult.Yes or DialogResult.No.
			return MessageBox.Show( owner, text, caption, MessageBoxButtons.YesNo, icon);
        }

        public DialogResult ShowOKCancel(IView owner, string text, string caption, MessageBoxIcon icon)
        {
			// Closing the box without choosing returns Cancel, as clicking Cancel does.
			return MessageBox.Show( owner, text, caption, MessageBoxButtons.OKCancel, icon);
        }

        /// <summary>
        /// These overloads show the box with no owner window.
        /// </summary>
        public DialogResult Show(string text, string caption, MessageBoxIcon icon)
        {
			return MessageBox.Show(text, caption, MessageBoxButtons.OK, icon);
        }

        public DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon)
        {
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, icon);
        }

        public DialogResult ShowOKCancel(string text, string caption, MessageBoxIcon icon)
        {
			return MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, icon);
        }
    }
}
