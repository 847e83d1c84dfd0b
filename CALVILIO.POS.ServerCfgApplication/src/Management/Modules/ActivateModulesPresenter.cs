/*
 * Shows a dialog for turning server modules on and off, and saves the edited settings only after
 * license notices and user confirmations. It also lets the user test credentials for outside
 * reservation and stock services. Execute loads the stored ServerSettings, builds the view,
 * attaches this presenter, binds the settings and shows the dialog. The view then calls
 * ActivateModules, Close, ConfigureIntegrationServices or one of the Test methods, passing the
 * model it holds. ActivateModules checks write access, shows licensing warnings and asks before
 * any module is switched off; only then does it persist the settings and close with OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.GStock;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.POS.Infrastructure.OnlineReservations;
using CALVILIO.POS.Infrastructure.OnlineReservations.Impl;
using CALVILIO.POS.Persistence;
using CALVILIO.Common;
using CALVILIO.Common.System;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Bus;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    using Common = global::CALVILIO.POS.Common.Localization.Res.Common;
    using Msg = global::CALVILIO.POS.Common.Localization.Res.Msg;

    /// <summary>
    /// Result is set only by ActivateModules (Completed with NextAction.None) or Close (Failure).
    /// Any other way out of the dialog leaves it as it was.
    /// </summary>
    public class ActivateModulesPresenter : Presenter<NextAction>, IActivateModulesPresenter
    {
        private readonly ISystemEnvironment systemEnvironment;
        /// <summary>
        /// Read twice: once in Execute to fill the view, and again in
        /// UserConfirmNewModulesSideEffects to compare the stored values with the edited ones.
        /// Written only by ActivateModules.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly IActivateModulesViewFactory viewFactory;
        /// <summary>
        /// Each service client below is used only by its matching Test method, which checks the
        /// credentials typed into the model.
        /// </summary>
        private readonly CoverManagerAPI coverManagerAPI;
        private readonly SpotlinkerAPI spotlinkerAPI;
        private readonly EveveAPI eveveAPI;
        private readonly RestooAPI restooAPI;
        private readonly CustomAPI customAPI;
        private readonly SevenRoomsAPI sevenRoomsAPI;
        private readonly IGStockAPI gstockAPI;
        private readonly IConfigureIntegrationServicesPresenter configureIntegrationServices;
        /// <summary>
        /// Decides whether the user sees the lite-incompatibility warning or the license-required
        /// warning.
        /// </summary>
        private readonly ILicensingFacade licensingFacade;

        /// <summary>
        /// Assigned only in Execute. ActivateModules and Close set its DialogResult, so they need
        /// Execute to have run first.
        /// </summary>
        private IActivateModulesView view;

        /// <summary>
        /// Only stores the dependencies; no settings are loaded and no view is built until Execute.
        /// </summary>
        public ActivateModulesPresenter(ISystemEnvironment systemEnvironment, IObjectPersister<ServerSettings> settingsStore, IActivateModulesViewFactory viewFactory, IConfigureIntegrationServicesPresenter configureIntegrationServices, CoverManagerAPI coverManagerAPI, IGStockAPI gstockAPI, ILicensingFacade licensingFacade, SpotlinkerAPI spotlinkerAPI, EveveAPI eveveAPI, RestooAPI restooAPI, CustomAPI customAPI, SevenRoomsAPI sevenRoomsAPI)
        {
            this.systemEnvironment = systemEnvironment;
            this.viewFactory = viewFactory;
            this.settingsStore = settingsStore;
            this.configureIntegrationServices = configureIntegrationServices;
            this.coverManagerAPI = coverManagerAPI;
            this.gstockAPI = gstockAPI;
            this.licensingFacade = licensingFacade;
            this.spotlinkerAPI = spotlinkerAPI;
            this.eveveAPI = eveveAPI;
            this.restooAPI = restooAPI;
            this.customAPI = customAPI;
            this.sevenRoomsAPI = sevenRoomsAPI;
        }

        public override void Execute()
        {
            // Settings are reloaded from the store on every Execute, so the dialog starts from
            // what is persisted rather than from any earlier edit.
            var settings = settingsStore.Load();
            view = viewFactory.Create();

            // The presenter is attached before the dialog is shown, so the view's button actions
            // reach this instance.
            view.AttachPresenter(this);
            view.BindTo(settings);

            ShowOwnedDialog(view);
        }

        /// <summary>
        /// Receives the edited model from the view. Nothing is persisted unless every step before
        /// Save passes.
        /// </summary>
        public void ActivateModules(ServerSettings settings)
        {
            // When the application location can't be written, a restart as administrator is
            // attempted with a localized message. The method then returns without saving or
            // setting Result, so the dialog stays open.
            if (!systemEnvironment.CanWriteToAppLocation)
            {
                systemEnvironment.TryRestartCurrentProcessAsAdmin(Msg.MSG_USER_CAN_NOT_WRITE_TO_APP_LOCATION.Localize());
                return;
            }

            // The license notices only inform the user; they never stop the save.
            ShowModulesLicensedInfo(settings);

            // If the user declines any disable prompt, nothing is saved and the dialog stays open
            // for more edits.
            if (!UserConfirmNewModulesSideEffects(settings))
            {
                return;
            }

            settingsStore.Save(settings);

            // Result and DialogResult are set only after a successful save, so an OK close always
            // means the new settings are stored.
            Result = POS.ApplicationCore.Presenters.Result<POS.ApplicationCore.Presenters.NextAction>.Completed(POS.ApplicationCore.Presenters.NextAction.None);
            view.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reloads the stored settings and compares them with the edited ones. Only a change from
        /// enabled to disabled prompts; enabling a module never does. The first No returns false,
        /// and later modules are not asked about. Example: sale formats and traceability are both
        /// switched off, and the user answers Yes then No, so the result is false and nothing is
        /// saved.
        /// </summary>
        private bool UserConfirmNewModulesSideEffects(ServerSettings newSettings)
        {
            var currentSettings = settingsStore.Load();

            if (currentSettings.EnableSaleFormatsModule && !newSettings.EnableSaleFormatsModule)
            {
                if (MessageBox.ShowYesNo(Msg.MSG_CONFIRM_DISABLE_SALE_FORMATS_MODULE.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }

            if (currentSettings.EnableHttpKitchenDisplayModule && !newSettings.EnableHttpKitchenDisplayModule)
            {
                if (MessageBox.ShowYesNo(Msg.MSG_CONFIRM_DISABLE_KITCHEN_DISPLAYS_MODULE.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }

            if (currentSettings.EnableTraceabilityModule && !newSettings.EnableTraceabilityModule)
            {
                if (MessageBox.ShowYesNo(Msg.MSG_CONFIRM_DISABLE_TRACEABILITY_MODULE.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }

            if (currentSettings.EnableTicketBAIModule && !newSettings.EnableTicketBAIModule)
            {
                if (MessageBox.ShowYesNo(Msg.MSG_CONFIRM_DISABLE_TBAI_MODULE.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }

            if (currentSettings.EnableSizeAndColorModule & !newSettings.EnableSizeAndColorModule)
            {
                if (MessageBox.ShowYesNo(Msg.MSG_CONFIRM_DISABLE_SIZING_AND_COLORS_MODULE.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Exactly one of the two notices is considered: lite installations get the incompatibility
        /// check, and all others get the license-required check.
        /// </summary>
        private void ShowModulesLicensedInfo(ServerSettings settings)
        {
            if (licensingFacade.IsProbablyLite())
            {
                ShowModulesNotCompatibleWithLite(settings);
            }
            else
            {
                ShowModulesThatRequireLicense(settings);
            }
        }

        private void ShowModulesNotCompatibleWithLite(ServerSettings settings)
        {
            // These module keys are compared as exact strings with GetEnabledModules, so their
            // spelling must match the keys that method returns.
            var modulesNotAvailableWithLite = new[]
            {
                "CCTV",
                "Emailing",
                "OnlineReservations",
                "CashControl",
                "GStock",
                "IntegrationServices",
                "KitchenDisplays",
                "SmartphoneOrders",
                "PriceListScheduler",
                "Traceability",
                "PurchasesAndStock",
                "Delivery",
                "ScaleSystem",
                "SizingAndColors",
            };

            var enabledModules = settings.GetEnabledModules();

            // Intersect keeps the order of the array above and drops duplicates. Example: enabled
            // {"GStock", "CCTV", "SmartMenu"} gives ["CCTV", "GStock"], which are shown by
            // description.
            var invalidModulesWithLite = modulesNotAvailableWithLite.Intersect(enabledModules).ToArray();

            if (invalidModulesWithLite.Any())
            {
                // The message template receives a single argument: the comma-joined descriptions
                // of the offending modules. The warning does not block activation.
                MessageBox.Show(String.Format(Msg.MSG_INVALID_MODULES_WITH_LITE.Localize(), string.Join(", ", invalidModulesWithLite.Select(ModuleNames.GetDescription).ToArray())), Common.WARNING.Localize(), MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Collects descriptions of enabled modules that need a license. The message lists them in
        /// the order of the checks below. CashControl, Delivery and ScaleSystem are left out for
        /// CashDrawerOrSlave installations. Example: a CashDrawerOrSlave installation with
        /// CashControl and GStock enabled lists only GStock.
        /// </summary>
        private void ShowModulesThatRequireLicense(ServerSettings settings)
        {
            var enabledModules = settings.GetEnabledModules();

            var modulesRequiringLicense = new List<string>();

            if (settings.InstallationType != InstallationType.CashDrawerOrSlave)
            {
                if (enabledModules.Contains("CashControl"))
                {
                    modulesRequiringLicense.Add(ModuleNames.GetDescription("CashControl"));
                }
            }

            if (enabledModules.Contains("SmartMenu"))
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("SmartMenu"));
            }

            if (settings.InstallationType != InstallationType.CashDrawerOrSlave)
            {
                if (enabledModules.Contains("Delivery"))
                {
                    modulesRequiringLicense.Add(ModuleNames.GetDescription("Delivery"));
                }
            }

            if (settings.InstallationType != InstallationType.CashDrawerOrSlave)
            {
                if (enabledModules.Any(x => x == "ScaleSystem"))
                {
                    modulesRequiringLicense.Add(ModuleNames.GetDescription("ScaleSystem"));
                }
            }

            if (enabledModules.Contains("IntegrationServices"))
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("IntegrationServices"));
            }

            if (enabledModules.Contains("GStock"))
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("GStock"));
            }

            if (enabledModules.Contains("SmartphoneOrders"))
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("SmartphoneOrders"));
            }

            if (enabledModules.Contains("KitchenDisplays"))
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("KitchenDisplays"));
            }

            if (enabledModules.Contains("CardProcessor"))
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("CardProcessor"));
            }

            // Reservation providers are chosen by OnlineReservationType rather than by the
            // enabled-module list. Because the type holds a single value, at most one of these
            // three is added, and any other type adds none.
            if (settings.OnlineReservationType == OnlineReservationType.CoverManager)
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("CoverManager"));
            }

            if (settings.OnlineReservationType == OnlineReservationType.Eveve)
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("Eveve"));
            }

            if (settings.OnlineReservationType == OnlineReservationType.SevenRooms)
            {
                modulesRequiringLicense.Add(ModuleNames.GetDescription("SevenRooms"));
            }

            // When the list is empty, no message is shown.
            if (modulesRequiringLicense.Any())
            {
                MessageBox.Show(String.Format(Msg.MSG_MODULES_REQUIRE_LICENSE.Localize(), String.Join(", ", modulesRequiringLicense.ToArray())), Common.WARNING.Localize(), MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Cancels without saving, so the stored settings stay as they were, and Result reports
        /// Failure to the caller.
        /// </summary>
        public void Close()
        {
            Result = CALVILIO.POS.ApplicationCore.Presenters.Result<NextAction>.Failure();
            view.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Passes the view's current, unsaved model to the integration services presenter; nothing
        /// is persisted here.
        /// </summary>
        public void ConfigureIntegrationServices(ServerSettings model)
        {
            configureIntegrationServices.Run(model);
        }

        /// <summary>
        /// The credentials come from the unsaved model, so they can be tested before activating. A
        /// true result shows an information box and a false result shows an error. Any exception is
        /// caught and its message shown, so a failed call never escapes to the view.
        /// </summary>
        public void TestCoverManagerSettings(ServerSettings model)
        {
            try
            {
                if (coverManagerAPI.ValidateCredentials(model.CoverManagerRestaurant, model.CoverManagerApiKey))
                {
                    MessageBox.Show(Msg.MSG_COVERMANAGER_CONNECTION_OK.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format(Msg.MSG_COVERMANAGER_INVALID_RESTAURANT.Localize(), model.CoverManagerRestaurant), Common.WARNING.Localize(), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Msg.MSG_COVERMANAGER_CONNECTION_ERROR.Localize(), ex.Message), Common.WARNING.Localize(), MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern as the CoverManager test, checking only the API token.
        /// </summary>
        public void TestSpotlinkerSettings(ServerSettings model)
        {
            try
            {
                if (spotlinkerAPI.ValidateCredentials(model.SpotlinkerApiToken))
                {
                    MessageBox.Show(Msg.MSG_SPOTLINKER_CONNECTION_OK.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format(Msg.MSG_SPOTLINKER_INVALID_TOKEN.Localize()), Common.WARNING.Localize(), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Msg.MSG_SPOTLINKER_CONNECTION_ERROR.Localize(), ex.Message), Common.WARNING.Localize(), MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern, validating client id, client secret and venue id together.
        /// </summary>
        public void TestSevenRoomsSettings(ServerSettings model)
        {
            try
            {
                if (sevenRoomsAPI.ValidateCredentials(model.SevenRoomsClientId, model.SevenRoomsClientSecret, model.SevenRoomsVenueId))
                {
                    MessageBox.Show(Msg.MSG_SEVEN_ROOMS_CONNECTION_OK.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format(Msg.MSG_SEVEN_ROOMS_INVALID_PARAMETERS.Localize()), Common.WARNING.Localize(), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Msg.MSG_SEVEN_ROOMS_CONNECTION_ERROR.Localize(), ex.Message), Common.WARNING.Localize(), MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern, validating only the Restoo API key.
        /// </summary>
        public void TestRestooSettings(ServerSettings model)
        {
            try
            {
                if (restooAPI.ValidateCredentials(model.RestooApiKey))
                {
                    MessageBox.Show(Msg.MSG_RESTOO_CONNECTION_OK.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format(Msg.MSG_RESTOO_INVALID_TOKEN.Localize()), Common.WARNING.Localize(), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Msg.MSG_SPOTLINKER_CONNECTION_ERROR.Localize(), ex.Message), Common.WARNING.Localize(), MessageBoxIcon.Error);
            }
        }

        public void TestCustomReservationSettings(ServerSettings model)
        {
            // The base URL is overridden before the try block, so an exception thrown by this call
            // is not caught by this method.
            customAPI.OverrideBaseUrl(model.CustomReservationBaseUrl);

            // The using declaration disposes this at method exit, resetting the base URL to null
            // after the test, whether validation succeeded, failed or threw.
            using var resetBaseUrl = new DisposableAction(() => customAPI.OverrideBaseUrl(null));

            try
            {
                if (customAPI.ValidateCredentials(model.CustomReservationApiKey))
                {
                    MessageBox.Show(Msg.MSG_CUSTOM_CONNECTION_OK.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format(Msg.MSG_CUSTOM_INVALID_TOKEN.Localize()), Common.WARNING.Localize(), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Msg.MSG_CUSTOM_CONNECTION_ERROR.Localize(), ex.Message), Common.WARNING.Localize(), MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern, passing all four Eveve values to a single validation call.
        /// </summary>
        public void TestEveveSettings(ServerSettings model)
        {
            try
            {
                if (eveveAPI.ValidateCredentials(model.EveveClientId, model.EveveClientSecret, model.EveveProvisionKey, model.EveveUser))
                {
                    MessageBox.Show(Msg.MSG_EVEVE_CONNECTION_OK.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format(Msg.MSG_EVEVE_INVALID_TOKEN.Localize()), Common.WARNING.Localize(), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Msg.MSG_EVEVE_CONNECTION_ERROR.Localize(), ex.Message), Common.WARNING.Localize(), MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern, validating the GStock client id and secret from the model.
        /// </summary>
        public void TestGStockSettings(ServerSettings model)
        {
            try
            {
                if (gstockAPI.ValidateCredentials(model.GStockClientId, model.GStockClientSecret))
                {
                    MessageBox.Show(Msg.MSG_GSTOCK_CONNECTION_OK.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Msg.MSG_GSTOCK_INVALID_CREDENTIALS.Localize(), Common.WARNING.Localize(), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Msg.MSG_GSTOCK_CONNECTION_ERROR.Localize(), ex.Message), Common.WARNING.Localize(), MessageBoxIcon.Error);
            }
        }
    }
}
