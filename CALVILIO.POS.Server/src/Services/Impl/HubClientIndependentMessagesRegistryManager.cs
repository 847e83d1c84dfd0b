/*
 * Regularly records data that goes to the hub apart from the main sync: pending audit events,
 * occupancy statistics and completed preparation lines. A single background thread runs the three
 * steps every 60 seconds, or sooner when signalled. Each step has its own unit of work and
 * transaction, so a failing step is rolled back without affecting the others. Start and Stop
 * follow the same single-thread pattern as the other managers, with a 30-second limit on the join.
 */
using System;
using System.Linq;
using System.Threading;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Hub;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    public partial class HubClientIndependentMessagesRegistryManager : IIndependentMessagesRegistryManager
    {
        private readonly AutoResetEvent waitEvent;
        private readonly ILog log;
        private readonly IPreparationDAO preparationDAO;
        private readonly IAuditEventDAO auditEventDAO;
        private readonly IOccupancyQuery ocuppancyQuery;
        private readonly IUploadMessageRegistry registry;
        private readonly IWorkplaceRepository workplaceRepository;
        private bool exit;
        private Thread thread;

        public HubClientIndependentMessagesRegistryManager(
            ILog log,
            IPreparationDAO preparationDAO,
            IAuditEventDAO auditEventDAO,
            IOccupancyQuery ocuppancyQuery,
            IUploadMessageRegistry registry,
            IWorkplaceRepository workplaceRepository)
        {
            this.log = log;
            this.auditEventDAO = auditEventDAO;
            this.registry = registry;
            this.ocuppancyQuery = ocuppancyQuery;
            this.workplaceRepository = workplaceRepository;
            this.preparationDAO = preparationDAO;

            // Only this constructor creates the event and sets the dependencies; the parameterless
            // one leaves every field unset.
            waitEvent = new AutoResetEvent(false);
        }

        public HubClientIndependentMessagesRegistryManager()
        {
        }

        public void Start()
        {
            if (this.thread != null)
            {
                throw new InvalidOperationException("Sólo se puede iniciar una hebra para registra mensajes independientes que se suben a la central");
            }

            this.exit = false;
            this.thread = new Thread(this.Run)
            {
                IsBackground = true,
                Name = "Ágora - Registry Independent Messages"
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

            if (!this.thread.Join(TimeSpan.FromSeconds(30)))
            {
                throw new TimeoutException("No ha sido posible detener la hebra que registra mensajes independientes que se suben a la central");
            }

            this.thread = null;
        }

        private void Run()
        {
            while (!this.exit)
            {
                try
                {
                    // Each step catches its own errors, so this handler only sees failures outside
                    // their try blocks, such as starting the unit of work.
                    this.RegisterPendingAuditEvents();
                    this.RegisterStats();
                    this.RegisterPreparationCompleted();
                }
                catch (Exception exception)
                {
                    this.log.Error("Error inesperado al registrar mensajes independientes", exception);
                }
                finally
                {
                    if (!this.exit)
                    {
                        // When the event wakes the thread, there is an extra one-second pause
                        // before the next pass; after a 60-second timeout the next pass starts at
                        // once.
                        if (this.waitEvent.WaitOne(TimeSpan.FromSeconds(60), true))
                        {
                            Thread.Sleep(TimeSpan.FromSeconds(1));
                        }
                    }
                }
            }
        }

        private void RegisterPendingAuditEvents()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                try
                {
                    // Without a configured workplace nothing is registered, and the transaction is
                    // disposed without a commit.
                    if (workplaceRepository.Get() == null)
                    {
                        log.Warn("Descartando registro de eventos de auditoría porque no existe ningún local configurado");
                        return;
                    }

                    var auditEvents = this.auditEventDAO.GetEventsToUpload();

                    // The registry is called only when there are events, but the transaction is
                    // committed in both cases.
                    if (auditEvents.Any())
                    {
                        this.registry.RegisterAuditEvents(auditEvents);
                    }

                    tx.Commit();
                }
                catch (Exception exception)
                {
                    this.log.ErrorFormat("No ha sido posible registrar los eventos de auditoría: {0}", exception.Message);
                    if (this.log.IsDebugEnabled)
                    {
                        this.log.Debug("ERROR >> No ha sido posible registrar los eventos de auditoría", exception);
                    }

                    tx.Rollback();
                }
            }
        }

        private void RegisterStats()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                try
                {
                    // Occupancy statistics are registered on every pass, with no check beforehand.
                    this.registry.RegisterOccupancyStats();
                    tx.Commit();
                }
                catch (Exception exception)
                {
                    this.log.ErrorFormat("No ha sido posible registrar las estadísticas de ocupación: {0}", exception.Message);
                    tx.Rollback();
                }
            }
        }

        private void RegisterPreparationCompleted()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                try
                {
                    var ticketLineIds = this.preparationDAO.GetUnsentTicketLineIds();

                    if (ticketLineIds.Any())
                    {
                        // Registering the lines and marking them as sent share one transaction, so
                        // if either fails, the rollback leaves them unsent for the next pass.
                        this.registry.RegisterPreparationCompleted(ticketLineIds);
                        this.preparationDAO.MarkTicketLinesAsSent(ticketLineIds);
                    }

                    tx.Commit();
                }
                catch (Exception exception)
                {
                    this.log.ErrorFormat("No ha sido posible registrar las líneas preparadas: {0}", exception.Message);
                    if (this.log.IsDebugEnabled)
                    {
                        this.log.Debug("ERROR >> No ha sido posible registrar las líneas preparadas", exception);
                    }

                    tx.Rollback();
                }
            }
        }
    }
}
