/*
 * Runs a background thread that repeatedly pulls data from the central hub for the configured
 * workplace, imports it into the local database and reports the result back to the hub. Each cycle
 * opens a unit of work and a transaction. It then either records a Lite-license failure or
 * downloads data; when the hub asks for an update, it downloads and starts an updater instead.
 * Downloaded XML goes through a database importer and an optional scale export. The success or
 * failure report is a callback run after the transaction block ends. Start, Awake and Stop work
 * with the loop through the exit flag and an auto-reset event.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.ScaleSystem;
using CALVILIO.Stack.Persistence;
using log4net;
using System.Net.Http;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class HubClientDownloadDataManager : IDownloadDataManager
    {
        /// <summary>
        /// Auto-reset event: one Set releases one wait and resets itself. A Set made while the loop
        /// is busy stays signaled, so the next WaitOne returns at once and another cycle starts
        /// early.
        /// </summary>
        private readonly AutoResetEvent waitEvent;
        private readonly ILog log;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ICommsFacade facade;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IHubClientCommsRepository commsRepository;
        private readonly IDBImporterFactory dbImporterFactory;
        private readonly IDiscardTicketNotificationProcessor notificationProcessor;
        private readonly LicenseContainer licenseContainer;
        private readonly ISystemEnvironment environment;
        private readonly IProcessManager processManager;
        private readonly IScaleSystemServiceController scaleSystemController;
        private readonly ITelemetry telemetry;
        /// <summary>
        /// Checked by the loop before each cycle and before waiting. Stop sets it and Start clears
        /// it.
        /// </summary>
        private bool exit;
        /// <summary>
        /// Non-null from Start until a Stop whose join succeeds. Start refuses to run while it is
        /// set.
        /// </summary>
        private Thread thread;

        /// <summary>
        /// Shared by every instance. The five-minute timeout bounds the updater download, and GZip
        /// responses are decompressed by the handler.
        /// </summary>
        private static readonly HttpClient httpClient =
            HttpClientFactory.Create(
                configure: x => x.Timeout = TimeSpan.FromMinutes(5),
                configureHandler: x => x.AutomaticDecompression = DecompressionMethods.GZip);

        public HubClientDownloadDataManager(
            ILog log,
            IObjectPersister<ServerSettings> settingsStore,
            IWorkplaceRepository workplaceRepository,
            IHubClientCommsRepository commsRepository,
            IDBImporterFactory dbImporterFactory,
            ICommsFacade facade,
            IDiscardTicketNotificationProcessor notificationProcessor,
            LicenseContainer licenseContainer,
            ISystemEnvironment environment,
            IProcessManager processManager,
            IScaleSystemServiceController scaleSystemController,
            ITelemetry telemetry)
        {
            this.waitEvent = new AutoResetEvent(false);
            this.log = log;
            this.settingsStore = settingsStore;
            this.workplaceRepository = workplaceRepository;
            this.commsRepository = commsRepository;
            this.dbImporterFactory = dbImporterFactory;
            this.facade = facade;
            this.notificationProcessor = notificationProcessor;
            this.licenseContainer = licenseContainer;
            this.environment = environment;
            this.processManager = processManager;
            this.scaleSystemController = scaleSystemController;
            this.telemetry = telemetry;
        }

        public void Start()
        {
            if (this.thread != null)
            {
                throw new InvalidOperationException("Sólo se puede iniciar una hebra para descargar datos de la central");
            }

            // Cleared so that a Start after a completed Stop loops again.
            this.exit = false;
            this.thread = new Thread(this.Run)
            {
                IsBackground = true,
                Name = "Ágora - Download Workplace Data"
            };

            this.thread.Start();
        }

        public void Awake()
        {
            this.log.Debug("Despertando hebra de descarga de datos de la central");
            this.waitEvent.Set();
        }

        public void Stop()
        {
            if (this.thread == null)
            {
                return;
            }

            // The flag must be set before signaling, so the woken loop sees it and ends without
            // another wait.
            this.exit = true;
            this.waitEvent.Set();

            // On timeout the exception leaves the thread field set. A later Start then throws,
            // while Stop can be called again.
            if (!this.thread.Join(TimeSpan.FromSeconds(30)))
            {
                throw new TimeoutException("No ha sido posible detener la de descarga de datos de la central tras 30 segundos");
            }

            this.thread = null;
        }

        private void Run()
        {
            // Declared outside the loop, so if Load throws, the previous cycle's settings still
            // set the wait. If no settings were ever loaded, it waits 2 seconds.
            ServerSettings settings = null;
            while (!this.exit)
            {
                try
                {
                    settings = this.settingsStore.Load();
                    this.DownloadData(settings.HubConnectionToken);
                }
                catch (SyncException exception) when (exception.ErrorCode == SyncErrorCode.InvalidConnectionToken)
                {
                    log.Fatal("Se está intentando conectar al hub usando un local que está asigando a otra máquina. Se detendrá la ejecución para evitar errores.");
                    throw;
                }
                catch (Exception exception)
                {
                    this.log.ErrorFormat("Error inesperado al descargar datos de la central: {0}", exception.Message);
                    if (this.log.IsDebugEnabled)
                    {
                        this.log.Debug("ERROR >> Error inesperado al descargar datos de la central", exception);
                    }
                }
                finally
                {
                    if (!this.exit)
                    {
                        // With HubConnectIntervalInSeconds at 60, the loop sleeps up to a minute,
                        // unless Awake or Stop signals the event first.
                        this.waitEvent.WaitOne(settings != null ? TimeSpan.FromSeconds(settings.HubConnectIntervalInSeconds) : TimeSpan.FromSeconds(2.0), true);
                    }
                }
            }
        }

        private void DownloadData(string connectionToken)
        {
            // Held outside the using blocks so the network report to the hub runs after Commit and
            // after the unit of work is disposed.
            Action clientCallback = null;

            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var workplace = this.workplaceRepository.Get();

                if (workplace == null)
                {
                    log.Warn("Descartando descarga de datos porque no existe ningún local configurado");
                    // Returns before Commit, so nothing from this cycle is committed.
                    return;
                }

                var comms = this.commsRepository.GetByWorkplace(workplace);

                // Under a Lite license the hub is never contacted. The failure is recorded on
                // comms and still committed below.
                if (licenseContainer.LicenseType == Common.Licensing.LicenseType.Lite)
                {
                    comms.DownloadFailure(Localize.Text(Res.Msg.MSG_CANNOT_COMMUNICATE_HUB_CLIENT_IN_LITE));
                }
                else
                {
                    var lastNotificationId = this.notificationProcessor.GetLastDownloadedNotificationId();

                    var data = this.facade.DownloadData(connectionToken, licenseContainer.GetWorkplaceLicenseType(), lastNotificationId);

                    // When an updater was launched, the cycle returns before import, notification
                    // handling or Commit.
                    if (this.HubClientUpdateWasLaunched(data))
                    {
                        this.log.Warn("Actualización del servidor iniciada...");
                        return;
                    }

                    // An empty XmlContent means the hub had nothing pending. Notifications are
                    // still discarded and the connection marked checked.
                    if (data.XmlContent == string.Empty)
                    {
                        this.log.Debug("No hay datos pendientes para descargar.");
                    }
                    else
                    {
                        this.log.Warn("Descargados datos {0}".F(data.Id));
                    }

                    if (data.XmlContent != string.Empty)
                    {
                        // ImportData catches its own exceptions and returns a callback for both
                        // success and failure, so the code below always runs.
                        clientCallback = this.ImportData(connectionToken, data.Id, data.XmlContent, comms);
                    }

                    this.notificationProcessor.Discard(data.Notifications);

                    comms.ConnectionChecked(data.Version);
                }
                tx.Commit();

            }

            if (clientCallback != null)
            {
                clientCallback();
            }
        }

        private bool HubClientUpdateWasLaunched(HubDataDTO data)
        {
            // Short-circuit: the update endpoint is contacted only when the hub set ApplyUpdate.
            return data.ApplyUpdate && this.DownloadAndLaunchHubClientUpdate();
        }

        private Action ImportData(string connectionToken, string dataId, string xmlData, HubClientComms comms)
        {
            try
            {
                // The importer gets both the new XML and the XML cached on comms.
                this.dbImporterFactory.Create().ImportFromXml(xmlData, comms.XmlCachedData);

                // Runs inside the try, so a failed scale export throws a SyncException and turns
                // the whole import into a reported failure.
                this.SendScaleSystemDataIfNeeded();

                comms.DownloadSuccess(xmlData);

                // The lambda captures the token and data id. DownloadData invokes it once the
                // transaction block has finished.
                return () => this.SafelyNotifyServerDownloadSuccess(connectionToken, dataId);
            }
            catch (Exception exception)
            {
                this.log.Error("No se ha podido completar la descarga de datos", exception);
                comms.DownloadFailure(exception.Message);
                // The exception message is both stored on comms and sent to the hub.
                return () => this.SafelyNotifyServerDownloadFailure(connectionToken, dataId, exception.Message);
            }
        }

        private void SendScaleSystemDataIfNeeded()
        {
            // Settings are reloaded here, so enabling or disabling the scale module takes effect
            // on the next import.
            var settings = this.settingsStore.Load();

            if (!settings.EnableScaleSystemModule)
            {
                return;
            }

            var result = this.scaleSystemController.ExportAll();

            if (!result.Success)
            {
                throw new SyncException(SyncErrorCode.ScaleUpdateError, Localize.Text(Res.Msg.MSG_SEND_DATA_TO_SCALES_FAILED, result.Details));
            }
        }

        private void SafelyNotifyServerDownloadFailure(string connectionToken, string dataId, string errorMessage)
        {
            // Exceptions are swallowed and logged, so a failed report cannot break the download
            // loop after the data is already committed.
            try
            {
                this.facade.NotifyDownloadFailure(connectionToken, dataId, errorMessage);
            }
            catch (Exception exception)
            {
                this.log.Warn("No ha sido posible notificar al servidor del fallo en descarga {0}: {1}".F(dataId, errorMessage), exception);
            }
        }

        private void SafelyNotifyServerDownloadSuccess(string connectionToken, string dataId)
        {
            // Same reasoning as the failure report: a network error here is only logged.
            try
            {
                this.facade.NotifyDownloadSuccess(connectionToken, dataId);
            }
            catch (Exception exception)
            {
                this.log.Warn("No ha sido posible notificar al servidor del éxito de la descarga {0}".F(dataId), exception);
            }
        }

        private bool DownloadAndLaunchHubClientUpdate()
        {
            var settings = this.settingsStore.Load();

            var updateUrl = settings.HubClientUpdaterUrl;

            try
            {
                this.log.Info("Comprobando si hay actualizaciones pendientes.");

                // The running application version is sent as the clientVersion query parameter of
                // the configured updater URL.
                var requestUri = updateUrl + "?clientVersion=" + this.environment.ApplicationVersion;
                using var request = new HttpRequestMessage(HttpMethod.Get, requestUri);

                request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/octet-stream"));

                using var response = httpClient.Send(request);
                // Non-success status codes throw HttpRequestException, handled below. A 204 No
                // Content counts as success, so it is checked separately to mean no update.
                response.EnsureSuccessStatusCode();

                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    log.Debug("El cliente ya está actualizado");
                    return false;
                }

                this.log.Info("Descargando actualizacion.");

                // The updater is fully written to disk before it is started.
                string tempUpdaterPath = DownLoadFile(response);

                this.log.InfoFormat("Ejecutando actualizador {0}. Con parametros: {1}", tempUpdaterPath, "--restart-agora-pos --silent");
                // Returning true makes DownloadData abandon the current cycle.
                this.processManager.Run(tempUpdaterPath, "--restart-agora-pos --silent");
                this.telemetry.HubClientUpdate();
                return true;
            }
            catch (HttpRequestException ex)
            {
                this.log.Warn($"No ha sido posible actualizar la aplicación. Http ({ex.StatusCode()}). {ex.Message}", ex);
                return false;
            }
            catch (Exception ex)
            {
                this.log.Warn("No ha sido posible actualizar la aplicación", ex);
                return false;
            }
        }

        private static string DownLoadFile(HttpResponseMessage response)
        {
            var tempPath = Path.GetTempPath();
            // The "N" format gives 32 hex digits with no hyphens, so each download gets its own
            // file. FileMode.CreateNew throws if that path already exists.
            var tempUpdaterPath = Path.Combine(tempPath, "updater-" + Guid.NewGuid().ToString("N") + ".exe");

            // The content stream is read synchronously, in line with the blocking Send above.
            using var stream = response.Content.ReadAsStream();
            using var fileStream = new FileStream(tempUpdaterPath, FileMode.CreateNew, FileAccess.Write, FileShare.None);

            // Copies with a 1 MiB buffer.
            stream.CopyTo(fileStream, 1024 * 1024);

            return tempUpdaterPath;
        }
    }
}
