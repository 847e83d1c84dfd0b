using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when some lines of a ticket are served.
    /// </summary>
    public class TicketLinesServedEvent : DomainEvent
    {
        public TicketLinesServedEvent(Ticket ticket, TicketLine[] lines)
        {
            this.Ticket = ticket;
            this.Lines = lines;
        }

        public Ticket Ticket { get; private set; }
        public TicketLine[] Lines { get; private set; }
    }
}
