/*
 * Lets the user edit the integration-service settings of a ServerSettings model in a fixed dialog.
 * The constructor that takes an error provider builds the controls, then wires events and binds
 * fifteen model properties to them through a screen binder. BindTo gives the binder its model, and
 * AttachPresenter supplies the presenter that Accept closes. On Load the captions are localized
 * and the enabled states set, and each of the five option checkboxes repeats that enabling when
 * toggled. Accept closes through the presenter only when the binder reports a successful model
 * update; Cancel and Escape only set the dialog result.
 */
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using Button = System.Windows.Forms.Button;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    /// <summary>
    /// The integration services' options of the modules screen's settings: automatic export and
    /// import folders, the HTTP API and its key, the loyalty program and the external document
    /// system. Accepting writes them into the model it was bound to, which the modules screen saves
    /// with the rest; cancelling leaves the model as it was.
    /// </summary>
    public class ConfigureIntegrationServicesView : AdminBaseForm, IConfigureIntegrationServicesView
    {
        /// <summary>
        /// Null when the designer constructor is used alone; only the second constructor sets it.
        /// </summary>
        private readonly IErrorProvider errorProvider;
        /// <summary>
        /// Created only in ConfigureView, so BindTo and Accept need the error-provider constructor
        /// to have run.
        /// </summary>
        private IScreenBinder<ServerSettings> binder;
        /// <summary>
        /// Null until AttachPresenter is called. Accept dereferences it after a successful update,
        /// so the presenter must be attached before the user can press OK.
        /// </summary>
        private IConfigureIntegrationServicesPresenter presenter;

        private GroupBox grpConfiguration;
        private CheckBox chkAutoExport;
        private TextBox txtAutoExportFolder;
        private CheckBox chkIncludeDatetimePrefix;
        private CheckBox chkAutoImport;
        private TextBox txtAutoImportFolder;
        private CheckBox chkHttpApi;
        private Label lblHttpToken;
        private TextBox txtHttpToken;
        private CheckBox chkLoyalty;
        private Label lblLoyaltyMemberUrl;
        private TextBox txtLoyaltyMemberUrl;
        private Label lblLoyaltySubmitUrl;
        private TextBox txtLoyaltySubmitUrl;
        private CheckBox chkExternalInfo;
        private Label lblExternalInfoUrl;
        private TextBox txtExternalInfoUrl;
        private CheckBox chkSubmitInvoices;
        private CheckBox chkSubmitDeliveryNotes;
        private CheckBox chkSubmitSalesOrders;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Designer constructor.
        /// </summary>
        public ConfigureIntegrationServicesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so ConfigureView finds every control
        /// already created. Wiring before that would hand null controls to the event and binding
        /// setup.
        /// </summary>
        public ConfigureIntegrationServicesView(IErrorProvider errorProvider)
            : this()
        {
            this.errorProvider = errorProvider;
            ConfigureView();
        }

        /// <summary>
        /// Runs on Load and replaces the Spanish design-time texts of the form and group box. The
        /// checkboxes and labels have no caption until it runs.
        /// </summary>
        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CONFIGURE_INTEGRATION_SERVICES);
            grpConfiguration.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CONFIGURE_INTEGRATION_SERVICES_GRP);
            chkAutoExport.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_EXPORT_CHK);
            chkIncludeDatetimePrefix.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_EXPORT_INCLUDE_DATETIME_PREFIX_CHK);
            chkAutoImport.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_IMPORT_CHK);
            chkHttpApi.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_ENABLE_HTTP_API_CHK);
            lblHttpToken.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_HTTP_API_TOKEN_LBL);
            chkLoyalty.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_CHK);
            lblLoyaltyMemberUrl.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_MEMBER_URL_LBL);
            lblLoyaltySubmitUrl.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_INVOICE_URL_LBL);
            chkExternalInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_CHK);
            lblExternalInfoUrl.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_DOCUMENT_URL_LBL);
            chkSubmitInvoices.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_INVOICES_LBL);
            chkSubmitDeliveryNotes.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_DELIVERY_NOTES_LBL);
            chkSubmitSalesOrders.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_SALES_ORDERS_LBL);
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        private void ConfigureView()
        {
            binder = new ScreenBinder<ServerSettings>(errorProvider);

            // Both Load handlers run in the order registered: captions first, then enabling.
            // KeyPreview, set in InitializeComponent, lets the form receive Escape even while a
            // text box has focus.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(this).Load.Do(UpdateControls)
                .And.On(btnOk).Click.Do(Accept)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(chkAutoExport).CheckedChanged.Do(UpdateControls)
                .And.On(chkAutoImport).CheckedChanged.Do(UpdateControls)
                .And.On(chkHttpApi).CheckedChanged.Do(UpdateControls)
                .And.On(chkLoyalty).CheckedChanged.Do(UpdateControls)
                .And.On(chkExternalInfo).CheckedChanged.Do(UpdateControls)
                .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Each BindProperty pairs one ServerSettings property with one control: checkboxes for
            // the flags, text boxes for the folders, the token and the URLs.
            Configure.The(binder)
                .And.BindProperty(x => x.EnableIntegrationServicesAutoExport).To(chkAutoExport)
                .And.BindProperty(x => x.IntegrationServicesAutoExportFolder).To(txtAutoExportFolder)
                .And.BindProperty(x => x.IntregrationServicesIncludeDatetimePrefix).To(chkIncludeDatetimePrefix)
                .And.BindProperty(x => x.EnableIntegrationServicesAutoImport).To(chkAutoImport)
                .And.BindProperty(x => x.IntegrationServicesAutoImportFolder).To(txtAutoImportFolder)
                .And.BindProperty(x => x.EnableIntegrationServicesHttpApi).To(chkHttpApi)
                .And.BindProperty(x => x.IntegrationServicesHttpToken).To(txtHttpToken)
                .And.BindProperty(x => x.EnableIntegrationServicesLoyalty).To(chkLoyalty)
                .And.BindProperty(x => x.LoyaltyProgramMemberUrl).To(txtLoyaltyMemberUrl)
                .And.BindProperty(x => x.LoyaltyProgramSubmitUrl).To(txtLoyaltySubmitUrl)
                .And.BindProperty(x => x.EnableIntegrationServicesDocumentExternalInfo).To(chkExternalInfo)
                .And.BindProperty(x => x.DocumentExternalInfoSubmitUrl).To(txtExternalInfoUrl)
                .And.BindProperty(x => x.DocumentExternalInfoSubmitInvoices).To(chkSubmitInvoices)
                .And.BindProperty(x => x.DocumentExternalInfoSubmitDeliveryNotes).To(chkSubmitDeliveryNotes)
                .And.BindProperty(x => x.DocumentExternalInfoSubmitSalesOrders).To(chkSubmitSalesOrders);
        }

        /// <summary>
        /// The values of an option are editable only while the option is ticked.
        /// </summary>
        private void UpdateControls()
        {
            // Chained assignment gives both controls the value of chkAutoExport.Checked. For
            // example, with external info unticked, the last line disables the URL box and all
            // three submit checkboxes at once. The labels stay enabled because none is set here.
            txtAutoExportFolder.Enabled = chkIncludeDatetimePrefix.Enabled = chkAutoExport.Checked;
            txtAutoImportFolder.Enabled = chkAutoImport.Checked;
            txtHttpToken.Enabled = chkHttpApi.Checked;
            txtLoyaltyMemberUrl.Enabled = txtLoyaltySubmitUrl.Enabled = chkLoyalty.Checked;
            txtExternalInfoUrl.Enabled = chkSubmitInvoices.Enabled = chkSubmitDeliveryNotes.Enabled = chkSubmitSalesOrders.Enabled = chkExternalInfo.Checked;
        }

        private void Accept()
        {
            // When UpdateModel returns false, the presenter is not called and the dialog stays
            // open with the user's entries.
            if (binder.UpdateModel())
            {
                presenter.Close();
            }
        }

        private void Cancel()
        {
            // Setting DialogResult on a form shown with ShowDialog closes it. UpdateModel is not
            // called, so the model keeps its values.
            DialogResult = DialogResult.Cancel;
        }

        public void BindTo(ServerSettings model)
        {
            // Hands the model to the binder; Accept later writes the controls into this same
            // instance.
            binder.BindTo(model);
        }

        public void AttachPresenter(IConfigureIntegrationServicesPresenter presenter)
        {
            this.presenter = presenter;
        }

        /// <summary>
        /// Layout is suspended while the controls are added and resumed at the end, so positions
        /// are computed once. Both buttons are anchored to the bottom-right corner.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpConfiguration = new GroupBox { Location = new Point(8, 8), Size = new Size(504, 372), Name = "grpConfiguration", Text = "Configuración" };
            this.chkAutoExport = new CheckBox { Location = new Point(12, 20), Size = new Size(480, 20), Name = "chkAutoExport" };
            this.txtAutoExportFolder = new TextBox { Location = new Point(32, 42), Size = new Size(460, 20), Name = "txtAutoExportFolder" };
            this.chkIncludeDatetimePrefix = new CheckBox { Location = new Point(32, 64), Size = new Size(460, 20), Name = "chkIncludeDatetimePrefix" };
            this.chkAutoImport = new CheckBox { Location = new Point(12, 92), Size = new Size(480, 20), Name = "chkAutoImport" };
            this.txtAutoImportFolder = new TextBox { Location = new Point(32, 114), Size = new Size(460, 20), Name = "txtAutoImportFolder" };
            this.chkHttpApi = new CheckBox { Location = new Point(12, 142), Size = new Size(480, 20), Name = "chkHttpApi" };
            this.lblHttpToken = new Label { Location = new Point(32, 167), Size = new Size(210, 16), Name = "lblHttpToken" };
            this.txtHttpToken = new TextBox { Location = new Point(246, 164), Size = new Size(246, 20), Name = "txtHttpToken" };
            this.chkLoyalty = new CheckBox { Location = new Point(12, 192), Size = new Size(480, 20), Name = "chkLoyalty" };
            this.lblLoyaltyMemberUrl = new Label { Location = new Point(32, 217), Size = new Size(210, 16), Name = "lblLoyaltyMemberUrl" };
            this.txtLoyaltyMemberUrl = new TextBox { Location = new Point(246, 214), Size = new Size(246, 20), Name = "txtLoyaltyMemberUrl" };
            this.lblLoyaltySubmitUrl = new Label { Location = new Point(32, 241), Size = new Size(210, 16), Name = "lblLoyaltySubmitUrl" };
            this.txtLoyaltySubmitUrl = new TextBox { Location = new Point(246, 238), Size = new Size(246, 20), Name = "txtLoyaltySubmitUrl" };
            this.chkExternalInfo = new CheckBox { Location = new Point(12, 266), Size = new Size(480, 20), Name = "chkExternalInfo" };
            this.lblExternalInfoUrl = new Label { Location = new Point(32, 291), Size = new Size(210, 16), Name = "lblExternalInfoUrl" };
            this.txtExternalInfoUrl = new TextBox { Location = new Point(246, 288), Size = new Size(246, 20), Name = "txtExternalInfoUrl" };
            this.chkSubmitInvoices = new CheckBox { Location = new Point(32, 314), Size = new Size(150, 20), Name = "chkSubmitInvoices" };
            this.chkSubmitDeliveryNotes = new CheckBox { Location = new Point(184, 314), Size = new Size(150, 20), Name = "chkSubmitDeliveryNotes" };
            this.chkSubmitSalesOrders = new CheckBox { Location = new Point(336, 314), Size = new Size(150, 20), Name = "chkSubmitSalesOrders" };
            this.btnOk = new Button { Location = new Point(356, 388), Size = new Size(75, 23), Name = "btnOk", FlatStyle = FlatStyle.Flat, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            this.btnCancel = new Button { Location = new Point(437, 388), Size = new Size(75, 23), Name = "btnCancel", FlatStyle = FlatStyle.Flat, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            this.grpConfiguration.SuspendLayout();
            this.SuspendLayout();
            this.grpConfiguration.Controls.AddRange(new Control[] {
                chkAutoExport, txtAutoExportFolder, chkIncludeDatetimePrefix, chkAutoImport, txtAutoImportFolder,
                chkHttpApi, lblHttpToken, txtHttpToken, chkLoyalty, lblLoyaltyMemberUrl, txtLoyaltyMemberUrl,
                lblLoyaltySubmitUrl, txtLoyaltySubmitUrl, chkExternalInfo, lblExternalInfoUrl, txtExternalInfoUrl,
                chkSubmitInvoices, chkSubmitDeliveryNotes, chkSubmitSalesOrders });
            // 
            // ConfigureIntegrationServicesView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(520, 419);
            this.Controls.Add(this.grpConfiguration);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureIntegrationServicesView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Servicios de Integración";
            this.grpConfiguration.ResumeLayout(false);
            this.grpConfiguration.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
