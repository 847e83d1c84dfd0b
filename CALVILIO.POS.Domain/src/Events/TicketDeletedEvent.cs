using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a ticket is deleted.
    /// </summary>
    public class TicketDeletedEvent : DomainEvent
    {
        public TicketDeletedEvent(Ticket ticket)
        {
            this.Ticket = ticket;
        }

        public Ticket Ticket { get; private set; }
    }
}
