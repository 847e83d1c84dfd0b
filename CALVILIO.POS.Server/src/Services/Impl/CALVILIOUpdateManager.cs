/*
 * Periodically asks an update server whether a newer build exists and, if it returns one, saves it
 * to the temp folder and runs it. Start schedules a timer that fires 15 seconds later and then
 * every UPDATE_INTERVAL. Each tick runs CheckForUpdates, which reads the update center base URL
 * from the current settings, builds a JSON POST with CreateUpdateRequest and passes the reply to
 * ProcessUpdateResponse. There, a 200 body is treated as the updater executable, 204 means no
 * update, and any other status is logged and dropped. Stop disposes the timer so no further checks
 * are scheduled.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using log4net;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class CALVILIOUpdateManager : IIGTUpdateManager
    {
        /// <summary>
        /// Gap between checks after the first one; the delay before the first check is set
        /// separately in Start.
        /// </summary>
        private static readonly TimeSpan UPDATE_INTERVAL = TimeSpan.FromMinutes(60);
        /// <summary>
        /// Command-line arguments passed to the downloaded updater when ProcessUpdateResponse
        /// launches it.
        /// </summary>
        public const string UPDATER_PARAMS = "--restart-agora-pos --silent";

        private readonly ILog log;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ISystemEnvironment environment;
        private readonly IMachineIdGenerator machineIdGenerator;
        private readonly IProcessManager processManager;
        private readonly ITelemetry telemetry;
        private readonly LicenseContainer licenseContainer;
        /// <summary>
        /// Static, so one HttpClient is shared by every instance of this class.
        /// </summary>
        private static readonly HttpClient httpClient = HttpClientFactory.Create();
        private Timer updateTimer;
        /// <summary>
        /// True for the duration of CheckForUpdates; a tick that finds it set returns without
        /// checking.
        /// </summary>
        private bool checking;

        public CALVILIOUpdateManager(log4net.ILog log, IObjectPersister<ServerSettings> settingsStore, IMachineIdGenerator machineIdGenerator, ISystemEnvironment environment, IProcessManager processManager, ITelemetry telemetry, LicenseContainer licenseContainer)
        {
            this.log = log;
            this.settingsStore = settingsStore;
            this.machineIdGenerator = machineIdGenerator;
            this.environment = environment;
            this.processManager = processManager;
            this.telemetry = telemetry;
            this.licenseContainer = licenseContainer;
        }

        public void Start()
        {
            log.Info("Iniciado CALVILIOUpdateManager...");
            // The callback ignores the timer state argument.
            updateTimer = new Timer(_ => CheckForUpdates(), null, TimeSpan.FromSeconds(15), UPDATE_INTERVAL);
        }

        public void Stop()
        {
            // The null-conditional call makes Stop before Start, or a second Stop, do nothing.
            updateTimer?.Dispose();
            updateTimer = null;
        }

        private void CheckForUpdates()
        {
            if (checking)
            {
                return;
            }

            try
            {
                checking = true;
                // Settings are reloaded on every tick, so a changed update center URL is used at
                // the next check without restarting.
                var settings = settingsStore.Load();
                var url = $"{settings.CALVILIOUpdateCenter}/api/agora/update/find";

                log.DebugFormat("Buscando actualizaciones en {0}...", url);

                // The using declarations dispose request and response at the end of the try block,
                // after ProcessUpdateResponse has read the body.
                using var request = CreateUpdateRequest(url);
                // Send is synchronous and blocks the timer thread until the server answers.
                using var response = httpClient.Send(request);

                ProcessUpdateResponse(response);

            }
            catch (Exception ex)
            {
                // Any failure, whether network, settings, download or launch, only logs a warning,
                // and the next tick tries again. The finally clears checking so a thrown exception
                // does not block later checks.
                log.Warn("No se han podido buscar actualizaciones", ex);
            }
            finally
            {
                checking = false;
            }

        }

        private HttpRequestMessage CreateUpdateRequest(string url)
        {
            // The server receives the machine id, the application version and the serial of every
            // license currently held.
            var payload = new {
                machineId = machineIdGenerator.Generate(),
                appVersion = environment.ApplicationVersion,
                licences = licenseContainer.GetAllLicenses().Select(x => x.Serial).ToArray()
            };
            var jsonPayload = JsonConvert.SerializeObject(payload);

            // Crear la solicitud
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(jsonPayload, Encoding.UTF8, "application/json"),
                Headers =
                {
                    Accept = { new MediaTypeWithQualityHeaderValue("application/json") },
                }
            };
            // TryAddWithoutValidation sends the version string as is instead of throwing when it
            // does not match header syntax.
            requestMessage.Headers.TryAddWithoutValidation("Agora-Version", environment.ApplicationVersion);

            return requestMessage;
        }

        private void ProcessUpdateResponse(HttpResponseMessage response)
        {
            // Only 200 and 204 are accepted. A 204 is tested next, so reaching the download means
            // the status was 200.
            if (!response.StatusCode.IsIn(HttpStatusCode.OK, HttpStatusCode.NoContent))
            {
                log.WarnFormat("Se ha recibido un status code inesperado: {0}", response.StatusCode);
                return;
            }

            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                log.Debug("No se han encontrado actualizaciones.");
                return;
            }

            log.Debug("Descargando actualización...");

            // Fixed file name in the temp folder; File.Create overwrites a file left by an earlier
            // download.
            string updateFile = Path.Combine(Path.GetTempPath(), "updater.exe");
            using (var content = response.Content.ReadAsStream())
            using (var fileStream = File.Create(updateFile))
            {
                // Copies with a 10 MiB buffer (10 * 1024 * 1024 bytes).
                content.CopyTo(fileStream, 10 * 1024 * 1024);
            }

            log.Info("Actualización descargada.");

            // Runs only after the using block has closed both streams, so the file is fully
            // written and no longer held open.
            processManager.Run(updateFile, UPDATER_PARAMS);
            telemetry.CALVILIOUpdate();
        }
    }
}
