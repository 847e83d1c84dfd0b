/*
 * Builds the about dialog in code, with every control at a fixed pixel position and labels taken
 * from localized resources; the version line uses the running application's product version. The
 * image, name and licence text are properties that write straight through to their controls, so
 * they can be set at any time after construction.
 */
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ServerCfgApplication.Management.ShowAbout
{
    /// <summary>
    /// "About" dialog: the application image, name and version, the licence information and the
    /// copyright warning. The presenter fills the three properties before showing it.
    /// </summary>
    public class AboutForm : Form
    {
        private readonly PictureBox pbImage;
        private readonly Label lblName;
        private readonly Label lblVersion;
        private readonly Label lblLicenseInfo;
        private readonly TextBox txtLicenseInfo;
        private readonly Label lblWarning;
        private readonly Button btnOk;

        public AboutForm()
        {
            pbImage = new PictureBox { Location = new Point(12, 12), Size = new Size(128, 128), SizeMode = PictureBoxSizeMode.Zoom };
            // The bold 12-point heading font reuses the form's default font family, so it matches
            // the dialog's other text.
            lblName = new Label { Location = new Point(152, 12), Size = new Size(420, 24), Font = new Font(Font.FontFamily, 12f, FontStyle.Bold) };
            lblVersion = new Label { Location = new Point(152, 40), Size = new Size(420, 20), Text = Localize.Text(Res.Common.ABOUT_VERSION_LBL, Application.ProductVersion) };
            lblLicenseInfo = new Label { Location = new Point(152, 68), Size = new Size(420, 20), Text = Localize.Text(Res.Common.ABOUT_LICENSE_INFO_LBL) };
            // Long licence text scrolls vertically inside this read-only box instead of enlarging
            // the dialog.
            txtLicenseInfo = new TextBox { Location = new Point(152, 90), Size = new Size(420, 150), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            lblWarning = new Label { Location = new Point(12, 250), Size = new Size(560, 60), Text = Localize.Text(Res.Common.ABOUT_WARNING_LBL) };
            // Because the button carries DialogResult.OK, clicking it closes a modal dialog with
            // OK without needing a click handler.
            btnOk = new Button { Location = new Point(497, 318), Size = new Size(75, 26), Text = Localize.Text(Res.Common.OK_BTN), DialogResult = DialogResult.OK };

            Controls.AddRange(new Control[] { pbImage, lblName, lblVersion, lblLicenseInfo, txtLicenseInfo, lblWarning, btnOk });
            // Enter and Escape both press the same button, so every way of dismissing the dialog
            // this way reports OK.
            AcceptButton = CancelButton = btnOk;
            // The right-hand controls start at x = 152 and are 420 wide, ending at 572. That
            // leaves the same 12-pixel margin on the right as on the left within the 584-wide
            // client area.
            ClientSize = new Size(584, 356);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public Image ApplicationImage
        {
            get { return pbImage.Image; }
            set { pbImage.Image = value; }
        }

        public string ApplicationName
        {
            get { return lblName.Text; }
            set
            {
                lblName.Text = value;
                // Setting the name also rebuilds the window title through the localized ABOUT
                // format, so the title and heading always show the same name.
                Text = Localize.Text(Res.Common.ABOUT, value);
            }
        }

        public string LicenseInfo
        {
            get { return txtLicenseInfo.Text; }
            set { txtLicenseInfo.Text = value; }
        }
    }
}
