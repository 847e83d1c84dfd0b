/*
 * A modal popup for the note cassette: Show puts up the first message and opens the dialog, then
 * the machine's handlers call UpdateStatus, BillDeviceOpened and BillDeviceInserted while it is
 * open, and the last of these ends it with OK.
 */
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// Stays up while the note cassette is taken out and put back; the machine's events drive it
    /// and it closes once the cassette is inserted again.
    /// </summary>
    public class OpenBillDeviceView : PopupForm
    {
        private readonly Label lblMessage;
        private readonly Label lblStatus;

        public OpenBillDeviceView()
        {
            CashInfinityScreen.Size(this, 463, 200);
            Image = SkinManager.CurrentSkin.Icons.CashInfinity;
            Text = Localize.Text(Res.Web.CASHINFINITY_ADVANCED_OPTIONS_VIEW_OPEN_BILL_DEVICE_BTN);
            lblMessage = CashInfinityScreen.AddLabel(this, 84, 60, 12F, System.Drawing.FontStyle.Bold);
            lblStatus = CashInfinityScreen.AddLabel(this, 150, 30);
        }

        public void UpdateStatus(string status)
        {
            UIThreadChecker.Invoke(() => lblStatus.Text = status);
        }

        /// <summary>
        /// Once the cassette is out, the first message is replaced with the one asking the user to
        /// wait for the close.
        /// </summary>
        public void BillDeviceOpened()
        {
            UIThreadChecker.Invoke(() => lblMessage.Text = Localize.Text(Res.Msg.MSG_CASHINFINITY_WAIT_CLOSE_BILL_DEVICE));
        }

        public void BillDeviceInserted()
        {
            // Setting DialogResult on a form shown modally closes it, so this call ends the
            // dialog.
            UIThreadChecker.Invoke(() => DialogResult = DialogResult.OK);
        }

        public void Show(string message)
        {
            // The first message is set before the dialog opens. Later changes come through the
            // methods above.
            lblMessage.Text = message;
            this.ShowOwnedDialog();
        }
    }
}
