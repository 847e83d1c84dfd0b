/*
 * Reports a price change on a ticket, carrying only the ticket, not the affected line.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    public class TicketLinePriceChangedEvent : DomainEvent
    {
        public Ticket Ticket { get; private set; }

        public TicketLinePriceChangedEvent(Ticket ticket)
        {
            Ticket = ticket;
        }
    }
}
