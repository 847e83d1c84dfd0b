/*
 * Drains a persistent GStock upload queue on a background thread, sending each queued business-day
 * export for a workplace to the GStock API. Start creates one thread that runs a batch, then waits
 * up to 60 seconds or until Awake signals it; Stop sets the exit flag, wakes the thread and waits
 * for it to end. Each batch creates a fresh UploadState, so the access token is fetched at most
 * once per batch and shared by its messages. Every message gets its own unit of work and
 * transaction: peek, check workplace, licence and token, build the XML if needed, upload, then
 * delete it from the queue.
 */
using System;
using System.Linq;
using System.Threading;
using Castle.Facilities.TypedFactory;
using CALVILIO.POS.Bus.GStock.DTOs;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.GStock;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.POS.Server.IntegrationServices.Impl;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class GStockUploadManager : IGStockUploadManager
    {
        private readonly IGStockAPI api;
        private readonly IGStockUploadQueue queue;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly XmlIntegrationService service;
        /// <summary>
        /// Awake and Stop set this to cut short the 60-second wait between batches; because it
        /// auto-resets, one Set releases one wait.
        /// </summary>
        private readonly AutoResetEvent waitEvent;
        private readonly ILog log;
        private readonly ILicenseManager licenseManager;
        /// <summary>
        /// Run checks this only at the top of each loop, so a batch already running finishes before
        /// the thread exits.
        /// </summary>
        private bool exit;
        /// <summary>
        /// Holds a value while a worker exists; Start refuses to create a second thread, and Stop
        /// clears it only after a successful join.
        /// </summary>
        private Thread thread;

        public GStockUploadManager(IGStockAPI api, IGStockUploadQueue queue, XmlIntegrationService service, ILog log, IWorkplaceRepository workplaceRepository, ILicenseManager licenseManager)
        {
            this.api = api;
            this.queue = queue;
            this.log = log;
            this.workplaceRepository = workplaceRepository;
            this.licenseManager = licenseManager;

            this.service = service;

            this.waitEvent = new AutoResetEvent(false);
        }

        public void Start()
        {
            if (this.thread != null)
            {
                throw new InvalidOperationException("Sólo se puede iniciar una hebra para enviar datos a GStock");
            }

            this.exit = false;

            this.thread = new Thread(this.Run)
            {
                IsBackground = true,
                Name = "Ágora - GStock"
            };

            this.thread.Start();
        }

        public void Stop()
        {
            if (this.thread == null)
            {
                return;
            }

            this.exit = true;
            this.waitEvent.Set();

            // If the thread does not end within 30 seconds, the field keeps its value and a
            // TimeoutException is thrown, so a later Start would still refuse to run.
            if (!this.thread.Join(TimeSpan.FromSeconds(30)))
            {
                throw new TimeoutException("No ha sido posible detener la hebra de enviar datos a GStock tras 30 segundos");
            }

            this.thread = null;
        }

        public void Awake()
        {
            this.waitEvent.Set();
        }

        private void Run()
        {
            while (!this.exit)
            {
                this.UploadMessages();
                this.waitEvent.WaitOne(TimeSpan.FromSeconds(60));
            }
        }

        private void UploadMessages()
        {

            // Every batch, including one triggered by Awake, starts only after a one-second pause.
            Thread.Sleep(TimeSpan.FromSeconds(1));

            var state = new UploadState();

            // Keeps going while the last message was sent or discarded and another one is queued;
            // any failure or an empty queue ends the batch, and the thread goes back to waiting.
            do
            {
                UploadMessage(state);

            } while (state.ContinueUploading);

        }

        private void UploadMessage(UploadState state)
        {
            try
            {
                // Cleared first so that every early return below, and every exception, stops the
                // batch unless a success path sets it again.
                state.ContinueUploading = false;

                using (UnitOfWork.Start())
                using (var tx = UnitOfWork.CurrentSession.BeginTransaction())
                {
                    // Peek leaves the message in the queue; it is removed only after a successful
                    // upload or a discard, so a failed one is tried again in a later batch.
                    var message = queue.Peek();

                    if (message == Maybe<GStockMessageDTO>.Empty)
                        return;

                    message.Apply(msg =>
                    {
                        log.DebugFormat("Enviando a G-Stock mensaje: Workplace/{0} - {1:dd/MM/yyyy}", msg.WorkplaceId, msg.BusinessDay);

                        var workplace = workplaceRepository.FindById(msg.WorkplaceId);

                        // Messages for workplaces with GStock turned off are deleted without being
                        // sent, and the batch moves on to the next queued message.
                        if (!workplace.EnableGStock)
                        {
                            log.WarnFormat("Descartando envío de mensaje a GStock porque el local {0} no tiene habilitada la conexión con GStock", workplace.Name);
                            queue.Delete(msg);
                            state.ContinueUploading = queue.Peek().HasValue;
                            return;
                        }

                        // Without a licence the message keeps its LastError and stays queued; the
                        // batch stops because ContinueUploading is still false.
                        if (!HasEnoughLicenses(state, msg))
                        {
                            return;
                        }

                        if (!CanSetAccessToken(state, msg))
                            return;

                        // The XML export is built only the first time; once XmlCachedData is set,
                        // retries reuse the same content.
                        LoadDataIntoMessage(msg);

                        if (!TrySendMessage(state, msg, workplace))
                            return;

                        queue.Delete(msg);

                        state.ContinueUploading = queue.Peek().HasValue;
                    });

                    // The returns inside the lambda only leave the lambda, so this commit runs
                    // after every check; only an empty queue or an exception skips it.
                    tx.Commit();
                }
            }
            catch (Exception exception)
            {
                // Any exception, including one from the repository or the queue, is logged and
                // ends the batch until the next wake-up or the 60-second timeout.
                log.Error("No ha sido posible procesar mensaje a G-Stock", exception);
                state.ContinueUploading = false;
            }
        }

        private bool HasEnoughLicenses(UploadState state, GStockMessageDTO msg)
        {
            var workplaceId = msg.WorkplaceId.ToString();
            // The licence is requested per workplace, with the id as a string; for example,
            // workplace 7 requests ("GStock", "7").
            if (!licenseManager.RequestLicense("GStock", workplaceId))
            {
                log.Error($"No hay licencias disponibles para conectar el local con Id {workplaceId} a GStock");
                msg.LastError = Localize.Text(Res.Msg.MSG_CANNOT_CONNECT_TO_GSTOCK_BECAUSE_THERE_ARE_NOT_ENOUGH_LICENSES);
                return false;
            }
            
            return true;
        }

        private bool CanSetAccessToken(UploadState state, GStockMessageDTO msg)
        {
            // A token already obtained in this batch is reused, so only the first message of a
            // batch calls GetAccessToken.
            if (!string.IsNullOrEmpty(state.AccessToken))
            {
                return true;
            }

            try
            {
                state.AccessToken = api.GetAccessToken();
            }
            catch (Exception exception)
            {
                log.Error("No se ha podido obtener el AccessToken para conectar con G-Stock", exception);
                msg.LastError = exception.Message;
            }

            // Success is judged by the token itself, so a call that returns null or empty without
            // throwing also fails this check.
            return !string.IsNullOrEmpty(state.AccessToken);
        }

        private bool TrySendMessage(UploadState state, GStockMessageDTO msg, Workplace workplace)
        {
            try
            {
                // Sends the cached XML to the workplace's GStock reference using the token for
                // this batch.
                api.UploadFile(state.AccessToken, workplace.GStockReference, msg.XmlCachedData);
                msg.LastError = string.Empty;
            }
            catch (Exception exception)
            {
                log.Error("No ha sido posible enviar mensaje a G-Stock", exception);
                msg.LastError = exception.Message;
            }

            // LastError is cleared only when UploadFile returns without throwing, so an empty
            // value marks a successful send.
            return string.IsNullOrEmpty(msg.LastError);
        }

        private void LoadDataIntoMessage(GStockMessageDTO msg)
        {
            if (string.IsNullOrEmpty(msg.XmlCachedData))
            {
                // Exports the data for this one workplace and business day, with Types left null
                // and already processed records included.
                msg.XmlCachedData = service.ExportAllToString(
                    new ExportDataParamsDTO
                    {
                        BusinessDay          = msg.BusinessDay,
                        Types                = null,
                        WorkplaceIds         = msg.WorkplaceId.AsArray(),
                        IncludeProcessed     = true
                    },
                    false);
            }
        }

        /// <summary>
        /// State for one batch: the access token, and whether the loop in UploadMessages should
        /// pick up another message.
        /// </summary>
        private class UploadState 
        {
            public string AccessToken;
            public bool ContinueUploading;
        }
    }
}
