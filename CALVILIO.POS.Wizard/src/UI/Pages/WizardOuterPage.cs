using System.Drawing;
using System.Windows.Forms;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages
{
    /// <summary>
    /// First or last page: a coloured band down the left side, the caption in large type at the
    /// top right and the preface under it; the page's own controls sit to the right (from x = 176).
    /// </summary>
    public class WizardOuterPage : WizardPage
    {
        private readonly Panel pnlBand;
        private readonly Label lblCaption;
        private readonly Label lblPreface;

        public WizardOuterPage()
            : this(null)
        {
        }

        public WizardOuterPage(IErrorProvider errorProvider)
            : base(errorProvider)
        {
            pnlBand = new Panel { Dock = DockStyle.Left, Width = 164, BackColor = Color.SteelBlue };
            lblCaption = new Label { Location = new Point(176, 16), Size = new Size(PAGE_WIDTH - 192, 48), Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), BackColor = Color.Transparent };
            lblPreface = new Label { Location = new Point(176, 72), Size = new Size(PAGE_WIDTH - 192, 104), BackColor = Color.Transparent };
            Controls.Add(pnlBand);
            Controls.Add(lblCaption);
            Controls.Add(lblPreface);
            BackColor = Color.White;
        }

        public override string Caption
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        public override string Preface
        {
            get { return lblPreface.Text; }
            set { lblPreface.Text = value; }
        }
    }
}
