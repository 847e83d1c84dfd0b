/*
 * Adds workplace id and ticket global id pairs to a discard-ticket notification store whenever a
 * document's ticket is invoiced, cancelled or delivered. Only invoice creation needs the sales
 * order repository, to find the order behind a single-ticket invoice. The other handlers read the
 * workplace and ticket directly from the document the event carries.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.DB.Hub;

namespace CALVILIO.POS.Server.EventListeners
{
    public class WorkplaceNotificationsListener : IDomainEventListener<InvoiceCreatedEvent>
        , IDomainEventListener<SalesOrderCancelledEvent>
        , IDomainEventListener<DeliveryNoteCancelledEvent>
        , IDomainEventListener<SalesOrdersDeliveredEvent>
    {
        private readonly IDiscardTicketNotifications discardedTickets;
        private readonly ISalesOrderRepository salesOrderRepository;

        public WorkplaceNotificationsListener(IDiscardTicketNotifications discardedTickets, ISalesOrderRepository salesOrderRepository)
        {
            this.discardedTickets = discardedTickets;
            this.salesOrderRepository = salesOrderRepository;
        }

        /// <summary>
        /// Check.Require enforces the precondition, so an invoice with any other content type fails
        /// here before anything is added.
        /// </summary>
        public void Notify(InvoiceCreatedEvent args)
        {
            Check.Require(args.Invoice.ContentType.IsIn(InvoiceContentType.SingleTicket, InvoiceContentType.DeliveryNotes),
                "El tipo de contenido de la factura debe ser SingleTicket o DeliveryNotes.");

            if (args.Invoice.ContentType == InvoiceContentType.SingleTicket)
            {
                // Single() throws unless the invoice has exactly one item. That item's TicketId is
                // used to look up a sales order, and a ticket with no sales order adds nothing.
                var salesOrder = salesOrderRepository.GetByTicketId(args.Invoice.Items.Single().TicketId);
                if (salesOrder != null)
                    discardedTickets.Add(salesOrder.Pos.Workplace.Id, salesOrder.Ticket.GlobalId);
            }
            else
            {
                // For DeliveryNotes invoices each item is cast to DeliveryNote, and Cast throws
                // InvalidCastException during the loop if an item is not one. One entry is added
                // per note.
                foreach (var deliveryNote in args.Invoice.Items.Cast<DeliveryNote>())
                {
                    discardedTickets.Add(deliveryNote.Pos.Workplace.Id, deliveryNote.TicketGlobalId);
                }
            }
        }

        public void Notify(SalesOrderCancelledEvent args)
        {
            discardedTickets.Add(args.SalesOrder.Pos.Workplace.Id, args.SalesOrder.Ticket.GlobalId);
        }

        public void Notify(DeliveryNoteCancelledEvent args)
        {
            discardedTickets.Add(
                args.OriginalNote.Pos.Workplace.Id, 
                args.OriginalNote.TicketGlobalId);
        }

        /// <summary>
        /// One entry is added per delivered order, using each order's own POS workplace, so orders
        /// from different workplaces are kept apart.
        /// </summary>
        public void Notify(SalesOrdersDeliveredEvent args)
        {
            args.DeliveredOrders.Each(order => 
                discardedTickets.Add(order.Pos.Workplace.Id, order.Ticket.GlobalId));
        }
    }
}
