/*
 * Runs the dialog that switches a server installation between Standalone and HubClient, or moves a
 * HubClient to another hub workplace. Execute binds the stored ServerSettings to the view and
 * shows it as an owned dialog, and the view then calls back Save or Cancel. Save compares the
 * stored installation type with the requested one and picks one transition. A transition may ask
 * the user to confirm, validate the hub connection token, stop the service and rebuild the local
 * database through a command before the settings are persisted. A transition that returns early
 * saves nothing and leaves the view's DialogResult unset.
 */
#region

using System;
using System.Diagnostics;
using System.Windows.Forms;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.Commands;
using CALVILIO.POS.ServerCfgApplication.Services;
using log4net;
using ILicensingFacade = CALVILIO.POS.ServerCfgApplication.Services.ILicensingFacade;

#endregion

namespace CALVILIO.POS.ServerCfgApplication.Management.Centralization
{
    /// <summary>
    /// Presenter for the centralization settings view; it completes with NextAction.None on a
    /// successful save and is marked failed on cancel.
    /// </summary>
    public class ConfigureCentralizationSettingsPresenter : Presenter<NextAction>, IConfigureCentralizationSettingsPresenter
    {
        private readonly IConfigureCentralizationSettingsView view;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ISystemEnvironment systemEnvironment;
        private readonly ICommandFactory commandFactory;
        private readonly ICentralizationSettingsDAO dao;
        private readonly ICommsFacade commsFacade;
        private readonly IServiceControlManager serviceControlManager;
        private readonly IProgressView progressView;
        private readonly ILicensingFacade licensingFacade;
        private readonly IRemoteHubProxy remoteHubProxy;
        private readonly ILog log;

        /// <summary>
        /// All collaborators are injected, and nothing here checks them for null.
        /// </summary>
        public ConfigureCentralizationSettingsPresenter(
            IConfigureCentralizationSettingsView view,
            ILog log,
            IObjectPersister<ServerSettings> settingsStore,
            ISystemEnvironment systemEnvironment,
            ICommandFactory commandFactory,
            ICommsFacade commsFacade,
            ICentralizationSettingsDAO dao,
            IServiceControlManager serviceControlManager,
            IProgressView progressView,
            ILicensingFacade licensingFacade,
            IRemoteHubProxy remoteHubProxy)
        {
            this.log = log;
            this.settingsStore = settingsStore;
            this.systemEnvironment = systemEnvironment;
            this.commandFactory = commandFactory;
            this.commsFacade = commsFacade;
            this.dao = dao;
            this.serviceControlManager = serviceControlManager;
            this.progressView = progressView;
            this.licensingFacade = licensingFacade;
            this.remoteHubProxy = remoteHubProxy;
            this.view = view;
        }

        /// <summary>
        /// The stored installation must already be Standalone or HubClient, or the assertion fails
        /// before the view is attached or bound.
        /// </summary>
        public override void Execute()
        {
            Check.Assert(settingsStore.Load().InstallationType.IsIn(InstallationType.Standalone, InstallationType.HubClient),
                         "En esta pantalla sólo puede ser una instalación de tipo Standalone o HubClient");
            this.view.AttachPresenter(this);
            this.view.BindTo(settingsStore.Load());
            ShowOwnedDialog(this.view);
        }

        /// <summary>
        /// Sets the dialog to Cancel and marks the presenter failed, so no settings are written.
        /// </summary>
        public void Cancel()
        {
            view.DialogResult = DialogResult.Cancel;
            SetFailed();
        }

        /// <summary>
        /// Entry point from the view. The requested type is checked as a precondition, so a form
        /// value outside Standalone and HubClient fails here rather than falling through to a plain
        /// save.
        /// </summary>
        public void Save(ServerSettings newSettings)
        {
            Check.Require(newSettings.InstallationType.IsIn(InstallationType.Standalone, InstallationType.HubClient),
                          "En esta pantalla sólo puede ser una instalación de tipo Standalone o HubClient");

            // Without write access to the application location, it asks to restart the process
            // elevated and returns at once. Nothing is saved, and the user has to submit again
            // after the restart.
            if (!systemEnvironment.CanWriteToAppLocation)
            {
                systemEnvironment.TryRestartCurrentProcessAsAdmin(Localize.Text(Res.Msg.MSG_USER_CAN_NOT_WRITE_TO_APP_LOCATION));
                return;
            }

            try
            {
                // The proxy is pointed at the URL from the form before any branch runs, and it is
                // not reset if the chosen transition is later aborted.
                remoteHubProxy.UseUrl(newSettings.HubBusUrl);
                var oldSettings = settingsStore.Load();
                // The three checks exclude each other, so at most one transition runs. Old
                // HubClient with new Standalone converts to standalone, HubClient to HubClient
                // changes workplace, and Standalone to HubClient converts to client. Standalone to
                // Standalone matches none and just saves.
                if (HasBeenChangedFromClientToStandalone(oldSettings, newSettings))
                {
                    ConvertClientToStandalone(newSettings);
                    return;
                }

                if (HasBeenChangedFromClientToClient(oldSettings, newSettings))
                {
                    ChangeClientWorkplace(newSettings);
                    return;
                }

                if (HasBeenChangedFromStandaloneToClient(oldSettings, newSettings))
                {
                    ConvertStandaloneToClient(newSettings);
                    return;
                }

                SaveAndCloseView(newSettings);
            }
            catch (Exception ex)
            {
                log.Error("No se ha podido configurar los parámtros de centralización", ex);
                this.MessageBox.Show(Localize.Text(Res.Msg.MSG_ERROR_ON_CONFIGURE_CENTRALIZATION_SETTINGS, ex.Message), Localize.Text(Res.Common.ERROR), icon: MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// With a probably-Lite license the user is warned first, and answering No aborts. The
        /// token is validated next, and the database deletion must then be confirmed whether or not
        /// pending data exists.
        /// </summary>
        private void ConvertStandaloneToClient(ServerSettings settings)
        {
            if (licensingFacade.IsProbablyLite() && this.MessageBox.ShowYesNo(Localize.Text(Res.Msg.MSG_CANNOT_ACTIVATE_HUB_CLIENT_IN_LITE),
                                                                              Localize.Text(Res.Common.WARNING),
                                                                              icon: MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            var result = ValidateConnectionToken(settings);
            if (!result.IsValid)
            {
                return;
            }

            if (!CanDeleteCurrentDB())
            {
                return;
            }

            log.Warn("Eliminando base de datos para cambiar Standalone a HubClient");
            CreateWorkplaceDBAndGenerateDataToDownload(settings, result);
            SaveAndCloseView(settings);
        }

        /// <summary>
        /// If the token resolves to the workplace already stored locally, the settings are saved
        /// without touching the database. Otherwise the database is rebuilt for the new workplace.
        /// </summary>
        private void ChangeClientWorkplace(ServerSettings settings)
        {
            var result = ValidateConnectionToken(settings);
            if (!result.IsValid)
            {
                return;
            }

            if (IsTheSameWorkplace(result))
            {
                SaveAndCloseView(settings);
                return;
            }

            // Confirmation is asked only when the DAO reports pending data.
            if (!CanDeleteCurrentDBWithPendingData())
            {
                return;
            }

            log.Warn("Eliminando base de datos para cambiar Workplace asociado a HubClient");
            CreateWorkplaceDBAndGenerateDataToDownload(settings, result);
            SaveAndCloseView(settings);
        }

        /// <summary>
        /// Needs no token validation. It only confirms deletion when pending data exists and then
        /// recreates an empty database.
        /// </summary>
        private void ConvertClientToStandalone(ServerSettings settings)
        {
            if (!CanDeleteCurrentDBWithPendingData())
            {
                return;
            }

            log.Warn("Eliminando base de datos para convertir HubClient en Standalone");
            CreateDefaultDB();
            SaveAndCloseView(settings);
        }

        /// <summary>
        /// Builds the database from the XML returned by token validation, tells the user that data
        /// must be generated on the hub, and tries to open the workplace page.
        /// </summary>
        private void CreateWorkplaceDBAndGenerateDataToDownload(ServerSettings settings, ConnectionTokenValidationResultDTO result)
        {
            CreateWorkplaceDB(result.XmlContent);
            this.MessageBox.Show(Localize.Text(Res.Msg.MSG_GENERATE_DATA_ON_HUB),
                                 Localize.Text(Res.Common.WARNING),
                                 icon: MessageBoxIcon.Information);
            try
            {
                var urlToHome = new Uri(new Uri(settings.HubBusUrl), "/#/comms/workplace/details/{0}".F(result.WorkplaceId)).ToString();
                Process.Start(new ProcessStartInfo { FileName = urlToHome, UseShellExecute = true });
            }
            catch (Exception ex)
            {
                log.Warn("No se ha podido abrir la página del workplace", ex);
            }
        }

        /// <summary>
        /// Stops the "Ágora" service, waiting up to 120 seconds, but only when it is installed, so
        /// a machine without the service can still rebuild its database.
        /// </summary>
        private void StopService()
        {
            if (serviceControlManager.IsInstalled("Ágora"))
            {
                serviceControlManager.StopService("Ágora", TimeSpan.FromSeconds(120));
            }
        }

        private void CreateDefaultDB()
        {
            StopService();
            // Stops the service first, then runs the "--empty" command with no arguments under the
            // progress view.
            this.WithProgressView(() => commandFactory.Create("--empty").Execute(new CommandLineArgs()));
        }

        private void CreateWorkplaceDB(string xmlContent)
        {
            StopService();
            // Passes the workplace XML to the "--workplace" command as the "--xml" argument.
            this.WithProgressView(() => commandFactory.Create("--workplace").Execute(new CommandLineArgs("--xml", xmlContent)));
        }

        /// <summary>
        /// Returns true without prompting when there is no pending data; otherwise only a Yes
        /// answer allows the deletion.
        /// </summary>
        private bool CanDeleteCurrentDBWithPendingData()
        {
            if (!dao.ExistsPendingData())
            {
                return true;
            }

            return this.MessageBox.ShowYesNo(Localize.Text(Res.Msg.MSG_CONFIRM_DATA_BASE_DELETION_WITH_PENDING_DATA),
                                             Localize.Text(Res.Common.WARNING),
                                             icon: MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        private bool CanDeleteCurrentDB()
        {
            return this.MessageBox.ShowYesNo(Localize.Text(Res.Msg.MSG_CONFIRM_DATA_BASE_DELETION),
                                             Localize.Text(Res.Common.WARNING),
                                             icon: MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        /// <summary>
        /// A missing local workplace counts as different, which forces a database rebuild. Both Id
        /// and Name must match the token result.
        /// </summary>
        private bool IsTheSameWorkplace(ConnectionTokenValidationResultDTO result)
        {
            var workplaceInfo = dao.GetWorkplaceInfo();
            return (workplaceInfo != null) && workplaceInfo.Id == result.WorkplaceId && workplaceInfo.Name == result.WorkplaceName;
        }

        /// <summary>
        /// The action runs inside the progress view's callback. Its exception is logged and stored
        /// rather than thrown from the callback, then rethrown once Show returns so that Save's
        /// handler reports it.
        /// </summary>
        private void WithProgressView(Action action)
        {
            Exception exceptionRaised = null;
            this.progressView.Show(
                                   Localize.Text(Res.Msg.MSG_DB_CONFIGURATION),
                                   Localize.Text(Res.Msg.MSG_WAIT_UNTIL_DB_IS_CONFIGURED),
                                   view =>
                                   {
                                       view.DynamicMessage = Localize.Text(Res.Msg.MSG_CONFIGURING_DB);
                                       try
                                       {
                                           action();
                                       }
                                       catch (Exception ex)
                                       {
                                           this.log.Error("No ha sido posible completar la operación", ex);
                                           exceptionRaised = ex;
                                       }
                                   });
            if (exceptionRaised != null)
            {
                throw exceptionRaised;
            }
        }

        /// <summary>
        /// Never throws. A token rejected by the hub and a failed call both show an error and yield
        /// a result with IsValid false, so callers just return on an invalid result without a
        /// message of their own.
        /// </summary>
        private ConnectionTokenValidationResultDTO ValidateConnectionToken(ServerSettings settings)
        {
            try
            {
                var result = commsFacade.ValidateConnectionToken(settings.HubConnectionToken, GetWorkplaceLicenseType());
                if (!result.IsValid)
                {
                    this.MessageBox.Show(Localize.Text(Res.Msg.MSG_HUB_CONNECTION_TOKEN_MUST_BE_VALID),
                                         Localize.Text(Res.Common.ERROR),
                                         icon: MessageBoxIcon.Error);
                }

                return result;
            }
            catch (Exception ex)
            {
                log.Warn("No se ha podido validar el token de connexión con la central", ex);
                this.MessageBox.Show(Localize.Text(Res.Msg.MSG_TOKEN_VALIDATION_CANNOT_BE_COMPLETED, ex.Message),
                                     Localize.Text(Res.Common.ERROR),
                                     icon: MessageBoxIcon.Error);
                return new ConnectionTokenValidationResultDTO { IsValid = false };
            }
        }

        /// <summary>
        /// Checks Bundle first, then Demo, and defaults to Classic, so a license reported as both
        /// bundle and demo counts as Bundle.
        /// </summary>
        private WorkplaceLicenseType GetWorkplaceLicenseType()
        {
            string[] productsInLicense;
            if (licensingFacade.IsProbablyBundle(out productsInLicense))
            {
                return WorkplaceLicenseType.Bundle;
            }

            if (licensingFacade.IsProbablyDemo())
            {
                return WorkplaceLicenseType.Demo;
            }

            return WorkplaceLicenseType.Classic;
        }

        /// <summary>
        /// Persists the settings before marking completion and setting OK. If Save throws, the
        /// presenter is never marked completed and the dialog stays open.
        /// </summary>
        private void SaveAndCloseView(ServerSettings settings)
        {
            settingsStore.Save(settings);
            SetCompleted(NextAction.None);
            this.view.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each transition test compares the stored type with the requested one; the type alone,
        /// not other changed fields, decides which branch runs.
        /// </summary>
        private bool HasBeenChangedFromClientToStandalone(ServerSettings oldSettings, ServerSettings newSettings)
        {
            return newSettings.InstallationType == InstallationType.Standalone && oldSettings.InstallationType == InstallationType.HubClient;
        }

        private bool HasBeenChangedFromClientToClient(ServerSettings oldSettings, ServerSettings newSettings)
        {
            return newSettings.InstallationType == InstallationType.HubClient && oldSettings.InstallationType == InstallationType.HubClient;
        }

        private bool HasBeenChangedFromStandaloneToClient(ServerSettings oldSettings, ServerSettings newSettings)
        {
            return newSettings.InstallationType == InstallationType.HubClient && oldSettings.InstallationType == InstallationType.Standalone;
        }
    }
}
