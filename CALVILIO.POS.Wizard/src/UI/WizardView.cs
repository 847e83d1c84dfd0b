using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.UI.Pages;
using CALVILIO.POS.Wizard.UI.Pages.Start;

namespace CALVILIO.POS.Wizard.UI
{
    /// <summary>
    /// The wizard window: the current page above a row of Back, Next and Cancel buttons. The
    /// buttons and the close box go to the controller; Start shows the window modally until Stop.
    /// </summary>
    public class WizardView : Form, IWizardView
    {
        private readonly Panel pnlPage;
        private readonly Button btnBack;
        private readonly Button btnNext;
        private readonly Button btnCancel;
        private IWizardController controller;
        private bool stopping;

        /// <summary>
        /// The buttons follow the language picked on the start page.
        /// </summary>
        public WizardView(IStartPage startPage)
        {
            startPage.LanguageChanged += () =>
            {
                TranslateButtons();
                btnNext.Text = Localize.Text(Res.Cfg.WIZARD_NEXT_BTN);
            };

            pnlPage = new Panel { Location = new Point(0, 0), Size = new Size(WizardPage.PAGE_WIDTH, WizardPage.PAGE_HEIGHT) };
            var separator = new Label { Location = new Point(0, WizardPage.PAGE_HEIGHT), Size = new Size(WizardPage.PAGE_WIDTH, 2), BorderStyle = BorderStyle.Fixed3D };
            btnBack = new Button { Location = new Point(WizardPage.PAGE_WIDTH - 258, WizardPage.PAGE_HEIGHT + 12), Size = new Size(75, 24), Name = "btnBack" };
            btnNext = new Button { Location = new Point(WizardPage.PAGE_WIDTH - 182, WizardPage.PAGE_HEIGHT + 12), Size = new Size(75, 24), Name = "btnNext" };
            btnCancel = new Button { Location = new Point(WizardPage.PAGE_WIDTH - 92, WizardPage.PAGE_HEIGHT + 12), Size = new Size(75, 24), Name = "btnCancel" };
            Controls.AddRange(new Control[] { pnlPage, separator, btnBack, btnNext, btnCancel });

            ClientSize = new Size(WizardPage.PAGE_WIDTH, WizardPage.PAGE_HEIGHT + 48);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;

            btnBack.Click += (s, e) => controller.Back();
            btnNext.Click += (s, e) => controller.Next();
            btnCancel.Click += (s, e) => controller.Exit();
            FormClosing += (s, e) => e.Cancel = !stopping && !controller.Exit();
        }

        public bool EnableBackButton
        {
            set { btnBack.Enabled = value; }
        }

        public bool EnableNextButton
        {
            set { btnNext.Enabled = value; }
        }

        public bool EnableCancelButton
        {
            set { btnCancel.Enabled = value; }
        }

        public string NextButtonText
        {
            set { btnNext.Text = value; }
        }

        public void SetController(IWizardController controller)
        {
            this.controller = controller;
        }

        public void Start()
        {
            TranslateButtons();
            stopping = false;
            ShowDialog();
        }

        private void TranslateButtons()
        {
            Text = Localize.Text(Res.Cfg.WIZARD);
            btnBack.Text = Localize.Text(Res.Cfg.WIZARD_BACK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        public void Next()
        {
            controller.Next();
        }

        public void Show(IWizardPage view)
        {
            var page = view.AsUserControl();
            page.Location = Point.Empty;
            pnlPage.Controls.Add(page);
            page.Show();
        }

        public void Hide(IWizardPage view)
        {
            pnlPage.Controls.Remove(view.AsUserControl());
        }

        public void Stop()
        {
            stopping = true;
            Close();
        }
    }
}
