/*
 * Sends scheduled sales orders to preparation from a timer that fires one second after Start and
 * then every minute. Each tick reads the workplace's scheduled-preparation setting in its own unit
 * of work. If the setting is enabled, the tick keeps asking the repository for the next scheduled
 * order for that preparation time and prepares it. Each order gets a separate unit of work and
 * transaction, so a failing order rolls back only its own changes and ends that tick's loop. While
 * an order is prepared, a domain event handler audits the prepared lines with a sender built from
 * the local machine's environment.
 */
using System;
using System.Threading;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Server.Handlers.Sales.Tickets;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl;

public class SalesOrderAutoPrepareManager : ISalesOrderAutoPrepareManager
{
    private readonly Timer timer;
    private readonly ISalesOrderRepository salesOrderRepository;
    private readonly IWorkplaceRepository workplaceRepository;
    private readonly ISystemEnvironment environment;
    private readonly IMachineIdGenerator machineIdGenerator;
    private readonly IAuditEventDAO auditory;
    private readonly ILog log;

    public SalesOrderAutoPrepareManager(ISalesOrderRepository salesOrderRepository, ILog log,
        IWorkplaceRepository workplaceRepository,
        IMachineIdGenerator machineIdGenerator, ISystemEnvironment environment, IAuditEventDAO auditory)
    {
        this.salesOrderRepository = salesOrderRepository;
        this.log = log;
        this.workplaceRepository = workplaceRepository;
        this.machineIdGenerator = machineIdGenerator;
        this.environment = environment;
        this.auditory = auditory;

        // This constructor leaves the timer with infinite due time and period, so nothing fires
        // until Start calls Change; the callback ignores its state argument.
        this.timer = new Timer(x => this.SendSalesOrderToPrepareIfNeeded());
    }

    public void Start()
    {
        this.timer.Change(TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(1));
    }

    public void Stop()
    {
        // Passing -1 (Timeout.Infinite) for both values disables further ticks; a callback already
        // running still finishes.
        this.timer.Change(-1, -1);
    }

    private Maybe<TimeSpan> GetSchedulePreparationTime()
    {
        using (UnitOfWork.Start())
        using (var transaction = UnitOfWork.Current.BeginTransaction())
        {
            var workplace = this.workplaceRepository.Get();
            // When scheduling is disabled it returns before Commit, so the transaction is disposed
            // uncommitted.
            if (!workplace.EnableSchedulePreparation)
            {
                return Maybe<TimeSpan>.Empty;
            }

            transaction.Commit();
            return workplace.SchedulePreparationTime.Value;
        }
    }

    private void SendSalesOrderToPrepareIfNeeded()
    {
        try
        {
            // Apply runs the body only when a preparation time came back; any exception is logged
            // and swallowed so the timer keeps ticking.
            this.GetSchedulePreparationTime().Apply(time =>
            {
                this.log.Debug("Comprobando pedidos planificados para enviar a cocina...");

                while (SendNextSalesOrderToPrepare(time)) ;

                this.log.Debug("Finalizado envío de pedidos planificados");
            });
        }
        catch (Exception e)
        {
            this.log.Error("No se ha podido enviar los pedidos planificados.", e);
        }
    }

    private bool SendNextSalesOrderToPrepare(TimeSpan schedulePreparationTime)
    {
        using (UnitOfWork.Start())
        using (var transaction = UnitOfWork.Current.BeginTransaction())
        {
            var order = this.salesOrderRepository.FindNextScheduled(schedulePreparationTime);

            // No order found for the preparation time means there is nothing left to send this
            // tick.
            if (order == null)
            {
                return false;
            }

            try
            {
                // Disposing the registration after this block limits the audit handler to events
                // raised while this order is being prepared.
                using (DomainEvents.Register<TicketLinesPreparedEvent>(this.AuditPreparation))
                {
                    this.log.DebugFormat("Enviando pedido {0} a cocina", order);
                    Ticket.Prepare(order.Pos, order.User, new[] {order.Ticket});
                    // The scheduled mark is cleared in the same transaction as the preparation, so
                    // both are committed together or not at all.
                    order.RemoveScheduledPreparation();
                }

                transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                // The transaction is not committed here, so disposing it drops the partial
                // preparation; returning false stops the loop until the next tick.
                this.log.Warn("No se ha podido preparar el pedido {0}. Se reintentará en un minuto.".F(order), e);
                return false;
            }
        }
    }

    private void AuditPreparation(TicketLinesPreparedEvent @event)
    {
        // The user and POS come from the event, while the application, machine and version come
        // from this server; the language is always the default.
        SenderDTO sender = new SenderDTO
        {
            UserId = @event.User.Id,
            UserName = @event.User.Name,
            PosId = @event.Pos.Id,
            PosName = @event.Pos.Name,
            ApplicationName = this.environment.ApplicationName,
            MachineId = this.machineIdGenerator.Generate(),
            MachineName = this.environment.MachineName,
            ApplicationVersion = this.environment.ApplicationVersion,
            LanguageCode = Language.DEFAULT.Code
        };

        PrepareTicketHandler.AuditTicketsPrepared(this.auditory, @event, sender);
    }
}
