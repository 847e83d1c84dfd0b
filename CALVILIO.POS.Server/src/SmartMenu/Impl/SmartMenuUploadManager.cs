/*
 * Runs a background thread that calls PublishAll on the smart menu service. The first call comes
 * after a 60-second wait, then every 12 hours, or sooner when Awake sets the shared
 * AutoResetEvent. Start and Stop check the EnableSmartMenuModule setting. Start refuses to create
 * a second thread. Stop sets the exit flag, signals the event and waits up to 30 seconds for the
 * thread to end. Each publish runs inside a new or nested unit of work, and failures are only
 * logged, so the loop keeps running.
 */
using System;
using System.Linq;
using log4net;
using System.Threading;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using System.Net.Http;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using CALVILIO.POS.Bus;

namespace CALVILIO.POS.Server.SmartMenu.Impl
{
    public class SmartMenuUploadManager : ISmartMenuUploadManager
    {
        /// <summary>
        /// Wakes Run early. It resets itself after releasing one wait, and a Set that arrives while
        /// no one waits stays signalled. So an Awake during a publish makes the next wait return at
        /// once.
        /// </summary>
        private readonly AutoResetEvent waitEvent;
        private readonly ISmartMenuService smartMenuService;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ILog log;
        /// <summary>
        /// Tells Run to leave its loop; Stop sets it before signalling waitEvent.
        /// </summary>
        private bool exit;
        private Thread thread;

        public SmartMenuUploadManager(ILog log, ISmartMenuService smartMenuService, IObjectPersister<ServerSettings> settingsStore)
        {
            this.log = log;
            this.smartMenuService = smartMenuService;
            this.settingsStore = settingsStore;

            waitEvent = new AutoResetEvent(false);
        }

        public void Start()
        {
            if (!settingsStore.Load().EnableSmartMenuModule)
            {
                return;
            }

            // Checked only after the setting, so with the module disabled a repeated Start simply
            // returns.
            if (thread != null)
            {
                throw new InvalidOperationException("Sólo se puede iniciar una hebra de SmartMenu");
            }

            exit = false;

            thread = new Thread(Run)
            {
                IsBackground = true,
                Name = "Ágora - SmartMenu",
            };

            thread.Start();
        }

        public void Stop()
        {
            if (!settingsStore.Load().EnableSmartMenuModule && thread == null)
            {
                return;
            }

            if (thread == null)
            {
                return;
            }

            exit = true;
            waitEvent.Set();

            // On timeout, thread keeps its value, so a later Start throws and a later Stop waits
            // again.
            if (!thread.Join(TimeSpan.FromSeconds(30)))
            {
                throw new TimeoutException("No ha sido posible detener la hebra de SmartMenu tras 30 segundos");
            }

            thread = null;
        }

        void Run()
        {
            // Dejamos descansar un poco al servidor del POS, para permitir que arranque bien
            waitEvent.WaitOne(TimeSpan.FromSeconds(60), false);

            while (!exit)
            {
                SendAll();

                // Lets a Stop that arrives during SendAll end the thread before entering the
                // 12-hour wait.
                if (exit)
                {
                    return;
                }

                TimeSpan interval = TimeSpan.FromHours(12);

                // Returns on timeout or on a Set from Awake or Stop; the loop condition then
                // checks exit.
                waitEvent.WaitOne(interval, true);
            }
        }

        public void Awake()
        {
            log.Debug("Despertando hebra de envío de cartas digitales a SmartMenu");

            waitEvent.Set();
        }

        void SendAll()
        {
            try
            {
                using (UnitOfWork.Start(UnitOfWorkNestingOptions.CreateNewOrNestUnitOfWork))
                {
                    using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
                    {
                        smartMenuService.PublishAll();
                        // Rollback a la espera de la interconexión
                        transaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the thread survives and tries again on
                // the next wake-up.
                log.Warn("No se pudo realizar la comunicación con SmartMenu", ex);
            }
        }
    }
}
