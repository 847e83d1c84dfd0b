/*
 * Reports lines removed from a ticket, carrying the ticket and the array of removed lines as
 * passed.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    public class TicketLinesRemovedEvent : DomainEvent
    {
        public Ticket Ticket { get; private set; }
        public TicketLine[] RemovedLines { get; private set; }

        public TicketLinesRemovedEvent(Ticket ticket, TicketLine[] lines)
        {
            Ticket = ticket;
            RemovedLines = lines;
        }
    }
}
