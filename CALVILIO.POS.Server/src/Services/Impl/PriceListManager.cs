/*
 * Reapplies the saved price-list schedule to every sale center once a minute, except on a Hub
 * installation. The constructor builds a one-shot timer whose callback disarms it, applies the
 * schedule and re-arms it through Start, so runs never overlap. Start applies the schedule at once
 * on its first call, then arms the timer for the next whole minute. Each run loads the scheduler
 * and sale centers in one transaction and logs every sale center whose price list changed.
 * Consecutive failures are counted, and past the limit the server state is set to stopped and the
 * exception is rethrown.
 */
using System;
using System.Linq;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using log4net;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class PriceListManager : IPriceListManager
    {
        private readonly ILog log;
        private readonly IPriceListSchedulerDAO dao;
        private readonly ISaleCenterRepository repository;
        private readonly IObjectPersister<ServerSettings> serverSettings;
        private readonly System.Threading.Timer timer;
        private readonly IServerState serverState;

        /// <summary>
        /// Failures tolerated in a row; the eleventh consecutive failure stops the server.
        /// </summary>
        private const int MAX_FAILURES = 10;
        /// <summary>
        /// Lets only the first Start apply the schedule at once; Starts made from the timer
        /// callback only re-arm the timer.
        /// </summary>
        private bool isFirstStart = true;
        private int failureCount = 0;

        public PriceListManager(IPriceListSchedulerDAO dao, ISaleCenterRepository repository, ILog log, IObjectPersister<ServerSettings> serverSettings, IServerState serverState)
        {
            this.dao = dao;
            this.repository = repository;
            this.log = log;
            this.serverSettings = serverSettings;
            this.serverState = serverState;
            // The callback disarms the timer first so a long run cannot trigger a second run. If
            // ApplyPriceListSchedule rethrows, Start is not reached and the timer stays disarmed.
            timer = new System.Threading.Timer(x =>
                {
                    Stop();
                    ApplyPriceListSchedule();
                    Start();
                });
        }

        public void Start()
        {
            // On a Hub the timer is never armed, so no schedule runs at all.
            if (serverSettings.Load().InstallationType == InstallationType.Hub)
            {
                log.Debug("Deshabilitado PriceListManager en modo Hub.");
                return;
            }

            if (isFirstStart)
            {
                isFirstStart = !isFirstStart;
                ApplyPriceListSchedule();
            }

            // Waits until the next whole minute: at 10:15:45 this is 60 - 45 = 15 seconds; at
            // second 0 it waits a full 60.
            int nextExecutionTimeInSeconds = 60 - SystemTime.Now().Second;
            // Timeout.Infinite as the period makes the timer fire once; the callback re-arms it
            // through Start.
            timer.Change(nextExecutionTimeInSeconds * 1000, Timeout.Infinite);
        }

        public void Stop()
        {
            timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void ApplyPriceListSchedule()
        {
            try
            {
                log.Debug("Actualizando tarifas");
                using (UnitOfWork.Start())
                using (ITransaction tx = UnitOfWork.CurrentSession.BeginTransaction())
                {
                    PriceListScheduler scheduler = dao.Load();
                    var saleCenters = repository.FindAll().ToArray();
                    // Takes a snapshot of each center's price list name before Apply changes the
                    // entities, so the change can be logged afterwards.
                    var oldStates = saleCenters.Select(x => new { SaleCenter = x.Name, PriceList = x.PriceList.Name }).ToArray();
                    scheduler.Apply(saleCenters);
                    var newStates = saleCenters.Select(x => new { SaleCenter = x.Name, PriceList = x.PriceList.Name }).ToArray();
                    foreach (var newState in newStates)
                    {
                        // Old and new states are matched by sale center name; First takes the
                        // first center with that name.
                        var prevState = oldStates.First(x => x.SaleCenter == newState.SaleCenter);
                        if (newState.PriceList != prevState.PriceList)
                        {
                            log.InfoFormat("Cambiada tarifa para el centro de venta {0}. Tarifa anterior: {1}. Nueva Tarifa: {2}", newState.SaleCenter, prevState.PriceList, newState.PriceList);
                        }
                    }
                    tx.Commit();
                }
                // Any successful run resets the counter, so only uninterrupted failures count
                // towards the limit.
                failureCount = 0;
                log.Debug("Tarifas actualizadas");
            }
            catch (Exception ex)
            {
                // Pre-increment: with a limit of 10, failures 1 to 10 are only logged, and the
                // 11th marks the server stopped and rethrows.
                if (++failureCount > MAX_FAILURES)
                {
                    string errorMessage = "El servidor se detendrá por motivos de seguridad porque no se ha podido aplicar la programación de tarifas después de {0} intentos.".F(failureCount);
                    serverState.SetMessage(errorMessage);
                    serverState.Stopped();
                    log.Fatal(errorMessage, ex);
                    throw;
                }
                log.Error("No se ha podido aplicar la planificación de tarifas. Número de Fallos: {0}".F(failureCount), ex);
            }
        }
    }
}
