/*
 * Shows a fixed-size start-up window whose events drive a presenter. Initialize is raised from the
 * form's Shown event, and Cancel from the button. Status text can be pushed from any thread, and
 * the caller can hide the cancel button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Wizard
{
    /// <summary>
    /// Start-up window: the wizard's name and a status line. Initialize is raised once the window
    /// is on screen, so the start-up work runs while it is shown.
    /// </summary>
    public class SplashScreenView : Form, ISplashScreenView
    {
        private readonly Label lblTitle;
        private readonly Label lblStatus;
        private readonly Button btnCancel;

        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscriber does not
        /// throw a null reference.
        /// </summary>
        public event Action Initialize = () => { };

        public event Action Cancel = () => { };

        public SplashScreenView()
        {
            lblTitle = new Label { Location = new Point(16, 24), Size = new Size(368, 32), Font = new Font(Font.FontFamily, 14f, FontStyle.Bold), Text = Localize.Text(Res.Cfg.WIZARD) };
            lblStatus = new Label { Location = new Point(16, 84), Size = new Size(368, 40) };
            btnCancel = new Button { Location = new Point(309, 134), Size = new Size(75, 24), Text = Localize.Text(Res.Common.CANCEL_BTN) };
            btnCancel.Click += (s, e) => Cancel();
            Controls.AddRange(new Control[] { lblTitle, lblStatus, btnCancel });

            ClientSize = new Size(400, 170);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            // Without a control box the title bar has no close button, which leaves the cancel
            // button as the visible way to stop.
            ControlBox = false;
            ShowInTaskbar = true;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Shown += (s, e) => Initialize();
        }

        public void UpdateStatusFromAnyThread(string status)
        {
            // Off the UI thread, BeginInvoke queues the label change and returns without waiting.
            // On the UI thread, the text is set directly.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => lblStatus.Text = status));
            }
            else
            {
                lblStatus.Text = status;
            }
        }

        public void HideCancelButton()
        {
            btnCancel.Visible = false;
        }
    }
}
