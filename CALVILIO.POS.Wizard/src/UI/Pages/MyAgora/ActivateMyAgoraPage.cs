/*
 * A wizard page and its presenter let the user opt in to My Agora and register an account. The
 * page binds WizardState fields to its controls, validates them with the injected validator, and
 * shows the credentials panel only while the enable checkbox is checked. When the page updates
 * wizard state, the base update must succeed first. Only then does the presenter encrypt the email
 * and password and send them to the service URL from the stored server settings. Only a created or
 * updated result counts as success, and failures show a warning and return false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.Wizard.UI.Pages.MyAgora;

using RegistrationResult = CALVILIO.POS.Infrastructure.Proxies.RegistrationResult;

public class ActivateMyAgoraPage : WizardInnerPage, IActivateMyAgoraPage
{
    private readonly IWizardStateMyAgoraValidator validator;

    private IContainer components;
    private Label lblInfo;
    private Panel pnlMyAgoraModule;
    private TextBox txtMyAgoraPasswordConfirmation;
    private TextBox txtMyAgoraPassword;
    private Label lblConfirmPassword;
    private Label lblPassword;
    private TextBox txtMyAgoraUser;
    private Label lblEmail;
    private Label lblMyAgoraInfo;
    private CheckBox chkEnableMyAgora;
    private TextBox txtBusinessName;
    private Label lblCompany;

    /// <summary>
    /// Leaves validator null and skips ConfigureView, so no binding, validation or checkbox handler
    /// is set up.
    /// </summary>
    public ActivateMyAgoraPage()
    {
        InitializeComponent();
    }

    public ActivateMyAgoraPage(
        IErrorProvider errorProvider,
        IWizardStateMyAgoraValidator validator)
        : base(errorProvider)
    {
        this.validator = validator;
        InitializeComponent();
        ConfigureView();
    }

    public override void Translate()
    {
        Caption = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_CAPTION_LBL);
        Preface = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_PREFACE_LBL);

        lblInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_INFO_LBL);
        chkEnableMyAgora.Text = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_ENABLE_MODULE_CHK);
        lblMyAgoraInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_DATA_INFO_LBL);
        lblCompany.Text = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_COMPANY_LBL);
        lblEmail.Text = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_EMAIL_LBL);
        lblPassword.Text = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_PASSWORD_LBL);
        lblConfirmPassword.Text = Localize.Text(Res.Cfg.ACTIVATE_MY_AGORA_PAGE_CONFIRM_PASSWORD_LBL);
    }

    private void ConfigureView()
    {

        // When the bound business name is null or empty, the text box shows the model's
        // CompanyFiscalName instead, e.g. an empty name with fiscal name "Foo SL" displays "Foo
        // SL".
        Configure.The<WizardState>(Binder)
            .And.BindProperty(x => x.EnableMyAgoraModule).To(chkEnableMyAgora)
            .And.BindProperty(x => x.MyAgoraUser).To(txtMyAgoraUser)
            .And.BindProperty(x => x.MyAgoraPassword).To(txtMyAgoraPassword)
            .And.BindProperty(x => x.MyAgoraPasswordConfirmation).To(txtMyAgoraPasswordConfirmation)
            .And.BindProperty(x => x.CompanyBusinessName).To(txtBusinessName).FormatWith(x => (string.IsNullOrEmpty((string)x) ? Binder.GetModel().CompanyFiscalName:(string) x))
            .And.ValidateWith(validator);

        Configure.TheScreen()
            .And.On(chkEnableMyAgora).CheckedChanged
            .Do(() => pnlMyAgoraModule.Visible = chkEnableMyAgora.Checked);
    }
    
    public override void BindTo(WizardState state)
    {
        base.BindTo(state);
        // The business name can be edited in every mode except Custom.
        txtBusinessName.Enabled = state.Mode != WizardMode.Custom;
        // Sets panel visibility directly from the bound checkbox instead of relying on the
        // CheckedChanged handler.
        pnlMyAgoraModule.Visible = chkEnableMyAgora.Checked;
    }

    public override bool UpdateWizardState()
    {
        // The && short-circuits, so registration is attempted only after the base update succeeds.
        // The cast throws if the presenter does not implement IActivateMyAgoraPagePresenter.
        return base.UpdateWizardState() && ((IActivateMyAgoraPagePresenter)Presenter).TryRegisterUserIfNeeded(Binder.GetModel());
    }

    #region Dispose Methods

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion

    /// <summary>
    /// Spanish texts here are design-time defaults, and Translate overwrites the caption, preface,
    /// checkbox and label texts.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(ActivateMyAgoraPage));
        lblInfo = new Label();
        pnlMyAgoraModule = new Panel();
        txtBusinessName = new TextBox();
        lblCompany = new Label();
        txtMyAgoraPasswordConfirmation = new TextBox();
        txtMyAgoraPassword = new TextBox();
        lblConfirmPassword = new Label();
        lblPassword = new Label();
        txtMyAgoraUser = new TextBox();
        lblEmail = new Label();
        lblMyAgoraInfo = new Label();
        chkEnableMyAgora = new CheckBox();
        pnlMyAgoraModule.SuspendLayout();
        SuspendLayout();

        lblInfo.Location = new Point(20, 76);
        lblInfo.Name = "lblInfo";
        lblInfo.Size = new Size(444, 48);
        lblInfo.TabIndex = 23;
        lblInfo.Text = resources.GetString("lblInfo.Text");

        pnlMyAgoraModule.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        pnlMyAgoraModule.Controls.Add(txtBusinessName);
        pnlMyAgoraModule.Controls.Add(lblCompany);
        pnlMyAgoraModule.Controls.Add(txtMyAgoraPasswordConfirmation);
        pnlMyAgoraModule.Controls.Add(txtMyAgoraPassword);
        pnlMyAgoraModule.Controls.Add(lblConfirmPassword);
        pnlMyAgoraModule.Controls.Add(lblPassword);
        pnlMyAgoraModule.Controls.Add(txtMyAgoraUser);
        pnlMyAgoraModule.Controls.Add(lblEmail);
        pnlMyAgoraModule.Controls.Add(lblMyAgoraInfo);
        pnlMyAgoraModule.Location = new Point(64, 160);
        pnlMyAgoraModule.Name = "pnlMyAgoraModule";
        pnlMyAgoraModule.Size = new Size(351, 140);
        pnlMyAgoraModule.TabIndex = 60;

        txtBusinessName.Location = new Point(132, 44);
        txtBusinessName.Name = "txtBusinessName";
        txtBusinessName.Size = new Size(188, 20);
        txtBusinessName.TabIndex = 5;

        lblCompany.Location = new Point(4, 48);
        lblCompany.Name = "lblCompany";
        lblCompany.Size = new Size(124, 13);
        lblCompany.TabIndex = 57;
        lblCompany.Text = "Empresa:";
        lblCompany.TextAlign = ContentAlignment.TopRight;

        txtMyAgoraPasswordConfirmation.Location = new Point(132, 116);
        txtMyAgoraPasswordConfirmation.Name = "txtMyAgoraPasswordConfirmation";
        txtMyAgoraPasswordConfirmation.PasswordChar = '*';
        txtMyAgoraPasswordConfirmation.Size = new Size(188, 20);
        txtMyAgoraPasswordConfirmation.TabIndex = 8;

        txtMyAgoraPassword.Location = new Point(132, 92);
        txtMyAgoraPassword.Name = "txtMyAgoraPassword";
        txtMyAgoraPassword.PasswordChar = '*';
        txtMyAgoraPassword.Size = new Size(188, 20);
        txtMyAgoraPassword.TabIndex = 7;

        lblConfirmPassword.Location = new Point(4, 120);
        lblConfirmPassword.Name = "lblConfirmPassword";
        lblConfirmPassword.Size = new Size(122, 13);
        lblConfirmPassword.TabIndex = 54;
        lblConfirmPassword.Text = "Confirmar contraseña:";
        lblConfirmPassword.TextAlign = ContentAlignment.TopRight;

        lblPassword.Location = new Point(4, 96);
        lblPassword.Name = "lblPassword";
        lblPassword.Size = new Size(124, 13);
        lblPassword.TabIndex = 53;
        lblPassword.Text = "Contraseña My Ágora:";
        lblPassword.TextAlign = ContentAlignment.TopRight;

        txtMyAgoraUser.Location = new Point(132, 68);
        txtMyAgoraUser.Name = "txtMyAgoraUser";
        txtMyAgoraUser.Size = new Size(188, 20);
        txtMyAgoraUser.TabIndex = 6;

        lblEmail.Location = new Point(4, 72);
        lblEmail.Name = "lblEmail";
        lblEmail.Size = new Size(124, 13);
        lblEmail.TabIndex = 52;
        lblEmail.Text = "Correo eléctronico:";
        lblEmail.TextAlign = ContentAlignment.TopRight;

        lblMyAgoraInfo.Location = new Point(8, 8);
        lblMyAgoraInfo.Name = "lblMyAgoraInfo";
        lblMyAgoraInfo.Size = new Size(324, 32);
        lblMyAgoraInfo.TabIndex = 4;
        lblMyAgoraInfo.Text = "Introduzca su cuenta de My Ágora. Si no existe, se creará una nueva cuenta con los datos proporcionados.";

        chkEnableMyAgora.AutoSize = true;
        chkEnableMyAgora.Location = new Point(52, 132);
        chkEnableMyAgora.Name = "chkEnableMyAgora";
        chkEnableMyAgora.Size = new Size(217, 17);
        chkEnableMyAgora.TabIndex = 0;
        chkEnableMyAgora.Text = "Activar Módulo de Enlace con My Ágora";
        chkEnableMyAgora.UseVisualStyleBackColor = true;

        AutoScaleMode = AutoScaleMode.None;
        Caption = "Activar My Ágora";
        Controls.Add(pnlMyAgoraModule);
        Controls.Add(chkEnableMyAgora);
        Controls.Add(lblInfo);
        Name = "ActivateMyAgoraPage";
        Preface = "Indique si va a activar el servicio de My Ágora";
        Controls.SetChildIndex(lblInfo, 0);
        Controls.SetChildIndex(chkEnableMyAgora, 0);
        Controls.SetChildIndex(pnlMyAgoraModule, 0);
        pnlMyAgoraModule.ResumeLayout(false);
        pnlMyAgoraModule.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}


public class ActivateMyAgoraPagePresenter : WizardPagePresenter, IActivateMyAgoraPagePresenter
{
    private readonly Infrastructure.Crypto.IAgoraCryptoServiceProvider cryptoProvider;
    private readonly Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> settingsStore;

    public ActivateMyAgoraPagePresenter(
        IActivateMyAgoraPage page,
        IMessageBoxProvider messageBox,
        Infrastructure.Crypto.IAgoraCryptoServiceProvider cryptoProvider,
        Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> settingsStore)
       : base(page, messageBox)
    {
        this.cryptoProvider = cryptoProvider;
        this.settingsStore = settingsStore;
    }

    public bool TryRegisterUserIfNeeded(WizardState state)
    {
        // With the module disabled there is nothing to register, so the step succeeds.
        if (!state.EnableMyAgoraModule)
        {
            return true;
        }

        try
        {
            var userCredentials = new UserRegistration
            {
                Email = state.MyAgoraUser,
                Password = state.MyAgoraPassword
            };

            // Credentials travel as an encrypted Base64 XML payload rather than as plain fields.
            var xmlPayload = cryptoProvider.EncryptXmlToBase64(userCredentials);

            // The proxy is disposed when the try block exits, and the call may wait up to ten
            // minutes.
            using var proxy = new MyAgoraWebServiceProxy(settingsStore.Load().MyAgoraServiceUrl, TimeSpan.FromMinutes(10));
            
            var result = proxy.RegisterUser(xmlPayload);

            // An existing account with a mismatched password gets a specific warning, then falls
            // through and yields false.
            if (result == RegistrationResult.InvalidPassword)
            {
                MessageBox.Show(Localize.Text(Res.Msg.MSG_MY_AGORA_USER_ACCOUNT_ALREADY_EXISTS_BUT_PASSWORD_IS_INVALID, state.MyAgoraUser), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
            }

            // Any result other than UserCreated or UserUpdated fails the step.
            return result.IsIn(RegistrationResult.UserCreated, RegistrationResult.UserUpdated);
        }
        catch (Exception ex)
        {
            // Errors from encryption, loading settings or the web call are all reported with their
            // message and fail the step.
            MessageBox.Show(Localize.Text(Res.Msg.MSG_MY_AGORA_CONNECTION_COULD_NOT_BE_ESTABLISHED, ex.Message), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
            return false;
        }
    }
}
