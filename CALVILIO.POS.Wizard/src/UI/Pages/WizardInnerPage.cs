using System.Drawing;
using System.Windows.Forms;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.Wizard.UI.Pages
{
    /// <summary>
    /// Page between the first and the last: a white header band across the top holds the caption
    /// and preface, and the page's own controls sit below it (from y = 70).
    /// </summary>
    public class WizardInnerPage : WizardPage
    {
        private readonly Panel pnlHeader;
        private readonly Label lblCaption;
        private readonly Label lblPreface;

        public WizardInnerPage()
            : this(null)
        {
        }

        public WizardInnerPage(IErrorProvider errorProvider)
            : base(errorProvider)
        {
            lblCaption = new Label { Location = new Point(16, 10), Size = new Size(PAGE_WIDTH - 32, 18), Font = new Font(Font, FontStyle.Bold), BackColor = Color.Transparent };
            lblPreface = new Label { Location = new Point(32, 30), Size = new Size(PAGE_WIDTH - 48, 34), BackColor = Color.Transparent };
            pnlHeader = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = Color.White };
            pnlHeader.Controls.Add(lblCaption);
            pnlHeader.Controls.Add(lblPreface);
            Controls.Add(pnlHeader);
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
