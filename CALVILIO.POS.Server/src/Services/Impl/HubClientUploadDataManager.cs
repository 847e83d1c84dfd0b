/*
 * Runs a single background thread that drains the upload queue to the hub one message at a time.
 * Run loops until Stop sets exit. On each pass it reloads settings and calls UploadData, which
 * keeps calling UploadNextMessage while more messages are pending. It then waits on waitEvent
 * until Awake or Stop signals it, or until the connect interval runs out. Each message is peeked,
 * sent, dequeued and recorded inside its own unit of work and transaction; a failed message stays
 * at the head of the queue for the next pass.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using log4net;
using System;
using System.Diagnostics;
using System.Threading;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Hub;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class HubClientUploadDataManager : IUploadDataManager
    {
        /// <summary>
        /// Auto-reset, so one Set releases one wait and then clears. Several Awake calls made while
        /// the thread is busy collapse into a single early wake-up.
        /// </summary>
        private readonly AutoResetEvent waitEvent;
        private readonly ILog log;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IUploadDataQueue queue;
        private readonly ICommsFacade commsFacade;
        private readonly IHubClientCommsRepository commsRepository;
        private readonly LicenseContainer licenseContainer;
        private readonly ITelemetry telemetry;
        /// <summary>
        /// Written by Stop and read by the worker thread to leave its loop.
        /// </summary>
        private bool exit;
        private Thread thread;
        /// <summary>
        /// Text of the last error logged in full, used to tell a repeated failure from a new one.
        /// </summary>
        private string lastLoggedException;


        public HubClientUploadDataManager(ILog log, IObjectPersister<ServerSettings> settingsStore,
            IWorkplaceRepository workplaceRepository,
            IUploadDataQueue queue, ICommsFacade commsFacade, IHubClientCommsRepository commsRepository, LicenseContainer licenseContainer, ITelemetry telemetry)
        {
            this.log = log;
            this.settingsStore = settingsStore;
            this.workplaceRepository = workplaceRepository;
            this.queue = queue;
            this.commsFacade = commsFacade;
            this.commsRepository = commsRepository;
            this.licenseContainer = licenseContainer;
            this.telemetry = telemetry;
            this.waitEvent = new AutoResetEvent(initialState: false);
        }

        public void Start()
        {
            if (thread != null)
            {
                // thread is cleared only by a Stop whose join succeeded, so Start can follow only
                // such a Stop.
                throw new InvalidOperationException("Sólo se puede iniciar una hebra para la subida de datos de la central");
            }
            exit = false;
            // A background thread, so it does not keep the process alive on shutdown.
            thread = new Thread(Run)
            {
                IsBackground = true,
                Name = "Ágora - Upload Workplace Data"
            };
            thread.Start();
        }

        public void Awake()
        {
            log.Debug("Despertando hebra de subida de datos a la central");
            waitEvent.Set();
        }

        public void Stop()
        {
            if (thread == null)
            {
                return;
            }
            // exit is set before the signal so the woken thread sees it and leaves the loop.
            exit = true;
            waitEvent.Set();
            // If the thread is still uploading after 30 seconds, this throws and leaves thread
            // set, so Start keeps refusing and Stop can be called again.
            if (!thread.Join(TimeSpan.FromSeconds(30.0)))
            {
                throw new TimeoutException("No ha sido posible detener la hebra de subida de datos a la central tras 30 segundos");
            }
            thread = null;
        }

        private void Run()
        {
            // Declared outside the loop so that when Load throws, the wait in finally still uses
            // the interval from the last successful load, or 2 seconds if none has succeeded.
            ServerSettings serverSettings = null;
            while (!exit)
            {
                try
                {
                    serverSettings = settingsStore.Load();
                    UploadData(serverSettings.HubConnectionToken);
                }
                catch (Exception exception)
                {
                    log.Error("Error inesperado al enviar datos a la central", exception);
                }
                finally
                {
                    // WaitOne returns true when signalled and false on timeout. After an early
                    // wake the thread sleeps 2 more seconds. For example, with a 60-second
                    // interval and Awake at 10 seconds, the next pass starts at about 12 seconds.
                    // A Stop that wakes the wait also pays these 2 seconds before the loop ends.
                    if (!exit && waitEvent.WaitOne(serverSettings != null ? TimeSpan.FromSeconds(serverSettings.HubConnectIntervalInSeconds) : TimeSpan.FromSeconds(2.0), exitContext: true))
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(2.0));
                    }
                }
            }
        }

        private void UploadData(string connectionToken)
        {
            bool sendingData;
            do
            {
                // Ends when a call returns false: no workplace, an empty queue, a failed send, or
                // no message left after a success.
                sendingData = UploadNextMessage(connectionToken);
            }
            while (sendingData);
        }

        private bool UploadNextMessage(string connectionToken)
        {
            // One unit of work and transaction per message, so the dequeue and the comms record
            // are committed together.
            using var uow = UnitOfWork.Start();

            using var tx = UnitOfWork.Current.BeginTransaction();
            var workplace = workplaceRepository.Get();
            if (workplace == null)
            {
                log.Warn("Descartando subida de datos porque no existe ningún local configurado");
                // Returns before Commit, so the transaction is disposed uncommitted.
                return false;
            }

            var next = queue.Peek();
            if (next == Maybe<UploadMessageDTO>.Empty)
            {
                log.Debug("No hay datos pendientes de enviar");
                return false;
            }

            // The workplace's comms record, updated with the result of this send.
            var comms = commsRepository.GetByWorkplace(workplace);
            bool keepSending = false;
            next.Apply(msg =>
            {
                try
                {
                    log.DebugFormat("Enviando {0}/{1}", msg.Type, msg.Id);
                    // A Lite license throws inside the try, so it takes the normal failure path:
                    // logged, recorded as a failure, and the message stays queued.
                    if (licenseContainer.LicenseType == Common.Licensing.LicenseType.Lite)
                    {
                        throw new LicenseException(
                            Localize.Text(Res.Msg.MSG_CANNOT_COMMUNICATE_HUB_CLIENT_IN_LITE),
                            Common.Exceptions.LicenseErrorType.AbortOperation);
                    }

                    var w = Stopwatch.StartNew();
                    commsFacade.UploadData(connectionToken, licenseContainer.GetWorkplaceLicenseType(), msg);
                    // Dequeued only after UploadData returned without throwing.
                    queue.Dequeue(msg.Id);
                    comms.UploadSuccess();
                    telemetry.HubClientMessage(msg, w.ElapsedMilliseconds);
                    // True only after a success with another message waiting, so a failure stops
                    // the drain until the next wake-up.
                    keepSending = queue.Peek().HasValue;
                }
                catch (Exception e)
                {
                    // Under Mono an exception thrown through the logging proxy of the hub proxy's generic
                    // Process<T> has no text (its ToString throws): it is logged by type and message.
                    var error = e.GetType() + ": " + e.Message;
                    // The type-qualified error is logged when it differs from the previous one or
                    // debug logging is on. A repeat of the same error is logged with the message
                    // text only.
                    if (lastLoggedException != error || log.IsDebugEnabled)
                    {
                        lastLoggedException = error;
                        log.Error("No ha sido posible enviar el mensaje {0}/{1} a la central: {2}".F(msg.Type, msg.Id, error));
                    }
                    else
                    {
                        log.ErrorFormat("No ha sido posible enviar el mensaje {0}/{1} a la central: {2}", msg.Type, msg.Id, e.Message);
                    }
                    comms.UploadFailure(e.Message);
                    telemetry.HubClientMessageError(msg, e);
                }
            });
            // Commits in both the success and the failure case, so a recorded upload failure is
            // persisted as well.
            tx.Commit();
            return keepSending;
        }
    }
}
