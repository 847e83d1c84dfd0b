/*
 * A Windows Forms dialog that lets a user switch optional server modules on and off by editing a
 * ServerSettings object. The constructor that takes an error provider and validator wires every
 * event and binds settings properties to check boxes, combo boxes and text boxes through a
 * ScreenBinder. A presenter must be given through AttachPresenter and a model through BindTo
 * before the buttons are used. OK, Enter, the G-Stock test button and the integration link copy
 * control values into the model and pass it to the presenter. Some controls are enabled only while
 * another box is checked, and a flag stops those updates while a model is being bound.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Common.System;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    public partial class ActivateHubModulesView : AdminBaseForm, IActivateHubModulesView
    {
        /// <summary>
        /// Set only by AttachPresenter; every button, key and link handler calls it, so it must be
        /// attached before the form is used.
        /// </summary>
        private IActivateModulesPresenter presenter;
        /// <summary>
        /// Created in ConfigureView; copies ServerSettings values to the controls in BindTo and
        /// copies them back in UpdateModel.
        /// </summary>
        private ScreenBinder<ServerSettings> binder;
        private readonly IErrorProvider errorProvider;
        private readonly IModuleActivationValidator validator;
        /// <summary>
        /// True only while BindTo is loading a model, so UpdateControls ignores the change events
        /// that loading raises.
        /// </summary>
        private bool changeEventsDisabled;

        /// <summary>
        /// Only builds the designer controls; events and bindings are set up only by the
        /// constructor below.
        /// </summary>
        public ActivateHubModulesView()
        {
            InitializeComponent();
        }

        public ActivateHubModulesView(IErrorProvider errorProvider, IModuleActivationValidator validator)
            : this()
        {
            this.errorProvider = errorProvider;
            this.validator = validator;
            // Needs errorProvider and validator already assigned, because the binder and its
            // validation are built from them.
            ConfigureView();
        }

        /// <summary>
        /// Runs on Load and replaces the designer captions with localized text.
        /// </summary>
        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES);
            grpModules.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GRP);
            lblInfo.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INFO_LBL);
            chkEmailingModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_EMAILING_CHK);
            lnkConfigureIntegrationServices.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INTEGRATION_SERVICE_ADVANCED_OPTIONS_LNK);
            chkEnableTablePayment.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_TABLE_PAYMENT_CHK);
            chkEnableSmartMenu.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SMART_MENU_CHK);
            chkEnableScaleSystem.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SCALE_SYSTEM_CHK);
            chkEnableTicketBAI.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_TICKET_BAI_CHK);
            chkActivateStock.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_STOCK_CHK);
            chkEnableCctv.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CCTV_CHK);
            chkEnableCardProcessorModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CARD_PROCESSOR_CHK);
            chkEnableIntegrationServicesModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_INTEGRATION_SERVICES_CHK);
            chkPriceListSchedulerModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_PRICE_LIST_SCHEDULE_CHK);
            chkCashControlModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_CASH_CONTROL_CHK);
            chkEnableSaleFormats.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SALE_FORMATS_CHK);
            chkEnableTraceabilityModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_TRACEABILITY_CHK);
            chkEnableDelivery.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_DELIVERY_CHK);
            chkEnableSizeAndColorModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_SIZE_AND_COLORS_CHK);
            chkEnableGStockModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_GSTOCK_MODULE_CHK);
            lblGStockClientId.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GSTOCK_CLIENT_ID_LBL);
            lblGStockClientSecret.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GSTOCK_CLIENT_SECRET_LBL);
            btnTestGStockSettings.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_GSTOCK_TEST_BTN);
            chkEnableAttendanceModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ENABLE_ATTENDANCE_MODULE_CHK);
            lblOnlineReservationsModule.Text = Localize.Text(Res.Cfg.ACTIVATE_MODULES_ONLINE_RESERVATIONS_MODULE_LBL);
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        private void ConfigureView()
        {
            // Must come before the binding setup below, which configures this instance.
            binder = new ScreenBinder<ServerSettings>(errorProvider);

            // OK and Enter both run ActivateModules under a wait cursor, and Cancel and Escape
            // both close. The listed check boxes and combo text changes re-run UpdateControls so
            // dependent controls follow them.
            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnOk).Click.Do(With.WaitCursor(ActivateModules))
                .And.On(btnTestGStockSettings).Click.Do(With.WaitCursor(TestGStockSettings))
                .And.On(lnkConfigureIntegrationServices).Click.Do(ConfigureIntegrationServices)
                .And.On(chkEnableSmartMenu).CheckedChanged.Do(UpdateControls)
                .And.On(chkEmailingModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableIntegrationServicesModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkActivateStock).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableScaleSystem).CheckedChanged.Do(UpdateControls)
                .And.On(cmbScaleType).TextChanged.Do(UpdateControls)
                .And.On(cmbOnlineReservationsType).TextChanged.Do(UpdateControls)
                .And.On(chkEnableCardProcessorModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableGStockModule).CheckedChanged.Do(UpdateControls)
                .And.On(chkEnableTicketBAI).CheckedChanged.Do(UpdateControls)
                .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
                .And.On(this).KeyDown(Keys.Enter).Do(With.WaitCursor(ActivateModules))
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Each FillWith loads a combo with every value of its enum, and ValidateWith attaches
            // the injected validator to the binder.
            Configure.The(binder)
                .And.BindProperty(x => x.EnableStockModule).To(chkActivateStock)
                .And.BindProperty(x => x.EnableCctvModule).To(chkEnableCctv)
                .And.BindProperty(x => x.EnableSmartMenuModule).To(chkEnableSmartMenu)
                .And.BindProperty(x => x.EnableIntegrationServicesModule).To(chkEnableIntegrationServicesModule)
                .And.BindProperty(x => x.EnableEmailingModule).To(chkEmailingModule)
                .And.BindProperty(x => x.EnableDeliveryModule).To(chkEnableDelivery)
                .And.BindProperty(x => x.EnableCashControlModule).To(chkCashControlModule)
                .And.BindProperty(x => x.EnablePriceListSchedulerModule).To(chkPriceListSchedulerModule)
                .And.BindProperty(x => x.EnableSaleFormatsModule).To(chkEnableSaleFormats)
                .And.BindProperty(x => x.EnableCardProcessorModule).To(chkEnableCardProcessorModule)
                .And.BindProperty(x => x.EnableTablePaymentModule).To(chkEnableTablePayment)
                .And.BindProperty(x => x.EnableSizeAndColorModule).To(chkEnableSizeAndColorModule)
                .And.BindProperty(x => x.EnableGStockModule).To(chkEnableGStockModule)
                .And.BindProperty(x => x.ScaleType).To(cmbScaleType).FillWith(((ScaleType[])Enum.GetValues(typeof(ScaleType))))
                .And.BindProperty(x => x.OnlineReservationType).To(cmbOnlineReservationsType).FillWith(((OnlineReservationType[])Enum.GetValues(typeof(OnlineReservationType))))
                .And.BindProperty(x => x.GStockClientId).To(txtGStockClientId)
                .And.BindProperty(x => x.GStockClientSecret).To(txtGStockClientSecret)
                .And.BindProperty(x => x.EnableAttendanceModule).To(chkEnableAttendanceModule)
                .And.BindProperty(x => x.EnableTraceabilityModule).To(chkEnableTraceabilityModule)
                .And.BindProperty(x => x.EnableTicketBAIModule).To(chkEnableTicketBAI)
                .And.BindProperty(x => x.EnableScaleSystemModule).To(chkEnableScaleSystem)
                .And.ValidateWith(validator);
        }

        private void ConfigureIntegrationServices()
        {
            // Copies the current ticks into the model first, so the presenter sees changes not yet
            // confirmed with OK.
            binder.UpdateModel();

            presenter.ConfigureIntegrationServices(binder.GetModel());
        }

        private void Cancel()
        {
            presenter.Close();
        }

        private void ActivateModules()
        {
            // The presenter is called only when UpdateModel returns true; otherwise nothing is
            // passed on.
            if(binder.UpdateModel())
            {
                presenter.ActivateModules(binder.GetModel());
            }
        }

        public void AttachPresenter(IActivateModulesPresenter presenter)
        {
            this.presenter = presenter;
        }

        public void BindTo(ServerSettings model)
        {
            // Setting controls from the model raises CheckedChanged and TextChanged. Without the
            // flag, UpdateControls could run in the middle of loading; for example, if delivery
            // were loaded as checked while smart menu was still unchecked, delivery would be
            // cleared.
            changeEventsDisabled = true;
            // The flag is reset when the using block ends, even if binding throws.
            using (new DisposableAction(() => { changeEventsDisabled = false; }))
                binder.BindTo(model);
            // Runs once after loading so enabled states match the loaded values.
            UpdateControls();
        }

        private void TestGStockSettings()
        {
            // Like ActivateModules, tests only when UpdateModel returns true, so the presenter
            // gets the client id and secret typed in the text boxes.
            if (binder.UpdateModel())
            {
                presenter.TestGStockSettings(binder.GetModel());
            }
        }

        private void UpdateControls()
        {
            // Skips updates while BindTo is loading a model.
            if (changeEventsDisabled)
                return;

            // Each helper reads only the state of its own check box, so the order of these calls
            // does not change the result.
            UpdateIntegrationServicesModuleControls();
            UpdateGStockModuleControls();
            UpdateCardProcessorControls();
            UpdateSmartMenuModuleControls();
            UpdateScaleSystemControls();
        }

        private void UpdateScaleSystemControls()
        {
            // One chained assignment enables or disables both the label and the scale type combo.
            lblScaleType.Enabled = cmbScaleType.Enabled = chkEnableScaleSystem.Checked;
        }

        private void UpdateGStockModuleControls()
        {
            // Disabling the panel also disables the client id and secret boxes and the test button
            // it contains.
            pnlGStockConfiguration.Enabled = chkEnableGStockModule.Checked;
        }

        private void UpdateIntegrationServicesModuleControls()
        {
            lnkConfigureIntegrationServices.Enabled = chkEnableIntegrationServicesModule.Checked;
        }

        private void UpdateSmartMenuModuleControls()
        {
            // Delivery depends on smart menu. Unchecking smart menu disables and clears delivery;
            // checking it again re-enables delivery but leaves it unchecked.
            chkEnableDelivery.Enabled = chkEnableSmartMenu.Checked;
            if (!chkEnableSmartMenu.Checked)
                chkEnableDelivery.Checked = false;
        }

        private void UpdateCardProcessorControls()
        {
            // Table payment follows the card processor box in the same way: clearing the card
            // processor also clears table payment and so turns off its bound setting.
            chkEnableTablePayment.Enabled = chkEnableCardProcessorModule.Checked;
            if (!chkEnableCardProcessorModule.Checked)
                chkEnableTablePayment.Checked = false;
        }
    }
}
