/*
 * A dialog for switching optional modules on and configuring them. It edits a ServerSettings model
 * through data binding. The constructor with dependencies builds the controls, then ConfigureView
 * wires the events and binds each checkbox and text box to a ServerSettings property. A presenter
 * is attached with AttachPresenter and supplies the model through BindTo. OK, Enter and the test
 * button copy the screen back into the model and hand it to the presenter only if that update
 * succeeds, while each module checkbox enables or disables the panel that holds that module's
 * settings.
 */
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms.DataBinding;
using System.Diagnostics;
using System.Reflection;
using CALVILIO.POS.ApplicationCore.Services;

namespace CALVILIO.POS.ApplicationCore.Modules
{
    public class ActivateModulesMiniView : AdminBaseForm, IActivateModulesView
    {
        /// <summary>
        /// Set by AttachPresenter. Every button, key and user-edit handler calls through it, so it
        /// must be attached before the user can act on the form.
        /// </summary>
        private IActivateModulesPresenter presenter;
        private readonly IShowDocumentView documentView;

        /// <summary>
        /// Maps ServerSettings properties to controls. It is created in ConfigureView, so it is
        /// null when only the parameterless constructor has run.
        /// </summary>
        private ScreenBinder<ServerSettings> binder;
        /// <summary>
        /// Binds the users list control to the model's AllMyAgoraUsers property by name. It is
        /// added to binder so that it takes part in the same binding as the other controls.
        /// </summary>
        private MyAgoraUserControlBinder<ServerSettings> usersBinder;
        private readonly IErrorProvider errorProvider;
        private readonly IModuleActivationValidator validator;
        private MyAgoraUserControl usersControl;
        private readonly IMessageBoxProvider messageBox;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpModules;
        private System.Windows.Forms.CheckBox chkActivateStock;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkEmailingModule;
        private System.Windows.Forms.Panel pnlMailingConfiguration;
        private System.Windows.Forms.Label lblEmailingInfo;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblSmtpServer;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.TextBox txtSmtpPassword;
        private System.Windows.Forms.TextBox txtSmtpUser;
        private System.Windows.Forms.TextBox txtSmtpPort;
        private System.Windows.Forms.TextBox txtSmtp;
        private System.Windows.Forms.Button btnTestEmailingSettings;
        private System.Windows.Forms.CheckBox chkEnableSsl;
        private System.Windows.Forms.CheckBox chkEnableMyAgora;
        private System.Windows.Forms.LinkLabel lnkMyAgoraConditions;
        private System.Windows.Forms.Label lblServiceConditions;
        private System.Windows.Forms.Panel pnlMyAgoraModule;
        private System.Windows.Forms.Panel pnlMyAgoraUsers;
        private System.Windows.Forms.Label lblMyAgoraInfo;
        private System.Windows.Forms.Panel pnlZapperConfiguration;
        private System.Windows.Forms.TextBox txtZapperSiteId;
        private System.Windows.Forms.TextBox txtZapperMerchantId;
        private System.Windows.Forms.Label lblMerchantId;
        private System.Windows.Forms.Label lblSiteId;
        private System.Windows.Forms.LinkLabel lnkZapperConditions;
        private System.Windows.Forms.Label lblZapperServiceConditions;
        private System.Windows.Forms.CheckBox chkEnableZapperModule;

        /// <summary>
        /// Only builds the controls. No events, binding or dependencies are set up here, so the
        /// dialog's actions rely on the other constructor.
        /// </summary>
        public ActivateModulesMiniView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so InitializeComponent has created
        /// pnlMyAgoraUsers and the other controls before ConfigureView uses them. The dependencies
        /// are stored before ConfigureView because the binders receive errorProvider and validator
        /// there.
        /// </summary>
        public ActivateModulesMiniView(IErrorProvider errorProvider, 
            IModuleActivationValidator validator, 
            IShowDocumentView documentView,
            IMessageBoxProvider messageBox)
            : this()
        {
            this.errorProvider = errorProvider;
            this.validator = validator;
            this.documentView = documentView;
            this.messageBox = messageBox;
            ConfigureView();

        }

        /// <summary>
        /// Runs on the form's Load event and overwrites the Spanish texts set by
        /// InitializeComponent with localized resource strings.
        /// </summary>
        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES);
            grpModules.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GRP);
            lblInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INFO_LBL);
            chkEmailingModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EMAILING_CHK);
            lblEmailingInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EMAILING_INFO_LBL);
            lblEmail.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EMAIL_LBL);
            lblSmtpServer.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SMTP_SERVER_LBL);
            lblPort.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_PORT_LBL);
            lblUser.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_USER_LBL);
            lblPassword.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_PASSWORD_LBL);
            chkEnableSsl.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_SSL_CHK);
            btnTestEmailingSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_TEST_EMALING_BTN);
            chkEnableMyAgora.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MY_AGORA_CHK);
            lblServiceConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MY_AGORA_SERVICE_CONDITIONS_LBL);
            lnkMyAgoraConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MY_AGORA_SERVICE_CONDITIONS_LNK);
            lblMyAgoraInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MY_AGORA_INFO_LBL);
            chkEnableZapperModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_ZAPPER_MODULE_CHK);
            lblZapperServiceConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ZAPPER_SERVICE_CONDITIONS_LBL);
            lnkZapperConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ZAPPER_CONDITIONS_LNK);
            lblMerchantId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MERCHANT_ID_LBL);
            lblSiteId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SITE_ID_LBL);
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);

        }

        private void ConfigureView()
        {
            // Created in code and docked to fill pnlMyAgoraUsers, so it takes that panel's size.
            usersControl = new MyAgoraUserControl {Dock = System.Windows.Forms.DockStyle.Fill};

            // The control asks the presenter whether an edit goes ahead. The presenter's out flag
            // is copied into args.Cancel, so a true value cancels the edit inside the control.
            usersControl.EditMyAgoraUser += args =>
                                                {
                                                    bool cancel;
                                                    presenter.EditMyAgoraUser(args.User, out cancel);
                                                    args.Cancel = cancel;
                                                };

            pnlMyAgoraUsers.Controls.Add(usersControl);

            usersBinder = new MyAgoraUserControlBinder<ServerSettings>(usersControl, "AllMyAgoraUsers", errorProvider);

            binder = new ScreenBinder<ServerSettings>(errorProvider);

            // OK and Enter share the same wait-cursor-wrapped ActivateModules, and Escape shares
            // Cancel with the Cancel button. The CheckedChanged handlers keep each settings panel
            // enabled only while its module checkbox is checked.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnOk).Click.Do(With.WaitCursor(ActivateModules))
                .And.On(btnTestEmailingSettings).Click.Do(With.WaitCursor(TestEmailingSettings))
                .And.On(lnkMyAgoraConditions).Click.Do(ShowMyAgoraConditions)
                .And.On(chkEmailingModule).CheckedChanged.Do(() => pnlMailingConfiguration.Enabled = chkEmailingModule.Checked)
                .And.On(chkEnableMyAgora).CheckedChanged.Do(() => pnlMyAgoraModule.Enabled = chkEnableMyAgora.Checked)
                .And.On(chkEnableZapperModule).CheckedChanged.Do(() => pnlZapperConfiguration.Enabled = chkEnableZapperModule.Checked)
                .And.On(lnkZapperConditions).Click.Do(ShowZapperConditions)
            .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
            .And.On(this).KeyDown(Keys.Return).Do(With.WaitCursor(ActivateModules))
            .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Each binding pairs a ServerSettings property with its control. The validator passed
            // to the constructor is registered on the whole binder after the users binder is
            // added.
            Configure.The(binder)
                .And.BindProperty(x => x.EnableStockModule).To(chkActivateStock)
                .And.BindProperty(x => x.EnableEmailingModule).To(chkEmailingModule)
                .And.BindProperty(x => x.EnableMyAgoraModule).To(chkEnableMyAgora)
                .And.BindProperty(x => x.EmailAddress).To(txtEmail)
                .And.BindProperty(x => x.SmtpHost).To(txtSmtp)
                .And.BindProperty(x => x.SmtpPort).To(txtSmtpPort)
                .And.BindProperty(x => x.SmtpUser).To(txtSmtpUser)
                .And.BindProperty(x => x.SmtpPassword).To(txtSmtpPassword)
                .And.BindProperty(x => x.SmtpEnableSsl).To(chkEnableSsl)
                .And.BindProperty(x => x.EnableZapperModule).To(chkEnableZapperModule)
                .And.BindProperty(x => x.ZapperMerchandId).To(txtZapperMerchantId)
                .And.BindProperty(x => x.ZapperSiteId).To(txtZapperSiteId)
                .And.Add(usersBinder)
                .And.ValidateWith(validator);
        }

        private void ShowMyAgoraConditions()
        {
            // The resource name must equal the embedded file's full manifest name, because
            // GetManifestResourceStream returns null when no resource matches.
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CALVILIO.POS.ApplicationCore.MyAgoraConditions.rtf");
            documentView.BindToRtfDocument(Localize.Text(Res.Msg.MSG_SERVICE_CONDITIONS), stream);
            documentView.ShowDialog();
        }

        /// <summary>
        /// Hands the address to the shell, which opens it with the default handler. The method uses
        /// no instance state.
        /// </summary>
        private static void ShowZapperConditions()
        {
            Process.Start("http://www.vendor.example/condiciones-servicio.html#zapper");
        }

        private void Cancel()
        {
            // Closing is delegated to the presenter rather than done by the form itself.
            presenter.Close();
        }

        private void ActivateModules()
        {
            // UpdateModel copies control values into the bound model and reports success. When it
            // returns false, nothing reaches the presenter.
            if (binder.UpdateModel())
            {
                presenter.ActivateModules(binder.GetModel());
            }
        }

        private void TestEmailingSettings()
        {
            // Uses the same update step as ActivateModules, so the test e-mail is built from the
            // values currently on screen, and only when the update succeeds.
            if (binder.UpdateModel())
            {
                presenter.SendTestEmail(binder.GetModel());
            }
        }
        public void AttachPresenter(IActivateModulesPresenter presenter)
        {
            this.presenter = presenter;
        }


        public void BindTo(ServerSettings model)
        {
            // The panel states are set directly after binding because CheckedChanged fires only
            // when a value changes. For example, a model with EnableEmailingModule false on an
            // already unchecked box raises no event, and pnlMailingConfiguration would stay
            // enabled, since the designer leaves panels enabled.
            binder.BindTo(model);
            pnlMailingConfiguration.Enabled = chkEmailingModule.Checked;
            pnlMyAgoraModule.Enabled = chkEnableMyAgora.Checked;
            pnlZapperConfiguration.Enabled = chkEnableZapperModule.Checked;
        }

        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; base.Dispose handles the form and its
            // child controls.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the child controls, suspends layout while they are positioned and added to their
        /// containers, then resumes it. The texts set here are replaced by LocalizeView when the
        /// form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpModules = new System.Windows.Forms.GroupBox();
            this.pnlMyAgoraModule = new System.Windows.Forms.Panel();
            this.pnlMyAgoraUsers = new System.Windows.Forms.Panel();
            this.lblMyAgoraInfo = new System.Windows.Forms.Label();
            this.lnkMyAgoraConditions = new System.Windows.Forms.LinkLabel();
            this.lblServiceConditions = new System.Windows.Forms.Label();
            this.chkEnableMyAgora = new System.Windows.Forms.CheckBox();
            this.pnlMailingConfiguration = new System.Windows.Forms.Panel();
            this.chkEnableSsl = new System.Windows.Forms.CheckBox();
            this.btnTestEmailingSettings = new System.Windows.Forms.Button();
            this.txtSmtpPassword = new System.Windows.Forms.TextBox();
            this.txtSmtpUser = new System.Windows.Forms.TextBox();
            this.txtSmtpPort = new System.Windows.Forms.TextBox();
            this.txtSmtp = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblEmailingInfo = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblSmtpServer = new System.Windows.Forms.Label();
            this.chkEmailingModule = new System.Windows.Forms.CheckBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.chkActivateStock = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlZapperConfiguration = new System.Windows.Forms.Panel();
            this.txtZapperSiteId = new System.Windows.Forms.TextBox();
            this.txtZapperMerchantId = new System.Windows.Forms.TextBox();
            this.lblMerchantId = new System.Windows.Forms.Label();
            this.lblSiteId = new System.Windows.Forms.Label();
            this.lnkZapperConditions = new System.Windows.Forms.LinkLabel();
            this.lblZapperServiceConditions = new System.Windows.Forms.Label();
            this.chkEnableZapperModule = new System.Windows.Forms.CheckBox();
            this.grpModules.SuspendLayout();
            this.pnlMyAgoraModule.SuspendLayout();
            this.pnlMailingConfiguration.SuspendLayout();
            this.pnlZapperConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpModules
            // 
            this.grpModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpModules.Controls.Add(this.pnlZapperConfiguration);
            this.grpModules.Controls.Add(this.lnkZapperConditions);
            this.grpModules.Controls.Add(this.lblZapperServiceConditions);
            this.grpModules.Controls.Add(this.chkEnableZapperModule);
            this.grpModules.Controls.Add(this.pnlMyAgoraModule);
            this.grpModules.Controls.Add(this.lnkMyAgoraConditions);
            this.grpModules.Controls.Add(this.lblServiceConditions);
            this.grpModules.Controls.Add(this.chkEnableMyAgora);
            this.grpModules.Controls.Add(this.pnlMailingConfiguration);
            this.grpModules.Controls.Add(this.chkEmailingModule);
            this.grpModules.Controls.Add(this.lblInfo);
            this.grpModules.Controls.Add(this.chkActivateStock);
            this.grpModules.Location = new System.Drawing.Point(4, 4);
            this.grpModules.Name = "grpModules";
            this.grpModules.Size = new System.Drawing.Size(772, 416);
            this.grpModules.TabIndex = 0;
            this.grpModules.TabStop = false;
            this.grpModules.Text = "Módulos Disponibles";
            // 
            // pnlMyAgoraModule
            // 
            this.pnlMyAgoraModule.Controls.Add(this.pnlMyAgoraUsers);
            this.pnlMyAgoraModule.Controls.Add(this.lblMyAgoraInfo);
            this.pnlMyAgoraModule.Location = new System.Drawing.Point(408, 116);
            this.pnlMyAgoraModule.Name = "pnlMyAgoraModule";
            this.pnlMyAgoraModule.Size = new System.Drawing.Size(351, 276);
            this.pnlMyAgoraModule.TabIndex = 59;
            // 
            // pnlMyAgoraUsers
            // 
            this.pnlMyAgoraUsers.Location = new System.Drawing.Point(7, 28);
            this.pnlMyAgoraUsers.Name = "pnlMyAgoraUsers";
            this.pnlMyAgoraUsers.Size = new System.Drawing.Size(337, 240);
            this.pnlMyAgoraUsers.TabIndex = 0;
            // 
            // lblMyAgoraInfo
            // 
            this.lblMyAgoraInfo.Location = new System.Drawing.Point(8, 8);
            this.lblMyAgoraInfo.Name = "lblMyAgoraInfo";
            this.lblMyAgoraInfo.Size = new System.Drawing.Size(336, 20);
            this.lblMyAgoraInfo.TabIndex = 51;
            this.lblMyAgoraInfo.Text = "Introduzca las cuentas de My Ágora que desea sincronizar. ";
            // 
            // lnkMyAgoraConditions
            // 
            this.lnkMyAgoraConditions.AutoSize = true;
            this.lnkMyAgoraConditions.Location = new System.Drawing.Point(616, 96);
            this.lnkMyAgoraConditions.Name = "lnkMyAgoraConditions";
            this.lnkMyAgoraConditions.Size = new System.Drawing.Size(123, 13);
            this.lnkMyAgoraConditions.TabIndex = 5;
            this.lnkMyAgoraConditions.TabStop = true;
            this.lnkMyAgoraConditions.Text = "condiciones del servicio.";
            // 
            // lblServiceConditions
            // 
            this.lblServiceConditions.Location = new System.Drawing.Point(416, 96);
            this.lblServiceConditions.Name = "lblServiceConditions";
            this.lblServiceConditions.Size = new System.Drawing.Size(208, 16);
            this.lblServiceConditions.TabIndex = 56;
            this.lblServiceConditions.Text = "Al activar este módulo, usted acepta las";
            // 
            // chkEnableMyAgora
            // 
            this.chkEnableMyAgora.AutoSize = true;
            this.chkEnableMyAgora.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableMyAgora.Location = new System.Drawing.Point(396, 76);
            this.chkEnableMyAgora.Name = "chkEnableMyAgora";
            this.chkEnableMyAgora.Size = new System.Drawing.Size(214, 17);
            this.chkEnableMyAgora.TabIndex = 4;
            this.chkEnableMyAgora.Text = "Activar Módulo de Enlace con My Ágora";
            this.chkEnableMyAgora.UseVisualStyleBackColor = true;
            // 
            // pnlMailingConfiguration
            // 
            this.pnlMailingConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMailingConfiguration.Controls.Add(this.chkEnableSsl);
            this.pnlMailingConfiguration.Controls.Add(this.btnTestEmailingSettings);
            this.pnlMailingConfiguration.Controls.Add(this.txtSmtpPassword);
            this.pnlMailingConfiguration.Controls.Add(this.txtSmtpUser);
            this.pnlMailingConfiguration.Controls.Add(this.txtSmtpPort);
            this.pnlMailingConfiguration.Controls.Add(this.txtSmtp);
            this.pnlMailingConfiguration.Controls.Add(this.lblPort);
            this.pnlMailingConfiguration.Controls.Add(this.txtEmail);
            this.pnlMailingConfiguration.Controls.Add(this.lblEmail);
            this.pnlMailingConfiguration.Controls.Add(this.lblEmailingInfo);
            this.pnlMailingConfiguration.Controls.Add(this.lblPassword);
            this.pnlMailingConfiguration.Controls.Add(this.lblUser);
            this.pnlMailingConfiguration.Controls.Add(this.lblSmtpServer);
            this.pnlMailingConfiguration.Location = new System.Drawing.Point(32, 124);
            this.pnlMailingConfiguration.Name = "pnlMailingConfiguration";
            this.pnlMailingConfiguration.Size = new System.Drawing.Size(338, 168);
            this.pnlMailingConfiguration.TabIndex = 48;
            // 
            // chkEnableSsl
            // 
            this.chkEnableSsl.AutoSize = true;
            this.chkEnableSsl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableSsl.Location = new System.Drawing.Point(108, 116);
            this.chkEnableSsl.Name = "chkEnableSsl";
            this.chkEnableSsl.Size = new System.Drawing.Size(130, 17);
            this.chkEnableSsl.TabIndex = 5;
            this.chkEnableSsl.Text = "Habilitar conexión SSL";
            this.chkEnableSsl.UseVisualStyleBackColor = true;
            // 
            // btnTestEmailingSettings
            // 
            this.btnTestEmailingSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestEmailingSettings.Location = new System.Drawing.Point(108, 140);
            this.btnTestEmailingSettings.Name = "btnTestEmailingSettings";
            this.btnTestEmailingSettings.Size = new System.Drawing.Size(132, 23);
            this.btnTestEmailingSettings.TabIndex = 6;
            this.btnTestEmailingSettings.Text = "Probar Configuración";
            this.btnTestEmailingSettings.UseVisualStyleBackColor = true;
            // 
            // txtSmtpPassword
            // 
            this.txtSmtpPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSmtpPassword.Location = new System.Drawing.Point(244, 88);
            this.txtSmtpPassword.Name = "txtSmtpPassword";
            this.txtSmtpPassword.PasswordChar = '*';
            this.txtSmtpPassword.Size = new System.Drawing.Size(76, 20);
            this.txtSmtpPassword.TabIndex = 4;
            // 
            // txtSmtpUser
            // 
            this.txtSmtpUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSmtpUser.Location = new System.Drawing.Point(108, 88);
            this.txtSmtpUser.Name = "txtSmtpUser";
            this.txtSmtpUser.Size = new System.Drawing.Size(76, 20);
            this.txtSmtpUser.TabIndex = 3;
            // 
            // txtSmtpPort
            // 
            this.txtSmtpPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSmtpPort.Location = new System.Drawing.Point(272, 64);
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.Size = new System.Drawing.Size(48, 20);
            this.txtSmtpPort.TabIndex = 2;
            // 
            // txtSmtp
            // 
            this.txtSmtp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSmtp.Location = new System.Drawing.Point(108, 64);
            this.txtSmtp.Name = "txtSmtp";
            this.txtSmtp.Size = new System.Drawing.Size(104, 20);
            this.txtSmtp.TabIndex = 1;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(224, 68);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(41, 13);
            this.lblPort.TabIndex = 54;
            this.lblPort.Text = "Puerto:";
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail.Location = new System.Drawing.Point(108, 40);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(212, 20);
            this.txtEmail.TabIndex = 0;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(16, 44);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(55, 13);
            this.lblEmail.TabIndex = 52;
            this.lblEmail.Text = "Dirección:";
            // 
            // lblEmailingInfo
            // 
            this.lblEmailingInfo.Location = new System.Drawing.Point(8, 8);
            this.lblEmailingInfo.Name = "lblEmailingInfo";
            this.lblEmailingInfo.Size = new System.Drawing.Size(324, 28);
            this.lblEmailingInfo.TabIndex = 51;
            this.lblEmailingInfo.Text = "Configure la cuenta de correo desde la que se enviarán los \r\ne-mailings.";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(200, 92);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(37, 13);
            this.lblPassword.TabIndex = 50;
            this.lblPassword.Text = "Clave:";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(16, 92);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(46, 13);
            this.lblUser.TabIndex = 49;
            this.lblUser.Text = "Usuario:";
            // 
            // lblSmtpServer
            // 
            this.lblSmtpServer.AutoSize = true;
            this.lblSmtpServer.Location = new System.Drawing.Point(16, 68);
            this.lblSmtpServer.Name = "lblSmtpServer";
            this.lblSmtpServer.Size = new System.Drawing.Size(82, 13);
            this.lblSmtpServer.TabIndex = 48;
            this.lblSmtpServer.Text = "Servidor SMTP:";
            // 
            // chkEmailingModule
            // 
            this.chkEmailingModule.AutoSize = true;
            this.chkEmailingModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEmailingModule.Location = new System.Drawing.Point(20, 104);
            this.chkEmailingModule.Name = "chkEmailingModule";
            this.chkEmailingModule.Size = new System.Drawing.Size(153, 17);
            this.chkEmailingModule.TabIndex = 1;
            this.chkEmailingModule.Text = "Activar Módulo de e-mailing";
            this.chkEmailingModule.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(8, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(368, 48);
            this.lblInfo.TabIndex = 41;
            this.lblInfo.Text = "Desde esta ventana podrá activar módulos que ofrecen nuevas opciones en Ágora. Tenga en cuenta que algunos módulos pueden suponer una penalización en el rendimiento de la aplicación.";
            // 
            // chkActivateStock
            // 
            this.chkActivateStock.AutoSize = true;
            this.chkActivateStock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkActivateStock.Location = new System.Drawing.Point(20, 76);
            this.chkActivateStock.Name = "chkActivateStock";
            this.chkActivateStock.Size = new System.Drawing.Size(192, 17);
            this.chkActivateStock.TabIndex = 0;
            this.chkActivateStock.Text = "Activar Módulo de Compras y Stock";
            this.chkActivateStock.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(620, 433);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Aceptar";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(700, 433);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // pnlZapperConfiguration
            // 
            this.pnlZapperConfiguration.Controls.Add(this.txtZapperSiteId);
            this.pnlZapperConfiguration.Controls.Add(this.txtZapperMerchantId);
            this.pnlZapperConfiguration.Controls.Add(this.lblMerchantId);
            this.pnlZapperConfiguration.Controls.Add(this.lblSiteId);
            this.pnlZapperConfiguration.Location = new System.Drawing.Point(32, 340);
            this.pnlZapperConfiguration.Name = "pnlZapperConfiguration";
            this.pnlZapperConfiguration.Size = new System.Drawing.Size(332, 52);
            this.pnlZapperConfiguration.TabIndex = 75;
            // 
            // txtZapperSiteId
            // 
            this.txtZapperSiteId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtZapperSiteId.Location = new System.Drawing.Point(120, 28);
            this.txtZapperSiteId.Name = "txtZapperSiteId";
            this.txtZapperSiteId.Size = new System.Drawing.Size(112, 20);
            this.txtZapperSiteId.TabIndex = 1;
            // 
            // txtZapperMerchantId
            // 
            this.txtZapperMerchantId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtZapperMerchantId.Location = new System.Drawing.Point(120, 4);
            this.txtZapperMerchantId.Name = "txtZapperMerchantId";
            this.txtZapperMerchantId.Size = new System.Drawing.Size(112, 20);
            this.txtZapperMerchantId.TabIndex = 0;
            // 
            // lblMerchantId
            // 
            this.lblMerchantId.AutoSize = true;
            this.lblMerchantId.Location = new System.Drawing.Point(8, 8);
            this.lblMerchantId.Name = "lblMerchantId";
            this.lblMerchantId.Size = new System.Drawing.Size(63, 13);
            this.lblMerchantId.TabIndex = 52;
            this.lblMerchantId.Text = "Id Empresa:";
            // 
            // lblSiteId
            // 
            this.lblSiteId.AutoSize = true;
            this.lblSiteId.Location = new System.Drawing.Point(8, 32);
            this.lblSiteId.Name = "lblSiteId";
            this.lblSiteId.Size = new System.Drawing.Size(96, 13);
            this.lblSiteId.TabIndex = 48;
            this.lblSiteId.Text = "Id Establecimiento:";
            // 
            // lnkZapperConditions
            // 
            this.lnkZapperConditions.AutoSize = true;
            this.lnkZapperConditions.Location = new System.Drawing.Point(240, 324);
            this.lnkZapperConditions.Name = "lnkZapperConditions";
            this.lnkZapperConditions.Size = new System.Drawing.Size(123, 13);
            this.lnkZapperConditions.TabIndex = 3;
            this.lnkZapperConditions.TabStop = true;
            this.lnkZapperConditions.Text = "condiciones del servicio.";
            // 
            // lblZapperServiceConditions
            // 
            this.lblZapperServiceConditions.Location = new System.Drawing.Point(40, 324);
            this.lblZapperServiceConditions.Name = "lblZapperServiceConditions";
            this.lblZapperServiceConditions.Size = new System.Drawing.Size(208, 16);
            this.lblZapperServiceConditions.TabIndex = 76;
            this.lblZapperServiceConditions.Text = "Al activar este módulo, usted acepta las";
            // 
            // chkEnableZapperModule
            // 
            this.chkEnableZapperModule.AutoSize = true;
            this.chkEnableZapperModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableZapperModule.Location = new System.Drawing.Point(20, 304);
            this.chkEnableZapperModule.Name = "chkEnableZapperModule";
            this.chkEnableZapperModule.Size = new System.Drawing.Size(203, 17);
            this.chkEnableZapperModule.TabIndex = 2;
            this.chkEnableZapperModule.Text = "Activar Módulo de Enlace con Zapper";
            this.chkEnableZapperModule.UseVisualStyleBackColor = true;
            // 
            // ActivateModulesMiniView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(783, 461);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpModules);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateModulesMiniView";
            this.ShowInTaskbar = false;
            this.ShowKeyboardButton = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activar Módulos Adicionales";
            this.Controls.SetChildIndex(this.grpModules, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.grpModules.ResumeLayout(false);
            this.grpModules.PerformLayout();
            this.pnlMyAgoraModule.ResumeLayout(false);
            this.pnlMailingConfiguration.ResumeLayout(false);
            this.pnlMailingConfiguration.PerformLayout();
            this.pnlZapperConfiguration.ResumeLayout(false);
            this.pnlZapperConfiguration.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region IView Members

        /// <summary>
        /// The IView members are implemented explicitly and forward to the Form's own ShowDialog
        /// and DialogResult, so callers holding only the interface drive the real dialog.
        /// </summary>
        DialogResult IView.ShowDialog( IWin32Window owner )
        {
            return this.ShowDialog( owner );
        }

        DialogResult IView.ShowDialog()
        {
            return this.ShowDialog();
        }

        DialogResult IView.DialogResult
        {
            get
            {
                return this.DialogResult;
            }
            set
            {
                this.DialogResult = value;
            }
        }

        #endregion
    }
}
