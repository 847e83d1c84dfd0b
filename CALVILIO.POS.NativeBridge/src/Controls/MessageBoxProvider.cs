/*
 * Shows plain message boxes and yes/no or OK/cancel confirmation boxes. A debug log line is
 * written before each call, and another afterwards with the returned DialogResult. Each public
 * method only picks a label and a dialog call and hands both to LogWrapper, so logging and display
 * always happen in the same order.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Windows.Forms;
using log4net;

namespace CALVILIO.POS.NativeBridge.Controls
{
    public class MessageBoxProvider : IMessageBoxProvider
    {
        private readonly ILog log;

        public MessageBoxProvider(ILog log)
        {
            this.log = log;
        }

        /// <summary>
        /// Runs the dialog call between two debug entries. If the call throws, the exception
        /// propagates and the result entry is not written.
        /// </summary>
        private DialogResult LogWrapper(string typeText, string text, Func<DialogResult> action)
        {
            // The message text is logged as is, so anything shown to the user also ends up in the
            // debug log.
            log.DebugFormat("Llamada a {0} con el texto: {1}", typeText, text);
            var result = action();
            log.DebugFormat("Resultado llamada a {0}: {1}", typeText, result);
            return result;
        }

        public DialogResult Show(IView owner, string text, string caption, MessageBoxIcon icon)
        {
            return LogWrapper("MessageBox.Show", text, () => MessageBox.Show(text, caption));
        }

        public DialogResult ShowYesNo(IView owner, string text, string caption, MessageBoxIcon icon)
        {
            return LogWrapper("ConfirmationBox.ShowYesNo", text, () => ConfirmationBox.ShowYesNo(text, caption));
        }

        public DialogResult ShowOKCancel(IView owner, string text, string caption, MessageBoxIcon icon)
        {
            return LogWrapper("ConfirmationBox.ShowOkCancel", text, () => ConfirmationBox.ShowOkCancel(text, caption));
        }

        public DialogResult Show(string text, string caption, MessageBoxIcon icon)
        {
            return LogWrapper("MessageBox.Show", text, () => MessageBox.Show(text, caption));
        }

        public DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon)
        {
            return LogWrapper("ConfirmationBox.ShowYesNo", text, () => ConfirmationBox.ShowYesNo(text, caption));
        }

        public DialogResult ShowOKCancel(string text, string caption, MessageBoxIcon icon)
        {
            return LogWrapper("ConfirmationVox.ShowOkCancel", text, () => ConfirmationBox.ShowOkCancel(text, caption));
        }
    }
}
