/*
 * Lets the user turn on the emailing module and enter the SMTP account used to send mail, binding
 * each control to a WizardState property and validating through the injected validator. The
 * settings panel is visible only while the enable box is checked, and this is applied both after
 * each bind and on every change of that box. The test button first copies the controls into the
 * model and, only if that update succeeds, hands the model to the presenter under a wait cursor.
 */
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.POS.Wizard.Services;

namespace CALVILIO.POS.Wizard.UI.Pages.Emailing
{
    public partial class ActivateEmailingPage : WizardInnerPage, IActivateEmailingPage
    {
        /// <summary>
        /// Passed to the page binder through ValidateWith in ConfigureView.
        /// </summary>
        private readonly IWizardStateEmailingValidator validator;

        /// <summary>
        /// Builds only the controls, with no bindings, validator or button handlers.
        /// </summary>
        public ActivateEmailingPage()
        {
            InitializeComponent();
        }

        public ActivateEmailingPage(IErrorProvider errorProvider, IWizardStateEmailingValidator validator)
            : base(errorProvider)
        {
            // Must be set before ConfigureView, which passes this field to ValidateWith; otherwise
            // the field would still be null when it is registered.
            this.validator = validator;
            InitializeComponent();
            this.ConfigureView();
        }

        public override void Translate()
        {
            this.Caption = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_CAPTION_LBL);
            this.Preface = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_PREFACE_LBL);
            this.lblInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_INFO_LBL);
            this.chkEnableEmailingModule.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_ENABLE_MODULE_CHK);
            this.lblConfigureInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_CONFIGURE_INFO_LBL);
            this.lblAddress.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_ADDRESS_LBL);
            this.lblSmtp.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_SERVER_LBL);
            this.lblPort.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_PORT_LBL);
            this.lblUser.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_USER_LBL);
            this.lblPassword.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_PASSWORD_LBL);
            this.chkEnableSsl.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_ENABLE_SSL_CHK);
            this.btnTest.Text = Localize.Text(Res.Cfg.ACTIVATE_EMAILING_PAGE_TEST_CONFIGURATION_LBL);
        }

        private void ConfigureView()
        {
            // Each control maps to one WizardState property; the port is bound to a plain text
            // box.
            Configure
                .The<WizardState>(this.Binder)
                    .And.BindProperty(x => x.EnableEmailingModule).To(this.chkEnableEmailingModule)
                    .And.BindProperty(x => x.SmtpHost).To(this.txtSmtp)
                    .And.BindProperty(x => x.SmtpPort).To(this.txtSmtpPort)
                    .And.BindProperty(x => x.SmtpUser).To(this.txtSmtpUser)
                    .And.BindProperty(x => x.SmtpPassword).To(this.txtSmtpPassword)
                    .And.BindProperty(x => x.EmailAddress).To(this.txtEmail)
                    .And.BindProperty(x => x.SmtpEnableSsl).To(this.chkEnableSsl)
            .And.ValidateWith(this.validator);

            // Keeps the SMTP panel visible only while the enable box is checked, and sends a test
            // when the button is clicked.
            Configure
                .TheScreen()
                    .And.On(this.chkEnableEmailingModule).CheckedChanged.Do(() => this.pnlMailingConfiguration.Visible = this.chkEnableEmailingModule.Checked)
                .And.On(this.btnTest).Click.Do(this.SendTest);
        }

        private void SendTest()
        {
            // The cast throws InvalidCastException if the assigned presenter does not implement
            // IActivateEmailingPagePresenter.
            var presenter = (IActivateEmailingPagePresenter)this.Presenter;

            // When UpdateModel returns false, no test is sent.
            if (this.Binder.UpdateModel())
            {
                // WaitCursor returns a delegate, and the trailing parentheses invoke it at once.
                With.WaitCursor(() => presenter.SendTest(this.Binder.GetModel()))();
            }
            
        }

        public override void BindTo(WizardState state)
        {
            base.BindTo(state);
            // Set after base.BindTo so the panel follows the checkbox as it was just bound.
            this.pnlMailingConfiguration.Visible = this.chkEnableEmailingModule.Checked;
        }
    }
}
