/*
 * Shows the strings returned by getWarnings, one per line, and re-reads them every half second
 * while the form is open. The timer starts when the form is first shown and stops when it closes.
 * OK calls clearWarnings and then closes the dialog.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using ResCommon = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.Views
{
    /// <summary>
    /// Lists the machine's level warnings. Warnings that arrive while it is open join the list it
    /// shows; closing it empties the list.
    /// </summary>
    public partial class WarningView : PopupForm
    {
        private readonly Func<string[]> getWarnings;
        private readonly Action clearWarnings;
        private readonly System.Windows.Forms.Timer refreshTimer;

        public WarningView(Func<string[]> getWarnings, Action clearWarnings)
        {
            InitializeComponent();

            this.getWarnings = getWarnings;
            this.clearWarnings = clearWarnings;

            Text = Localize.Text(ResCommon.WARNING);
            Image = SkinManager.CurrentSkin.Icons.CashGuard;
            btnClose.Image = SkinManager.CurrentSkin.Icons.OK;

            // A Windows Forms timer ticks on the UI thread, so ShowWarnings can set the label
            // without marshalling.
            refreshTimer = new System.Windows.Forms.Timer { Interval = 500 };
            refreshTimer.Tick += (x, y) => ShowWarnings();
            Shown += (x, y) =>
            {
                ShowWarnings();
                refreshTimer.Start();
            };
            // Stopping the timer here means no tick runs against the closed form.
            FormClosed += (x, y) => refreshTimer.Stop();
        }

        private void ShowWarnings()
        {
            // An empty array leaves the label empty.
            lblMessage.Text = string.Join(global::System.Environment.NewLine, getWarnings());
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            clearWarnings();
            DialogResult = DialogResult.OK;
        }
    }
}
