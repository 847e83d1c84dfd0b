using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the preparation state of some lines of a ticket is undone.
    /// </summary>
    public class TicketLinesUndoneEvent : DomainEvent
    {
        public TicketLinesUndoneEvent(Ticket ticket, TicketLine[] lines)
        {
            this.Ticket = ticket;
            this.Lines = lines;
        }

        public Ticket Ticket { get; private set; }
        public TicketLine[] Lines { get; private set; }
    }
}
