/*
 * Keeps the delivery status of a ticket's non-standard sales order in step with its lines. A
 * ticket counts as done when every line is cancelled or served. Two methods apply opposite
 * outcomes of that test: one marks the order delivered when the ticket is done, the other marks it
 * preparing when it is not. Tickets with no order, or with a standard order, are left alone.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class TakeOutPreparationService : ITakeOutPreparationService
    {
        private readonly ISalesOrderRepository repository;

        public TakeOutPreparationService(ISalesOrderRepository repository)
        {
            this.repository = repository;
        }

        public void MarkOrderAsPreparedIfNeeded(Ticket ticket)
        {
            GetOrder(ticket).Apply(order =>
            {
                // A ticket with no lines passes this test, because All is true on an empty list,
                // so its order becomes Delivered.
                if (ticket.Lines.All(x => x.IsCancelled || x.Status == TicketLineStatus.Served))
                {
                    order.SetStatus(DeliveryStatus.Delivered);
                }
            });
        }

        public void MarkOrderAsIfNeededPreparing(Ticket ticket)
        {
            GetOrder(ticket).Apply(order =>
            {
                // Reverses the test above, so the order is set to Preparing only while at least
                // one line is neither cancelled nor served.
                if (!ticket.Lines.All(x => x.IsCancelled || x.Status == TicketLineStatus.Served))
                {
                    order.SetStatus(DeliveryStatus.Preparing);
                }
            });
        }

        private Maybe<SalesOrder> GetOrder(Ticket ticket)
        {
            var order = repository.GetByTicketId(ticket.Id);
            // Returns the empty Maybe for standard orders as well as missing ones, so neither
            // method changes them.
            if (order == null || order.Type == SalesOrderType.Standard)
            {
                return Maybe<SalesOrder>.Empty;
            }
            return order;
        }
    }
}
