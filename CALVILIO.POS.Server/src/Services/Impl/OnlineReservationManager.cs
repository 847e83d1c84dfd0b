/*
 * Runs a background thread that sends pending online reservations through
 * IOnlineReservationService, once every 30 seconds or sooner when woken. There are two kinds of
 * pending reservation, those awaiting a creation notice and those awaiting a close notice. Start
 * creates the thread unless the server settings mark a Hub installation. Stop sets the exit flag,
 * wakes the thread and waits for it to end, while Awake only signals the shared AutoResetEvent so
 * the loop cuts its wait short. Each pass runs two separate units of work, each in its own
 * transaction, and failures are logged instead of rethrown so the loop keeps running.
 */
using System;
using System.Threading;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class OnlineReservationManager : IOnlineReservationManager
    {
        private readonly IOnlineReservationRepository reservationRepository;
        private readonly IOnlineReservationService reservationService;
        private readonly IObjectPersister<ServerSettings> serverSettings;

        /// <summary>
        /// Set from Stop or Awake releases a pending 30-second wait early; if no wait is pending,
        /// the signal stays set and the next wait returns at once.
        /// </summary>
        private readonly AutoResetEvent waitEvent;
        private readonly ILog log;
        /// <summary>
        /// Written on the caller's thread and read by Run only between passes, so a pass already
        /// under way always finishes first.
        /// </summary>
        private bool exit;
        private Thread thread;

        public OnlineReservationManager(IOnlineReservationRepository reservationRepository, ILog log, IOnlineReservationService reservationService, IObjectPersister<ServerSettings> serverSettings)
        {
            this.reservationRepository = reservationRepository;
            this.log = log;
            this.reservationService = reservationService;
            this.serverSettings = serverSettings;
            this.waitEvent = new AutoResetEvent(false);
        }

        public void Start()
        {
            // In Hub mode no thread is created, so thread stays null and a later Stop returns
            // without doing anything.
            if (serverSettings.Load().InstallationType == InstallationType.Hub)
            {
                log.Debug("Deshabilitado OnlineReservationManager en modo Hub.");
                return;
            }

            // A second Start while a thread exists throws instead of running two loops; once Stop
            // clears thread, Start can be called again.
            if (thread != null)
            {
                throw new InvalidOperationException("Sólo se puede iniciar una hebra para sincronizar reservas online");
            }

            exit = false;
            thread = new Thread(Run)
            {
                IsBackground = true,
                Name = "Ágora - Reservas Online"
            };
            thread.Start();
        }

        public void Stop()
        {
            if (thread == null)
            {
                // esta detenido
                return;
            }

            exit = true;
            waitEvent.Set();
            // If the thread has not ended within 10 seconds this throws and leaves thread set, so
            // a later Start still refuses to create another thread.
            if (!thread.Join(TimeSpan.FromSeconds(10)))
            {
                throw new TimeoutException("No ha sido posible detener la hebra de reservas online tras 30 segundos");
            }
            thread = null;
        }

        public void Awake()
        {
            waitEvent.Set();
        }

        private void Run()
        {
            while (!exit)
            {
                UploadCreatedReservations();
                UploadClosedReservations();
                // The wait comes after both uploads, so the first pass runs as soon as the thread
                // starts.
                waitEvent.WaitOne(TimeSpan.FromSeconds(30));
            }

        }

        private void UploadCreatedReservations()
        {
            try
            {
                // An exception from any notification skips Commit, so that pass's transaction is
                // not committed, and the catch only logs the error.
                using (UnitOfWork.Start())
                using (var tx = UnitOfWork.Current.BeginTransaction())
                {
                    foreach (var reservation in reservationRepository.GetPendingToNotifyCreation())
                    {
                        reservationService.NotifyCreation(reservation);
                    }
                    tx.Commit();
                }
            }
            catch (Exception e)
            {
                log.Error("No se han podido sincronizar las reservas online pendientes de creación", e);
            }
        }

        private void UploadClosedReservations()
        {
            try
            {
                // This pass is kept apart from the creation pass, so a failure there does not stop
                // close notices from being tried.
                using (UnitOfWork.Start())
                using (var tx = UnitOfWork.Current.BeginTransaction())
                {
                    foreach (var reservation in reservationRepository.GetPendingToNotifyClose())
                    {
                        reservationService.NotifyClose(reservation);
                    }
                    tx.Commit();
                }
            }
            catch (Exception e)
            {
                log.Error("No se han podido sincronizar las reservas online pendientes de cierre", e);
            }
        }
    }
}
