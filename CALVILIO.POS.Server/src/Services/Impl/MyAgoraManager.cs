/*
 * Runs a background thread that pushes statistics and pending message batches to the My Ágora web
 * service. Start creates the single worker thread. Awake signals the shared AutoResetEvent to cut
 * a wait short. Stop raises the exit flag, signals the event and joins the thread. In each cycle,
 * SendStats opens a unit of work, a transaction and a web service proxy, sends stats and then
 * messages through TryPublish, and commits. Failures inside a cycle are logged rather than thrown,
 * so the loop keeps running.
 */
using System;
using System.Diagnostics;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Crypto;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class MyAgoraManager : IMyAgoraManager
    {
        /// <summary>
        /// Shared by Awake, Stop and Run: a Set wakes the worker from its current wait, and several
        /// Sets made before a wait collapse into one wake-up.
        /// </summary>
        readonly AutoResetEvent waitEvent;
        readonly IStatsDAO statsDao;
        readonly IMessageNotificationDAO messagesDAO;
        readonly IObjectPersister<ServerSettings> serverSettingsProvider;
        readonly IAgoraCryptoServiceProvider cryptoProvider;
        readonly IObjectPersister<ResellerSettings> resellerSettingsProvider;
        readonly ICompanyRepository companyRepository;
        readonly LicenseContainer licenseContainer;
        readonly ITelemetry telemetry;
        readonly IWorkplaceRepository workplaceRepository;
        readonly ILog log;
        /// <summary>
        /// Read by the worker between cycles; Stop sets it before signalling, so the woken thread
        /// sees it and leaves the loop.
        /// </summary>
        bool exit;
        /// <summary>
        /// Non-null while a worker exists: Start refuses a second thread, and Stop clears it only
        /// after a successful join.
        /// </summary>
        Thread thread;

        public MyAgoraManager(ILog log,
            IStatsDAO statsDao,
            IMessageNotificationDAO messagesDAO,
            IObjectPersister<ServerSettings> serverSettingsProvider,
            IAgoraCryptoServiceProvider cryptoProvider,
            IObjectPersister<ResellerSettings> resellerSettingsProvider,
            ICompanyRepository companyRepository,
            LicenseContainer licenseContainer,
            ITelemetry telemetry,
            IWorkplaceRepository workplaceRepository)
        {
            this.log = log;
            this.companyRepository = companyRepository;
            this.licenseContainer = licenseContainer;
            this.telemetry = telemetry;
            this.workplaceRepository = workplaceRepository;
            this.resellerSettingsProvider = resellerSettingsProvider;
            this.cryptoProvider = cryptoProvider;
            this.serverSettingsProvider = serverSettingsProvider;
            this.messagesDAO = messagesDAO;
            this.statsDao = statsDao;
            waitEvent = new AutoResetEvent(false);
        }

        public void Start()
        {
            // Start must be paired with a completed Stop before it can run again.
            if (thread != null)
            {
                throw new InvalidOperationException("Sólo se puede iniciar una hebra para enviar las estadísitcas a My Ágora");
            }
            exit = false;

            thread = new Thread(Run)
                         {
                             IsBackground = true,
                             Name = "Ágora - My Ágora"
                         };
            thread.Start();
        }

        /// <summary>
        /// Brings a cycle forward: a waiting worker wakes and sends at once, and a worker busy
        /// sending finds the signal pending and skips its next wait.
        /// </summary>
        public void Awake()
        {
            log.Debug("Despertando hebra de envío de estadísticas a My Ágora");
            waitEvent.Set();
        }

        public void Stop()
        {
            // Stop is a no-op if the manager was never started.
            if (thread == null)
            {
                return;
            }
            exit = true;
            waitEvent.Set();

            // If a send is still running after 30 seconds this throws and thread stays set, so a
            // later Start keeps refusing.
            if (!thread.Join(TimeSpan.FromSeconds(30)))
            {
                throw new TimeoutException("No ha sido posible detener la hebra de estadísticas de My Agora tras 30 segundos");
            }
            thread = null;
        }

        /// <summary>
        /// The first send happens after 60 seconds or an earlier signal; after that it runs every
        /// 10 minutes, or sooner when Awake is called.
        /// </summary>
        void Run()
        {
            waitEvent.WaitOne(TimeSpan.FromSeconds(60), false);
            while (!exit)
            {
                SendStats();
                // Returns straight after a send that overlapped a Stop, instead of consuming the
                // pending signal in another wait.
                if (exit)
                {
                    return;
                }

                var waitTimeout = TimeSpan.FromMinutes(10);
                waitEvent.WaitOne(waitTimeout, true);
            }
        }

        /// <summary>
        /// Stats and messages share one transaction, committed only if both return without
        /// throwing; an exception skips the commit, including the message batch delete, and is
        /// logged.
        /// </summary>
        void SendStats()
        {
            try
            {
                var serverSettings = serverSettingsProvider.Load();

                using (UnitOfWork.Start())
                using (var tx = UnitOfWork.Current.BeginTransaction())
                using (var proxy = new MyAgoraWebServiceProxy(serverSettings.MyAgoraServiceUrl))
                {
                    var resellerSettings = resellerSettingsProvider.Load();
                    var company = companyRepository.Get();

                    SendStats(company, resellerSettings, proxy);

                    SendMessages(company, resellerSettings, proxy);

                    tx.Commit();
                }
            }
            catch (InvalidOperationException ex)
            {
                HandleInvalidOperationException(ex);
            }
            catch (Exception ex)
            {
                log.Warn("No se pudo establecer la conexión con My Ágora", ex);
            }
        }

        /// <summary>
        /// With debug logging on, this logs the full exception; otherwise it writes one short line,
        /// recognising an HTTP 500 page by its heading text inside the exception message.
        /// </summary>
        void HandleInvalidOperationException(InvalidOperationException ex)
        {
            if (log.IsDebugEnabled)
            {
                log.Warn("No se pudo establecer la conexión con My Ágora, " +
                    "no se ha podido interpretar correctmente la respuesta del servidor. " +
                    "Posible error 500 en el servidor.", ex);
            }
            else
            {
                if (ex.Message.Contains("<h1>500 - InternalServerError</h1>"))
                {
                    log.WarnFormat("No se pudo establecer la conexión con My Ágora, " +
                                   "no se ha podido interpretar correctamente la respuesta del servidor. " +
                                   "Error 500 en el servidor");
                }
                else
                {
                    log.WarnFormat("No se pudo establecer la conexión con My Ágora, " +
                    "no se ha podido interpretar correctamente la respuesta del servidor: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Obsolete messages are discarded before the batch is read. The batch is deleted only when
        /// TryPublish reports success, which also happens when My Ágora is disabled, so in that
        /// case the batch is removed without being sent.
        /// </summary>
        void SendMessages(Company company, ResellerSettings resellerSettings, MyAgoraWebServiceProxy proxy)
        {
            messagesDAO.DiscardObseleteMessages();
            var batch = messagesDAO.GetNextMessageBatch();
            if (batch.Messages.Length == 0)
            {
                return;
            }

            if (TryPublish(company, resellerSettings, batch, proxy.PublishMessageBatch))
            {
                messagesDAO.Delete(batch);
            }
        }

        /// <summary>
        /// Stats are read fresh each cycle and nothing is deleted afterwards, so the result of
        /// TryPublish is not used here.
        /// </summary>
        void SendStats(Company company, ResellerSettings resellerSettings, MyAgoraWebServiceProxy proxy)
        {
            var stats = statsDao.GetStats();
            TryPublish(company, resellerSettings, stats, proxy.PublishStatus);
        }

        /// <summary>
        /// The same message object is stamped with each account's credentials just before it is
        /// encrypted, so every payload carries only the credentials of its own account.
        /// </summary>
        bool TryPublish<T>(Company company, ResellerSettings resellerSettings, T message, Action<string> sendAction)
            where T : IMessageWithCredentials
        {
            var myagoraConfiguration = this.workplaceRepository.Get().MyAgoraConfiguration;
            if (!myagoraConfiguration.Enabled)
            {
                return true;
            }

            var isCompleted = true;
            myagoraConfiguration.MyAgoraAccounts.Each(user =>
            {
                // Timing starts before credentials are built and the message is encrypted, so the
                // telemetry duration covers that work as well as the upload.
                Stopwatch stopWatch = Stopwatch.StartNew();

                var businessName = String.IsNullOrEmpty(company.BusinessName)
                                       ? company.FiscalName
                                       : company.BusinessName;
                var maxExpirationDate = licenseContainer.GetMaxExpirationDate("MyAgora");
                var credentials = new MessageCredentials(user.Email, user.Password, businessName, resellerSettings.ResellerCode, licenseContainer.InstallationDate, maxExpirationDate);
                message.SetCredentials(credentials);
                var encryptedMessageBase64 = cryptoProvider.EncryptAndCompressXmlToBase64(message);

                try
                {
                    sendAction(encryptedMessageBase64);
                    telemetry.MyAgoraUpload(encryptedMessageBase64.Length, stopWatch.ElapsedMilliseconds);
                }
                catch (InvalidOperationException ex)
                {
                    // A failure for one account does not stop the remaining accounts; it only
                    // makes the overall result false.
                    isCompleted = false;
                    HandleInvalidOperationException(ex);
                }
                catch (Exception ex)
                {
                    isCompleted = false;
                    log.Warn("No se pudo establecer la conexión con My Ágora", ex);
                }
            });

            return isCompleted;
        }
    }
}
