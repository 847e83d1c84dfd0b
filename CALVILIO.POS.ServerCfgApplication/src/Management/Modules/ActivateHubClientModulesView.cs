/*
 * Presents a settings dialog in which optional server modules are switched on or off, the kitchen
 * display port and scale system are set, and an online reservation provider is chosen and its
 * credentials entered and tested. The runtime constructor builds the controls and then wires
 * handlers and property bindings. AttachPresenter must be called before the user clicks anything
 * or presses Enter or Escape, because every click and key handler except the two browse buttons
 * calls the presenter. BindTo loads a settings model into the controls with change handlers muted,
 * then refreshes the dependent panels once. Saving and each connection test push the controls into
 * the model and reach the presenter only after validation passes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.UI.SkinnableControls;
using Button = System.Windows.Forms.Button;
using Panel = System.Windows.Forms.Panel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
  /// <summary>
  /// Dialog that switches optional server modules on or off and edits the online reservation
  /// provider's credentials. Values move between the controls and a ServerSettings model through
  /// the screen binder. All actions are handed to the presenter, which must be attached before any
  /// handler fires.
  /// </summary>
  public class ActivateHubClientModulesView : AdminBaseForm, IActivateHubClientModulesView
  {
    /// <summary>
    /// Null until AttachPresenter runs. Handlers read this field at call time, so a later
    /// AttachPresenter call redirects every handler to the new presenter without rewiring anything.
    /// </summary>
    private IActivateModulesPresenter presenter;
    /// <summary>
    /// Created only in ConfigureView, so it stays null on a form built with the parameterless
    /// constructor, and BindTo must not be called on such a form.
    /// </summary>
    private IScreenBinder<ServerSettings> binder;

    /// <summary>
    /// Set once by the runtime constructor and handed to the binder, which shows validation
    /// messages through it.
    /// </summary>
    private readonly IErrorProvider errorProvider;
    /// <summary>
    /// Registered on the binder with ValidateWith. It decides whether UpdateModel succeeds, and
    /// with it whether OK and the test buttons reach the presenter.
    /// </summary>
    private readonly IModuleActivationValidator validator;
    /// <summary>
    /// True only inside BindTo. While it is set, UpdateControls returns without touching any
    /// control, so programmatic value changes do not cascade.
    /// </summary>
    private bool changeEventsDisabled;
    /// <summary>
    /// Dispose calls Dispose on this container only when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Button btnOk;
    private Button btnCancel;
    private CheckBox chkCashControlModule;
    private CheckBox chkPriceListSchedulerModule;
    private CheckBox chkEnableSaleFormats;
    private CheckBox chkEnableHttpKitchenDisplayModule;
    /// <summary>
    /// Holds the port box and SSL checkbox. UpdateKitchenDisplaysModuleControls enables it from the
    /// module checkbox, which disables both children with it.
    /// </summary>
    private Panel pnlHttpKichenDisplayModule;
    private CheckBox chkKitchenDisplaysSSL;
    /// <summary>
    /// Bound to HttpKitchenDisplayPort. InitializeComponent preloads it with 25000, which shows
    /// until a bind writes another value.
    /// </summary>
    private TextBox txtKitchenDisplayPort;
    private Label lblHttpKitchenDisplayPort;
    private CheckBox chkEnableIntegrationServicesModule;
    private LinkLabel lnkConfigureIntegrationServices;
    private Label lblInfo;
    /// <summary>
    /// First of six reservation provider panels. All six sit at (28, 336) inside grpModules, so
    /// only their Visible flags decide which one the user sees.
    /// </summary>
    private Panel pnlCoverManagerConfiguration;
    private Button btnTestCoverManagerSettings;
    private TextBox txtCoverManagerApiKey;
    private TextBox txtCoverManagerRestaurant;
    private Label lblCoverManagerApiKey;
    private Label lblCoverManagerRestaurant;
    private Label lblCoverManagerInfo;
    private CheckBox chkEmailingModule;
    private CheckBox chkEnableCardProcessorModule;
    private CheckBox chkEnableCctv;
    /// <summary>
    /// Enabled only while the card processor checkbox is checked, and cleared whenever that box is
    /// unchecked; see UpdateCardProcessorControls.
    /// </summary>
    private CheckBox chkEnableTablePayment;
    private GroupBox grpModules;
    private CheckBox chkEnableAttendanceModule;
    private Label lblOnlineReservationsModule;
    /// <summary>
    /// Filled from the OnlineReservationType values by the binder. Its TextChanged event drives
    /// which provider panel is visible.
    /// </summary>
    private ComboBox cmbOnlineReservationsType;
    private Panel pnlSpotlinker;
    private Button btnTestSpotlinkerSettings;
    private TextBox txtSpotlinkerToken;
    private Label lblSpotlinkerToken;
    private Label lblSpotlinkerInfo;
    private CheckBox chkEnableTraceabilityModule;
    private Panel pnlEveve;
    private TextBox txtEveveLocalId;
    private Label lblEveveLocalId;
    private TextBox txtEveveUser;
    private Label lblEveveUser;
    private TextBox txtEveveProvisionKey;
    private Label lblEveveProvisionKey;
    private TextBox txtEveveClientSecret;
    private Label lblEveveClientSecret;
    private Button btnTestEveveSettings;
    private TextBox txtEveveClientId;
    private Label lblEveveClientId;
    private Label lblEveveInfo;
    private CheckBox chkEnableDelivery;
    private Panel pnlRestoo;
    private Button btnTestRestooSettings;
    private TextBox txtRestooApiKey;
    private Label lblRestooToken;
    private Label lblRestooInfo;
    private Panel pnlScaleSystem;
    private CheckBox chkScaleSystemDibalUsePCScale;
    private Label lblScaleType;
    /// <summary>
    /// Filled from Enum.GetValues(typeof(ScaleType)). UpdateScaleSystemControls maps SelectedIndex
    /// back into that same array, so the item order must stay as filled.
    /// </summary>
    private ComboBox cmbScaleType;
    private Button btnBrowseWorkingFolder;
    private Button btnBrowseExe;
    private TextBox txtScaleSystemWorkingFolder;
    private TextBox txtScaleSystemExporterPath;
    private Label lblScaleExporterWorkingFolder;
    private Label lblScaleExporterPath;
    private CheckBox chkEnableScaleSystem;
    private CheckBox chkEnableSizeAndColors;
    private Panel pnlCustom;
    private Button btnTestCustomSettings;
    private TextBox txtCustomApiKey;
    private Label lblCustomApiToken;
    private Label lblCustomInfo;
    private TextBox txtCustomUrl;
    private Label lblCustomUrl;
    private Panel pnlSevenRooms;
    private Button btnTestSevenRoomsSettings;
    private Label lblSevenRoomsVenueId;
    private TextBox txtSevenRoomsVenueId;
    private Label lblSevenRoomsClientSecret;
    private TextBox txtSevenRoomsClientSecret;
    private Label lblSevenRoomsClientId;
    private TextBox txtSevenRoomsClientId;
    private Label lblSevenRoomsInfo;

    /// <summary>
    /// Parameterless constructor, also used by the forms designer. It builds the controls but wires
    /// no events or bindings.
    /// </summary>
    public ActivateHubClientModulesView()
        {
            // On this path errorProvider, validator and binder all remain null.
            InitializeComponent();
        }

        /// <summary>
        /// Runtime constructor. Chaining to this() means InitializeComponent runs first, so every
        /// control exists before ConfigureView attaches handlers and bindings to them.
        /// </summary>
        public ActivateHubClientModulesView(IErrorProvider errorProvider, IModuleActivationValidator validator)
        : this()
        {
            this.errorProvider = errorProvider;
            this.validator = validator;

            // Needs errorProvider and validator to be assigned first, because the binder is
            // created with the error provider and validated with the validator.
            ConfigureView();
        }

        /// <summary>
        /// Runs on Load and overwrites the designer's placeholder texts with localized ones.
        /// </summary>
        void LocalizeView()
        {
            // Runs when Load fires, so every caption set here replaces the text
            // InitializeComponent assigned. Each value comes from a resource key rather than from
            // the control's current text.
            Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES);
            grpModules.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GRP);
            lblInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INFO_LBL);
            lnkConfigureIntegrationServices.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INTEGRATION_SERVICE_ADVANCED_OPTIONS_LNK);
            chkEnableTablePayment.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_TABLE_PAYMENT_CHK);
            chkEnableDelivery.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_DELIVERY_CHK);
            lblHttpKitchenDisplayPort.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_HTTP_KITCHEN_DISPLAY_PORT_LBL);
            chkEnableHttpKitchenDisplayModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_HTTP_KITCHEN_DISPLAY_MODULE_CHK);
            chkKitchenDisplaysSSL.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_REQUIRE_SSL_CERTIFICATE_CHK);
            chkEnableSizeAndColors.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SIZE_AND_COLORS_CHK);
            lblScaleExporterPath.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_EXPORTER_PATH_LBL);
            lblScaleExporterWorkingFolder.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_WORKING_FOLDER_LBL);
            chkScaleSystemDibalUsePCScale.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_DIBAL_USER_PC_SCALE_CHK);
            lblScaleType.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_TYPE_LBL);
            chkEnableScaleSystem.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_CHK);
            chkEnableIntegrationServicesModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INTEGRATION_SERVICES_CHK);
            chkPriceListSchedulerModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_PRICE_LIST_SCHEDULE_CHK);
            chkCashControlModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CASH_CONTROL_CHK);
            chkEnableSaleFormats.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SALE_FORMATS_CHK);
            chkEnableCctv.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CCTV_CHK);
            chkEnableTraceabilityModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_TRACEABILITY_CHK);
            // The provider panel captions below are set even while their panels are hidden. A
            // later change of reservation type therefore needs no extra localization step.
            lblOnlineReservationsModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ONLINE_RESERVATIONS_MODULE_LBL);
            lblSpotlinkerInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SPOTLINKER_INFO_LBL);
            lblSpotlinkerToken.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SPOTLINKER_TOKEN_LBL);
            btnTestSpotlinkerSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SPOTLINKER_RESERVATION_TEST_BTN);
            btnTestCoverManagerSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_TEST_BTN);
            lblCoverManagerInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_INFO_LBL);
            lblCoverManagerRestaurant.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_RESTAURANT_LBL);
            chkEnableCardProcessorModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CARD_PROCESSOR_CHK);
            lblCoverManagerApiKey.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_APIKEY_LBL);
            btnTestEveveSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_TEST_BTN);
            lblEveveInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_INFO_LBL);
            lblEveveClientId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_CLIENT_ID_LBL);
            lblEveveClientSecret.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_CLIENT_SECRET_LBL);
            lblEveveProvisionKey.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_PROVISION_KEY_LBL);
            lblEveveLocalId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_LOCAL_ID_LBL);
            lblEveveUser.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_USER_LBL);
            lblRestooInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_RESTOO_INFO_LBL);
            lblRestooToken.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_RESTOO_API_KEY_LBL);
            btnTestRestooSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_RESTOOO_RESERVATION_TEST_BTN);
            lblCustomInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CUSTOM_INFO_LBL);
            lblCustomUrl.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CUSTOM_URL_LBL);
            lblCustomApiToken.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CUSTOM_API_TOKEN_LBL);
            btnTestCustomSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CUSTOM_RESERVATION_TEST_BTN);
            chkEmailingModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EMAILING_CHK);
            chkEnableAttendanceModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_ATTENDANCE_MODULE_CHK);
            // The two footer buttons take their captions from the common resource set, not the
            // configuration set used for the rest of the dialog.
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        /// <summary>
        /// Called only from the runtime constructor. It creates the binder, subscribes the form's
        /// handlers, and then registers each property-to-control binding and the validator on that
        /// binder.
        /// </summary>
        void ConfigureView()
        {
            // The binder reports validation failures through the injected error provider.
            binder = new ScreenBinder<ServerSettings>(errorProvider);

            // Clicks and key handlers are wired here. OK, Enter and the test buttons run under a
            // wait cursor because they may call out to the presenter or a remote service.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnOk).Click.Do(With.WaitCursor((ActivateModules)))
                .And.On(lnkConfigureIntegrationServices).Click.Do(ConfigureIntegrationServices)
                .And.On(chkEnableHttpKitchenDisplayModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableIntegrationServicesModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableScaleSystem).CheckedChanged.Do(UpdateControls)
                .And.On(cmbScaleType).TextChanged.Do(UpdateControls)
                .And.On(cmbOnlineReservationsType).TextChanged.Do(UpdateControls)
                .And.On(chkEnableCardProcessorModule).CheckedChanged.Do(UpdateControls)
                .And.On(btnTestCustomSettings).Click.Do(With.WaitCursor(TestCustomSettings))
                .And.On(btnTestCoverManagerSettings).Click.Do(With.WaitCursor(TestCoverManagerSettings))
                .And.On(btnTestSpotlinkerSettings).Click.Do(With.WaitCursor(TestSpotlinkerSettings))
                .And.On(btnTestEveveSettings).Click.Do(With.WaitCursor(TestEveveSettings))
                .And.On(btnTestSevenRoomsSettings).Click.Do(With.WaitCursor(TestSevenRoomsSettings))
                .And.On(btnTestRestooSettings).Click.Do(With.WaitCursor(TestRestooSettings))
                .And.On(btnBrowseExe).Click.Do(BrowseScaleExporterPath)
                .And.On(btnBrowseWorkingFolder).Click.Do(BrowseScaleWorkingFolder)
                .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
                .And.On(this).KeyDown(Keys.Enter).Do(With.WaitCursor(ActivateModules))
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Each model property is bound to exactly one control. A new setting needs a binding
            // here, or it is neither shown nor saved.
            Configure.The(binder)
                .And.BindProperty(x => x.EnableIntegrationServicesModule).To(chkEnableIntegrationServicesModule)
                .And.BindProperty(x => x.EnableDeliveryModule).To(chkEnableDelivery)
                .And.BindProperty(x => x.EnableHttpKitchenDisplayModule).To(chkEnableHttpKitchenDisplayModule)
                .And.BindProperty(x => x.HttpKitchenDisplayPort).To(txtKitchenDisplayPort)
                .And.BindProperty(x => x.EnableHttpKitchenDisplaySSL).To(chkKitchenDisplaysSSL)
                .And.BindProperty(x => x.EnableCashControlModule).To(chkCashControlModule)
                .And.BindProperty(x => x.EnablePriceListSchedulerModule).To(chkPriceListSchedulerModule)
                .And.BindProperty(x => x.EnableSaleFormatsModule).To(chkEnableSaleFormats)
                .And.BindProperty(x => x.ScaleType).To(cmbScaleType).FillWith(Enum.GetValues(typeof(ScaleType)).Cast<ScaleType>())
                .And.BindProperty(x => x.OnlineReservationType).To(cmbOnlineReservationsType).FillWith(Enum.GetValues(typeof(OnlineReservationType)).Cast<OnlineReservationType>())
                .And.BindProperty(x => x.CoverManagerRestaurant).To(txtCoverManagerRestaurant)
                .And.BindProperty(x => x.CoverManagerApiKey).To(txtCoverManagerApiKey)
                .And.BindProperty(x => x.EnableEmailingModule).To(chkEmailingModule)
                .And.BindProperty(x => x.EnableTablePaymentModule).To(chkEnableTablePayment)
                .And.BindProperty(x => x.EnableCardProcessorModule).To(chkEnableCardProcessorModule)
                .And.BindProperty(x => x.EnableSizeAndColorModule).To(chkEnableSizeAndColors)
                .And.BindProperty(x => x.EnableCctvModule).To(chkEnableCctv)
                .And.BindProperty(x => x.EnableAttendanceModule).To(chkEnableAttendanceModule)
                .And.BindProperty(x => x.SpotlinkerApiToken).To(txtSpotlinkerToken)
                .And.BindProperty(x => x.EveveClientId).To(txtEveveClientId)
                .And.BindProperty(x => x.EveveClientSecret).To(txtEveveClientSecret)
                .And.BindProperty(x => x.EveveProvisionKey).To(txtEveveProvisionKey)
                .And.BindProperty(x => x.EveveLocalId).To(txtEveveLocalId)
                .And.BindProperty(x => x.EveveUser).To(txtEveveUser)
                .And.BindProperty(x => x.RestooApiKey).To(txtRestooApiKey)
                .And.BindProperty(x => x.CustomReservationBaseUrl).To(txtCustomUrl)
                .And.BindProperty(x => x.CustomReservationApiKey).To(txtCustomApiKey)
                .And.BindProperty(x => x.SevenRoomsClientId).To(txtSevenRoomsClientId)
                .And.BindProperty(x => x.SevenRoomsClientSecret).To(txtSevenRoomsClientSecret)
                .And.BindProperty(x => x.SevenRoomsVenueId).To(txtSevenRoomsVenueId)
                .And.BindProperty(x => x.EnableTraceabilityModule).To(chkEnableTraceabilityModule)
                .And.BindProperty(x => x.EnableScaleSystemModule).To(chkEnableScaleSystem)
                .And.BindProperty(x => x.ScaleSystemExporterPath).To(txtScaleSystemExporterPath)
                .And.BindProperty(x => x.ScaleSystemWorkingFolder).To(txtScaleSystemWorkingFolder)
                .And.BindProperty(x => x.ScaleSystemDibalUsePCScale).To(chkScaleSystemDibalUsePCScale)

                .And.ValidateWith(validator);
        }

        /// <summary>
        /// Fills the exporter path box from a file dialog. The value reaches the model only on the
        /// next UpdateModel, through the binding on ScaleSystemExporterPath.
        /// </summary>
        void BrowseScaleExporterPath()
        {
            // The using block disposes the dialog even if ShowDialog throws.
            using (var dialog = new OpenFileDialog())
            {
                // The dialog refuses names of files that do not exist, so a path accepted with OK
                // pointed to an existing file at that moment.
                dialog.CheckFileExists = true;
                // With a single selection, FileName holds exactly the one chosen path.
                dialog.Multiselect = false;
                // The localized text must use the dialog's "description|pattern" format. The
                // Filter setter throws an ArgumentException on a malformed value.
                dialog.Filter = Localize.Text(Res.Cfg.ACTIVATE_MODULES_VIEW_SELECT_SCALE_EXPORTER_FILTER);

                // An empty field leaves the dialog's default start folder unchanged.
                var path = txtScaleSystemExporterPath.Text.Trim();
                if (path.Length > 0)
                {
                    // Starts the browser in the folder of the current exporter path. For a bare
                    // file name such as "x.exe" this yields an empty directory, and the dialog
                    // falls back to its default.
                    dialog.InitialDirectory = Path.GetDirectoryName(path);
                }

                // Only OK overwrites the text box, so cancelling keeps the previous path.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // FileName is the full path of the chosen file, so the box holds an absolute
                    // path even if the user had typed a relative one.
                    txtScaleSystemExporterPath.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Works like BrowseScaleExporterPath but for a folder. The chosen folder goes only into
        /// the text box, and the model sees it on the next UpdateModel.
        /// </summary>
        void BrowseScaleWorkingFolder()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                // The description is shown above the folder tree, so it carries the localized
                // instruction for the user.
                dialog.Description = Localize.Text(Res.Cfg.ACTIVATE_MODULES_VIEW_SELECT_SCALE_FOLDER_LBL);
                // Lets the user create the working folder from inside the dialog instead of
                // preparing it beforehand.
                dialog.ShowNewFolderButton = true;

                // Preselects the current folder when one is typed. An empty field keeps the dialog
                // default.
                var path = txtScaleSystemWorkingFolder.Text.Trim();
                if (path.Length > 0)
                {
                    dialog.SelectedPath = path;
                }

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Replaces whatever was typed, including text that was not a valid folder.
                    txtScaleSystemWorkingFolder.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Pushes the current control values into the model first, so the integration services
        /// dialog works on what is on screen. The UpdateModel result is not checked here, unlike in
        /// ActivateModules.
        /// </summary>
        void ConfigureIntegrationServices()
        {
            binder.UpdateModel();
            // The model now holds the screen values, so the integration settings dialog starts
            // from what is on screen. The link is clickable only while the module checkbox is
            // checked, because UpdateIntegrationServicesModuleControls disables it otherwise.
            presenter.ConfigureIntegrationServices(binder.GetModel());
        }

        /// <summary>
        /// Shared by the Cancel button and the Escape key. Nothing is pushed to the model here.
        /// Edits made after the last UpdateModel stay only in the controls, while values already
        /// pushed by a test button or the integration link are in the binder's model.
        /// </summary>
        void Cancel()
        {
            presenter.Close();
        }

        /// <summary>
        /// Shared by the OK button and the Enter key.
        /// </summary>
        void ActivateModules()
        {
            // The model reaches the presenter only when UpdateModel succeeds, that is, when the
            // validator accepts it. Otherwise the dialog stays open with the errors shown.
            if (binder.UpdateModel())
            {
                // Whether the dialog closes or the settings are stored is left to the presenter;
                // the view does not close itself here.
                presenter.ActivateModules(binder.GetModel());
            }
        }


        /// <summary>
        /// Called after construction. Until then presenter is null, so no handler may run before
        /// it.
        /// </summary>
        public void AttachPresenter(IActivateModulesPresenter presenter)
        {
            // Stored without a null check; a null argument leaves the handlers as unusable as
            // before the call.
            this.presenter = presenter;
        }

        /// <summary>
        /// Entry point for loading settings into the dialog; see the notes inside on event
        /// suppression.
        /// </summary>
        public void BindTo(ServerSettings model)
        {
            // Binding sets every control, and each change would fire UpdateControls on a
            // half-loaded model. Handlers are muted for the duration of the bind.
            changeEventsDisabled = true;
            // The flag is reset through a disposable, so change events come back even if BindTo
            // throws.
            using (new DisposableAction(() => changeEventsDisabled = false))
            {
                // Each control write can raise CheckedChanged or TextChanged. UpdateControls sees
                // the flag set and returns at once for each of them.
                binder.BindTo(model);
            }
            // A single refresh after binding brings panel state into line with the loaded model.
            UpdateControls();
        }

        private void UpdateControls()
        {
            // Returns early while a bind is in progress; see BindTo.
            if (changeEventsDisabled)
            {
                // No deferred refresh is queued; BindTo makes the single catch-up call itself once
                // the flag is cleared.
                return;
            }

            // The order does not matter: each helper reads only its own controls.
            UpdateKitchenDisplaysModuleControls();
            // Enables the configure link from the integration services checkbox.
            UpdateIntegrationServicesModuleControls();
            // Shows the panel for the selected reservation provider and hides the other five.
            UpdateOnlineReservationControls();
            // This helper can also clear table payment. Table payment has no handler of its own,
            // so that clear does not call back into UpdateControls.
            UpdateCardProcessorControls();
            // Enables the scale panel and shows only the rows that fit the selected scale type.
            UpdateScaleSystemControls();
        }


        private void UpdateOnlineReservationControls()
        {
            // Matches on the combo's display text, so the comparisons depend on the items being
            // shown by their enum descriptions. All provider panels sit at the same place in the
            // layout. At most one should be visible, and a type with no panel hides them all.
            pnlCoverManagerConfiguration.Visible = cmbOnlineReservationsType.Text == OnlineReservationType.CoverManager.GetDescription();
            pnlSpotlinker.Visible = cmbOnlineReservationsType.Text == OnlineReservationType.Spotlinker.GetDescription();
            pnlEveve.Visible = cmbOnlineReservationsType.Text == OnlineReservationType.Eveve.GetDescription();
            pnlRestoo.Visible = cmbOnlineReservationsType.Text == OnlineReservationType.Restoo.GetDescription();
            pnlSevenRooms.Visible = cmbOnlineReservationsType.Text == OnlineReservationType.SevenRooms.GetDescription();
            // The combo keeps its default editable drop-down style. Free text typed into it
            // matches no description, so all six panels are hidden while it is shown.
            pnlCustom.Visible = cmbOnlineReservationsType.Text == OnlineReservationType.Custom.GetDescription();
        }

        private void UpdateKitchenDisplaysModuleControls()
        {
            // The port and SSL settings are editable only while the kitchen display module is
            // enabled. Their values are kept even when disabled.
            pnlHttpKichenDisplayModule.Enabled = chkEnableHttpKitchenDisplayModule.Checked;
        }

        private void UpdateIntegrationServicesModuleControls()
        {
            // The link opens the integration services settings only when that module is checked.
            lnkConfigureIntegrationServices.Enabled = chkEnableIntegrationServicesModule.Checked;
        }

        private void UpdateCardProcessorControls()
        {
            // Table payment is only allowed together with the card processor module.
            chkEnableTablePayment.Enabled = chkEnableCardProcessorModule.Checked;

            // Unchecking the card processor also clears table payment, so the model saved
            // afterwards never keeps table payment on by itself. The clear happens when the card
            // processor checkbox changes, or when the bind finishes.
            if (!chkEnableCardProcessorModule.Checked)
            {
                // Example: with both boxes checked, unchecking the card processor disables table
                // payment and clears it. Checking the card processor again re-enables table
                // payment but leaves it unchecked, so the user must tick it again.
                chkEnableTablePayment.Checked = false;
            }
        }

        private void UpdateScaleSystemControls()
        {
            // Disabling the panel keeps the scale values; they are still bound and saved.
            pnlScaleSystem.Enabled = chkEnableScaleSystem.Checked;

            // The combo's selected index is used as an index into the enum's value array. This
            // only holds while the combo is filled from the same Enum.GetValues sequence, in the
            // same order, as in ConfigureView. Sorting or filtering the items would pick the wrong
            // scale type.
            ScaleType? scaleType = cmbScaleType.SelectedIndex >= 0 ? Enum.GetValues(typeof(ScaleType)).Cast<ScaleType>().ToArray()[cmbScaleType.SelectedIndex] : (ScaleType?)null;
            // The exporter path row shows only for the Check type. The PC-scale option below shows
            // only for Dibal. Any other type hides both.
            lblScaleExporterPath.Visible = txtScaleSystemExporterPath.Visible = btnBrowseExe.Visible = scaleType == ScaleType.TableExported;

            // Example: with nothing selected, SelectedIndex is -1 and scaleType is null, so both
            // comparisons fail. The exporter row and the PC-scale box are then hidden, and the
            // working folder row stays visible for every scale type.
            chkScaleSystemDibalUsePCScale.Visible = scaleType == ScaleType.Dibal;
        }

        /// <summary>
        /// Each test button validates first, like OK does, and then passes the full settings model
        /// to the presenter. The presenter therefore sees the credentials as typed, even though
        /// they are not yet saved.
        /// </summary>
        void TestCoverManagerSettings()
        {
            // UpdateModel writes and validates the whole form, not just this provider's fields, so
            // a rejected value anywhere else also stops the test.
            if (binder.UpdateModel())
            {
                presenter.TestCoverManagerSettings(binder.GetModel());
            }
        }

        /// <summary>
        /// Its button sits on the custom provider panel, so it can be clicked only while that panel
        /// is the visible one.
        /// </summary>
        void TestCustomSettings()
        {
            // The model passed on includes the URL and token boxes of the custom panel, as bound
            // in ConfigureView.
            if (binder.UpdateModel())
            {
                presenter.TestCustomReservationSettings(binder.GetModel());
            }
        }

        /// <summary>
        /// Like the other test methods, it is wired under a wait cursor in ConfigureView. The
        /// cursor returns once the presenter call comes back.
        /// </summary>
        void TestSpotlinkerSettings()
        {
            if (binder.UpdateModel())
            {
                presenter.TestSpotlinkerSettings(binder.GetModel());
            }
        }

        /// <summary>
        /// The matching panel holds five bound boxes, the most of any provider. All five reach the
        /// presenter through the model.
        /// </summary>
        void TestEveveSettings()
        {
            if (binder.UpdateModel())
            {
                presenter.TestEveveSettings(binder.GetModel());
            }
        }

        /// <summary>
        /// Its three boxes are bound to SevenRoomsClientId, SevenRoomsClientSecret and
        /// SevenRoomsVenueId, so the presenter reads them from the model it receives.
        /// </summary>
        void TestSevenRoomsSettings()
        {
            if (binder.UpdateModel())
            {
                presenter.TestSevenRoomsSettings(binder.GetModel());
            }
        }

        /// <summary>
        /// Follows the same validate-then-forward pattern. On failure, the errors appear through
        /// the error provider and the presenter is not called.
        /// </summary>
        void TestRestooSettings()
        {
            if (binder.UpdateModel())
            {
                presenter.TestRestooSettings(binder.GetModel());
            }
        }


        /// <summary>
        /// Disposes the designer container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not from a finalizer call
            // where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form is disposed on both paths. With disposing true, WinForms also disposes
            // the child controls in its Controls collection.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates every control, nests them in grpModules and the panels, and sets positions, tab
        /// order and placeholder texts, most of which LocalizeView replaces on Load. Layout is
        /// suspended on the form and each container until all children are added, then resumed with
        /// a layout pass. The six provider panels share one location here, which works only because
        /// UpdateOnlineReservationControls shows at most one of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkCashControlModule = new System.Windows.Forms.CheckBox();
            this.chkPriceListSchedulerModule = new System.Windows.Forms.CheckBox();
            this.chkEnableSaleFormats = new System.Windows.Forms.CheckBox();
            this.chkEnableHttpKitchenDisplayModule = new System.Windows.Forms.CheckBox();
            this.pnlHttpKichenDisplayModule = new System.Windows.Forms.Panel();
            this.chkKitchenDisplaysSSL = new System.Windows.Forms.CheckBox();
            this.txtKitchenDisplayPort = new System.Windows.Forms.TextBox();
            this.lblHttpKitchenDisplayPort = new System.Windows.Forms.Label();
            this.chkEnableIntegrationServicesModule = new System.Windows.Forms.CheckBox();
            this.lnkConfigureIntegrationServices = new System.Windows.Forms.LinkLabel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlCoverManagerConfiguration = new System.Windows.Forms.Panel();
            this.btnTestCoverManagerSettings = new System.Windows.Forms.Button();
            this.txtCoverManagerApiKey = new System.Windows.Forms.TextBox();
            this.txtCoverManagerRestaurant = new System.Windows.Forms.TextBox();
            this.lblCoverManagerApiKey = new System.Windows.Forms.Label();
            this.lblCoverManagerRestaurant = new System.Windows.Forms.Label();
            this.lblCoverManagerInfo = new System.Windows.Forms.Label();
            this.pnlSpotlinker = new System.Windows.Forms.Panel();
            this.btnTestSpotlinkerSettings = new System.Windows.Forms.Button();
            this.txtSpotlinkerToken = new System.Windows.Forms.TextBox();
            this.lblSpotlinkerToken = new System.Windows.Forms.Label();
            this.lblSpotlinkerInfo = new System.Windows.Forms.Label();
            this.chkEmailingModule = new System.Windows.Forms.CheckBox();
            this.chkEnableCardProcessorModule = new System.Windows.Forms.CheckBox();
            this.chkEnableCctv = new System.Windows.Forms.CheckBox();
            this.chkEnableTablePayment = new System.Windows.Forms.CheckBox();
            this.grpModules = new System.Windows.Forms.GroupBox();
            this.pnlSevenRooms = new System.Windows.Forms.Panel();
            this.btnTestSevenRoomsSettings = new System.Windows.Forms.Button();
            this.lblSevenRoomsVenueId = new System.Windows.Forms.Label();
            this.txtSevenRoomsVenueId = new System.Windows.Forms.TextBox();
            this.lblSevenRoomsClientSecret = new System.Windows.Forms.Label();
            this.txtSevenRoomsClientSecret = new System.Windows.Forms.TextBox();
            this.lblSevenRoomsClientId = new System.Windows.Forms.Label();
            this.txtSevenRoomsClientId = new System.Windows.Forms.TextBox();
            this.lblSevenRoomsInfo = new System.Windows.Forms.Label();
            this.pnlCustom = new System.Windows.Forms.Panel();
            this.txtCustomUrl = new System.Windows.Forms.TextBox();
            this.lblCustomUrl = new System.Windows.Forms.Label();
            this.btnTestCustomSettings = new System.Windows.Forms.Button();
            this.txtCustomApiKey = new System.Windows.Forms.TextBox();
            this.lblCustomApiToken = new System.Windows.Forms.Label();
            this.lblCustomInfo = new System.Windows.Forms.Label();
            this.chkEnableSizeAndColors = new System.Windows.Forms.CheckBox();
            this.pnlScaleSystem = new System.Windows.Forms.Panel();
            this.chkScaleSystemDibalUsePCScale = new System.Windows.Forms.CheckBox();
            this.lblScaleType = new System.Windows.Forms.Label();
            this.cmbScaleType = new System.Windows.Forms.ComboBox();
            this.btnBrowseWorkingFolder = new System.Windows.Forms.Button();
            this.btnBrowseExe = new System.Windows.Forms.Button();
            this.txtScaleSystemWorkingFolder = new System.Windows.Forms.TextBox();
            this.txtScaleSystemExporterPath = new System.Windows.Forms.TextBox();
            this.lblScaleExporterWorkingFolder = new System.Windows.Forms.Label();
            this.lblScaleExporterPath = new System.Windows.Forms.Label();
            this.chkEnableScaleSystem = new System.Windows.Forms.CheckBox();
            this.pnlRestoo = new System.Windows.Forms.Panel();
            this.btnTestRestooSettings = new System.Windows.Forms.Button();
            this.txtRestooApiKey = new System.Windows.Forms.TextBox();
            this.lblRestooToken = new System.Windows.Forms.Label();
            this.lblRestooInfo = new System.Windows.Forms.Label();
            this.chkEnableDelivery = new System.Windows.Forms.CheckBox();
            this.chkEnableTraceabilityModule = new System.Windows.Forms.CheckBox();
            this.lblOnlineReservationsModule = new System.Windows.Forms.Label();
            this.cmbOnlineReservationsType = new System.Windows.Forms.ComboBox();
            this.chkEnableAttendanceModule = new System.Windows.Forms.CheckBox();
            this.pnlEveve = new System.Windows.Forms.Panel();
            this.txtEveveLocalId = new System.Windows.Forms.TextBox();
            this.lblEveveLocalId = new System.Windows.Forms.Label();
            this.txtEveveUser = new System.Windows.Forms.TextBox();
            this.lblEveveUser = new System.Windows.Forms.Label();
            this.txtEveveProvisionKey = new System.Windows.Forms.TextBox();
            this.lblEveveProvisionKey = new System.Windows.Forms.Label();
            this.txtEveveClientSecret = new System.Windows.Forms.TextBox();
            this.lblEveveClientSecret = new System.Windows.Forms.Label();
            this.btnTestEveveSettings = new System.Windows.Forms.Button();
            this.txtEveveClientId = new System.Windows.Forms.TextBox();
            this.lblEveveClientId = new System.Windows.Forms.Label();
            this.lblEveveInfo = new System.Windows.Forms.Label();
            this.pnlHttpKichenDisplayModule.SuspendLayout();
            this.pnlCoverManagerConfiguration.SuspendLayout();
            this.pnlSpotlinker.SuspendLayout();
            this.grpModules.SuspendLayout();
            this.pnlSevenRooms.SuspendLayout();
            this.pnlCustom.SuspendLayout();
            this.pnlScaleSystem.SuspendLayout();
            this.pnlRestoo.SuspendLayout();
            this.pnlEveve.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(616, 628);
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
            this.btnCancel.Location = new System.Drawing.Point(696, 628);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // chkCashControlModule
            // 
            this.chkCashControlModule.AutoSize = true;
            this.chkCashControlModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkCashControlModule.Location = new System.Drawing.Point(20, 156);
            this.chkCashControlModule.Name = "chkCashControlModule";
            this.chkCashControlModule.Size = new System.Drawing.Size(202, 17);
            this.chkCashControlModule.TabIndex = 4;
            this.chkCashControlModule.Text = "Activar Módulo de Control de Efectivo";
            this.chkCashControlModule.UseVisualStyleBackColor = true;
            // 
            // chkPriceListSchedulerModule
            // 
            this.chkPriceListSchedulerModule.AutoSize = true;
            this.chkPriceListSchedulerModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkPriceListSchedulerModule.Location = new System.Drawing.Point(20, 128);
            this.chkPriceListSchedulerModule.Name = "chkPriceListSchedulerModule";
            this.chkPriceListSchedulerModule.Size = new System.Drawing.Size(227, 17);
            this.chkPriceListSchedulerModule.TabIndex = 3;
            this.chkPriceListSchedulerModule.Text = "Activar Módulo de Programación de Tarifas";
            this.chkPriceListSchedulerModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableSaleFormats
            // 
            this.chkEnableSaleFormats.AutoSize = true;
            this.chkEnableSaleFormats.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableSaleFormats.Location = new System.Drawing.Point(20, 183);
            this.chkEnableSaleFormats.Name = "chkEnableSaleFormats";
            this.chkEnableSaleFormats.Size = new System.Drawing.Size(174, 17);
            this.chkEnableSaleFormats.TabIndex = 5;
            this.chkEnableSaleFormats.Text = "Activar Módulo de Proporciones";
            this.chkEnableSaleFormats.UseVisualStyleBackColor = true;
            // 
            // chkEnableHttpKitchenDisplayModule
            // 
            this.chkEnableHttpKitchenDisplayModule.AutoSize = true;
            this.chkEnableHttpKitchenDisplayModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableHttpKitchenDisplayModule.Location = new System.Drawing.Point(20, 68);
            this.chkEnableHttpKitchenDisplayModule.Name = "chkEnableHttpKitchenDisplayModule";
            this.chkEnableHttpKitchenDisplayModule.Size = new System.Drawing.Size(209, 17);
            this.chkEnableHttpKitchenDisplayModule.TabIndex = 1;
            this.chkEnableHttpKitchenDisplayModule.Text = "Activar Módulo de Monitores de Cocina";
            this.chkEnableHttpKitchenDisplayModule.UseVisualStyleBackColor = true;
            // 
            // pnlHttpKichenDisplayModule
            // 
            this.pnlHttpKichenDisplayModule.Controls.Add(this.chkKitchenDisplaysSSL);
            this.pnlHttpKichenDisplayModule.Controls.Add(this.txtKitchenDisplayPort);
            this.pnlHttpKichenDisplayModule.Controls.Add(this.lblHttpKitchenDisplayPort);
            this.pnlHttpKichenDisplayModule.Location = new System.Drawing.Point(32, 88);
            this.pnlHttpKichenDisplayModule.Name = "pnlHttpKichenDisplayModule";
            this.pnlHttpKichenDisplayModule.Size = new System.Drawing.Size(340, 28);
            this.pnlHttpKichenDisplayModule.TabIndex = 2;
            // 
            // chkKitchenDisplaysSSL
            // 
            this.chkKitchenDisplaysSSL.AutoSize = true;
            this.chkKitchenDisplaysSSL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkKitchenDisplaysSSL.Location = new System.Drawing.Point(148, 6);
            this.chkKitchenDisplaysSSL.Name = "chkKitchenDisplaysSSL";
            this.chkKitchenDisplaysSSL.Size = new System.Drawing.Size(150, 17);
            this.chkKitchenDisplaysSSL.TabIndex = 1;
            this.chkKitchenDisplaysSSL.Text = " SSL (Requiere certificado)";
            this.chkKitchenDisplaysSSL.UseVisualStyleBackColor = true;
            // 
            // txtKitchenDisplayPort
            // 
            this.txtKitchenDisplayPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtKitchenDisplayPort.Location = new System.Drawing.Point(84, 4);
            this.txtKitchenDisplayPort.Name = "txtKitchenDisplayPort";
            this.txtKitchenDisplayPort.Size = new System.Drawing.Size(44, 20);
            this.txtKitchenDisplayPort.TabIndex = 0;
            this.txtKitchenDisplayPort.Text = "25000";
            // 
            // lblHttpKitchenDisplayPort
            // 
            this.lblHttpKitchenDisplayPort.Location = new System.Drawing.Point(8, 4);
            this.lblHttpKitchenDisplayPort.Name = "lblHttpKitchenDisplayPort";
            this.lblHttpKitchenDisplayPort.Size = new System.Drawing.Size(72, 20);
            this.lblHttpKitchenDisplayPort.TabIndex = 0;
            this.lblHttpKitchenDisplayPort.Text = "Puerto TCP:";
            this.lblHttpKitchenDisplayPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkEnableIntegrationServicesModule
            // 
            this.chkEnableIntegrationServicesModule.AutoSize = true;
            this.chkEnableIntegrationServicesModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableIntegrationServicesModule.Location = new System.Drawing.Point(20, 544);
            this.chkEnableIntegrationServicesModule.Name = "chkEnableIntegrationServicesModule";
            this.chkEnableIntegrationServicesModule.Size = new System.Drawing.Size(229, 17);
            this.chkEnableIntegrationServicesModule.TabIndex = 13;
            this.chkEnableIntegrationServicesModule.Text = "Activar Módulo de Servicios de Integración.";
            this.chkEnableIntegrationServicesModule.UseVisualStyleBackColor = true;
            // 
            // lnkConfigureIntegrationServices
            // 
            this.lnkConfigureIntegrationServices.AutoSize = true;
            this.lnkConfigureIntegrationServices.Location = new System.Drawing.Point(40, 566);
            this.lnkConfigureIntegrationServices.Name = "lnkConfigureIntegrationServices";
            this.lnkConfigureIntegrationServices.Size = new System.Drawing.Size(172, 13);
            this.lnkConfigureIntegrationServices.TabIndex = 14;
            this.lnkConfigureIntegrationServices.TabStop = true;
            this.lnkConfigureIntegrationServices.Text = "Configurar Servicios de Integración";
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 24);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(756, 32);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Desde esta ventana podrá activar módulos que ofrecen nuevas opciones en Ágora. Te" +
                "nga en cuenta que algunos módulos pueden suponer una penalización en el rendimie" +
                "nto de la aplicación.";
            // 
            // pnlCoverManagerConfiguration
            // 
            this.pnlCoverManagerConfiguration.Controls.Add(this.btnTestCoverManagerSettings);
            this.pnlCoverManagerConfiguration.Controls.Add(this.txtCoverManagerApiKey);
            this.pnlCoverManagerConfiguration.Controls.Add(this.txtCoverManagerRestaurant);
            this.pnlCoverManagerConfiguration.Controls.Add(this.lblCoverManagerApiKey);
            this.pnlCoverManagerConfiguration.Controls.Add(this.lblCoverManagerRestaurant);
            this.pnlCoverManagerConfiguration.Controls.Add(this.lblCoverManagerInfo);
            this.pnlCoverManagerConfiguration.Location = new System.Drawing.Point(28, 336);
            this.pnlCoverManagerConfiguration.Name = "pnlCoverManagerConfiguration";
            this.pnlCoverManagerConfiguration.Size = new System.Drawing.Size(336, 116);
            this.pnlCoverManagerConfiguration.TabIndex = 9;
            // 
            // btnTestCoverManagerSettings
            // 
            this.btnTestCoverManagerSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestCoverManagerSettings.Location = new System.Drawing.Point(92, 84);
            this.btnTestCoverManagerSettings.Name = "btnTestCoverManagerSettings";
            this.btnTestCoverManagerSettings.Size = new System.Drawing.Size(132, 23);
            this.btnTestCoverManagerSettings.TabIndex = 1;
            this.btnTestCoverManagerSettings.Text = "Probar Conexión";
            this.btnTestCoverManagerSettings.UseVisualStyleBackColor = true;
            // 
            // txtCoverManagerApiKey
            // 
            this.txtCoverManagerApiKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCoverManagerApiKey.Location = new System.Drawing.Point(136, 56);
            this.txtCoverManagerApiKey.Name = "txtCoverManagerApiKey";
            this.txtCoverManagerApiKey.Size = new System.Drawing.Size(168, 20);
            this.txtCoverManagerApiKey.TabIndex = 2;
            // 
            // txtCoverManagerRestaurant
            // 
            this.txtCoverManagerRestaurant.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCoverManagerRestaurant.Location = new System.Drawing.Point(136, 28);
            this.txtCoverManagerRestaurant.Name = "txtCoverManagerRestaurant";
            this.txtCoverManagerRestaurant.Size = new System.Drawing.Size(168, 20);
            this.txtCoverManagerRestaurant.TabIndex = 2;
            // 
            // lblCoverManagerApiKey
            // 
            this.lblCoverManagerApiKey.AutoSize = true;
            this.lblCoverManagerApiKey.Location = new System.Drawing.Point(20, 60);
            this.lblCoverManagerApiKey.Name = "lblCoverManagerApiKey";
            this.lblCoverManagerApiKey.Size = new System.Drawing.Size(43, 13);
            this.lblCoverManagerApiKey.TabIndex = 0;
            this.lblCoverManagerApiKey.Text = "ApiKey:";
            // 
            // lblCoverManagerRestaurant
            // 
            this.lblCoverManagerRestaurant.AutoSize = true;
            this.lblCoverManagerRestaurant.Location = new System.Drawing.Point(20, 32);
            this.lblCoverManagerRestaurant.Name = "lblCoverManagerRestaurant";
            this.lblCoverManagerRestaurant.Size = new System.Drawing.Size(102, 13);
            this.lblCoverManagerRestaurant.TabIndex = 1;
            this.lblCoverManagerRestaurant.Text = "Nombre Restaurant:";
            // 
            // lblCoverManagerInfo
            // 
            this.lblCoverManagerInfo.AutoSize = true;
            this.lblCoverManagerInfo.Location = new System.Drawing.Point(8, 8);
            this.lblCoverManagerInfo.Name = "lblCoverManagerInfo";
            this.lblCoverManagerInfo.Size = new System.Drawing.Size(296, 13);
            this.lblCoverManagerInfo.TabIndex = 0;
            this.lblCoverManagerInfo.Text = "Configure los parámetros  de configuración de CoverManager";
            // 
            // pnlSpotlinker
            // 
            this.pnlSpotlinker.Controls.Add(this.btnTestSpotlinkerSettings);
            this.pnlSpotlinker.Controls.Add(this.txtSpotlinkerToken);
            this.pnlSpotlinker.Controls.Add(this.lblSpotlinkerToken);
            this.pnlSpotlinker.Controls.Add(this.lblSpotlinkerInfo);
            this.pnlSpotlinker.Location = new System.Drawing.Point(28, 336);
            this.pnlSpotlinker.Name = "pnlSpotlinker";
            this.pnlSpotlinker.Size = new System.Drawing.Size(336, 116);
            this.pnlSpotlinker.TabIndex = 13;
            // 
            // btnTestSpotlinkerSettings
            // 
            this.btnTestSpotlinkerSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestSpotlinkerSettings.Location = new System.Drawing.Point(92, 56);
            this.btnTestSpotlinkerSettings.Name = "btnTestSpotlinkerSettings";
            this.btnTestSpotlinkerSettings.Size = new System.Drawing.Size(132, 23);
            this.btnTestSpotlinkerSettings.TabIndex = 3;
            this.btnTestSpotlinkerSettings.Text = "Probar Conexión";
            this.btnTestSpotlinkerSettings.UseVisualStyleBackColor = true;
            // 
            // txtSpotlinkerToken
            // 
            this.txtSpotlinkerToken.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSpotlinkerToken.Location = new System.Drawing.Point(136, 28);
            this.txtSpotlinkerToken.Name = "txtSpotlinkerToken";
            this.txtSpotlinkerToken.Size = new System.Drawing.Size(168, 20);
            this.txtSpotlinkerToken.TabIndex = 2;
            // 
            // lblSpotlinkerToken
            // 
            this.lblSpotlinkerToken.AutoSize = true;
            this.lblSpotlinkerToken.Location = new System.Drawing.Point(20, 32);
            this.lblSpotlinkerToken.Name = "lblSpotlinkerToken";
            this.lblSpotlinkerToken.Size = new System.Drawing.Size(41, 13);
            this.lblSpotlinkerToken.TabIndex = 1;
            this.lblSpotlinkerToken.Text = "Token:";
            // 
            // lblSpotlinkerInfo
            // 
            this.lblSpotlinkerInfo.AutoSize = true;
            this.lblSpotlinkerInfo.Location = new System.Drawing.Point(8, 8);
            this.lblSpotlinkerInfo.Name = "lblSpotlinkerInfo";
            this.lblSpotlinkerInfo.Size = new System.Drawing.Size(273, 13);
            this.lblSpotlinkerInfo.TabIndex = 0;
            this.lblSpotlinkerInfo.Text = "Configure los parámetros  de configuración de Spotlinker";
            // 
            // chkEmailingModule
            // 
            this.chkEmailingModule.AutoSize = true;
            this.chkEmailingModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEmailingModule.Location = new System.Drawing.Point(404, 272);
            this.chkEmailingModule.Name = "chkEmailingModule";
            this.chkEmailingModule.Size = new System.Drawing.Size(153, 17);
            this.chkEmailingModule.TabIndex = 19;
            this.chkEmailingModule.Text = "Activar Módulo de e-mailing";
            this.chkEmailingModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableCardProcessorModule
            // 
            this.chkEnableCardProcessorModule.AutoSize = true;
            this.chkEnableCardProcessorModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableCardProcessorModule.Location = new System.Drawing.Point(20, 236);
            this.chkEnableCardProcessorModule.Name = "chkEnableCardProcessorModule";
            this.chkEnableCardProcessorModule.Size = new System.Drawing.Size(253, 17);
            this.chkEnableCardProcessorModule.TabIndex = 7;
            this.chkEnableCardProcessorModule.Text = "Activar Módulo de Enlace con Pasarela de Pago";
            this.chkEnableCardProcessorModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableCctv
            // 
            this.chkEnableCctv.AutoSize = true;
            this.chkEnableCctv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableCctv.Location = new System.Drawing.Point(20, 208);
            this.chkEnableCctv.Name = "chkEnableCctv";
            this.chkEnableCctv.Size = new System.Drawing.Size(198, 17);
            this.chkEnableCctv.TabIndex = 6;
            this.chkEnableCctv.Text = "Activar Módulo de Cámaras de Video";
            this.chkEnableCctv.UseVisualStyleBackColor = true;
            // 
            // chkEnableTablePayment
            // 
            this.chkEnableTablePayment.AutoSize = true;
            this.chkEnableTablePayment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableTablePayment.Location = new System.Drawing.Point(48, 260);
            this.chkEnableTablePayment.Name = "chkEnableTablePayment";
            this.chkEnableTablePayment.Size = new System.Drawing.Size(131, 17);
            this.chkEnableTablePayment.TabIndex = 8;
            this.chkEnableTablePayment.Text = "Habilitar pago en mesa";
            this.chkEnableTablePayment.UseVisualStyleBackColor = true;
            // 
            // grpModules
            // 
            this.grpModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpModules.Controls.Add(this.pnlSevenRooms);
            this.grpModules.Controls.Add(this.pnlCustom);
            this.grpModules.Controls.Add(this.chkEnableSizeAndColors);
            this.grpModules.Controls.Add(this.pnlScaleSystem);
            this.grpModules.Controls.Add(this.chkEnableScaleSystem);
            this.grpModules.Controls.Add(this.pnlRestoo);
            this.grpModules.Controls.Add(this.chkEnableDelivery);
            this.grpModules.Controls.Add(this.chkEnableTraceabilityModule);
            this.grpModules.Controls.Add(this.pnlSpotlinker);
            this.grpModules.Controls.Add(this.lblOnlineReservationsModule);
            this.grpModules.Controls.Add(this.cmbOnlineReservationsType);
            this.grpModules.Controls.Add(this.chkEnableAttendanceModule);
            this.grpModules.Controls.Add(this.chkEnableTablePayment);
            this.grpModules.Controls.Add(this.chkEnableCctv);
            this.grpModules.Controls.Add(this.chkEnableCardProcessorModule);
            this.grpModules.Controls.Add(this.chkEmailingModule);
            this.grpModules.Controls.Add(this.pnlCoverManagerConfiguration);
            this.grpModules.Controls.Add(this.lblInfo);
            this.grpModules.Controls.Add(this.lnkConfigureIntegrationServices);
            this.grpModules.Controls.Add(this.chkEnableIntegrationServicesModule);
            this.grpModules.Controls.Add(this.pnlHttpKichenDisplayModule);
            this.grpModules.Controls.Add(this.chkEnableHttpKitchenDisplayModule);
            this.grpModules.Controls.Add(this.chkEnableSaleFormats);
            this.grpModules.Controls.Add(this.chkPriceListSchedulerModule);
            this.grpModules.Controls.Add(this.chkCashControlModule);
            this.grpModules.Controls.Add(this.pnlEveve);
            this.grpModules.Location = new System.Drawing.Point(4, 8);
            this.grpModules.Name = "grpModules";
            this.grpModules.Size = new System.Drawing.Size(777, 608);
            this.grpModules.TabIndex = 0;
            this.grpModules.TabStop = false;
            this.grpModules.Text = "Módulos Disponibles";
            // 
            // pnlSevenRooms
            // 
            this.pnlSevenRooms.Controls.Add(this.btnTestSevenRoomsSettings);
            this.pnlSevenRooms.Controls.Add(this.lblSevenRoomsVenueId);
            this.pnlSevenRooms.Controls.Add(this.txtSevenRoomsVenueId);
            this.pnlSevenRooms.Controls.Add(this.lblSevenRoomsClientSecret);
            this.pnlSevenRooms.Controls.Add(this.txtSevenRoomsClientSecret);
            this.pnlSevenRooms.Controls.Add(this.lblSevenRoomsClientId);
            this.pnlSevenRooms.Controls.Add(this.txtSevenRoomsClientId);
            this.pnlSevenRooms.Controls.Add(this.lblSevenRoomsInfo);
            this.pnlSevenRooms.Location = new System.Drawing.Point(28, 336);
            this.pnlSevenRooms.Name = "pnlSevenRooms";
            this.pnlSevenRooms.Size = new System.Drawing.Size(336, 144);
            this.pnlSevenRooms.TabIndex = 6;
            // 
            // btnTestSevenRoomsSettings
            // 
            this.btnTestSevenRoomsSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestSevenRoomsSettings.Location = new System.Drawing.Point(88, 104);
            this.btnTestSevenRoomsSettings.Name = "btnTestSevenRoomsSettings";
            this.btnTestSevenRoomsSettings.Size = new System.Drawing.Size(132, 23);
            this.btnTestSevenRoomsSettings.TabIndex = 13;
            this.btnTestSevenRoomsSettings.Text = "Probar Conexión";
            this.btnTestSevenRoomsSettings.UseVisualStyleBackColor = true;
            // 
            // lblSevenRoomsVenueId
            // 
            this.lblSevenRoomsVenueId.AutoSize = true;
            this.lblSevenRoomsVenueId.Location = new System.Drawing.Point(20, 80);
            this.lblSevenRoomsVenueId.Name = "lblSevenRoomsVenueId";
            this.lblSevenRoomsVenueId.Size = new System.Drawing.Size(62, 13);
            this.lblSevenRoomsVenueId.TabIndex = 12;
            this.lblSevenRoomsVenueId.Text = "Id Negocio:";
            // 
            // txtSevenRoomsVenueId
            // 
            this.txtSevenRoomsVenueId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSevenRoomsVenueId.Location = new System.Drawing.Point(112, 76);
            this.txtSevenRoomsVenueId.Name = "txtSevenRoomsVenueId";
            this.txtSevenRoomsVenueId.Size = new System.Drawing.Size(192, 20);
            this.txtSevenRoomsVenueId.TabIndex = 11;
            // 
            // lblSevenRoomsClientSecret
            // 
            this.lblSevenRoomsClientSecret.AutoSize = true;
            this.lblSevenRoomsClientSecret.Location = new System.Drawing.Point(20, 56);
            this.lblSevenRoomsClientSecret.Name = "lblSevenRoomsClientSecret";
            this.lblSevenRoomsClientSecret.Size = new System.Drawing.Size(82, 13);
            this.lblSevenRoomsClientSecret.TabIndex = 10;
            this.lblSevenRoomsClientSecret.Text = "Secreto Cliente:";
            // 
            // txtSevenRoomsClientSecret
            // 
            this.txtSevenRoomsClientSecret.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSevenRoomsClientSecret.Location = new System.Drawing.Point(112, 52);
            this.txtSevenRoomsClientSecret.Name = "txtSevenRoomsClientSecret";
            this.txtSevenRoomsClientSecret.Size = new System.Drawing.Size(192, 20);
            this.txtSevenRoomsClientSecret.TabIndex = 9;
            // 
            // lblSevenRoomsClientId
            // 
            this.lblSevenRoomsClientId.AutoSize = true;
            this.lblSevenRoomsClientId.Location = new System.Drawing.Point(20, 32);
            this.lblSevenRoomsClientId.Name = "lblSevenRoomsClientId";
            this.lblSevenRoomsClientId.Size = new System.Drawing.Size(54, 13);
            this.lblSevenRoomsClientId.TabIndex = 8;
            this.lblSevenRoomsClientId.Text = "Id Cliente:";
            // 
            // txtSevenRoomsClientId
            // 
            this.txtSevenRoomsClientId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSevenRoomsClientId.Location = new System.Drawing.Point(112, 28);
            this.txtSevenRoomsClientId.Name = "txtSevenRoomsClientId";
            this.txtSevenRoomsClientId.Size = new System.Drawing.Size(192, 20);
            this.txtSevenRoomsClientId.TabIndex = 7;
            // 
            // lblSevenRoomsInfo
            // 
            this.lblSevenRoomsInfo.AutoSize = true;
            this.lblSevenRoomsInfo.Location = new System.Drawing.Point(8, 8);
            this.lblSevenRoomsInfo.Name = "lblSevenRoomsInfo";
            this.lblSevenRoomsInfo.Size = new System.Drawing.Size(208, 13);
            this.lblSevenRoomsInfo.TabIndex = 0;
            this.lblSevenRoomsInfo.Text = "Configure los parámetros de SevenRooms:";
            // 
            // pnlCustom
            // 
            this.pnlCustom.Controls.Add(this.txtCustomUrl);
            this.pnlCustom.Controls.Add(this.lblCustomUrl);
            this.pnlCustom.Controls.Add(this.btnTestCustomSettings);
            this.pnlCustom.Controls.Add(this.txtCustomApiKey);
            this.pnlCustom.Controls.Add(this.lblCustomApiToken);
            this.pnlCustom.Controls.Add(this.lblCustomInfo);
            this.pnlCustom.Location = new System.Drawing.Point(28, 336);
            this.pnlCustom.Name = "pnlCustom";
            this.pnlCustom.Size = new System.Drawing.Size(336, 116);
            this.pnlCustom.TabIndex = 13;
            // 
            // txtCustomUrl
            // 
            this.txtCustomUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomUrl.Location = new System.Drawing.Point(76, 28);
            this.txtCustomUrl.Name = "txtCustomUrl";
            this.txtCustomUrl.Size = new System.Drawing.Size(228, 20);
            this.txtCustomUrl.TabIndex = 4;
            // 
            // lblCustomUrl
            // 
            this.lblCustomUrl.AutoSize = true;
            this.lblCustomUrl.Location = new System.Drawing.Point(20, 32);
            this.lblCustomUrl.Name = "lblCustomUrl";
            this.lblCustomUrl.Size = new System.Drawing.Size(32, 13);
            this.lblCustomUrl.TabIndex = 3;
            this.lblCustomUrl.Text = "URL:";
            // 
            // btnTestCustomSettings
            // 
            this.btnTestCustomSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestCustomSettings.Location = new System.Drawing.Point(92, 80);
            this.btnTestCustomSettings.Name = "btnTestCustomSettings";
            this.btnTestCustomSettings.Size = new System.Drawing.Size(132, 23);
            this.btnTestCustomSettings.TabIndex = 2;
            this.btnTestCustomSettings.Text = "Probar Conexión";
            this.btnTestCustomSettings.UseVisualStyleBackColor = true;
            // 
            // txtCustomApiKey
            // 
            this.txtCustomApiKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomApiKey.Location = new System.Drawing.Point(136, 52);
            this.txtCustomApiKey.Name = "txtCustomApiKey";
            this.txtCustomApiKey.Size = new System.Drawing.Size(168, 20);
            this.txtCustomApiKey.TabIndex = 1;
            // 
            // lblCustomApiToken
            // 
            this.lblCustomApiToken.AutoSize = true;
            this.lblCustomApiToken.Location = new System.Drawing.Point(20, 56);
            this.lblCustomApiToken.Name = "lblCustomApiToken";
            this.lblCustomApiToken.Size = new System.Drawing.Size(41, 13);
            this.lblCustomApiToken.TabIndex = 1;
            this.lblCustomApiToken.Text = "Token:";
            // 
            // lblCustomInfo
            // 
            this.lblCustomInfo.AutoSize = true;
            this.lblCustomInfo.Location = new System.Drawing.Point(8, 8);
            this.lblCustomInfo.Name = "lblCustomInfo";
            this.lblCustomInfo.Size = new System.Drawing.Size(279, 13);
            this.lblCustomInfo.TabIndex = 0;
            this.lblCustomInfo.Text = "Configure los parámetros  de configuración personalizada:";
            // 
            // chkEnableSizeAndColors
            // 
            this.chkEnableSizeAndColors.AutoSize = true;
            this.chkEnableSizeAndColors.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableSizeAndColors.Location = new System.Drawing.Point(404, 356);
            this.chkEnableSizeAndColors.Name = "chkEnableSizeAndColors";
            this.chkEnableSizeAndColors.Size = new System.Drawing.Size(186, 17);
            this.chkEnableSizeAndColors.TabIndex = 22;
            this.chkEnableSizeAndColors.Text = "Activar Módulo de Tallas y Colores";
            this.chkEnableSizeAndColors.UseVisualStyleBackColor = true;
            // 
            // pnlScaleSystem
            // 
            this.pnlScaleSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlScaleSystem.Controls.Add(this.chkScaleSystemDibalUsePCScale);
            this.pnlScaleSystem.Controls.Add(this.lblScaleType);
            this.pnlScaleSystem.Controls.Add(this.cmbScaleType);
            this.pnlScaleSystem.Controls.Add(this.btnBrowseWorkingFolder);
            this.pnlScaleSystem.Controls.Add(this.btnBrowseExe);
            this.pnlScaleSystem.Controls.Add(this.txtScaleSystemWorkingFolder);
            this.pnlScaleSystem.Controls.Add(this.txtScaleSystemExporterPath);
            this.pnlScaleSystem.Controls.Add(this.lblScaleExporterWorkingFolder);
            this.pnlScaleSystem.Controls.Add(this.lblScaleExporterPath);
            this.pnlScaleSystem.Location = new System.Drawing.Point(416, 88);
            this.pnlScaleSystem.Name = "pnlScaleSystem";
            this.pnlScaleSystem.Size = new System.Drawing.Size(351, 168);
            this.pnlScaleSystem.TabIndex = 18;
            // 
            // chkScaleSystemDibalUsePCScale
            // 
            this.chkScaleSystemDibalUsePCScale.AutoSize = true;
            this.chkScaleSystemDibalUsePCScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkScaleSystemDibalUsePCScale.Location = new System.Drawing.Point(16, 136);
            this.chkScaleSystemDibalUsePCScale.Name = "chkScaleSystemDibalUsePCScale";
            this.chkScaleSystemDibalUsePCScale.Size = new System.Drawing.Size(120, 17);
            this.chkScaleSystemDibalUsePCScale.TabIndex = 1;
            this.chkScaleSystemDibalUsePCScale.Text = "Utilizar Balanzas PC.";
            this.chkScaleSystemDibalUsePCScale.UseVisualStyleBackColor = true;
            // 
            // lblScaleType
            // 
            this.lblScaleType.Location = new System.Drawing.Point(16, 8);
            this.lblScaleType.Name = "lblScaleType";
            this.lblScaleType.Size = new System.Drawing.Size(106, 13);
            this.lblScaleType.TabIndex = 0;
            this.lblScaleType.Text = "Tipo de Balanzas:";
            // 
            // cmbScaleType
            // 
            this.cmbScaleType.FormattingEnabled = true;
            this.cmbScaleType.Location = new System.Drawing.Point(128, 7);
            this.cmbScaleType.Name = "cmbScaleType";
            this.cmbScaleType.Size = new System.Drawing.Size(92, 21);
            this.cmbScaleType.TabIndex = 1;
            // 
            // btnBrowseWorkingFolder
            // 
            this.btnBrowseWorkingFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseWorkingFolder.Location = new System.Drawing.Point(320, 100);
            this.btnBrowseWorkingFolder.Name = "btnBrowseWorkingFolder";
            this.btnBrowseWorkingFolder.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseWorkingFolder.TabIndex = 0;
            this.btnBrowseWorkingFolder.UseVisualStyleBackColor = true;
            // 
            // btnBrowseExe
            // 
            this.btnBrowseExe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseExe.Location = new System.Drawing.Point(320, 56);
            this.btnBrowseExe.Name = "btnBrowseExe";
            this.btnBrowseExe.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseExe.TabIndex = 5;
            this.btnBrowseExe.UseVisualStyleBackColor = true;
            // 
            // txtScaleSystemWorkingFolder
            // 
            this.txtScaleSystemWorkingFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtScaleSystemWorkingFolder.Location = new System.Drawing.Point(16, 100);
            this.txtScaleSystemWorkingFolder.Name = "txtScaleSystemWorkingFolder";
            this.txtScaleSystemWorkingFolder.Size = new System.Drawing.Size(296, 20);
            this.txtScaleSystemWorkingFolder.TabIndex = 8;
            // 
            // txtScaleSystemExporterPath
            // 
            this.txtScaleSystemExporterPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtScaleSystemExporterPath.Location = new System.Drawing.Point(16, 56);
            this.txtScaleSystemExporterPath.Name = "txtScaleSystemExporterPath";
            this.txtScaleSystemExporterPath.Size = new System.Drawing.Size(296, 20);
            this.txtScaleSystemExporterPath.TabIndex = 4;
            // 
            // lblScaleExporterWorkingFolder
            // 
            this.lblScaleExporterWorkingFolder.Location = new System.Drawing.Point(16, 84);
            this.lblScaleExporterWorkingFolder.Name = "lblScaleExporterWorkingFolder";
            this.lblScaleExporterWorkingFolder.Size = new System.Drawing.Size(110, 13);
            this.lblScaleExporterWorkingFolder.TabIndex = 6;
            this.lblScaleExporterWorkingFolder.Text = "Carpeta de Trabajo:";
            // 
            // lblScaleExporterPath
            // 
            this.lblScaleExporterPath.Location = new System.Drawing.Point(16, 40);
            this.lblScaleExporterPath.Name = "lblScaleExporterPath";
            this.lblScaleExporterPath.Size = new System.Drawing.Size(152, 13);
            this.lblScaleExporterPath.TabIndex = 2;
            this.lblScaleExporterPath.Text = "Aplicación de Exportación:";
            // 
            // chkEnableScaleSystem
            // 
            this.chkEnableScaleSystem.AutoSize = true;
            this.chkEnableScaleSystem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableScaleSystem.Location = new System.Drawing.Point(400, 68);
            this.chkEnableScaleSystem.Name = "chkEnableScaleSystem";
            this.chkEnableScaleSystem.Size = new System.Drawing.Size(211, 17);
            this.chkEnableScaleSystem.TabIndex = 17;
            this.chkEnableScaleSystem.Text = "Activar Módulo de Balanzas Autónomas";
            this.chkEnableScaleSystem.UseVisualStyleBackColor = true;
            // 
            // pnlRestoo
            // 
            this.pnlRestoo.Controls.Add(this.btnTestRestooSettings);
            this.pnlRestoo.Controls.Add(this.txtRestooApiKey);
            this.pnlRestoo.Controls.Add(this.lblRestooToken);
            this.pnlRestoo.Controls.Add(this.lblRestooInfo);
            this.pnlRestoo.Location = new System.Drawing.Point(28, 336);
            this.pnlRestoo.Name = "pnlRestoo";
            this.pnlRestoo.Size = new System.Drawing.Size(336, 116);
            this.pnlRestoo.TabIndex = 12;
            // 
            // btnTestRestooSettings
            // 
            this.btnTestRestooSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestRestooSettings.Location = new System.Drawing.Point(92, 56);
            this.btnTestRestooSettings.Name = "btnTestRestooSettings";
            this.btnTestRestooSettings.Size = new System.Drawing.Size(132, 23);
            this.btnTestRestooSettings.TabIndex = 2;
            this.btnTestRestooSettings.Text = "Probar Conexión";
            this.btnTestRestooSettings.UseVisualStyleBackColor = true;
            // 
            // txtRestooApiKey
            // 
            this.txtRestooApiKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRestooApiKey.Location = new System.Drawing.Point(136, 28);
            this.txtRestooApiKey.Name = "txtRestooApiKey";
            this.txtRestooApiKey.Size = new System.Drawing.Size(168, 20);
            this.txtRestooApiKey.TabIndex = 1;
            // 
            // lblRestooToken
            // 
            this.lblRestooToken.AutoSize = true;
            this.lblRestooToken.Location = new System.Drawing.Point(20, 32);
            this.lblRestooToken.Name = "lblRestooToken";
            this.lblRestooToken.Size = new System.Drawing.Size(41, 13);
            this.lblRestooToken.TabIndex = 1;
            this.lblRestooToken.Text = "Token:";
            // 
            // lblRestooInfo
            // 
            this.lblRestooInfo.AutoSize = true;
            this.lblRestooInfo.Location = new System.Drawing.Point(8, 8);
            this.lblRestooInfo.Name = "lblRestooInfo";
            this.lblRestooInfo.Size = new System.Drawing.Size(260, 13);
            this.lblRestooInfo.TabIndex = 0;
            this.lblRestooInfo.Text = "Configure los parámetros  de configuración de Restoo";
            // 
            // chkEnableDelivery
            // 
            this.chkEnableDelivery.AutoSize = true;
            this.chkEnableDelivery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableDelivery.Location = new System.Drawing.Point(404, 328);
            this.chkEnableDelivery.Name = "chkEnableDelivery";
            this.chkEnableDelivery.Size = new System.Drawing.Size(150, 17);
            this.chkEnableDelivery.TabIndex = 21;
            this.chkEnableDelivery.Text = "Activar Módulo de Delivery";
            this.chkEnableDelivery.UseVisualStyleBackColor = true;
            // 
            // chkEnableTraceabilityModule
            // 
            this.chkEnableTraceabilityModule.AutoSize = true;
            this.chkEnableTraceabilityModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableTraceabilityModule.Location = new System.Drawing.Point(404, 300);
            this.chkEnableTraceabilityModule.Name = "chkEnableTraceabilityModule";
            this.chkEnableTraceabilityModule.Size = new System.Drawing.Size(169, 17);
            this.chkEnableTraceabilityModule.TabIndex = 20;
            this.chkEnableTraceabilityModule.Text = "Activar Módulo de Trazabilidad";
            this.chkEnableTraceabilityModule.UseVisualStyleBackColor = true;
            // 
            // lblOnlineReservationsModule
            // 
            this.lblOnlineReservationsModule.Location = new System.Drawing.Point(20, 316);
            this.lblOnlineReservationsModule.Name = "lblOnlineReservationsModule";
            this.lblOnlineReservationsModule.Size = new System.Drawing.Size(140, 20);
            this.lblOnlineReservationsModule.TabIndex = 10;
            this.lblOnlineReservationsModule.Text = "Modulo de reservas online:";
            // 
            // cmbOnlineReservationsType
            // 
            this.cmbOnlineReservationsType.FormattingEnabled = true;
            this.cmbOnlineReservationsType.Location = new System.Drawing.Point(164, 312);
            this.cmbOnlineReservationsType.Name = "cmbOnlineReservationsType";
            this.cmbOnlineReservationsType.Size = new System.Drawing.Size(224, 21);
            this.cmbOnlineReservationsType.TabIndex = 11;
            // 
            // chkEnableAttendanceModule
            // 
            this.chkEnableAttendanceModule.AutoSize = true;
            this.chkEnableAttendanceModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableAttendanceModule.Location = new System.Drawing.Point(20, 288);
            this.chkEnableAttendanceModule.Name = "chkEnableAttendanceModule";
            this.chkEnableAttendanceModule.Size = new System.Drawing.Size(151, 17);
            this.chkEnableAttendanceModule.TabIndex = 9;
            this.chkEnableAttendanceModule.Text = "Activar Módulo de Fichajes";
            this.chkEnableAttendanceModule.UseVisualStyleBackColor = true;
            // 
            // pnlEveve
            // 
            this.pnlEveve.Controls.Add(this.txtEveveLocalId);
            this.pnlEveve.Controls.Add(this.lblEveveLocalId);
            this.pnlEveve.Controls.Add(this.txtEveveUser);
            this.pnlEveve.Controls.Add(this.lblEveveUser);
            this.pnlEveve.Controls.Add(this.txtEveveProvisionKey);
            this.pnlEveve.Controls.Add(this.lblEveveProvisionKey);
            this.pnlEveve.Controls.Add(this.txtEveveClientSecret);
            this.pnlEveve.Controls.Add(this.lblEveveClientSecret);
            this.pnlEveve.Controls.Add(this.btnTestEveveSettings);
            this.pnlEveve.Controls.Add(this.txtEveveClientId);
            this.pnlEveve.Controls.Add(this.lblEveveClientId);
            this.pnlEveve.Controls.Add(this.lblEveveInfo);
            this.pnlEveve.Location = new System.Drawing.Point(28, 336);
            this.pnlEveve.Name = "pnlEveve";
            this.pnlEveve.Size = new System.Drawing.Size(336, 196);
            this.pnlEveve.TabIndex = 13;
            // 
            // txtEveveLocalId
            // 
            this.txtEveveLocalId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveLocalId.Location = new System.Drawing.Point(136, 140);
            this.txtEveveLocalId.Name = "txtEveveLocalId";
            this.txtEveveLocalId.Size = new System.Drawing.Size(168, 20);
            this.txtEveveLocalId.TabIndex = 5;
            // 
            // lblEveveLocalId
            // 
            this.lblEveveLocalId.AutoSize = true;
            this.lblEveveLocalId.Location = new System.Drawing.Point(20, 144);
            this.lblEveveLocalId.Name = "lblEveveLocalId";
            this.lblEveveLocalId.Size = new System.Drawing.Size(48, 13);
            this.lblEveveLocalId.TabIndex = 4;
            this.lblEveveLocalId.Text = "Id Local:";
            // 
            // txtEveveUser
            // 
            this.txtEveveUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveUser.Location = new System.Drawing.Point(136, 112);
            this.txtEveveUser.Name = "txtEveveUser";
            this.txtEveveUser.Size = new System.Drawing.Size(168, 20);
            this.txtEveveUser.TabIndex = 3;
            // 
            // lblEveveUser
            // 
            this.lblEveveUser.AutoSize = true;
            this.lblEveveUser.Location = new System.Drawing.Point(20, 116);
            this.lblEveveUser.Name = "lblEveveUser";
            this.lblEveveUser.Size = new System.Drawing.Size(46, 13);
            this.lblEveveUser.TabIndex = 2;
            this.lblEveveUser.Text = "Usuario:";
            // 
            // txtEveveProvisionKey
            // 
            this.txtEveveProvisionKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveProvisionKey.Location = new System.Drawing.Point(136, 84);
            this.txtEveveProvisionKey.Name = "txtEveveProvisionKey";
            this.txtEveveProvisionKey.Size = new System.Drawing.Size(168, 20);
            this.txtEveveProvisionKey.TabIndex = 1;
            // 
            // lblEveveProvisionKey
            // 
            this.lblEveveProvisionKey.AutoSize = true;
            this.lblEveveProvisionKey.Location = new System.Drawing.Point(20, 88);
            this.lblEveveProvisionKey.Name = "lblEveveProvisionKey";
            this.lblEveveProvisionKey.Size = new System.Drawing.Size(83, 13);
            this.lblEveveProvisionKey.TabIndex = 0;
            this.lblEveveProvisionKey.Text = "Clave Provisión:";
            // 
            // txtEveveClientSecret
            // 
            this.txtEveveClientSecret.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveClientSecret.Location = new System.Drawing.Point(136, 56);
            this.txtEveveClientSecret.Name = "txtEveveClientSecret";
            this.txtEveveClientSecret.Size = new System.Drawing.Size(168, 20);
            this.txtEveveClientSecret.TabIndex = 4;
            // 
            // lblEveveClientSecret
            // 
            this.lblEveveClientSecret.AutoSize = true;
            this.lblEveveClientSecret.Location = new System.Drawing.Point(20, 60);
            this.lblEveveClientSecret.Name = "lblEveveClientSecret";
            this.lblEveveClientSecret.Size = new System.Drawing.Size(72, 13);
            this.lblEveveClientSecret.TabIndex = 3;
            this.lblEveveClientSecret.Text = "Clave Cliente:";
            // 
            // btnTestEveveSettings
            // 
            this.btnTestEveveSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestEveveSettings.Location = new System.Drawing.Point(92, 168);
            this.btnTestEveveSettings.Name = "btnTestEveveSettings";
            this.btnTestEveveSettings.Size = new System.Drawing.Size(132, 23);
            this.btnTestEveveSettings.TabIndex = 6;
            this.btnTestEveveSettings.Text = "Probar Conexión";
            this.btnTestEveveSettings.UseVisualStyleBackColor = true;
            // 
            // txtEveveClientId
            // 
            this.txtEveveClientId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveClientId.Location = new System.Drawing.Point(136, 28);
            this.txtEveveClientId.Name = "txtEveveClientId";
            this.txtEveveClientId.Size = new System.Drawing.Size(168, 20);
            this.txtEveveClientId.TabIndex = 2;
            // 
            // lblEveveClientId
            // 
            this.lblEveveClientId.AutoSize = true;
            this.lblEveveClientId.Location = new System.Drawing.Point(20, 32);
            this.lblEveveClientId.Name = "lblEveveClientId";
            this.lblEveveClientId.Size = new System.Drawing.Size(54, 13);
            this.lblEveveClientId.TabIndex = 1;
            this.lblEveveClientId.Text = "Id Cliente:";
            // 
            // lblEveveInfo
            // 
            this.lblEveveInfo.AutoSize = true;
            this.lblEveveInfo.Location = new System.Drawing.Point(8, 8);
            this.lblEveveInfo.Name = "lblEveveInfo";
            this.lblEveveInfo.Size = new System.Drawing.Size(257, 13);
            this.lblEveveInfo.TabIndex = 0;
            this.lblEveveInfo.Text = "Configure los parámetros  de configuración de Eveve";
            // 
            // ActivateHubClientModulesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 659);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpModules);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateHubClientModulesView";
            this.ShowInTaskbar = false;
            this.ShowKeyboardButton = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activar Módulos Adicionales";
            this.Controls.SetChildIndex(this.grpModules, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.pnlHttpKichenDisplayModule.ResumeLayout(false);
            this.pnlHttpKichenDisplayModule.PerformLayout();
            this.pnlCoverManagerConfiguration.ResumeLayout(false);
            this.pnlCoverManagerConfiguration.PerformLayout();
            this.pnlSpotlinker.ResumeLayout(false);
            this.pnlSpotlinker.PerformLayout();
            this.grpModules.ResumeLayout(false);
            this.grpModules.PerformLayout();
            this.pnlSevenRooms.ResumeLayout(false);
            this.pnlSevenRooms.PerformLayout();
            this.pnlCustom.ResumeLayout(false);
            this.pnlCustom.PerformLayout();
            this.pnlScaleSystem.ResumeLayout(false);
            this.pnlScaleSystem.PerformLayout();
            this.pnlRestoo.ResumeLayout(false);
            this.pnlRestoo.PerformLayout();
            this.pnlEveve.ResumeLayout(false);
            this.pnlEveve.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
