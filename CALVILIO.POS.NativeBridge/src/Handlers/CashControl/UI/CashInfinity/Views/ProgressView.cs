using System;
using System.Windows.Forms;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// Shows a message and the machine's status while an operation runs.
    /// </summary>
    public class ProgressView : PopupForm
    {
        private readonly Label lblMessage;
        private readonly Label lblStatus;

        public ProgressView()
        {
            CashInfinityScreen.Size(this, 463, 200);
            Image = SkinManager.CurrentSkin.Icons.CashInfinity;
            lblMessage = CashInfinityScreen.AddLabel(this, 84, 60, 12F, System.Drawing.FontStyle.Bold);
            lblStatus = CashInfinityScreen.AddLabel(this, 150, 30);
        }

        public void UpdateStatus(string status)
        {
            UIThreadChecker.Invoke(() => lblStatus.Text = status);
        }

        /// <summary>
        /// The screen stays up until the operation ends, also when it fails.
        /// </summary>
        public void Show(string message, Action action)
        {
            lblMessage.Text = message;
            Show();
            Refresh();
            try
            {
                action();
            }
            finally
            {
                Close();
            }
        }
    }
}
