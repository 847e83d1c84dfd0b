/*
 * Lets an administrator switch optional modules on or off and edit their mail, scale, user-list
 * and merchant settings on one ServerSettings object. The constructor builds the controls, then
 * ConfigureView wires events, the three binders and the validator. BindTo fills the scale list,
 * loads the model and syncs the panel states. OK, Enter, test mail and the integration link each
 * run UpdateModel and hand GetModel to the presenter. Cancel and Escape only call presenter.Close.
 * The browse buttons and the conditions links change no model value directly; the browse results
 * reach the model only on the next UpdateModel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.UI.SkinnableControls;
using Button = System.Windows.Forms.Button;
using Panel = System.Windows.Forms.Panel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.ApplicationCore.Modules {
    /// <summary>
    /// Admin dialog that turns optional modules on or off and edits their settings on a
    /// ServerSettings model. The view only collects and validates input. Saving, closing, test mail
    /// and sub-dialogs are handed to the presenter, so AttachPresenter must be called before the
    /// form takes any input.
    /// </summary>
    public class ActivateModulesView : AdminBaseForm, IActivateModulesView {
        /// <summary>
        /// Null until AttachPresenter runs. Every button, key and user-edit handler dereferences it
        /// when fired, so input before attaching throws NullReferenceException.
        /// </summary>
        private IActivateModulesPresenter presenter;
        /// <summary>
        /// Assigned only by the three-argument constructor. With the parameterless constructor it
        /// stays null and the embedded conditions link has nothing to show in.
        /// </summary>
        private readonly IShowDocumentView documentView;
        /// <summary>
        /// Created in ConfigureView and shared by every action that reads input. Its UpdateModel
        /// result decides whether the presenter is called at all.
        /// </summary>
        private ScreenBinder<ServerSettings> binder;
        /// <summary>
        /// Kept as a field, not just added to the screen binder, because BindTo must fill its item
        /// list before each bind.
        /// </summary>
        private ListControlBinder<ServerSettings> scaleTypeBinder;
        private MyAgoraUserControlBinder<ServerSettings> usersBinder;
        /// <summary>
        /// A single provider is shared by the list binder, the user binder and the screen binder,
        /// so their errors appear side by side.
        /// </summary>
        private readonly IErrorProvider errorProvider;
        private readonly IModuleActivationValidator validator;
        private MyAgoraUserControl usersControl;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates and lays out the controls only. No binders, events or localization exist after
        /// this constructor alone, and BindTo would fail on the null scaleTypeBinder.
        /// </summary>
        public ActivateModulesView() {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent creates every control
        /// before ConfigureView wires events and binders to them. The dependencies are assigned
        /// first because ConfigureView passes errorProvider and validator into the binders.
        /// </summary>
        public ActivateModulesView(IErrorProvider errorProvider, IModuleActivationValidator validator, IShowDocumentView documentView) : this() {
            this.errorProvider = errorProvider;
            this.validator = validator;
            this.documentView = documentView;
            // Must stay last: it reads errorProvider and validator, which are still null until the
            // three assignments above.
            ConfigureView();
        }

        /// <summary>
        /// Runs on the form's Load event, so every caption written in InitializeComponent is only a
        /// design-time default and is replaced before the form is first shown. The browse buttons
        /// get images in ConfigureView instead of text here.
        /// </summary>
        private void LocalizeView() {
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
            
            // Both conditions labels and links take their texts from separate resource keys. The
            // sentence and the link are two controls placed side by side, so translations must
            // read well when split.
            chkEnableMyAgora.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MY_AGORA_CHK);
            lblServiceConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MY_AGORA_SERVICE_CONDITIONS_LBL);
            lnkMyAgoraConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MY_AGORA_SERVICE_CONDITIONS_LNK);
            lblMyAgoraInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MY_AGORA_INFO_LBL);
            
            lblScaleExporterPath.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_EXPORTER_PATH_LBL);
            lblScaleExporterWorkingFolder.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_WORKING_FOLDER_LBL);
            lblScaleType.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_TYPE_LBL);

            lnkConfigureIntegrationServices.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INTEGRATION_SERVICE_ADVANCED_OPTIONS_LNK);

            chkActivateStock.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_STOCK_CHK);
            chkPriceListSchedulerModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_PRICE_LIST_SCHEDULE_CHK);
            chkCashControlModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CASH_CONTROL_CHK);
            chkEnableCctv.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CCTV_CHK);
            chkEnableScaleSystem.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_CHK);
            chkEnableTraceabilityModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_TRACEABILITY_CHK);
            chkEnableSizeAndColorModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SIZE_AND_COLOR_CHK);
            chkActivateStock.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_STOCK_CHK);
            chkEnableIntegrationServicesModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INTEGRATION_SERVICES_CHK);
            chkPriceListSchedulerModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_PRICE_LIST_SCHEDULE_CHK);
            chkCashControlModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CASH_CONTROL_CHK);
            chkEnableCctv.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CCTV_CHK);
            chkAppointmentsModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_APPOINTMENT_CHK);
            chkEnableZapperModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_ZAPPER_MODULE_CHK);
            lblZapperServiceConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ZAPPER_SERVICE_CONDITIONS_LBL);
            lnkZapperConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ZAPPER_CONDITIONS_LNK);
            lblMerchantId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_MERCHANT_ID_LBL);
            lblSiteId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SITE_ID_LBL);

            // The OK and Cancel captions come from the shared Res.Common keys rather than this
            // dialog's Res.Cfg keys.
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        /// <summary>
        /// Order matters here. The users control must exist and sit in its panel before its binder
        /// is built. All three binders must exist before they are configured and added to the
        /// screen binder below.
        /// </summary>
        private void ConfigureView() {
            // Docking fills pnlMyAgoraUsers, which the designer leaves empty, so this control is
            // the panel's only content.
            usersControl = new MyAgoraUserControl { Dock = DockStyle.Fill };
            // The handler reads the presenter field when the event fires, not when it is attached,
            // so a presenter attached later is still used. The presenter's cancel result is passed
            // back through args so the control can undo the edit.
            usersControl.EditMyAgoraUser += args => {
                // Starts false only by language rule; the out parameter means the presenter must
                // set it before returning.
                bool cancel;
                presenter.EditMyAgoraUser(args.User, out cancel);
                args.Cancel = cancel;
            };
            // Placing it in pnlMyAgoraUsers puts it under pnlMyAgoraModule, so the module
            // checkbox's panel toggle also enables or disables the user list.
            pnlMyAgoraUsers.Controls.Add(usersControl);

            // A scale type must always be selected. An empty selection is reported through the
            // error provider instead of being written to the model as null.
            scaleTypeBinder = new ListControlBinder<ServerSettings>(cmbScaleType, "ScaleType", errorProvider) { AllowNullValue = false };
            // Both list binders name their model property by string ("ScaleType" here and
            // "AllMyAgoraUsers" here). Renaming that ServerSettings property compiles fine but
            // breaks these bindings.
            usersBinder = new MyAgoraUserControlBinder<ServerSettings>(usersControl, "AllMyAgoraUsers", errorProvider);
            // Built empty. The property bindings, the two list binders and the validator are
            // attached to it by the fluent block below.
            binder = new ScreenBinder<ServerSettings>(errorProvider);

            // Each module checkbox enables or disables only its own settings panel or link. The
            // hidden values stay bound and are still saved when the module is off. Enter and
            // Escape repeat the OK and Cancel actions.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnOk).Click.Do(With.WaitCursor(ActivateModules))
                .And.On(btnTestEmailingSettings).Click.Do(With.WaitCursor(TestEmailingSettings))
                .And.On(lnkMyAgoraConditions).Click.Do(ShowMyAgoraConditions)
                .And.On(lnkConfigureIntegrationServices).Click.Do(ConfigureIntegrationServices)
                .And.On(lnkZapperConditions).Click.Do(ShowZapperConditions)
                .And.On(chkEmailingModule).CheckedChanged.Do(() => pnlMailingConfiguration.Enabled = chkEmailingModule.Checked)
                .And.On(chkEnableMyAgora).CheckedChanged.Do(() => pnlMyAgoraModule.Enabled = chkEnableMyAgora.Checked)
                .And.On(chkEnableScaleSystem).CheckedChanged.Do(() => pnlScaleSystem.Enabled = chkEnableScaleSystem.Checked)
                .And.On(chkEnableIntegrationServicesModule).CheckedChanged.Do(() => lnkConfigureIntegrationServices.Enabled = chkEnableIntegrationServicesModule.Checked)
                .And.On(chkEnableZapperModule).CheckedChanged.Do(() => pnlZapperConfiguration.Enabled = chkEnableZapperModule.Checked)
                .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
                .And.On(this).KeyDown(Keys.Return).Do(With.WaitCursor(ActivateModules))
                .And.On(btnBrowseExe).Click.Do(BrowseScaleExporterPath)
                .And.On(btnBrowseWorkingFolder).Click.Do(BrowseScaleWorkingFolder)
                .And.The(btnBrowseExe).HasImage(SkinManager.CurrentSkin.Icons.SearchFile16)
                .And.The(btnBrowseWorkingFolder).HasImage(SkinManager.CurrentSkin.Icons.SearchFolder16)
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Each checkbox and text box maps to one ServerSettings property. ValidateWith hooks
            // the validator into UpdateModel, so every action that calls UpdateModel is blocked by
            // invalid input.
            Configure.The(binder).And
                .BindProperty(x => x.EnableStockModule).To(chkActivateStock)
                .And.BindProperty(x => x.EnableEmailingModule).To(chkEmailingModule)
                .And.BindProperty(x => x.EnableIntegrationServicesModule).To(chkEnableIntegrationServicesModule)
                .And.BindProperty(x => x.EnableMyAgoraModule).To(chkEnableMyAgora)
                .And.BindProperty(x => x.EnableZapperModule).To(chkEnableZapperModule)
                .And.BindProperty(x => x.ZapperMerchandId).To(txtZapperMerchantId)
                .And.BindProperty(x => x.ZapperSiteId).To(txtZapperSiteId)
                .And.BindProperty(x => x.EmailAddress).To(txtEmail)
                .And.BindProperty(x => x.SmtpHost).To(txtSmtp)
                .And.BindProperty(x => x.SmtpPort).To(txtSmtpPort)
                .And.BindProperty(x => x.SmtpUser).To(txtSmtpUser)
                .And.BindProperty(x => x.SmtpPassword).To(txtSmtpPassword)
                .And.BindProperty(x => x.SmtpEnableSsl).To(chkEnableSsl)
                .And.BindProperty(x => x.EnableCashControlModule).To(chkCashControlModule)
                .And.BindProperty(x => x.EnablePriceListSchedulerModule).To(chkPriceListSchedulerModule)
                .And.BindProperty(x => x.EnableCctvModule).To(chkEnableCctv)
                .And.BindProperty(x => x.EnableScaleSystemModule).To(chkEnableScaleSystem)
                .And.BindProperty(x => x.ScaleSystemExporterPath).To(txtScaleSystemExporterPath)
                .And.BindProperty(x => x.ScaleSystemWorkingFolder).To(txtScaleSystemWorkingFolder)
                .And.BindProperty(x => x.EnableTraceabilityModule).To(chkEnableTraceabilityModule)
                .And.BindProperty(x => x.EnableSizeAndColorModule).To(chkEnableSizeAndColorModule)
                .And.BindProperty(x => x.EnableAppointmentsModule).To(chkAppointmentsModule)
                .And.Add(usersBinder)
                .And.Add(scaleTypeBinder)
                .And.ValidateWith(validator);
        }

        /// <summary>
        /// Copies the controls into the model first, so the integration-services setup sees unsaved
        /// edits. Nothing opens when validation fails.
        /// </summary>
        private void ConfigureIntegrationServices() {
            if (binder.UpdateModel()) {
                // Runs only after a successful UpdateModel, so the presenter receives a model that
                // already passed the validator.
                presenter.ConfigureIntegrationServices(binder.GetModel());
            }
        }

        /// <summary>
        /// Starts the folder picker at the folder already typed, if any. Cancelling keeps the
        /// current text.
        /// </summary>
        private void BrowseScaleWorkingFolder() {
            // The using block disposes the dialog even if ShowDialog throws.
            using (var folderDialog = new FolderBrowserDialog()) {
                folderDialog.Description = Localize.Text(Res.Cfg.ACTIVATE_MODULES_VIEW_SELECT_SCALE_FOLDER_LBL);
                // Lets the user create the working folder from inside the picker rather than
                // beforehand.
                folderDialog.ShowNewFolderButton = true;

                // Whitespace-only text counts as empty and leaves the dialog at its default start
                // folder.
                var path = txtScaleSystemWorkingFolder.Text.Trim();
                if (path.Length > 0)
                    folderDialog.SelectedPath = path;
                // Only OK writes back. The chosen path goes to the text box, not the model; it is
                // checked and stored on the next UpdateModel.
                if (folderDialog.ShowDialog() == DialogResult.OK)
                    txtScaleSystemWorkingFolder.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Only one existing file can be picked. The file type filter comes from localized text, so
        /// translations must keep the "description|pattern" format.
        /// </summary>
        private void BrowseScaleExporterPath() {
            // Unlike the folder picker, this dialog shows no localized title; only the filter text
            // is localized.
            using (var fileDialog = new OpenFileDialog()) {
                // Blocks typing the name of a file that does not exist, so the text box gets only
                // paths that existed when chosen.
                fileDialog.CheckFileExists = true;
                fileDialog.Multiselect = false;
                fileDialog.Filter = Localize.Text(Res.Cfg.ACTIVATE_MODULES_VIEW_SELECT_SCALE_EXPORTER_FILTER);

                var path = txtScaleSystemExporterPath.Text.Trim();
                // Opens in the folder of the current path. The current file name itself is not
                // preselected.
                if (path.Length > 0)
                    fileDialog.InitialDirectory = Path.GetDirectoryName(path);
                // FileName holds the full path of the chosen file, which replaces whatever was
                // typed before.
                if (fileDialog.ShowDialog() == DialogResult.OK)
                    txtScaleSystemExporterPath.Text = fileDialog.FileName;
            }
        }

        private void ShowMyAgoraConditions() {
            // The name must match the embedded resource's full manifest name, namespace prefix
            // included. Renaming or moving the rtf file changes that name.
            var conditions = Assembly.GetExecutingAssembly().GetManifestResourceStream("CALVILIO.POS.ApplicationCore.MyAgoraConditions.rtf");
            // The dialog title comes from a shared message key, not from the link's own text.
            documentView.BindToRtfDocument(Localize.Text(Res.Msg.MSG_SERVICE_CONDITIONS), conditions);
            // Modal, so this form waits until the conditions document is closed.
            documentView.ShowDialog();
        }

        private void ShowZapperConditions() {
            // Unlike the other conditions link, this one reads no embedded resource and does not
            // use documentView; the address is handed to Process.Start.
            Process.Start("http://www.pos-vendor.example/condiciones-servicio.html#zapper");
        }

        /// <summary>
        /// Closing is left to the presenter, so any cleanup it does also runs for the Escape key.
        /// </summary>
        private void Cancel() {
            // Nothing is read from the controls, so unsaved edits are not checked here.
            presenter.Close();
        }

        /// <summary>
        /// Sends the model to the presenter only when every binder accepted its input and the
        /// validator passed. Otherwise the form stays open with the errors shown.
        /// </summary>
        private void ActivateModules() {
            if (binder.UpdateModel()) {
                // Runs inside With.WaitCursor for both the button and the Enter key, so the wait
                // cursor covers the save call.
                presenter.ActivateModules(binder.GetModel());
            }
        }

        /// <summary>
        /// Uses the same validated model as OK, so a test mail is sent with the values on screen
        /// even if they have not been saved.
        /// </summary>
        private void TestEmailingSettings() {
            if (binder.UpdateModel()) {
                // Unlike OK, this does not close or save; the model is only passed to
                // SendTestEmail.
                presenter.SendTestEmail(binder.GetModel());
            }
        }

        public void AttachPresenter(IActivateModulesPresenter presenter) {
            // Only stores the reference. The handlers read the field when they fire, so calling
            // this again switches presenters for all later input.
            this.presenter = presenter;
        }

        /// <summary>
        /// The scale type list must be filled before BindTo, so the model's current ScaleType can
        /// be found and selected. Every value of the enum is offered.
        /// </summary>
        public void BindTo(ServerSettings model) {            
            // Enum.GetValues returns an untyped Array, so Cast turns it into the ScaleType
            // sequence FillWith takes.
            scaleTypeBinder.FillWith(Enum.GetValues(typeof (ScaleType)).Cast<ScaleType>());

            // Loads the model into the controls. This can set checkboxes to the state they already
            // have, which does not raise CheckedChanged.
            binder.BindTo(model);

            // For that reason the panel states are set here directly. Without this, a panel could
            // stay enabled for a module that is off, or the other way round.
            pnlMailingConfiguration.Enabled = chkEmailingModule.Checked;
            pnlMyAgoraModule.Enabled = chkEnableMyAgora.Checked;
            pnlScaleSystem.Enabled = chkEnableScaleSystem.Checked;
            pnlZapperConfiguration.Enabled = chkEnableZapperModule.Checked;
            lnkConfigureIntegrationServices.Enabled = chkEnableIntegrationServicesModule.Checked;
        }

        
        #region Init Controls

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components stays null unless the designer adds container-owned parts. The controls
            // themselves are disposed by the base form.
            if (disposing && (components != null)) {
                // Only the container is disposed here. The child controls are left to the form's
                // own Dispose chain.
                components.Dispose();
            }
            // Runs on both paths, including when disposing is false and nothing managed is
            // released above.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.grpModules = new System.Windows.Forms.GroupBox();
            this.lnkConfigureIntegrationServices = new System.Windows.Forms.LinkLabel();
            this.pnlZapperConfiguration = new System.Windows.Forms.Panel();
            this.txtZapperSiteId = new System.Windows.Forms.TextBox();
            this.txtZapperMerchantId = new System.Windows.Forms.TextBox();
            this.lblMerchantId = new System.Windows.Forms.Label();
            this.lblSiteId = new System.Windows.Forms.Label();
            this.lnkZapperConditions = new System.Windows.Forms.LinkLabel();
            this.lblZapperServiceConditions = new System.Windows.Forms.Label();
            this.chkEnableZapperModule = new System.Windows.Forms.CheckBox();
            this.chkAppointmentsModule = new System.Windows.Forms.CheckBox();
            this.chkEnableIntegrationServicesModule = new System.Windows.Forms.CheckBox();
            this.chkEnableSizeAndColorModule = new System.Windows.Forms.CheckBox();
            this.chkEnableTraceabilityModule = new System.Windows.Forms.CheckBox();
            this.pnlScaleSystem = new System.Windows.Forms.Panel();
            this.lblScaleType = new System.Windows.Forms.Label();
            this.cmbScaleType = new System.Windows.Forms.ComboBox();
            this.btnBrowseWorkingFolder = new System.Windows.Forms.Button();
            this.btnBrowseExe = new System.Windows.Forms.Button();
            this.txtScaleSystemWorkingFolder = new System.Windows.Forms.TextBox();
            this.txtScaleSystemExporterPath = new System.Windows.Forms.TextBox();
            this.lblScaleExporterWorkingFolder = new System.Windows.Forms.Label();
            this.lblScaleExporterPath = new System.Windows.Forms.Label();
            this.chkEnableScaleSystem = new System.Windows.Forms.CheckBox();
            this.chkEnableCctv = new System.Windows.Forms.CheckBox();
            this.chkPriceListSchedulerModule = new System.Windows.Forms.CheckBox();
            this.chkCashControlModule = new System.Windows.Forms.CheckBox();
            this.chkActivateStock = new System.Windows.Forms.CheckBox();
            this.lnkMyAgoraConditions = new System.Windows.Forms.LinkLabel();
            this.lblServiceConditions = new System.Windows.Forms.Label();
            this.pnlMyAgoraModule = new System.Windows.Forms.Panel();
            this.pnlMyAgoraUsers = new System.Windows.Forms.Panel();
            this.lblMyAgoraInfo = new System.Windows.Forms.Label();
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
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpModules.SuspendLayout();
            this.pnlZapperConfiguration.SuspendLayout();
            this.pnlScaleSystem.SuspendLayout();
            this.pnlMyAgoraModule.SuspendLayout();
            this.pnlMailingConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpModules
            // 
            this.grpModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpModules.Controls.Add(this.lnkConfigureIntegrationServices);
            this.grpModules.Controls.Add(this.pnlZapperConfiguration);
            this.grpModules.Controls.Add(this.lnkZapperConditions);
            this.grpModules.Controls.Add(this.lblZapperServiceConditions);
            this.grpModules.Controls.Add(this.chkEnableZapperModule);
            this.grpModules.Controls.Add(this.chkAppointmentsModule);
            this.grpModules.Controls.Add(this.chkEnableIntegrationServicesModule);
            this.grpModules.Controls.Add(this.chkEnableSizeAndColorModule);
            this.grpModules.Controls.Add(this.chkEnableTraceabilityModule);
            this.grpModules.Controls.Add(this.pnlScaleSystem);
            this.grpModules.Controls.Add(this.chkEnableScaleSystem);
            this.grpModules.Controls.Add(this.chkEnableCctv);
            this.grpModules.Controls.Add(this.chkPriceListSchedulerModule);
            this.grpModules.Controls.Add(this.chkCashControlModule);
            this.grpModules.Controls.Add(this.chkActivateStock);
            this.grpModules.Controls.Add(this.lnkMyAgoraConditions);
            this.grpModules.Controls.Add(this.lblServiceConditions);
            this.grpModules.Controls.Add(this.pnlMyAgoraModule);
            this.grpModules.Controls.Add(this.chkEnableMyAgora);
            this.grpModules.Controls.Add(this.pnlMailingConfiguration);
            this.grpModules.Controls.Add(this.chkEmailingModule);
            this.grpModules.Controls.Add(this.lblInfo);
            this.grpModules.Location = new System.Drawing.Point(8, 4);
            this.grpModules.Name = "grpModules";
            this.grpModules.Size = new System.Drawing.Size(776, 540);
            this.grpModules.TabIndex = 1;
            this.grpModules.TabStop = false;
            this.grpModules.Text = "Activar Módulo Balanzas Exter";
            // 
            // lnkConfigureIntegrationServices
            // 
            this.lnkConfigureIntegrationServices.AutoSize = true;
            this.lnkConfigureIntegrationServices.Location = new System.Drawing.Point(424, 409);
            this.lnkConfigureIntegrationServices.Name = "lnkConfigureIntegrationServices";
            this.lnkConfigureIntegrationServices.Size = new System.Drawing.Size(172, 13);
            this.lnkConfigureIntegrationServices.TabIndex = 73;
            this.lnkConfigureIntegrationServices.TabStop = true;
            this.lnkConfigureIntegrationServices.Text = "Configurar Servicios de Integración";
            // 
            // pnlZapperConfiguration
            // 
            this.pnlZapperConfiguration.Controls.Add(this.txtZapperSiteId);
            this.pnlZapperConfiguration.Controls.Add(this.txtZapperMerchantId);
            this.pnlZapperConfiguration.Controls.Add(this.lblMerchantId);
            this.pnlZapperConfiguration.Controls.Add(this.lblSiteId);
            this.pnlZapperConfiguration.Location = new System.Drawing.Point(36, 476);
            this.pnlZapperConfiguration.Name = "pnlZapperConfiguration";
            this.pnlZapperConfiguration.Size = new System.Drawing.Size(332, 52);
            this.pnlZapperConfiguration.TabIndex = 71;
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
            this.lnkZapperConditions.Location = new System.Drawing.Point(244, 460);
            this.lnkZapperConditions.Name = "lnkZapperConditions";
            this.lnkZapperConditions.Size = new System.Drawing.Size(123, 13);
            this.lnkZapperConditions.TabIndex = 4;
            this.lnkZapperConditions.TabStop = true;
            this.lnkZapperConditions.Text = "condiciones del servicio.";
            // 
            // lblZapperServiceConditions
            // 
            this.lblZapperServiceConditions.Location = new System.Drawing.Point(44, 460);
            this.lblZapperServiceConditions.Name = "lblZapperServiceConditions";
            this.lblZapperServiceConditions.Size = new System.Drawing.Size(208, 16);
            this.lblZapperServiceConditions.TabIndex = 72;
            this.lblZapperServiceConditions.Text = "Al activar este módulo, usted acepta las";
            // 
            // chkEnableZapperModule
            // 
            this.chkEnableZapperModule.AutoSize = true;
            this.chkEnableZapperModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableZapperModule.Location = new System.Drawing.Point(24, 440);
            this.chkEnableZapperModule.Name = "chkEnableZapperModule";
            this.chkEnableZapperModule.Size = new System.Drawing.Size(203, 17);
            this.chkEnableZapperModule.TabIndex = 3;
            this.chkEnableZapperModule.Text = "Activar Módulo de Enlace con Zapper";
            this.chkEnableZapperModule.UseVisualStyleBackColor = true;
            // 
            // chkAppointmentsModule
            // 
            this.chkAppointmentsModule.AutoSize = true;
            this.chkAppointmentsModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAppointmentsModule.Location = new System.Drawing.Point(404, 368);
            this.chkAppointmentsModule.Name = "chkAppointmentsModule";
            this.chkAppointmentsModule.Size = new System.Drawing.Size(189, 17);
            this.chkAppointmentsModule.TabIndex = 12;
            this.chkAppointmentsModule.Text = "Activar Módulo de Gestión de Citas";
            this.chkAppointmentsModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableIntegrationServicesModule
            // 
            this.chkEnableIntegrationServicesModule.AutoSize = true;
            this.chkEnableIntegrationServicesModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableIntegrationServicesModule.Location = new System.Drawing.Point(404, 391);
            this.chkEnableIntegrationServicesModule.Name = "chkEnableIntegrationServicesModule";
            this.chkEnableIntegrationServicesModule.Size = new System.Drawing.Size(229, 17);
            this.chkEnableIntegrationServicesModule.TabIndex = 13;
            this.chkEnableIntegrationServicesModule.Text = "Activar Módulo de Servicios de Integración.";
            this.chkEnableIntegrationServicesModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableSizeAndColorModule
            // 
            this.chkEnableSizeAndColorModule.AutoSize = true;
            this.chkEnableSizeAndColorModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableSizeAndColorModule.Location = new System.Drawing.Point(404, 345);
            this.chkEnableSizeAndColorModule.Name = "chkEnableSizeAndColorModule";
            this.chkEnableSizeAndColorModule.Size = new System.Drawing.Size(186, 17);
            this.chkEnableSizeAndColorModule.TabIndex = 11;
            this.chkEnableSizeAndColorModule.Text = "Activar Módulo de Tallas y Colores";
            this.chkEnableSizeAndColorModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableTraceabilityModule
            // 
            this.chkEnableTraceabilityModule.AutoSize = true;
            this.chkEnableTraceabilityModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableTraceabilityModule.Location = new System.Drawing.Point(404, 321);
            this.chkEnableTraceabilityModule.Name = "chkEnableTraceabilityModule";
            this.chkEnableTraceabilityModule.Size = new System.Drawing.Size(169, 17);
            this.chkEnableTraceabilityModule.TabIndex = 10;
            this.chkEnableTraceabilityModule.Text = "Activar Módulo de Trazabilidad";
            this.chkEnableTraceabilityModule.UseVisualStyleBackColor = true;
            // 
            // pnlScaleSystem
            // 
            this.pnlScaleSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlScaleSystem.Controls.Add(this.lblScaleType);
            this.pnlScaleSystem.Controls.Add(this.cmbScaleType);
            this.pnlScaleSystem.Controls.Add(this.btnBrowseWorkingFolder);
            this.pnlScaleSystem.Controls.Add(this.btnBrowseExe);
            this.pnlScaleSystem.Controls.Add(this.txtScaleSystemWorkingFolder);
            this.pnlScaleSystem.Controls.Add(this.txtScaleSystemExporterPath);
            this.pnlScaleSystem.Controls.Add(this.lblScaleExporterWorkingFolder);
            this.pnlScaleSystem.Controls.Add(this.lblScaleExporterPath);
            this.pnlScaleSystem.Location = new System.Drawing.Point(404, 80);
            this.pnlScaleSystem.Name = "pnlScaleSystem";
            this.pnlScaleSystem.Size = new System.Drawing.Size(367, 133);
            this.pnlScaleSystem.TabIndex = 5;
            // 
            // lblScaleType
            // 
            this.lblScaleType.Location = new System.Drawing.Point(16, 8);
            this.lblScaleType.Name = "lblScaleType";
            this.lblScaleType.Size = new System.Drawing.Size(106, 13);
            this.lblScaleType.TabIndex = 70;
            this.lblScaleType.Text = "Tipo de Balanzas:";
            // 
            // cmbScaleType
            // 
            this.cmbScaleType.FormattingEnabled = true;
            this.cmbScaleType.Location = new System.Drawing.Point(128, 7);
            this.cmbScaleType.Name = "cmbScaleType";
            this.cmbScaleType.Size = new System.Drawing.Size(92, 21);
            this.cmbScaleType.TabIndex = 0;
            // 
            // btnBrowseWorkingFolder
            // 
            this.btnBrowseWorkingFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseWorkingFolder.Location = new System.Drawing.Point(336, 100);
            this.btnBrowseWorkingFolder.Name = "btnBrowseWorkingFolder";
            this.btnBrowseWorkingFolder.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseWorkingFolder.TabIndex = 4;
            this.btnBrowseWorkingFolder.UseVisualStyleBackColor = true;
            // 
            // btnBrowseExe
            // 
            this.btnBrowseExe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseExe.Location = new System.Drawing.Point(336, 56);
            this.btnBrowseExe.Name = "btnBrowseExe";
            this.btnBrowseExe.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseExe.TabIndex = 2;
            this.btnBrowseExe.UseVisualStyleBackColor = true;
            // 
            // txtScaleSystemWorkingFolder
            // 
            this.txtScaleSystemWorkingFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtScaleSystemWorkingFolder.Location = new System.Drawing.Point(16, 100);
            this.txtScaleSystemWorkingFolder.Name = "txtScaleSystemWorkingFolder";
            this.txtScaleSystemWorkingFolder.Size = new System.Drawing.Size(300, 20);
            this.txtScaleSystemWorkingFolder.TabIndex = 3;
            // 
            // txtScaleSystemExporterPath
            // 
            this.txtScaleSystemExporterPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtScaleSystemExporterPath.Location = new System.Drawing.Point(16, 56);
            this.txtScaleSystemExporterPath.Name = "txtScaleSystemExporterPath";
            this.txtScaleSystemExporterPath.Size = new System.Drawing.Size(300, 20);
            this.txtScaleSystemExporterPath.TabIndex = 1;
            // 
            // lblScaleExporterWorkingFolder
            // 
            this.lblScaleExporterWorkingFolder.Location = new System.Drawing.Point(16, 84);
            this.lblScaleExporterWorkingFolder.Name = "lblScaleExporterWorkingFolder";
            this.lblScaleExporterWorkingFolder.Size = new System.Drawing.Size(110, 13);
            this.lblScaleExporterWorkingFolder.TabIndex = 54;
            this.lblScaleExporterWorkingFolder.Text = "Carpeta de Trabajo:";
            // 
            // lblScaleExporterPath
            // 
            this.lblScaleExporterPath.Location = new System.Drawing.Point(16, 40);
            this.lblScaleExporterPath.Name = "lblScaleExporterPath";
            this.lblScaleExporterPath.Size = new System.Drawing.Size(152, 13);
            this.lblScaleExporterPath.TabIndex = 53;
            this.lblScaleExporterPath.Text = "Aplicación de Exportación:";
            // 
            // chkEnableScaleSystem
            // 
            this.chkEnableScaleSystem.AutoSize = true;
            this.chkEnableScaleSystem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableScaleSystem.Location = new System.Drawing.Point(400, 60);
            this.chkEnableScaleSystem.Name = "chkEnableScaleSystem";
            this.chkEnableScaleSystem.Size = new System.Drawing.Size(211, 17);
            this.chkEnableScaleSystem.TabIndex = 5;
            this.chkEnableScaleSystem.Text = "Activar Módulo de Balanzas Autónomas";
            this.chkEnableScaleSystem.UseVisualStyleBackColor = true;
            // 
            // chkEnableCctv
            // 
            this.chkEnableCctv.AutoSize = true;
            this.chkEnableCctv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableCctv.Location = new System.Drawing.Point(404, 296);
            this.chkEnableCctv.Name = "chkEnableCctv";
            this.chkEnableCctv.Size = new System.Drawing.Size(198, 17);
            this.chkEnableCctv.TabIndex = 9;
            this.chkEnableCctv.Text = "Activar Módulo de Cámaras de Video";
            this.chkEnableCctv.UseVisualStyleBackColor = true;
            // 
            // chkPriceListSchedulerModule
            // 
            this.chkPriceListSchedulerModule.AutoSize = true;
            this.chkPriceListSchedulerModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkPriceListSchedulerModule.Location = new System.Drawing.Point(404, 272);
            this.chkPriceListSchedulerModule.Name = "chkPriceListSchedulerModule";
            this.chkPriceListSchedulerModule.Size = new System.Drawing.Size(227, 17);
            this.chkPriceListSchedulerModule.TabIndex = 8;
            this.chkPriceListSchedulerModule.Text = "Activar Módulo de Programación de Tarifas";
            this.chkPriceListSchedulerModule.UseVisualStyleBackColor = true;
            // 
            // chkCashControlModule
            // 
            this.chkCashControlModule.AutoSize = true;
            this.chkCashControlModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkCashControlModule.Location = new System.Drawing.Point(404, 248);
            this.chkCashControlModule.Name = "chkCashControlModule";
            this.chkCashControlModule.Size = new System.Drawing.Size(202, 17);
            this.chkCashControlModule.TabIndex = 7;
            this.chkCashControlModule.Text = "Activar Módulo de Control de Efectivo";
            this.chkCashControlModule.UseVisualStyleBackColor = true;
            // 
            // chkActivateStock
            // 
            this.chkActivateStock.AutoSize = true;
            this.chkActivateStock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkActivateStock.Location = new System.Drawing.Point(404, 224);
            this.chkActivateStock.Name = "chkActivateStock";
            this.chkActivateStock.Size = new System.Drawing.Size(192, 17);
            this.chkActivateStock.TabIndex = 6;
            this.chkActivateStock.Text = "Activar Módulo de Compras y Stock";
            this.chkActivateStock.UseVisualStyleBackColor = true;
            // 
            // lnkMyAgoraConditions
            // 
            this.lnkMyAgoraConditions.AutoSize = true;
            this.lnkMyAgoraConditions.Location = new System.Drawing.Point(240, 276);
            this.lnkMyAgoraConditions.Name = "lnkMyAgoraConditions";
            this.lnkMyAgoraConditions.Size = new System.Drawing.Size(123, 13);
            this.lnkMyAgoraConditions.TabIndex = 58;
            this.lnkMyAgoraConditions.TabStop = true;
            this.lnkMyAgoraConditions.Text = "condiciones del servicio.";
            // 
            // lblServiceConditions
            // 
            this.lblServiceConditions.Location = new System.Drawing.Point(40, 276);
            this.lblServiceConditions.Name = "lblServiceConditions";
            this.lblServiceConditions.Size = new System.Drawing.Size(208, 16);
            this.lblServiceConditions.TabIndex = 56;
            this.lblServiceConditions.Text = "Al activar este módulo, usted acepta las";
            // 
            // pnlMyAgoraModule
            // 
            this.pnlMyAgoraModule.Controls.Add(this.pnlMyAgoraUsers);
            this.pnlMyAgoraModule.Controls.Add(this.lblMyAgoraInfo);
            this.pnlMyAgoraModule.Location = new System.Drawing.Point(32, 296);
            this.pnlMyAgoraModule.Name = "pnlMyAgoraModule";
            this.pnlMyAgoraModule.Size = new System.Drawing.Size(336, 136);
            this.pnlMyAgoraModule.TabIndex = 3;
            // 
            // pnlMyAgoraUsers
            // 
            this.pnlMyAgoraUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMyAgoraUsers.Location = new System.Drawing.Point(7, 28);
            this.pnlMyAgoraUsers.Name = "pnlMyAgoraUsers";
            this.pnlMyAgoraUsers.Size = new System.Drawing.Size(321, 100);
            this.pnlMyAgoraUsers.TabIndex = 0;
            // 
            // lblMyAgoraInfo
            // 
            this.lblMyAgoraInfo.Location = new System.Drawing.Point(8, 8);
            this.lblMyAgoraInfo.Name = "lblMyAgoraInfo";
            this.lblMyAgoraInfo.Size = new System.Drawing.Size(323, 20);
            this.lblMyAgoraInfo.TabIndex = 0;
            this.lblMyAgoraInfo.Text = "Introduzca las cuentas de My Ágora que desea sincronizar. ";
            // 
            // chkEnableMyAgora
            // 
            this.chkEnableMyAgora.AutoSize = true;
            this.chkEnableMyAgora.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableMyAgora.Location = new System.Drawing.Point(20, 256);
            this.chkEnableMyAgora.Name = "chkEnableMyAgora";
            this.chkEnableMyAgora.Size = new System.Drawing.Size(214, 17);
            this.chkEnableMyAgora.TabIndex = 2;
            this.chkEnableMyAgora.Text = "Activar Módulo de Enlace con My Ágora";
            this.chkEnableMyAgora.UseVisualStyleBackColor = true;
            // 
            // pnlMailingConfiguration
            // 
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
            this.pnlMailingConfiguration.Location = new System.Drawing.Point(32, 80);
            this.pnlMailingConfiguration.Name = "pnlMailingConfiguration";
            this.pnlMailingConfiguration.Size = new System.Drawing.Size(336, 168);
            this.pnlMailingConfiguration.TabIndex = 1;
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
            this.chkEmailingModule.Location = new System.Drawing.Point(20, 60);
            this.chkEmailingModule.Name = "chkEmailingModule";
            this.chkEmailingModule.Size = new System.Drawing.Size(153, 17);
            this.chkEmailingModule.TabIndex = 0;
            this.chkEmailingModule.Text = "Activar Módulo de e-mailing";
            this.chkEmailingModule.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(8, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(756, 36);
            this.lblInfo.TabIndex = 41;
            this.lblInfo.Text = "Desde esta ventana podrá activar módulos que ofrecen nuevas opciones en Ágora. Ten" +
                "ga en cuenta que algunos módulos pueden suponer una penalización en el rendimien" +
                "to de la aplicación.";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(627, 549);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Aceptar";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(707, 549);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // ActivateModulesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 580);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpModules);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateModulesView";
            this.ShowInTaskbar = false;
            this.ShowKeyboardButton = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activar Módulos Adicionales";
            this.Controls.SetChildIndex(this.grpModules, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.grpModules.ResumeLayout(false);
            this.grpModules.PerformLayout();
            this.pnlZapperConfiguration.ResumeLayout(false);
            this.pnlZapperConfiguration.PerformLayout();
            this.pnlScaleSystem.ResumeLayout(false);
            this.pnlScaleSystem.PerformLayout();
            this.pnlMyAgoraModule.ResumeLayout(false);
            this.pnlMailingConfiguration.ResumeLayout(false);
            this.pnlMailingConfiguration.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Controls

        /// <summary>
        /// Anchored on all four sides and holds every module checkbox, settings panel and link.
        /// Only OK and Cancel sit outside it.
        /// </summary>
        private GroupBox grpModules;
        private CheckBox chkActivateStock;
        /// <summary>
        /// No DialogResult is set in the designer, so clicking OK does not close the form by
        /// itself; closing is left to the presenter.
        /// </summary>
        private Button btnOk;
        private Button btnCancel;
        private Label lblInfo;
        private CheckBox chkEmailingModule;
        /// <summary>
        /// Disabling this panel also disables every child in it, including the test-mail button, so
        /// a test mail cannot be sent while the mailing checkbox is off.
        /// </summary>
        private Panel pnlMailingConfiguration;
        private Label lblEmailingInfo;
        private Label lblPassword;
        private Label lblUser;
        private Label lblSmtpServer;
        private Label lblEmail;
        private Label lblPort;
        private TextBox txtEmail;
        /// <summary>
        /// PasswordChar masks only what is shown; the binder still reads the plain text of the box.
        /// </summary>
        private TextBox txtSmtpPassword;
        private TextBox txtSmtpUser;
        /// <summary>
        /// A plain TextBox with no numeric restriction; any check of the port value is left to the
        /// binder and validator.
        /// </summary>
        private TextBox txtSmtpPort;
        private TextBox txtSmtp;
        private Button btnTestEmailingSettings;
        private CheckBox chkEnableSsl;
        /// <summary>
        /// Holds pnlMyAgoraUsers and its info label, so toggling it covers the user list added at
        /// runtime.
        /// </summary>
        private Panel pnlMyAgoraModule;
        private Label lblMyAgoraInfo;
        private CheckBox chkEnableMyAgora;
        private LinkLabel lnkMyAgoraConditions;
        private Label lblServiceConditions;
        private CheckBox chkCashControlModule;
        private CheckBox chkPriceListSchedulerModule;
        private CheckBox chkEnableCctv;
        private CheckBox chkEnableScaleSystem;
        /// <summary>
        /// Holds the scale type list, both path boxes and both browse buttons. They are all
        /// disabled together when the scale checkbox is off.
        /// </summary>
        private Panel pnlScaleSystem;
        private TextBox txtScaleSystemWorkingFolder;
        private TextBox txtScaleSystemExporterPath;
        private Label lblScaleExporterWorkingFolder;
        private Label lblScaleExporterPath;
        private Button btnBrowseWorkingFolder;
        private Button btnBrowseExe;
        private CheckBox chkEnableTraceabilityModule;
        private CheckBox chkEnableSizeAndColorModule;
        /// <summary>
        /// The designer adds no children; ConfigureView inserts the user-list control at runtime.
        /// </summary>
        private Panel pnlMyAgoraUsers;
        private CheckBox chkEnableIntegrationServicesModule;
        private CheckBox chkAppointmentsModule;
        private Label lblScaleType;
        /// <summary>
        /// The designer adds no items. BindTo fills the list from the ScaleType enum before each
        /// bind.
        /// </summary>
        private ComboBox cmbScaleType;
        /// <summary>
        /// Holds the two identifier boxes bound to ZapperMerchandId and ZapperSiteId, and is
        /// toggled by chkEnableZapperModule.
        /// </summary>
        private Panel pnlZapperConfiguration;
        private TextBox txtZapperSiteId;
        private TextBox txtZapperMerchantId;
        private Label lblMerchantId;
        private Label lblSiteId;
        private LinkLabel lnkZapperConditions;
        private Label lblZapperServiceConditions;
        private CheckBox chkEnableZapperModule;
        /// <summary>
        /// Not inside any panel, so its integration-services checkbox handler and BindTo enable or
        /// disable it directly.
        /// </summary>
        private LinkLabel lnkConfigureIntegrationServices;
        #endregion
    }
}
