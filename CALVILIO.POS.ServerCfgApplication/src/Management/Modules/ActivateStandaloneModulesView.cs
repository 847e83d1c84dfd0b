/*
 * Edits one ServerSettings object through a form of checkboxes, text boxes and two combos, and
 * passes it to a presenter to save, test or configure further. The injecting constructor builds
 * the controls. ConfigureView then wires the events and maps each settings property to one control
 * through a ScreenBinder. The owner attaches a presenter and calls BindTo, which loads the model
 * with change handling muted and then runs UpdateControls once so the dependent panels match.
 * After that, each wired checkbox or combo change runs UpdateControls again. Every save, test or
 * advanced-settings action first copies the controls back into the model with UpdateModel and only
 * then calls the presenter. The presenter, the binder and the mute flag are the state these paths
 * share.
 */
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using System.Drawing;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    /// <summary>
    /// Dialog for switching optional server modules on or off, editing third-party reservation and
    /// stock-sync credentials, and testing those connections before saving.
    /// </summary>
    public class ActivateStandaloneModulesView : AdminBaseForm, IActivateStandaloneModulesView
    {
        /// <summary>
        /// Every outgoing action goes through this reference, always with the binder's model as the
        /// argument. The view never reads a result back from it.
        /// </summary>
        private IActivateModulesPresenter presenter;
        /// <summary>
        /// Created in ConfigureView and used by every handler in the same two-step pattern:
        /// UpdateModel to copy and check the screen, then GetModel to get the object passed on.
        /// </summary>
        private ScreenBinder<ServerSettings> binder;

        /// <summary>
        /// This is only handed to the binder. Validation messages reach the user through it, not
        /// through this class.
        /// </summary>
        readonly IErrorProvider errorProvider;
        /// <summary>
        /// This is never called directly here. It is attached as the last step of the binding
        /// chain, so the binder decides when it runs.
        /// </summary>
        readonly IModuleActivationValidator validator;

        /// <summary>
        /// This flag is true only while BindTo is loading a model, so control events fired by the
        /// binding are ignored during that time.
        /// </summary>
        private bool changeEventsDisabled = false;

        public ActivateStandaloneModulesView()
        {
            // This creates every control field and nests it in its panel or group. Any code that
            // touches a control must run after this call.
            InitializeComponent();
        }

        /// <summary>
        /// This constructor calls the parameterless one first, so the controls exist before
        /// ConfigureView binds them. The designer-only constructor leaves the binder and the
        /// handlers unset.
        /// </summary>
        public ActivateStandaloneModulesView(IErrorProvider errorProvider,
            IModuleActivationValidator validator) : this()
        {
            this.errorProvider = errorProvider;
            this.validator = validator;
            // This must follow the two assignments, because ConfigureView passes both readonly
            // fields into the binder. Called any earlier, it would hand over nulls.
            ConfigureView();
        }

        /// <summary>
        /// This runs from the form's Load handler, so the designer captions set in
        /// InitializeComponent are replaced before the form is first shown. A control added later
        /// needs a line here too, or it keeps its designer caption.
        /// </summary>
        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES);
            grpModules.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GRP);
            lblInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INFO_LBL);
            chkEmailingModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EMAILING_CHK);
            chkEnableTablePayment.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_TABLE_PAYMENT_CHK);
            chkEnableSmartMenu.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SMART_MENU_CHK);
            // The link gets its caption even while UpdateIntegrationServicesModuleControls keeps
            // it disabled, so it reads correctly when it is enabled later.
            lnkConfigureIntegrationServices.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INTEGRATION_SERVICE_ADVANCED_OPTIONS_LNK);
            lblScaleExporterPath.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_EXPORTER_PATH_LBL);
            lblScaleExporterWorkingFolder.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_WORKING_FOLDER_LBL);
            chkScaleSystemDibalUsePCScale.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_DIBAL_USER_PC_SCALE_CHK);
            lblScaleType.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_TYPE_LBL);
            chkEnableSizeAndColors.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SIZE_AND_COLORS_CHK);
            chkEnableScaleSystem.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_CHK);
            chkEnableCardProcessorModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CARD_PROCESSOR_CHK);
            lblHttpKitchenDisplayPort.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_HTTP_KITCHEN_DISPLAY_PORT_LBL);
            chkEnableHttpKitchenDisplayModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_HTTP_KITCHEN_DISPLAY_MODULE_CHK);
            chkKitchenDisplaysSSL.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_REQUIRE_SSL_CERTIFICATE_CHK);
            chkEnableTraceabilityModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_TRACEABILITY_CHK);
            chkActivateStock.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_STOCK_CHK);
            chkEnableIntegrationServicesModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INTEGRATION_SERVICES_CHK);
            chkPriceListSchedulerModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_PRICE_LIST_SCHEDULE_CHK);
            chkCashControlModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CASH_CONTROL_CHK);
            chkEnableCctv.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CCTV_CHK);
            chkEnableSaleFormats.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SALE_FORMATS_CHK);
            chkEnableTicketBAI.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_TICKET_BAI_CHK);
            // The test buttons and info labels sit inside the reservation panels. They are
            // localized even when their panel is hidden, so switching the combo shows translated
            // text at once.
            btnTestCoverManagerSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_TEST_BTN);
            lblCoverManagerInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_INFO_LBL);
            lblCoverManagerRestaurant.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_RESTAURANT_LBL);
            lblCoverManagerApiKey.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_APIKEY_LBL);
            lblOnlineReservationsModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ONLINE_RESERVATIONS_MODULE_LBL);
            lblSpotlinkerInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SPOTLINKER_INFO_LBL);
            lblSpotlinkerToken.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SPOTLINKER_TOKEN_LBL);
            btnTestSpotlinkerSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SPOTLINKER_RESERVATION_TEST_BTN);
            lblEveveInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_INFO_LBL);
            lblEveveClientId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_CLIENT_ID_LBL);
            lblEveveClientSecret.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_CLIENT_SECRET_LBL);
            lblEveveProvisionKey.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_PROVISION_KEY_LBL);
            lblEveveLocalId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_LOCAL_ID_LBL);
            lblEveveUser.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_USER_LBL);
            btnTestEveveSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EVEVE_TEST_BTN);
            lblRestooInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_RESTOO_INFO_LBL);
            lblRestooApiKey.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_RESTOO_API_KEY_LBL);
            btnTestRestooSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_RESTOOO_RESERVATION_TEST_BTN);
            lblSevenRoomsInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SEVEN_ROOMS_INFO_LBL);
            lblSevenRoomsClientId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SEVEN_ROOMS_CLIENT_ID_LBL);
            lblSevenRoomsClientSecret.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SEVEN_ROOMS_CLIENT_SECRET_LBL);
            lblSevenRoomsVenueId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SEVEN_ROOMS_VENUE_ID_LBL);
            btnTestSevenRoomsSettings.Text= Localize.Text(Res.Cfg.ACTIVATE_MODULES_SEVEN_ROOMS_TEST_SETTINGS_BTN);
            lblCustomInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CUSTOM_INFO_LBL);
            lblCustomUrl.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CUSTOM_URL_LBL);
            lblCustomApiToken.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CUSTOM_API_TOKEN_LBL);
            btnTestCustomSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CUSTOM_RESERVATION_TEST_BTN);
            chkEnableGStockModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_GSTOCK_MODULE_CHK);
            lblGStockClientId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GSTOCK_CLIENT_ID_LBL);
            lblGStockClientSecret.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GSTOCK_CLIENT_SECRET_LBL);
            btnTestGStockSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GSTOCK_TEST_BTN);
            chkEnableAttendanceModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_ATTENDANCE_MODULE_CHK);
            chkEnableDelivery.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_DELIVERY_CHK);
            // OK and Cancel take the shared Res.Common keys rather than keys from the Res.Cfg
            // group used above.
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        /// <summary>
        /// Only the ActivateModules and Test handlers are wrapped in a wait cursor, because those
        /// call the presenter to save or reach a remote service. The browse, link and cancel
        /// handlers run without one. The two combos are watched through TextChanged rather than a
        /// selection event, so typed text triggers a refresh as well.
        /// </summary>
        private void ConfigureView()
        {
            // The binder reports validation errors through the injected error provider. It must be
            // created before the binding chain below refers to it.
            binder = new ScreenBinder<ServerSettings>(errorProvider);
            // Load localizes the texts. OK and Enter both save under a wait cursor, and Escape
            // cancels. The checkboxes and combos that other controls depend on all trigger
            // UpdateControls.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnOk).Click.Do(With.WaitCursor(() => ActivateModules()))
                .And.On(lnkConfigureIntegrationServices).Click.Do(ConfigureIntegrationServices)
                .And.On(chkEmailingModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableSmartMenu).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableHttpKitchenDisplayModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableIntegrationServicesModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableTicketBAI).CheckedChanged.Do(UpdateControls)
                .And.On(chkActivateStock).CheckedChanged.Do(UpdateControls)
                .And.On(cmbScaleType).TextChanged.Do(UpdateControls)
                .And.On(cmbOnlineReservationsType).TextChanged.Do(UpdateControls)
                .And.On(chkEnableCardProcessorModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableGStockModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableScaleSystem).CheckedChanged.Do(UpdateControls)
                .And.On(btnTestCoverManagerSettings).Click.Do(With.WaitCursor(TestCoverManagerSettings))
                .And.On(btnTestSpotlinkerSettings).Click.Do(With.WaitCursor(TestSpotlinkerSettings))
                .And.On(btnTestEveveSettings).Click.Do(With.WaitCursor(TestEveveSettings))
                .And.On(btnTestSevenRoomsSettings).Click.Do(With.WaitCursor(TestSevenRoomsSettings))
                .And.On(btnTestGStockSettings).Click.Do(With.WaitCursor(TestGStockSettings))
                .And.On(btnTestRestooSettings).Click.Do(With.WaitCursor(TestRestooSettings))
                .And.On(btnTestCustomSettings).Click.Do(With.WaitCursor(TestCustomSettings))
                .And.On(btnBrowseExe).Click.Do(BrowseScaleExporterPath)
                .And.On(btnBrowseWorkingFolder).Click.Do(BrowseScaleWorkingFolder)
                .And.The(btnBrowseExe).HasImage(SkinManager.CurrentSkin.Icons.SearchFile16)
                .And.The(btnBrowseWorkingFolder).HasImage(SkinManager.CurrentSkin.Icons.SearchFolder16)
                .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
                .And.On(this).KeyDown(Keys.Enter).Do(With.WaitCursor(ActivateModules))
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Each settings property is bound to one control. The validator runs when UpdateModel
            // is called.
            Configure.The(binder)
                .And.BindProperty(x => x.EnableStockModule).To(chkActivateStock)
                .And.BindProperty(x => x.EnableDeliveryModule).To(chkEnableDelivery)
                .And.BindProperty(x => x.EnableEmailingModule).To(chkEmailingModule)
                .And.BindProperty(x => x.EnableIntegrationServicesModule).To(chkEnableIntegrationServicesModule)
                .And.BindProperty(x => x.EnableSmartMenuModule).To(chkEnableSmartMenu)
                .And.BindProperty(x => x.EnableHttpKitchenDisplayModule).To(chkEnableHttpKitchenDisplayModule)
                .And.BindProperty(x => x.HttpKitchenDisplayPort).To(txtKitchenDisplayPort)
                .And.BindProperty(x => x.EnableHttpKitchenDisplaySSL).To(chkKitchenDisplaysSSL)
                .And.BindProperty(x => x.EnableCashControlModule).To(chkCashControlModule)
                .And.BindProperty(x => x.EnablePriceListSchedulerModule).To(chkPriceListSchedulerModule)
                .And.BindProperty(x => x.EnableCctvModule).To(chkEnableCctv)
                .And.BindProperty(x => x.EnableSaleFormatsModule).To(chkEnableSaleFormats)
                .And.BindProperty(x => x.EnableTraceabilityModule).To(chkEnableTraceabilityModule)
                .And.BindProperty(x => x.EnableSizeAndColorModule).To(chkEnableSizeAndColors)
                .And.BindProperty(x => x.ScaleType).To(cmbScaleType).FillWith(((ScaleType[])System.Enum.GetValues(typeof(ScaleType))).Cast<ScaleType>())
                .And.BindProperty(x => x.OnlineReservationType).To(cmbOnlineReservationsType).FillWith(((OnlineReservationType[])System.Enum.GetValues(typeof(OnlineReservationType))).Cast<OnlineReservationType>())
                .And.BindProperty(x => x.CoverManagerRestaurant).To(txtCoverManagerRestaurant)
                .And.BindProperty(x => x.EnableCardProcessorModule).To(chkEnableCardProcessorModule)
                .And.BindProperty(x => x.EnableTablePaymentModule).To(chkEnableTablePayment)
                .And.BindProperty(x => x.CoverManagerApiKey).To(txtCoverManagerApiKey)
                .And.BindProperty(x => x.EnableGStockModule).To(chkEnableGStockModule)
                .And.BindProperty(x => x.GStockClientId).To(txtGStockClientId)
                .And.BindProperty(x => x.GStockClientSecret).To(txtGStockClientSecret)
                .And.BindProperty(x => x.EnableAttendanceModule).To(chkEnableAttendanceModule)
                .And.BindProperty(x => x.SpotlinkerApiToken).To(txtSpotlinkerToken)
                .And.BindProperty(x => x.EnableTicketBAIModule).To(chkEnableTicketBAI)
                .And.BindProperty(x => x.EveveClientId).To(txtEveveClientId)
                .And.BindProperty(x => x.EveveClientSecret).To(txtEveveClientSecret)
                .And.BindProperty(x => x.EveveProvisionKey).To(txtEveveProvisionKey)
                .And.BindProperty(x => x.EveveLocalId).To(txtEveveLocalId)
                .And.BindProperty(x => x.EveveUser).To(txtEveveUser)
                .And.BindProperty(x => x.RestooApiKey).To(txtRestooApiKey)
                .And.BindProperty(x => x.CustomReservationBaseUrl).To(txtCustomUrl)
                .And.BindProperty(x => x.CustomReservationApiKey).To(txtCustomApiKey)
                .And.BindProperty(x => x.EnableScaleSystemModule).To(chkEnableScaleSystem)
                .And.BindProperty(x => x.ScaleSystemExporterPath).To(txtScaleSystemExporterPath)
                .And.BindProperty(x => x.ScaleSystemWorkingFolder).To(txtScaleSystemWorkingFolder)
                .And.BindProperty(x => x.ScaleSystemDibalUsePCScale).To(chkScaleSystemDibalUsePCScale)
                .And.BindProperty(x => x.SevenRoomsClientId).To(txtSevenRoomsClientId)
                .And.BindProperty(x => x.SevenRoomsClientSecret).To(txtSevenRoomsClientSecret)
                .And.BindProperty(x => x.SevenRoomsVenueId).To(txtSevenRoomsVenueId)
                .And.ValidateWith(this.validator)
            ;
        }

        /// <summary>
        /// This lets the user pick a folder and writes it into the text box. The model changes only
        /// on the next UpdateModel. If the dialog is cancelled, the text box is left as it was.
        /// </summary>
        private void BrowseScaleWorkingFolder()
        {
            // The using block disposes the native dialog when the method leaves, even if
            // ShowDialog throws.
            using (var workingFolderDlg = new FolderBrowserDialog())
            {
                workingFolderDlg.Description = Localize.Text(Res.Cfg.ACTIVATE_MODULES_VIEW_SELECT_SCALE_FOLDER_LBL);
                // This lets the user create the working folder from inside the picker instead of
                // beforehand in the shell.
                workingFolderDlg.ShowNewFolderButton = true;

                // Starts the browser at the current folder, if one is entered. An empty or blank
                // field leaves the dialog's default start location.
                var currentScaleWorkingFolder = txtScaleSystemWorkingFolder.Text.Trim();
                if (currentScaleWorkingFolder.Length > 0)
                {
                    workingFolderDlg.SelectedPath = currentScaleWorkingFolder;
                }

                // Passing this form as owner keeps the picker modal to the dialog and in front of
                // it.
                if (workingFolderDlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtScaleSystemWorkingFolder.Text = workingFolderDlg.SelectedPath;
                }
            }
        }
        /// <summary>
        /// This lets the user pick one existing file as the exporter program and writes its full
        /// path into the bound text box. Like the folder picker, it leaves the model alone until
        /// UpdateModel runs.
        /// </summary>
        private void BrowseScaleExporterPath()
        {
            using (var exeDialog = new OpenFileDialog())
            {
                exeDialog.CheckFileExists = true;
                // With a single selection, FileName holds the only chosen path.
                exeDialog.Multiselect = false;
                // OpenFileDialog expects a filter made of description and pattern pairs separated
                // by bars, so the localized text must keep that shape in every language.
                exeDialog.Filter = Localize.Text(Res.Cfg.ACTIVATE_MODULES_VIEW_SELECT_SCALE_EXPORTER_FILTER);

                // Opens in the folder of the current exporter path. GetDirectoryName throws on a
                // path with invalid characters.
                var currentPath = this.txtScaleSystemExporterPath.Text.Trim();
                if (currentPath.Length > 0)
                {
                    // For example, "C:\Tools\export.exe" opens the dialog in "C:\Tools". A bare
                    // file name such as "export.exe" yields an empty directory, so the dialog
                    // starts in its default location.
                    exeDialog.InitialDirectory = System.IO.Path.GetDirectoryName(currentPath);
                }

                // A cancelled dialog leaves the text box untouched.
                if (exeDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // CheckFileExists means only a file that exists can come back from the dialog.
                    this.txtScaleSystemExporterPath.Text = exeDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Pushes the current control values into the model before the advanced dialog opens. The
        /// result of UpdateModel is ignored here, so the dialog opens even when validation fails.
        /// </summary>
        private void ConfigureIntegrationServices()
        {
            // When validation fails, the error provider still marks the bad fields while the
            // advanced dialog opens.
            binder.UpdateModel();
            // Nothing in this view rebinds the screen after this call, so the controls do not
            // refresh on their own from the presenter's side.
            presenter.ConfigureIntegrationServices(binder.GetModel());
        }

        /// <summary>
        /// This is reached from the Cancel button and from the Escape key.
        /// </summary>
        private void Cancel()
        {
            // Closing goes through the presenter. Nothing on the screen is written back to the
            // model.
            presenter.Close();
        }

        /// <summary>
        /// This is reached from the OK button and from the Enter key, both under a wait cursor.
        /// </summary>
        private void ActivateModules()
        {
            // UpdateModel copies the controls into the model and runs the validator. Settings are
            // sent to the presenter only when that returns true, so invalid input never reaches
            // it.
            if (binder.UpdateModel())
                presenter.ActivateModules(binder.GetModel());
        }

        /// <summary>
        /// Like the other Test methods, this validates the whole screen first. An error in an
        /// unrelated field blocks the connection test.
        /// </summary>
        private void TestCoverManagerSettings()
        {
            // A failed UpdateModel leaves the errors shown and makes no call. A successful one has
            // already written the screen into the model, even though nothing is saved yet.
            if (binder.UpdateModel())
                presenter.TestCoverManagerSettings(binder.GetModel());
        }

        /// <summary>
        /// This follows the same validate-then-call pattern for the token-only reservation panel.
        /// </summary>
        private void TestSpotlinkerSettings()
        {
            if (binder.UpdateModel())
                presenter.TestSpotlinkerSettings(binder.GetModel());
        }

        /// <summary>
        /// This sends the whole model, not just the fields in the visible panel. The presenter
        /// picks out the credentials it needs.
        /// </summary>
        private void TestEveveSettings()
        {
            if (binder.UpdateModel())
                presenter.TestEveveSettings(binder.GetModel());
        }

        /// <summary>
        /// Same gate as the other tests. An invalid field anywhere on the form stops this call.
        /// </summary>
        private void TestSevenRoomsSettings()
        {
            if (binder.UpdateModel())
                presenter.TestSevenRoomsSettings(binder.GetModel());
        }

        /// <summary>
        /// This follows the same validate-then-call pattern for the single-key reservation panel.
        /// </summary>
        private void TestRestooSettings()
        {
            if (binder.UpdateModel())
                presenter.TestRestooSettings(binder.GetModel());
        }

        /// <summary>
        /// The presenter method has a different name from this handler; both refer to the custom
        /// reservation settings.
        /// </summary>
        private void TestCustomSettings()
        {
            if (binder.UpdateModel())
                presenter.TestCustomReservationSettings(binder.GetModel());
        }

        /// <summary>
        /// This button sits inside pnlGStockConfiguration, so it can be clicked only while that
        /// panel is enabled by its module checkbox.
        /// </summary>
        private void TestGStockSettings()
        {
            if (binder.UpdateModel())
                presenter.TestGStockSettings(binder.GetModel());
        }

        /// <summary>
        /// The presenter must be attached before any button, link or key handler runs, since every
        /// one of them calls it.
        /// </summary>
        public void AttachPresenter(IActivateModulesPresenter presenter)
        {
            // Calling this again replaces the target of every handler, because none of them keeps
            // a copy of the old presenter.
            this.presenter = presenter;
        }

        /// <summary>
        /// Loads a settings object into all bound controls, then aligns the dependent controls with
        /// it. Call it after the constructor that runs ConfigureView, since it uses the binder.
        /// </summary>
        public void BindTo(ServerSettings model)
        {
            // Binding sets checkboxes and combos, which raises CheckedChanged and TextChanged.
            // While this flag is set, UpdateControls skips the refresh for each of those events,
            // so it runs only once after all values are in place.
            this.changeEventsDisabled = true;
            // The flag is cleared on dispose even if BindTo throws, so an exception cannot leave
            // the dependent-control refresh switched off.
            using (new DisposableAction(() => changeEventsDisabled = false))
            {
                // Each checkbox or combo set here raises its change event. UpdateControls sees the
                // flag set and returns at once.
                this.binder.BindTo(model);
            }
            // This runs after the flag is cleared, so panel visibility and enabled state match the
            // loaded settings before the user sees them.
            UpdateControls();
        }

        /// <summary>
        /// Brings every dependent control in line with the current checkbox and combo values. All
        /// change handlers wired in ConfigureView point here, so each refresh runs in full
        /// whichever control changed.
        /// </summary>
        private void UpdateControls()
        {
            // This returns early while a model is being bound. Without it, each bound control
            // would refresh the dependent panels against a half-loaded screen.
            if (changeEventsDisabled)
                return;

            // Each step below reads the live control values and sets only its own dependent
            // controls, so the order does not change the outcome.
            UpdateKitchenDisplaysModuleControls();
            UpdateIntegrationServicesModuleControls();
            UpdateOnlineReservationControls();
            // The delivery and table-payment boxes are not wired to UpdateControls, so unchecking
            // them in these steps does not call this method again.
            UpdateCardProcessorControls();
            UpdateGStockModuleControls();
            UpdateSmartMenuModuleControls();
            // The scale step runs last and reads the combo's SelectedIndex, which binding has
            // already set when this runs from BindTo.
            UpdateScaleSystemControls();
        }

        /// <summary>
        /// This is driven only by chkEnableGStockModule. Disabling the panel also disables its test
        /// button.
        /// </summary>
        private void UpdateGStockModuleControls()
        {
            // This disables rather than hides the panel, so the entered credentials stay visible
            // and stay bound while the module is off.
            pnlGStockConfiguration.Enabled = chkEnableGStockModule.Checked;
        }

        /// <summary>
        /// All reservation panels share one location, so exactly one is visible, the one whose type
        /// description matches the combo text. If the text matches no description, none are shown.
        /// </summary>
        private void UpdateOnlineReservationControls()
        {
            // The combo keeps the default editable style. Text typed into it triggers TextChanged
            // too, so a panel appears as soon as the typed text equals a description exactly, case
            // included.
            pnlCoverManagerConfiguration
                .Visible = cmbOnlineReservationsType.Text == OnlineReservationType.CoverManager.GetDescription();
            pnlSpotlinker
                .Visible = cmbOnlineReservationsType.Text == OnlineReservationType.Spotlinker.GetDescription();
            pnlEveve
                .Visible = cmbOnlineReservationsType.Text == OnlineReservationType.Eveve.GetDescription();
            pnlRestoo
                .Visible = cmbOnlineReservationsType.Text == OnlineReservationType.Restoo.GetDescription();
            pnlCustom
                .Visible = cmbOnlineReservationsType.Text == OnlineReservationType.Custom.GetDescription();
            pnlSevenRooms
                .Visible = cmbOnlineReservationsType.Text == OnlineReservationType.SevenRooms.GetDescription();
        }

        /// <summary>
        /// This also runs in BindTo's final refresh. A model loaded with smart menu off and
        /// delivery on shows delivery unchecked, and that cleared value is what a later UpdateModel
        /// saves.
        /// </summary>
        private void UpdateSmartMenuModuleControls()
        {
            // Delivery can only be chosen while the smart-menu module is on.
            chkEnableDelivery.Enabled = chkEnableSmartMenu.Checked;
            // Turning smart menu off also unchecks delivery, so a disabled box cannot save
            // Delivery as enabled.
            if (!chkEnableSmartMenu.Checked)
                chkEnableDelivery.Checked = false;
        }

        /// <summary>
        /// Checking the card-processor box again re-enables table payment but leaves it unchecked.
        /// The earlier value is not restored.
        /// </summary>
        private void UpdateCardProcessorControls()
        {
            // Table payment depends on the card-processor module. Turning that module off clears
            // table payment as well as disabling it.
            chkEnableTablePayment.Enabled = chkEnableCardProcessorModule.Checked;
            // This works like the delivery rule: the cleared state is written to the model on the
            // next UpdateModel, not at this point.
            if (!chkEnableCardProcessorModule.Checked)
                chkEnableTablePayment.Checked = false;
        }

        /// <summary>
        /// Disabling the panel greys out the port box and the SSL checkbox together and blocks
        /// input to both.
        /// </summary>
        private void UpdateKitchenDisplaysModuleControls()
        {
            // This disables the port and SSL fields only. Their values are still bound and saved.
            pnlHttpKichenDisplayModule.Enabled = chkEnableHttpKitchenDisplayModule.Checked;
        }

        /// <summary>
        /// A disabled LinkLabel raises no Click, so ConfigureIntegrationServices runs only while
        /// the integration-services box is checked.
        /// </summary>
        private void UpdateIntegrationServicesModuleControls()
        {
            lnkConfigureIntegrationServices.Enabled = chkEnableIntegrationServicesModule.Checked;
        }

        /// <summary>
        /// Disabling pnlScaleSystem blocks the combo, both path boxes and both browse buttons, but
        /// the visibility rules below are still applied to them.
        /// </summary>
        private void UpdateScaleSystemControls()
        {
            // This disables rather than hides the panel, so the chosen type and paths stay visible
            // while the scale module is off.
            pnlScaleSystem.Enabled = chkEnableScaleSystem.Checked;
            // This is the same enum list the binder uses to fill cmbScaleType, so an index in the
            // combo maps straight to a ScaleType value.
            var scaleTypes = ((ScaleType[])System.Enum.GetValues(typeof(ScaleType))).Cast<ScaleType>().ToArray();

            // SelectedIndex is -1 when the combo has no selection, and then no scale type is
            // taken. The lookup relies on the combo items being filled in the same order as
            // Enum.GetValues, which the binder's FillWith does with the same sequence.
            ScaleType? scaleType = cmbScaleType.SelectedIndex >= 0 ? scaleTypes[cmbScaleType.SelectedIndex] : (ScaleType?)null;
            // A null scaleType compares unequal to every enum value. With no selection, the
            // exporter controls and the PC-scale checkbox are both hidden.
            var isExporterTypeScale = scaleType == ScaleType.TableExported;
            // The exporter path label, text box and browse button only show for the Exporter scale
            // type. The working-folder controls show for every type.
            lblScaleExporterPath.Visible = txtScaleSystemExporterPath.Visible = btnBrowseExe.Visible = isExporterTypeScale;
            // The PC-scale option only shows for Dibal scales. Hiding it leaves its checked value
            // bound, so it is still saved.
            chkScaleSystemDibalUsePCScale.Visible = scaleType == ScaleType.Dibal;
        }

        /// <summary>
        /// Releases the designer component container, if one was created, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when this is reached from a finalizer. Other managed objects must
            // only be disposed when it is true.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }

            // The base form's cleanup must still run even when there is nothing to release here.
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds the control tree: each credential or option group goes into its own panel,
        /// the panels and checkboxes go into grpModules, and the group and the two buttons go on
        /// the form. SuspendLayout and ResumeLayout bracket the build, so layout runs once at the
        /// end instead of after every property set. The fixed border and the hidden maximize and
        /// minimize boxes keep the client size of 998 by 657 that the absolute positions assume.
        /// </summary>
        private void InitializeComponent()
        {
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
            this.lblRestooApiKey = new System.Windows.Forms.Label();
            this.lblRestooInfo = new System.Windows.Forms.Label();
            this.chkEnableDelivery = new System.Windows.Forms.CheckBox();
            this.chkEnableTicketBAI = new System.Windows.Forms.CheckBox();
            this.chkEnableTraceabilityModule = new System.Windows.Forms.CheckBox();
            this.cmbOnlineReservationsType = new System.Windows.Forms.ComboBox();
            this.pnlSpotlinker = new System.Windows.Forms.Panel();
            this.btnTestSpotlinkerSettings = new System.Windows.Forms.Button();
            this.txtSpotlinkerToken = new System.Windows.Forms.TextBox();
            this.lblSpotlinkerToken = new System.Windows.Forms.Label();
            this.lblSpotlinkerInfo = new System.Windows.Forms.Label();
            this.chkEnableSmartMenu = new System.Windows.Forms.CheckBox();
            this.lblOnlineReservationsModule = new System.Windows.Forms.Label();
            this.pnlCoverManagerConfiguration = new System.Windows.Forms.Panel();
            this.btnTestCoverManagerSettings = new System.Windows.Forms.Button();
            this.txtCoverManagerApiKey = new System.Windows.Forms.TextBox();
            this.txtCoverManagerRestaurant = new System.Windows.Forms.TextBox();
            this.lblCoverManagerApiKey = new System.Windows.Forms.Label();
            this.lblCoverManagerRestaurant = new System.Windows.Forms.Label();
            this.lblCoverManagerInfo = new System.Windows.Forms.Label();
            this.chkEnableAttendanceModule = new System.Windows.Forms.CheckBox();
            this.pnlGStockConfiguration = new System.Windows.Forms.Panel();
            this.btnTestGStockSettings = new System.Windows.Forms.Button();
            this.txtGStockClientSecret = new System.Windows.Forms.TextBox();
            this.txtGStockClientId = new System.Windows.Forms.TextBox();
            this.lblGStockClientSecret = new System.Windows.Forms.Label();
            this.lblGStockClientId = new System.Windows.Forms.Label();
            this.chkEnableGStockModule = new System.Windows.Forms.CheckBox();
            this.pnlHttpKichenDisplayModule = new System.Windows.Forms.Panel();
            this.chkKitchenDisplaysSSL = new System.Windows.Forms.CheckBox();
            this.txtKitchenDisplayPort = new System.Windows.Forms.TextBox();
            this.lblHttpKitchenDisplayPort = new System.Windows.Forms.Label();
            this.chkEnableHttpKitchenDisplayModule = new System.Windows.Forms.CheckBox();
            this.chkActivateStock = new System.Windows.Forms.CheckBox();
            this.chkEnableTablePayment = new System.Windows.Forms.CheckBox();
            this.chkEnableCardProcessorModule = new System.Windows.Forms.CheckBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lnkConfigureIntegrationServices = new System.Windows.Forms.LinkLabel();
            this.chkEnableIntegrationServicesModule = new System.Windows.Forms.CheckBox();
            this.chkEnableSaleFormats = new System.Windows.Forms.CheckBox();
            this.chkEnableCctv = new System.Windows.Forms.CheckBox();
            this.chkPriceListSchedulerModule = new System.Windows.Forms.CheckBox();
            this.chkCashControlModule = new System.Windows.Forms.CheckBox();
            this.chkEmailingModule = new System.Windows.Forms.CheckBox();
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
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpModules.SuspendLayout();
            this.pnlSevenRooms.SuspendLayout();
            this.pnlCustom.SuspendLayout();
            this.pnlScaleSystem.SuspendLayout();
            this.pnlRestoo.SuspendLayout();
            this.pnlSpotlinker.SuspendLayout();
            this.pnlCoverManagerConfiguration.SuspendLayout();
            this.pnlGStockConfiguration.SuspendLayout();
            this.pnlHttpKichenDisplayModule.SuspendLayout();
            this.pnlEveve.SuspendLayout();
            this.SuspendLayout();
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
            this.grpModules.Controls.Add(this.chkEnableTicketBAI);
            this.grpModules.Controls.Add(this.chkEnableTraceabilityModule);
            this.grpModules.Controls.Add(this.cmbOnlineReservationsType);
            this.grpModules.Controls.Add(this.pnlSpotlinker);
            this.grpModules.Controls.Add(this.chkEnableSmartMenu);
            this.grpModules.Controls.Add(this.lblOnlineReservationsModule);
            this.grpModules.Controls.Add(this.pnlCoverManagerConfiguration);
            this.grpModules.Controls.Add(this.chkEnableAttendanceModule);
            this.grpModules.Controls.Add(this.pnlGStockConfiguration);
            this.grpModules.Controls.Add(this.chkEnableGStockModule);
            this.grpModules.Controls.Add(this.pnlHttpKichenDisplayModule);
            this.grpModules.Controls.Add(this.chkEnableHttpKitchenDisplayModule);
            this.grpModules.Controls.Add(this.chkActivateStock);
            this.grpModules.Controls.Add(this.chkEnableTablePayment);
            this.grpModules.Controls.Add(this.chkEnableCardProcessorModule);
            this.grpModules.Controls.Add(this.lblInfo);
            this.grpModules.Controls.Add(this.lnkConfigureIntegrationServices);
            this.grpModules.Controls.Add(this.chkEnableIntegrationServicesModule);
            this.grpModules.Controls.Add(this.chkEnableSaleFormats);
            this.grpModules.Controls.Add(this.chkEnableCctv);
            this.grpModules.Controls.Add(this.chkPriceListSchedulerModule);
            this.grpModules.Controls.Add(this.chkCashControlModule);
            this.grpModules.Controls.Add(this.chkEmailingModule);
            this.grpModules.Controls.Add(this.pnlEveve);
            this.grpModules.Location = new System.Drawing.Point(5, 9);
            this.grpModules.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpModules.Name = "grpModules";
            this.grpModules.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grpModules.Size = new System.Drawing.Size(990, 594);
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
            this.pnlSevenRooms.Location = new System.Drawing.Point(300, 351);
            this.pnlSevenRooms.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlSevenRooms.Name = "pnlSevenRooms";
            this.pnlSevenRooms.Size = new System.Drawing.Size(373, 166);
            this.pnlSevenRooms.TabIndex = 5;
            // 
            // btnTestSevenRoomsSettings
            // 
            this.btnTestSevenRoomsSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestSevenRoomsSettings.Location = new System.Drawing.Point(103, 120);
            this.btnTestSevenRoomsSettings.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnTestSevenRoomsSettings.Name = "btnTestSevenRoomsSettings";
            this.btnTestSevenRoomsSettings.Size = new System.Drawing.Size(154, 27);
            this.btnTestSevenRoomsSettings.TabIndex = 13;
            this.btnTestSevenRoomsSettings.Text = "Probar Conexión";
            this.btnTestSevenRoomsSettings.UseVisualStyleBackColor = true;
            // 
            // lblSevenRoomsVenueId
            // 
            this.lblSevenRoomsVenueId.AutoSize = true;
            this.lblSevenRoomsVenueId.Location = new System.Drawing.Point(23, 92);
            this.lblSevenRoomsVenueId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSevenRoomsVenueId.Name = "lblSevenRoomsVenueId";
            this.lblSevenRoomsVenueId.Size = new System.Drawing.Size(68, 15);
            this.lblSevenRoomsVenueId.TabIndex = 12;
            this.lblSevenRoomsVenueId.Text = "Id Negocio:";
            // 
            // txtSevenRoomsVenueId
            // 
            this.txtSevenRoomsVenueId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSevenRoomsVenueId.Location = new System.Drawing.Point(131, 88);
            this.txtSevenRoomsVenueId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtSevenRoomsVenueId.Name = "txtSevenRoomsVenueId";
            this.txtSevenRoomsVenueId.Size = new System.Drawing.Size(224, 23);
            this.txtSevenRoomsVenueId.TabIndex = 11;
            // 
            // lblSevenRoomsClientSecret
            // 
            this.lblSevenRoomsClientSecret.AutoSize = true;
            this.lblSevenRoomsClientSecret.Location = new System.Drawing.Point(23, 65);
            this.lblSevenRoomsClientSecret.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSevenRoomsClientSecret.Name = "lblSevenRoomsClientSecret";
            this.lblSevenRoomsClientSecret.Size = new System.Drawing.Size(89, 15);
            this.lblSevenRoomsClientSecret.TabIndex = 10;
            this.lblSevenRoomsClientSecret.Text = "Secreto Cliente:";
            // 
            // txtSevenRoomsClientSecret
            // 
            this.txtSevenRoomsClientSecret.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSevenRoomsClientSecret.Location = new System.Drawing.Point(131, 60);
            this.txtSevenRoomsClientSecret.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtSevenRoomsClientSecret.Name = "txtSevenRoomsClientSecret";
            this.txtSevenRoomsClientSecret.Size = new System.Drawing.Size(224, 23);
            this.txtSevenRoomsClientSecret.TabIndex = 9;
            // 
            // lblSevenRoomsClientId
            // 
            this.lblSevenRoomsClientId.AutoSize = true;
            this.lblSevenRoomsClientId.Location = new System.Drawing.Point(23, 37);
            this.lblSevenRoomsClientId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSevenRoomsClientId.Name = "lblSevenRoomsClientId";
            this.lblSevenRoomsClientId.Size = new System.Drawing.Size(60, 15);
            this.lblSevenRoomsClientId.TabIndex = 8;
            this.lblSevenRoomsClientId.Text = "Id Cliente:";
            // 
            // txtSevenRoomsClientId
            // 
            this.txtSevenRoomsClientId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSevenRoomsClientId.Location = new System.Drawing.Point(131, 32);
            this.txtSevenRoomsClientId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtSevenRoomsClientId.Name = "txtSevenRoomsClientId";
            this.txtSevenRoomsClientId.Size = new System.Drawing.Size(224, 23);
            this.txtSevenRoomsClientId.TabIndex = 7;
            // 
            // lblSevenRoomsInfo
            // 
            this.lblSevenRoomsInfo.AutoSize = true;
            this.lblSevenRoomsInfo.Location = new System.Drawing.Point(9, 9);
            this.lblSevenRoomsInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSevenRoomsInfo.Name = "lblSevenRoomsInfo";
            this.lblSevenRoomsInfo.Size = new System.Drawing.Size(231, 15);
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
            this.pnlCustom.Location = new System.Drawing.Point(300, 351);
            this.pnlCustom.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlCustom.Name = "pnlCustom";
            this.pnlCustom.Size = new System.Drawing.Size(373, 134);
            this.pnlCustom.TabIndex = 29;
            // 
            // txtCustomUrl
            // 
            this.txtCustomUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomUrl.Location = new System.Drawing.Point(89, 32);
            this.txtCustomUrl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtCustomUrl.Name = "txtCustomUrl";
            this.txtCustomUrl.Size = new System.Drawing.Size(266, 23);
            this.txtCustomUrl.TabIndex = 4;
            // 
            // lblCustomUrl
            // 
            this.lblCustomUrl.AutoSize = true;
            this.lblCustomUrl.Location = new System.Drawing.Point(23, 37);
            this.lblCustomUrl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCustomUrl.Name = "lblCustomUrl";
            this.lblCustomUrl.Size = new System.Drawing.Size(31, 15);
            this.lblCustomUrl.TabIndex = 3;
            this.lblCustomUrl.Text = "URL:";
            // 
            // btnTestCustomSettings
            // 
            this.btnTestCustomSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestCustomSettings.Location = new System.Drawing.Point(107, 92);
            this.btnTestCustomSettings.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnTestCustomSettings.Name = "btnTestCustomSettings";
            this.btnTestCustomSettings.Size = new System.Drawing.Size(154, 27);
            this.btnTestCustomSettings.TabIndex = 2;
            this.btnTestCustomSettings.Text = "Probar Conexión";
            this.btnTestCustomSettings.UseVisualStyleBackColor = true;
            // 
            // txtCustomApiKey
            // 
            this.txtCustomApiKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomApiKey.Location = new System.Drawing.Point(159, 60);
            this.txtCustomApiKey.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtCustomApiKey.Name = "txtCustomApiKey";
            this.txtCustomApiKey.Size = new System.Drawing.Size(196, 23);
            this.txtCustomApiKey.TabIndex = 1;
            // 
            // lblCustomApiToken
            // 
            this.lblCustomApiToken.AutoSize = true;
            this.lblCustomApiToken.Location = new System.Drawing.Point(23, 65);
            this.lblCustomApiToken.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCustomApiToken.Name = "lblCustomApiToken";
            this.lblCustomApiToken.Size = new System.Drawing.Size(42, 15);
            this.lblCustomApiToken.TabIndex = 1;
            this.lblCustomApiToken.Text = "Token:";
            // 
            // lblCustomInfo
            // 
            this.lblCustomInfo.AutoSize = true;
            this.lblCustomInfo.Location = new System.Drawing.Point(9, 9);
            this.lblCustomInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCustomInfo.Name = "lblCustomInfo";
            this.lblCustomInfo.Size = new System.Drawing.Size(315, 15);
            this.lblCustomInfo.TabIndex = 0;
            this.lblCustomInfo.Text = "Configure los parámetros  de configuración personalizada:";
            // 
            // chkEnableSizeAndColors
            // 
            this.chkEnableSizeAndColors.AutoSize = true;
            this.chkEnableSizeAndColors.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableSizeAndColors.Location = new System.Drawing.Point(14, 498);
            this.chkEnableSizeAndColors.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableSizeAndColors.Name = "chkEnableSizeAndColors";
            this.chkEnableSizeAndColors.Size = new System.Drawing.Size(205, 19);
            this.chkEnableSizeAndColors.TabIndex = 15;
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
            this.pnlScaleSystem.Location = new System.Drawing.Point(681, 102);
            this.pnlScaleSystem.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlScaleSystem.Name = "pnlScaleSystem";
            this.pnlScaleSystem.Size = new System.Drawing.Size(297, 185);
            this.pnlScaleSystem.TabIndex = 26;
            // 
            // chkScaleSystemDibalUsePCScale
            // 
            this.chkScaleSystemDibalUsePCScale.AutoSize = true;
            this.chkScaleSystemDibalUsePCScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkScaleSystemDibalUsePCScale.Location = new System.Drawing.Point(19, 152);
            this.chkScaleSystemDibalUsePCScale.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkScaleSystemDibalUsePCScale.Name = "chkScaleSystemDibalUsePCScale";
            this.chkScaleSystemDibalUsePCScale.Size = new System.Drawing.Size(128, 19);
            this.chkScaleSystemDibalUsePCScale.TabIndex = 8;
            this.chkScaleSystemDibalUsePCScale.Text = "Utilizar Balanzas PC.";
            this.chkScaleSystemDibalUsePCScale.UseVisualStyleBackColor = true;
            // 
            // lblScaleType
            // 
            this.lblScaleType.Location = new System.Drawing.Point(19, 9);
            this.lblScaleType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblScaleType.Name = "lblScaleType";
            this.lblScaleType.Size = new System.Drawing.Size(109, 15);
            this.lblScaleType.TabIndex = 0;
            this.lblScaleType.Text = "Tipo de Balanzas:";
            // 
            // cmbScaleType
            // 
            this.cmbScaleType.FormattingEnabled = true;
            this.cmbScaleType.Location = new System.Drawing.Point(136, 8);
            this.cmbScaleType.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmbScaleType.Name = "cmbScaleType";
            this.cmbScaleType.Size = new System.Drawing.Size(107, 23);
            this.cmbScaleType.TabIndex = 1;
            // 
            // btnBrowseWorkingFolder
            // 
            this.btnBrowseWorkingFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseWorkingFolder.Location = new System.Drawing.Point(261, 115);
            this.btnBrowseWorkingFolder.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnBrowseWorkingFolder.Name = "btnBrowseWorkingFolder";
            this.btnBrowseWorkingFolder.Size = new System.Drawing.Size(28, 27);
            this.btnBrowseWorkingFolder.TabIndex = 7;
            this.btnBrowseWorkingFolder.UseVisualStyleBackColor = true;
            // 
            // btnBrowseExe
            // 
            this.btnBrowseExe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseExe.Location = new System.Drawing.Point(260, 65);
            this.btnBrowseExe.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnBrowseExe.Name = "btnBrowseExe";
            this.btnBrowseExe.Size = new System.Drawing.Size(28, 27);
            this.btnBrowseExe.TabIndex = 4;
            this.btnBrowseExe.UseVisualStyleBackColor = true;
            // 
            // txtScaleSystemWorkingFolder
            // 
            this.txtScaleSystemWorkingFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtScaleSystemWorkingFolder.Location = new System.Drawing.Point(19, 115);
            this.txtScaleSystemWorkingFolder.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtScaleSystemWorkingFolder.Name = "txtScaleSystemWorkingFolder";
            this.txtScaleSystemWorkingFolder.Size = new System.Drawing.Size(224, 23);
            this.txtScaleSystemWorkingFolder.TabIndex = 6;
            // 
            // txtScaleSystemExporterPath
            // 
            this.txtScaleSystemExporterPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtScaleSystemExporterPath.Location = new System.Drawing.Point(19, 65);
            this.txtScaleSystemExporterPath.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtScaleSystemExporterPath.Name = "txtScaleSystemExporterPath";
            this.txtScaleSystemExporterPath.Size = new System.Drawing.Size(224, 23);
            this.txtScaleSystemExporterPath.TabIndex = 3;
            // 
            // lblScaleExporterWorkingFolder
            // 
            this.lblScaleExporterWorkingFolder.Location = new System.Drawing.Point(19, 97);
            this.lblScaleExporterWorkingFolder.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblScaleExporterWorkingFolder.Name = "lblScaleExporterWorkingFolder";
            this.lblScaleExporterWorkingFolder.Size = new System.Drawing.Size(128, 15);
            this.lblScaleExporterWorkingFolder.TabIndex = 5;
            this.lblScaleExporterWorkingFolder.Text = "Carpeta de Trabajo:";
            // 
            // lblScaleExporterPath
            // 
            this.lblScaleExporterPath.Location = new System.Drawing.Point(19, 46);
            this.lblScaleExporterPath.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblScaleExporterPath.Name = "lblScaleExporterPath";
            this.lblScaleExporterPath.Size = new System.Drawing.Size(177, 15);
            this.lblScaleExporterPath.TabIndex = 2;
            this.lblScaleExporterPath.Text = "Aplicación de Exportación:";
            // 
            // chkEnableScaleSystem
            // 
            this.chkEnableScaleSystem.AutoSize = true;
            this.chkEnableScaleSystem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableScaleSystem.Location = new System.Drawing.Point(667, 78);
            this.chkEnableScaleSystem.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableScaleSystem.Name = "chkEnableScaleSystem";
            this.chkEnableScaleSystem.Size = new System.Drawing.Size(234, 19);
            this.chkEnableScaleSystem.TabIndex = 25;
            this.chkEnableScaleSystem.Text = "Activar Módulo de Balanzas Autónomas";
            this.chkEnableScaleSystem.UseVisualStyleBackColor = true;
            // 
            // pnlRestoo
            // 
            this.pnlRestoo.Controls.Add(this.btnTestRestooSettings);
            this.pnlRestoo.Controls.Add(this.txtRestooApiKey);
            this.pnlRestoo.Controls.Add(this.lblRestooApiKey);
            this.pnlRestoo.Controls.Add(this.lblRestooInfo);
            this.pnlRestoo.Location = new System.Drawing.Point(300, 351);
            this.pnlRestoo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlRestoo.Name = "pnlRestoo";
            this.pnlRestoo.Size = new System.Drawing.Size(373, 134);
            this.pnlRestoo.TabIndex = 24;
            // 
            // btnTestRestooSettings
            // 
            this.btnTestRestooSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestRestooSettings.Location = new System.Drawing.Point(107, 65);
            this.btnTestRestooSettings.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnTestRestooSettings.Name = "btnTestRestooSettings";
            this.btnTestRestooSettings.Size = new System.Drawing.Size(154, 27);
            this.btnTestRestooSettings.TabIndex = 3;
            this.btnTestRestooSettings.Text = "Probar Conexión";
            this.btnTestRestooSettings.UseVisualStyleBackColor = true;
            // 
            // txtRestooApiKey
            // 
            this.txtRestooApiKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRestooApiKey.Location = new System.Drawing.Point(159, 32);
            this.txtRestooApiKey.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtRestooApiKey.Name = "txtRestooApiKey";
            this.txtRestooApiKey.Size = new System.Drawing.Size(196, 23);
            this.txtRestooApiKey.TabIndex = 2;
            // 
            // lblRestooApiKey
            // 
            this.lblRestooApiKey.AutoSize = true;
            this.lblRestooApiKey.Location = new System.Drawing.Point(23, 37);
            this.lblRestooApiKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRestooApiKey.Name = "lblRestooApiKey";
            this.lblRestooApiKey.Size = new System.Drawing.Size(50, 15);
            this.lblRestooApiKey.TabIndex = 1;
            this.lblRestooApiKey.Text = "Api Key:";
            // 
            // lblRestooInfo
            // 
            this.lblRestooInfo.AutoSize = true;
            this.lblRestooInfo.Location = new System.Drawing.Point(9, 9);
            this.lblRestooInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRestooInfo.Name = "lblRestooInfo";
            this.lblRestooInfo.Size = new System.Drawing.Size(199, 15);
            this.lblRestooInfo.TabIndex = 0;
            this.lblRestooInfo.Text = "Configure los parámetros  de Restoo";
            // 
            // chkEnableDelivery
            // 
            this.chkEnableDelivery.AutoSize = true;
            this.chkEnableDelivery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableDelivery.Location = new System.Drawing.Point(37, 369);
            this.chkEnableDelivery.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableDelivery.Name = "chkEnableDelivery";
            this.chkEnableDelivery.Size = new System.Drawing.Size(166, 19);
            this.chkEnableDelivery.TabIndex = 11;
            this.chkEnableDelivery.Text = "Activar Módulo de Delivery";
            this.chkEnableDelivery.UseVisualStyleBackColor = true;
            // 
            // chkEnableTicketBAI
            // 
            this.chkEnableTicketBAI.AutoSize = true;
            this.chkEnableTicketBAI.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableTicketBAI.Location = new System.Drawing.Point(14, 466);
            this.chkEnableTicketBAI.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableTicketBAI.Name = "chkEnableTicketBAI";
            this.chkEnableTicketBAI.Size = new System.Drawing.Size(177, 19);
            this.chkEnableTicketBAI.TabIndex = 14;
            this.chkEnableTicketBAI.Text = "Activar Módulo de Ticket BAI";
            this.chkEnableTicketBAI.UseVisualStyleBackColor = true;
            // 
            // chkEnableTraceabilityModule
            // 
            this.chkEnableTraceabilityModule.AutoSize = true;
            this.chkEnableTraceabilityModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableTraceabilityModule.Location = new System.Drawing.Point(14, 434);
            this.chkEnableTraceabilityModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableTraceabilityModule.Name = "chkEnableTraceabilityModule";
            this.chkEnableTraceabilityModule.Size = new System.Drawing.Size(187, 19);
            this.chkEnableTraceabilityModule.TabIndex = 13;
            this.chkEnableTraceabilityModule.Text = "Activar Módulo de Trazabilidad";
            this.chkEnableTraceabilityModule.UseVisualStyleBackColor = true;
            // 
            // cmbOnlineReservationsType
            // 
            this.cmbOnlineReservationsType.FormattingEnabled = true;
            this.cmbOnlineReservationsType.Location = new System.Drawing.Point(472, 324);
            this.cmbOnlineReservationsType.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmbOnlineReservationsType.Name = "cmbOnlineReservationsType";
            this.cmbOnlineReservationsType.Size = new System.Drawing.Size(181, 23);
            this.cmbOnlineReservationsType.TabIndex = 23;
            // 
            // pnlSpotlinker
            // 
            this.pnlSpotlinker.Controls.Add(this.btnTestSpotlinkerSettings);
            this.pnlSpotlinker.Controls.Add(this.txtSpotlinkerToken);
            this.pnlSpotlinker.Controls.Add(this.lblSpotlinkerToken);
            this.pnlSpotlinker.Controls.Add(this.lblSpotlinkerInfo);
            this.pnlSpotlinker.Location = new System.Drawing.Point(300, 351);
            this.pnlSpotlinker.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlSpotlinker.Name = "pnlSpotlinker";
            this.pnlSpotlinker.Size = new System.Drawing.Size(373, 134);
            this.pnlSpotlinker.TabIndex = 23;
            // 
            // btnTestSpotlinkerSettings
            // 
            this.btnTestSpotlinkerSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestSpotlinkerSettings.Location = new System.Drawing.Point(107, 65);
            this.btnTestSpotlinkerSettings.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnTestSpotlinkerSettings.Name = "btnTestSpotlinkerSettings";
            this.btnTestSpotlinkerSettings.Size = new System.Drawing.Size(154, 27);
            this.btnTestSpotlinkerSettings.TabIndex = 3;
            this.btnTestSpotlinkerSettings.Text = "Probar Conexión";
            this.btnTestSpotlinkerSettings.UseVisualStyleBackColor = true;
            // 
            // txtSpotlinkerToken
            // 
            this.txtSpotlinkerToken.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSpotlinkerToken.Location = new System.Drawing.Point(159, 32);
            this.txtSpotlinkerToken.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtSpotlinkerToken.Name = "txtSpotlinkerToken";
            this.txtSpotlinkerToken.Size = new System.Drawing.Size(196, 23);
            this.txtSpotlinkerToken.TabIndex = 2;
            // 
            // lblSpotlinkerToken
            // 
            this.lblSpotlinkerToken.AutoSize = true;
            this.lblSpotlinkerToken.Location = new System.Drawing.Point(23, 37);
            this.lblSpotlinkerToken.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSpotlinkerToken.Name = "lblSpotlinkerToken";
            this.lblSpotlinkerToken.Size = new System.Drawing.Size(42, 15);
            this.lblSpotlinkerToken.TabIndex = 1;
            this.lblSpotlinkerToken.Text = "Token:";
            // 
            // lblSpotlinkerInfo
            // 
            this.lblSpotlinkerInfo.AutoSize = true;
            this.lblSpotlinkerInfo.Location = new System.Drawing.Point(9, 9);
            this.lblSpotlinkerInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSpotlinkerInfo.Name = "lblSpotlinkerInfo";
            this.lblSpotlinkerInfo.Size = new System.Drawing.Size(309, 15);
            this.lblSpotlinkerInfo.TabIndex = 0;
            this.lblSpotlinkerInfo.Text = "Configure los parámetros  de configuración de Spotlinker";
            // 
            // chkEnableSmartMenu
            // 
            this.chkEnableSmartMenu.AutoSize = true;
            this.chkEnableSmartMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableSmartMenu.Location = new System.Drawing.Point(14, 337);
            this.chkEnableSmartMenu.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableSmartMenu.Name = "chkEnableSmartMenu";
            this.chkEnableSmartMenu.Size = new System.Drawing.Size(189, 19);
            this.chkEnableSmartMenu.TabIndex = 10;
            this.chkEnableSmartMenu.Text = "Activar Módulo de Carta Digital";
            this.chkEnableSmartMenu.UseVisualStyleBackColor = true;
            // 
            // lblOnlineReservationsModule
            // 
            this.lblOnlineReservationsModule.Location = new System.Drawing.Point(290, 328);
            this.lblOnlineReservationsModule.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOnlineReservationsModule.Name = "lblOnlineReservationsModule";
            this.lblOnlineReservationsModule.Size = new System.Drawing.Size(163, 23);
            this.lblOnlineReservationsModule.TabIndex = 22;
            this.lblOnlineReservationsModule.Text = "Modulo de reservas online:";
            // 
            // pnlCoverManagerConfiguration
            // 
            this.pnlCoverManagerConfiguration.Controls.Add(this.btnTestCoverManagerSettings);
            this.pnlCoverManagerConfiguration.Controls.Add(this.txtCoverManagerApiKey);
            this.pnlCoverManagerConfiguration.Controls.Add(this.txtCoverManagerRestaurant);
            this.pnlCoverManagerConfiguration.Controls.Add(this.lblCoverManagerApiKey);
            this.pnlCoverManagerConfiguration.Controls.Add(this.lblCoverManagerRestaurant);
            this.pnlCoverManagerConfiguration.Controls.Add(this.lblCoverManagerInfo);
            this.pnlCoverManagerConfiguration.Location = new System.Drawing.Point(300, 351);
            this.pnlCoverManagerConfiguration.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlCoverManagerConfiguration.Name = "pnlCoverManagerConfiguration";
            this.pnlCoverManagerConfiguration.Size = new System.Drawing.Size(373, 134);
            this.pnlCoverManagerConfiguration.TabIndex = 23;
            // 
            // btnTestCoverManagerSettings
            // 
            this.btnTestCoverManagerSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestCoverManagerSettings.Location = new System.Drawing.Point(107, 97);
            this.btnTestCoverManagerSettings.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnTestCoverManagerSettings.Name = "btnTestCoverManagerSettings";
            this.btnTestCoverManagerSettings.Size = new System.Drawing.Size(154, 27);
            this.btnTestCoverManagerSettings.TabIndex = 2;
            this.btnTestCoverManagerSettings.Text = "Probar Conexión";
            this.btnTestCoverManagerSettings.UseVisualStyleBackColor = true;
            // 
            // txtCoverManagerApiKey
            // 
            this.txtCoverManagerApiKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCoverManagerApiKey.Location = new System.Drawing.Point(159, 65);
            this.txtCoverManagerApiKey.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtCoverManagerApiKey.Name = "txtCoverManagerApiKey";
            this.txtCoverManagerApiKey.Size = new System.Drawing.Size(196, 23);
            this.txtCoverManagerApiKey.TabIndex = 1;
            // 
            // txtCoverManagerRestaurant
            // 
            this.txtCoverManagerRestaurant.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCoverManagerRestaurant.Location = new System.Drawing.Point(159, 32);
            this.txtCoverManagerRestaurant.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtCoverManagerRestaurant.Name = "txtCoverManagerRestaurant";
            this.txtCoverManagerRestaurant.Size = new System.Drawing.Size(196, 23);
            this.txtCoverManagerRestaurant.TabIndex = 2;
            // 
            // lblCoverManagerApiKey
            // 
            this.lblCoverManagerApiKey.AutoSize = true;
            this.lblCoverManagerApiKey.Location = new System.Drawing.Point(23, 69);
            this.lblCoverManagerApiKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCoverManagerApiKey.Name = "lblCoverManagerApiKey";
            this.lblCoverManagerApiKey.Size = new System.Drawing.Size(47, 15);
            this.lblCoverManagerApiKey.TabIndex = 0;
            this.lblCoverManagerApiKey.Text = "ApiKey:";
            // 
            // lblCoverManagerRestaurant
            // 
            this.lblCoverManagerRestaurant.AutoSize = true;
            this.lblCoverManagerRestaurant.Location = new System.Drawing.Point(23, 37);
            this.lblCoverManagerRestaurant.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCoverManagerRestaurant.Name = "lblCoverManagerRestaurant";
            this.lblCoverManagerRestaurant.Size = new System.Drawing.Size(113, 15);
            this.lblCoverManagerRestaurant.TabIndex = 1;
            this.lblCoverManagerRestaurant.Text = "Nombre Restaurant:";
            // 
            // lblCoverManagerInfo
            // 
            this.lblCoverManagerInfo.AutoSize = true;
            this.lblCoverManagerInfo.Location = new System.Drawing.Point(9, 9);
            this.lblCoverManagerInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCoverManagerInfo.Name = "lblCoverManagerInfo";
            this.lblCoverManagerInfo.Size = new System.Drawing.Size(334, 15);
            this.lblCoverManagerInfo.TabIndex = 0;
            this.lblCoverManagerInfo.Text = "Configure los parámetros  de configuración de CoverManager";
            // 
            // chkEnableAttendanceModule
            // 
            this.chkEnableAttendanceModule.AutoSize = true;
            this.chkEnableAttendanceModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableAttendanceModule.Location = new System.Drawing.Point(14, 305);
            this.chkEnableAttendanceModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableAttendanceModule.Name = "chkEnableAttendanceModule";
            this.chkEnableAttendanceModule.Size = new System.Drawing.Size(166, 19);
            this.chkEnableAttendanceModule.TabIndex = 9;
            this.chkEnableAttendanceModule.Text = "Activar Módulo de Fichajes";
            this.chkEnableAttendanceModule.UseVisualStyleBackColor = true;
            // 
            // pnlGStockConfiguration
            // 
            this.pnlGStockConfiguration.Controls.Add(this.btnTestGStockSettings);
            this.pnlGStockConfiguration.Controls.Add(this.txtGStockClientSecret);
            this.pnlGStockConfiguration.Controls.Add(this.txtGStockClientId);
            this.pnlGStockConfiguration.Controls.Add(this.lblGStockClientSecret);
            this.pnlGStockConfiguration.Controls.Add(this.lblGStockClientId);
            this.pnlGStockConfiguration.Location = new System.Drawing.Point(295, 203);
            this.pnlGStockConfiguration.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlGStockConfiguration.Name = "pnlGStockConfiguration";
            this.pnlGStockConfiguration.Size = new System.Drawing.Size(378, 111);
            this.pnlGStockConfiguration.TabIndex = 21;
            // 
            // btnTestGStockSettings
            // 
            this.btnTestGStockSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestGStockSettings.Location = new System.Drawing.Point(112, 74);
            this.btnTestGStockSettings.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnTestGStockSettings.Name = "btnTestGStockSettings";
            this.btnTestGStockSettings.Size = new System.Drawing.Size(154, 27);
            this.btnTestGStockSettings.TabIndex = 4;
            this.btnTestGStockSettings.Text = "Probar Conexión";
            this.btnTestGStockSettings.UseVisualStyleBackColor = true;
            // 
            // txtGStockClientSecret
            // 
            this.txtGStockClientSecret.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGStockClientSecret.Location = new System.Drawing.Point(145, 38);
            this.txtGStockClientSecret.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtGStockClientSecret.Name = "txtGStockClientSecret";
            this.txtGStockClientSecret.Size = new System.Drawing.Size(196, 23);
            this.txtGStockClientSecret.TabIndex = 3;
            // 
            // txtGStockClientId
            // 
            this.txtGStockClientId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGStockClientId.Location = new System.Drawing.Point(145, 6);
            this.txtGStockClientId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtGStockClientId.Name = "txtGStockClientId";
            this.txtGStockClientId.Size = new System.Drawing.Size(196, 23);
            this.txtGStockClientId.TabIndex = 1;
            // 
            // lblGStockClientSecret
            // 
            this.lblGStockClientSecret.AutoSize = true;
            this.lblGStockClientSecret.Location = new System.Drawing.Point(9, 43);
            this.lblGStockClientSecret.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGStockClientSecret.Name = "lblGStockClientSecret";
            this.lblGStockClientSecret.Size = new System.Drawing.Size(70, 15);
            this.lblGStockClientSecret.TabIndex = 2;
            this.lblGStockClientSecret.Text = "Contraseña:";
            // 
            // lblGStockClientId
            // 
            this.lblGStockClientId.AutoSize = true;
            this.lblGStockClientId.Location = new System.Drawing.Point(9, 10);
            this.lblGStockClientId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGStockClientId.Name = "lblGStockClientId";
            this.lblGStockClientId.Size = new System.Drawing.Size(50, 15);
            this.lblGStockClientId.TabIndex = 0;
            this.lblGStockClientId.Text = "Usuario:";
            // 
            // chkEnableGStockModule
            // 
            this.chkEnableGStockModule.AutoSize = true;
            this.chkEnableGStockModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableGStockModule.Location = new System.Drawing.Point(286, 175);
            this.chkEnableGStockModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableGStockModule.Name = "chkEnableGStockModule";
            this.chkEnableGStockModule.Size = new System.Drawing.Size(226, 19);
            this.chkEnableGStockModule.TabIndex = 20;
            this.chkEnableGStockModule.Text = "Activar Módulo de Enlace con G-Stock";
            this.chkEnableGStockModule.UseVisualStyleBackColor = true;
            // 
            // pnlHttpKichenDisplayModule
            // 
            this.pnlHttpKichenDisplayModule.Controls.Add(this.chkKitchenDisplaysSSL);
            this.pnlHttpKichenDisplayModule.Controls.Add(this.txtKitchenDisplayPort);
            this.pnlHttpKichenDisplayModule.Controls.Add(this.lblHttpKitchenDisplayPort);
            this.pnlHttpKichenDisplayModule.Location = new System.Drawing.Point(300, 129);
            this.pnlHttpKichenDisplayModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlHttpKichenDisplayModule.Name = "pnlHttpKichenDisplayModule";
            this.pnlHttpKichenDisplayModule.Size = new System.Drawing.Size(373, 32);
            this.pnlHttpKichenDisplayModule.TabIndex = 19;
            // 
            // chkKitchenDisplaysSSL
            // 
            this.chkKitchenDisplaysSSL.AutoSize = true;
            this.chkKitchenDisplaysSSL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkKitchenDisplaysSSL.Location = new System.Drawing.Point(173, 7);
            this.chkKitchenDisplaysSSL.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkKitchenDisplaysSSL.Name = "chkKitchenDisplaysSSL";
            this.chkKitchenDisplaysSSL.Size = new System.Drawing.Size(160, 19);
            this.chkKitchenDisplaysSSL.TabIndex = 2;
            this.chkKitchenDisplaysSSL.Text = " SSL (Requiere certificado)";
            this.chkKitchenDisplaysSSL.UseVisualStyleBackColor = true;
            // 
            // txtKitchenDisplayPort
            // 
            this.txtKitchenDisplayPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtKitchenDisplayPort.Location = new System.Drawing.Point(98, 5);
            this.txtKitchenDisplayPort.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtKitchenDisplayPort.Name = "txtKitchenDisplayPort";
            this.txtKitchenDisplayPort.Size = new System.Drawing.Size(51, 23);
            this.txtKitchenDisplayPort.TabIndex = 1;
            this.txtKitchenDisplayPort.Text = "25000";
            // 
            // lblHttpKitchenDisplayPort
            // 
            this.lblHttpKitchenDisplayPort.Location = new System.Drawing.Point(9, 5);
            this.lblHttpKitchenDisplayPort.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblHttpKitchenDisplayPort.Name = "lblHttpKitchenDisplayPort";
            this.lblHttpKitchenDisplayPort.Size = new System.Drawing.Size(84, 23);
            this.lblHttpKitchenDisplayPort.TabIndex = 0;
            this.lblHttpKitchenDisplayPort.Text = "Puerto TCP:";
            this.lblHttpKitchenDisplayPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkEnableHttpKitchenDisplayModule
            // 
            this.chkEnableHttpKitchenDisplayModule.AutoSize = true;
            this.chkEnableHttpKitchenDisplayModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableHttpKitchenDisplayModule.Location = new System.Drawing.Point(286, 106);
            this.chkEnableHttpKitchenDisplayModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableHttpKitchenDisplayModule.Name = "chkEnableHttpKitchenDisplayModule";
            this.chkEnableHttpKitchenDisplayModule.Size = new System.Drawing.Size(234, 19);
            this.chkEnableHttpKitchenDisplayModule.TabIndex = 18;
            this.chkEnableHttpKitchenDisplayModule.Text = "Activar Módulo de Monitores de Cocina";
            this.chkEnableHttpKitchenDisplayModule.UseVisualStyleBackColor = true;
            // 
            // chkActivateStock
            // 
            this.chkActivateStock.AutoSize = true;
            this.chkActivateStock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkActivateStock.Location = new System.Drawing.Point(286, 78);
            this.chkActivateStock.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkActivateStock.Name = "chkActivateStock";
            this.chkActivateStock.Size = new System.Drawing.Size(213, 19);
            this.chkActivateStock.TabIndex = 16;
            this.chkActivateStock.Text = "Activar Módulo de Compras y Stock";
            this.chkActivateStock.UseVisualStyleBackColor = true;
            // 
            // chkEnableTablePayment
            // 
            this.chkEnableTablePayment.AutoSize = true;
            this.chkEnableTablePayment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableTablePayment.Location = new System.Drawing.Point(51, 222);
            this.chkEnableTablePayment.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableTablePayment.Name = "chkEnableTablePayment";
            this.chkEnableTablePayment.Size = new System.Drawing.Size(145, 19);
            this.chkEnableTablePayment.TabIndex = 6;
            this.chkEnableTablePayment.Text = "Habilitar pago en mesa";
            this.chkEnableTablePayment.UseVisualStyleBackColor = true;
            // 
            // chkEnableCardProcessorModule
            // 
            this.chkEnableCardProcessorModule.AutoSize = true;
            this.chkEnableCardProcessorModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableCardProcessorModule.Location = new System.Drawing.Point(14, 194);
            this.chkEnableCardProcessorModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableCardProcessorModule.Name = "chkEnableCardProcessorModule";
            this.chkEnableCardProcessorModule.Size = new System.Drawing.Size(273, 19);
            this.chkEnableCardProcessorModule.TabIndex = 5;
            this.chkEnableCardProcessorModule.Text = "Activar Módulo de Enlace con Pasarela de Pago";
            this.chkEnableCardProcessorModule.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(14, 28);
            this.lblInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(882, 37);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Desde esta ventana podrá activar módulos que ofrecen nuevas opciones en Ágora. Ten" +
    "ga en cuenta que algunos módulos pueden suponer una penalización en el rendimien" +
    "to de la aplicación.";
            // 
            // lnkConfigureIntegrationServices
            // 
            this.lnkConfigureIntegrationServices.AutoSize = true;
            this.lnkConfigureIntegrationServices.Location = new System.Drawing.Point(37, 279);
            this.lnkConfigureIntegrationServices.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lnkConfigureIntegrationServices.Name = "lnkConfigureIntegrationServices";
            this.lnkConfigureIntegrationServices.Size = new System.Drawing.Size(192, 15);
            this.lnkConfigureIntegrationServices.TabIndex = 8;
            this.lnkConfigureIntegrationServices.TabStop = true;
            this.lnkConfigureIntegrationServices.Text = "Configurar Servicios de Integración";
            // 
            // chkEnableIntegrationServicesModule
            // 
            this.chkEnableIntegrationServicesModule.AutoSize = true;
            this.chkEnableIntegrationServicesModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableIntegrationServicesModule.Location = new System.Drawing.Point(14, 254);
            this.chkEnableIntegrationServicesModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableIntegrationServicesModule.Name = "chkEnableIntegrationServicesModule";
            this.chkEnableIntegrationServicesModule.Size = new System.Drawing.Size(252, 19);
            this.chkEnableIntegrationServicesModule.TabIndex = 7;
            this.chkEnableIntegrationServicesModule.Text = "Activar Módulo de Servicios de Integración.";
            this.chkEnableIntegrationServicesModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableSaleFormats
            // 
            this.chkEnableSaleFormats.AutoSize = true;
            this.chkEnableSaleFormats.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableSaleFormats.Location = new System.Drawing.Point(14, 165);
            this.chkEnableSaleFormats.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableSaleFormats.Name = "chkEnableSaleFormats";
            this.chkEnableSaleFormats.Size = new System.Drawing.Size(194, 19);
            this.chkEnableSaleFormats.TabIndex = 4;
            this.chkEnableSaleFormats.Text = "Activar Módulo de Proporciones";
            this.chkEnableSaleFormats.UseVisualStyleBackColor = true;
            // 
            // chkEnableCctv
            // 
            this.chkEnableCctv.AutoSize = true;
            this.chkEnableCctv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEnableCctv.Location = new System.Drawing.Point(14, 137);
            this.chkEnableCctv.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEnableCctv.Name = "chkEnableCctv";
            this.chkEnableCctv.Size = new System.Drawing.Size(219, 19);
            this.chkEnableCctv.TabIndex = 3;
            this.chkEnableCctv.Text = "Activar Módulo de Cámaras de Video";
            this.chkEnableCctv.UseVisualStyleBackColor = true;
            // 
            // chkPriceListSchedulerModule
            // 
            this.chkPriceListSchedulerModule.AutoSize = true;
            this.chkPriceListSchedulerModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkPriceListSchedulerModule.Location = new System.Drawing.Point(14, 78);
            this.chkPriceListSchedulerModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkPriceListSchedulerModule.Name = "chkPriceListSchedulerModule";
            this.chkPriceListSchedulerModule.Size = new System.Drawing.Size(252, 19);
            this.chkPriceListSchedulerModule.TabIndex = 1;
            this.chkPriceListSchedulerModule.Text = "Activar Módulo de Programación de Tarifas";
            this.chkPriceListSchedulerModule.UseVisualStyleBackColor = true;
            // 
            // chkCashControlModule
            // 
            this.chkCashControlModule.AutoSize = true;
            this.chkCashControlModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkCashControlModule.Location = new System.Drawing.Point(14, 110);
            this.chkCashControlModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkCashControlModule.Name = "chkCashControlModule";
            this.chkCashControlModule.Size = new System.Drawing.Size(225, 19);
            this.chkCashControlModule.TabIndex = 2;
            this.chkCashControlModule.Text = "Activar Módulo de Control de Efectivo";
            this.chkCashControlModule.UseVisualStyleBackColor = true;
            // 
            // chkEmailingModule
            // 
            this.chkEmailingModule.AutoSize = true;
            this.chkEmailingModule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkEmailingModule.Location = new System.Drawing.Point(14, 402);
            this.chkEmailingModule.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkEmailingModule.Name = "chkEmailingModule";
            this.chkEmailingModule.Size = new System.Drawing.Size(175, 19);
            this.chkEmailingModule.TabIndex = 12;
            this.chkEmailingModule.Text = "Activar Módulo de e-mailing";
            this.chkEmailingModule.UseVisualStyleBackColor = true;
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
            this.pnlEveve.Location = new System.Drawing.Point(300, 351);
            this.pnlEveve.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlEveve.Name = "pnlEveve";
            this.pnlEveve.Size = new System.Drawing.Size(373, 226);
            this.pnlEveve.TabIndex = 23;
            // 
            // txtEveveLocalId
            // 
            this.txtEveveLocalId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveLocalId.Location = new System.Drawing.Point(159, 162);
            this.txtEveveLocalId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtEveveLocalId.Name = "txtEveveLocalId";
            this.txtEveveLocalId.Size = new System.Drawing.Size(196, 23);
            this.txtEveveLocalId.TabIndex = 5;
            // 
            // lblEveveLocalId
            // 
            this.lblEveveLocalId.AutoSize = true;
            this.lblEveveLocalId.Location = new System.Drawing.Point(23, 166);
            this.lblEveveLocalId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEveveLocalId.Name = "lblEveveLocalId";
            this.lblEveveLocalId.Size = new System.Drawing.Size(51, 15);
            this.lblEveveLocalId.TabIndex = 4;
            this.lblEveveLocalId.Text = "Id Local:";
            // 
            // txtEveveUser
            // 
            this.txtEveveUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveUser.Location = new System.Drawing.Point(159, 129);
            this.txtEveveUser.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtEveveUser.Name = "txtEveveUser";
            this.txtEveveUser.Size = new System.Drawing.Size(196, 23);
            this.txtEveveUser.TabIndex = 3;
            // 
            // lblEveveUser
            // 
            this.lblEveveUser.AutoSize = true;
            this.lblEveveUser.Location = new System.Drawing.Point(23, 134);
            this.lblEveveUser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEveveUser.Name = "lblEveveUser";
            this.lblEveveUser.Size = new System.Drawing.Size(50, 15);
            this.lblEveveUser.TabIndex = 2;
            this.lblEveveUser.Text = "Usuario:";
            // 
            // txtEveveProvisionKey
            // 
            this.txtEveveProvisionKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveProvisionKey.Location = new System.Drawing.Point(159, 97);
            this.txtEveveProvisionKey.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtEveveProvisionKey.Name = "txtEveveProvisionKey";
            this.txtEveveProvisionKey.Size = new System.Drawing.Size(196, 23);
            this.txtEveveProvisionKey.TabIndex = 1;
            // 
            // lblEveveProvisionKey
            // 
            this.lblEveveProvisionKey.AutoSize = true;
            this.lblEveveProvisionKey.Location = new System.Drawing.Point(23, 102);
            this.lblEveveProvisionKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEveveProvisionKey.Name = "lblEveveProvisionKey";
            this.lblEveveProvisionKey.Size = new System.Drawing.Size(91, 15);
            this.lblEveveProvisionKey.TabIndex = 0;
            this.lblEveveProvisionKey.Text = "Clave Provisión:";
            // 
            // txtEveveClientSecret
            // 
            this.txtEveveClientSecret.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveClientSecret.Location = new System.Drawing.Point(159, 65);
            this.txtEveveClientSecret.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtEveveClientSecret.Name = "txtEveveClientSecret";
            this.txtEveveClientSecret.Size = new System.Drawing.Size(196, 23);
            this.txtEveveClientSecret.TabIndex = 1;
            // 
            // lblEveveClientSecret
            // 
            this.lblEveveClientSecret.AutoSize = true;
            this.lblEveveClientSecret.Location = new System.Drawing.Point(23, 69);
            this.lblEveveClientSecret.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEveveClientSecret.Name = "lblEveveClientSecret";
            this.lblEveveClientSecret.Size = new System.Drawing.Size(79, 15);
            this.lblEveveClientSecret.TabIndex = 3;
            this.lblEveveClientSecret.Text = "Clave Cliente:";
            // 
            // btnTestEveveSettings
            // 
            this.btnTestEveveSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestEveveSettings.Location = new System.Drawing.Point(107, 194);
            this.btnTestEveveSettings.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnTestEveveSettings.Name = "btnTestEveveSettings";
            this.btnTestEveveSettings.Size = new System.Drawing.Size(154, 27);
            this.btnTestEveveSettings.TabIndex = 6;
            this.btnTestEveveSettings.Text = "Probar Conexión";
            this.btnTestEveveSettings.UseVisualStyleBackColor = true;
            // 
            // txtEveveClientId
            // 
            this.txtEveveClientId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEveveClientId.Location = new System.Drawing.Point(159, 32);
            this.txtEveveClientId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtEveveClientId.Name = "txtEveveClientId";
            this.txtEveveClientId.Size = new System.Drawing.Size(196, 23);
            this.txtEveveClientId.TabIndex = 0;
            // 
            // lblEveveClientId
            // 
            this.lblEveveClientId.AutoSize = true;
            this.lblEveveClientId.Location = new System.Drawing.Point(23, 37);
            this.lblEveveClientId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEveveClientId.Name = "lblEveveClientId";
            this.lblEveveClientId.Size = new System.Drawing.Size(60, 15);
            this.lblEveveClientId.TabIndex = 1;
            this.lblEveveClientId.Text = "Id Cliente:";
            // 
            // lblEveveInfo
            // 
            this.lblEveveInfo.AutoSize = true;
            this.lblEveveInfo.Location = new System.Drawing.Point(9, 9);
            this.lblEveveInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEveveInfo.Name = "lblEveveInfo";
            this.lblEveveInfo.Size = new System.Drawing.Size(286, 15);
            this.lblEveveInfo.TabIndex = 0;
            this.lblEveveInfo.Text = "Configure los parámetros  de configuración de Eveve";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(802, 624);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(88, 27);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Aceptar";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(895, 624);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // ActivateStandaloneModulesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(998, 657);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpModules);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateStandaloneModulesView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activar Módulos Adicionales";
            this.Controls.SetChildIndex(this.grpModules, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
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
            this.pnlSpotlinker.ResumeLayout(false);
            this.pnlSpotlinker.PerformLayout();
            this.pnlCoverManagerConfiguration.ResumeLayout(false);
            this.pnlCoverManagerConfiguration.PerformLayout();
            this.pnlGStockConfiguration.ResumeLayout(false);
            this.pnlGStockConfiguration.PerformLayout();
            this.pnlHttpKichenDisplayModule.ResumeLayout(false);
            this.pnlHttpKichenDisplayModule.PerformLayout();
            this.pnlEveve.ResumeLayout(false);
            this.pnlEveve.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpModules;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkEmailingModule;
        private System.Windows.Forms.CheckBox chkCashControlModule;
        private System.Windows.Forms.CheckBox chkPriceListSchedulerModule;
        private System.Windows.Forms.CheckBox chkEnableCctv;
        private System.Windows.Forms.CheckBox chkEnableSaleFormats;
        /// <summary>
        /// This link opens the advanced integration dialog, and it is enabled only while
        /// chkEnableIntegrationServicesModule is checked.
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkConfigureIntegrationServices;
        private System.Windows.Forms.CheckBox chkEnableIntegrationServicesModule;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkEnableCardProcessorModule;
        /// <summary>
        /// Its Enabled and Checked state follow chkEnableCardProcessorModule through
        /// UpdateCardProcessorControls.
        /// </summary>
        private System.Windows.Forms.CheckBox chkEnableTablePayment;
        /// <summary>
        /// Enabled follows chkEnableGStockModule. The client ID and secret inside it stay bound
        /// whether or not the panel is enabled.
        /// </summary>
        private System.Windows.Forms.Panel pnlGStockConfiguration;
        private System.Windows.Forms.Button btnTestGStockSettings;
        private System.Windows.Forms.TextBox txtGStockClientSecret;
        private System.Windows.Forms.TextBox txtGStockClientId;
        private System.Windows.Forms.Label lblGStockClientSecret;
        private System.Windows.Forms.Label lblGStockClientId;
        private System.Windows.Forms.CheckBox chkEnableGStockModule;
        /// <summary>
        /// The name is used exactly as spelled here in UpdateKitchenDisplaysModuleControls.
        /// </summary>
        private System.Windows.Forms.Panel pnlHttpKichenDisplayModule;
        private System.Windows.Forms.CheckBox chkKitchenDisplaysSSL;
        /// <summary>
        /// This is a plain text box bound to HttpKitchenDisplayPort. The binder and validator turn
        /// its text into the model value, and the designer default shows only until BindTo writes
        /// the model's port.
        /// </summary>
        private System.Windows.Forms.TextBox txtKitchenDisplayPort;
        private System.Windows.Forms.Label lblHttpKitchenDisplayPort;
        private System.Windows.Forms.CheckBox chkEnableHttpKitchenDisplayModule;
        private System.Windows.Forms.CheckBox chkActivateStock;
        private System.Windows.Forms.CheckBox chkEnableAttendanceModule;
        private System.Windows.Forms.Label lblOnlineReservationsModule;
        /// <summary>
        /// Its text, not its index, chooses which reservation panel is visible, by matching each
        /// enum value's description.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbOnlineReservationsType;
        private System.Windows.Forms.Panel pnlCoverManagerConfiguration;
        private System.Windows.Forms.Panel pnlSpotlinker;
        private System.Windows.Forms.Button btnTestSpotlinkerSettings;
        private System.Windows.Forms.TextBox txtSpotlinkerToken;
        private System.Windows.Forms.Label lblSpotlinkerToken;
        private System.Windows.Forms.Label lblSpotlinkerInfo;
        private System.Windows.Forms.Button btnTestCoverManagerSettings;
        private System.Windows.Forms.TextBox txtCoverManagerApiKey;
        private System.Windows.Forms.TextBox txtCoverManagerRestaurant;
        private System.Windows.Forms.Label lblCoverManagerApiKey;
        private System.Windows.Forms.Label lblCoverManagerRestaurant;
        private System.Windows.Forms.Label lblCoverManagerInfo;
        private System.Windows.Forms.CheckBox chkEnableSmartMenu;
        private System.Windows.Forms.CheckBox chkEnableTraceabilityModule;
        private System.Windows.Forms.CheckBox chkEnableTicketBAI;
        private System.Windows.Forms.Panel pnlEveve;
        private System.Windows.Forms.Button btnTestEveveSettings;
        private System.Windows.Forms.TextBox txtEveveClientId;
        private System.Windows.Forms.Label lblEveveClientId;
        private System.Windows.Forms.Label lblEveveInfo;
        private System.Windows.Forms.TextBox txtEveveLocalId;
        private System.Windows.Forms.Label lblEveveLocalId;
        private System.Windows.Forms.TextBox txtEveveUser;
        private System.Windows.Forms.Label lblEveveUser;
        private System.Windows.Forms.TextBox txtEveveProvisionKey;
        private System.Windows.Forms.Label lblEveveProvisionKey;
        private System.Windows.Forms.TextBox txtEveveClientSecret;
        private System.Windows.Forms.Label lblEveveClientSecret;
        /// <summary>
        /// Its Enabled and Checked state follow chkEnableSmartMenu through
        /// UpdateSmartMenuModuleControls.
        /// </summary>
        private System.Windows.Forms.CheckBox chkEnableDelivery;
        private System.Windows.Forms.Panel pnlRestoo;
        private System.Windows.Forms.Button btnTestRestooSettings;
        private System.Windows.Forms.TextBox txtRestooApiKey;
        private System.Windows.Forms.Label lblRestooApiKey;
        private System.Windows.Forms.Label lblRestooInfo;
        private System.Windows.Forms.Panel pnlScaleSystem;
        /// <summary>
        /// This is shown only when the scale type resolves to Dibal. Its value stays bound while it
        /// is hidden.
        /// </summary>
        private System.Windows.Forms.CheckBox chkScaleSystemDibalUsePCScale;
        private System.Windows.Forms.Label lblScaleType;
        /// <summary>
        /// UpdateScaleSystemControls turns its SelectedIndex into a ScaleType by position in the
        /// enum value list, so the items must stay in that order.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbScaleType;
        private System.Windows.Forms.Button btnBrowseWorkingFolder;
        private System.Windows.Forms.Button btnBrowseExe;
        private System.Windows.Forms.TextBox txtScaleSystemWorkingFolder;
        /// <summary>
        /// This is written by BrowseScaleExporterPath and read there to choose the dialog's start
        /// folder. It is visible only for the exporter scale type.
        /// </summary>
        private System.Windows.Forms.TextBox txtScaleSystemExporterPath;
        private System.Windows.Forms.Label lblScaleExporterWorkingFolder;
        private System.Windows.Forms.Label lblScaleExporterPath;
        private System.Windows.Forms.CheckBox chkEnableScaleSystem;
        private System.Windows.Forms.CheckBox chkEnableSizeAndColors;
        private System.Windows.Forms.Panel pnlCustom;
        private System.Windows.Forms.TextBox txtCustomUrl;
        private System.Windows.Forms.Label lblCustomUrl;
        private System.Windows.Forms.Button btnTestCustomSettings;
        private System.Windows.Forms.TextBox txtCustomApiKey;
        private System.Windows.Forms.Label lblCustomApiToken;
        private System.Windows.Forms.Label lblCustomInfo;
        /// <summary>
        /// This is one of the reservation panels sharing one location. It is taller than most of
        /// them because it holds three credential fields and a test button.
        /// </summary>
        private System.Windows.Forms.Panel pnlSevenRooms;
        private System.Windows.Forms.Label lblSevenRoomsInfo;
        private System.Windows.Forms.Label lblSevenRoomsClientId;
        private System.Windows.Forms.TextBox txtSevenRoomsClientId;
        private System.Windows.Forms.Label lblSevenRoomsClientSecret;
        private System.Windows.Forms.TextBox txtSevenRoomsClientSecret;
        private System.Windows.Forms.Label lblSevenRoomsVenueId;
        private System.Windows.Forms.TextBox txtSevenRoomsVenueId;
        /// <summary>
        /// Wired to TestSevenRoomsSettings under a wait cursor, so a slow connection test shows the
        /// busy cursor until the presenter returns.
        /// </summary>
        private System.Windows.Forms.Button btnTestSevenRoomsSettings;
    }
}
