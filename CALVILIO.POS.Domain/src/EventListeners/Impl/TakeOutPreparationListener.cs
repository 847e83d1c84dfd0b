/*
 * Forwards kitchen progress on tickets to the take-out preparation service. Prepared and undone
 * lines call MarkOrderAsIfNeededPreparing, while finished cooking and served lines call
 * MarkOrderAsPreparedIfNeeded. Whether an order actually changes state is decided by the service.
 */
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class TakeOutPreparationListener : 
            IDomainEventListener<TicketLinesCookingFinishedEvent>,
            IDomainEventListener<TicketLinesServedEvent>,
            IDomainEventListener<TicketLinesPreparedEvent>,
            IDomainEventListener<TicketLinesUndoneEvent>
    {
        private readonly ITakeOutPreparationService service;

        public TakeOutPreparationListener(ITakeOutPreparationService service)
        {
            this.service = service;
        }

        public void Notify(TicketLinesPreparedEvent args)
        {
            // One event can carry several prepared tickets, and each one is passed to the service
            // separately.
            args.PreparedTickets.Each(x => this.service.MarkOrderAsIfNeededPreparing(x.Ticket));
        }

        public void Notify(TicketLinesCookingFinishedEvent args)
        {
            this.service.MarkOrderAsPreparedIfNeeded(args.Ticket);
        }
        public void Notify(TicketLinesServedEvent args)
        {
            this.service.MarkOrderAsPreparedIfNeeded(args.Ticket);
        }
        public void Notify(TicketLinesUndoneEvent args)
        {
            this.service.MarkOrderAsIfNeededPreparing(args.Ticket);
        }
    }
}
