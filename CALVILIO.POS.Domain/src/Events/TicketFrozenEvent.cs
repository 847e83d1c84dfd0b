using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a ticket is frozen.
    /// </summary>
    public class TicketFrozenEvent : DomainEvent
    {
        public TicketFrozenEvent(Ticket ticket)
        {
            this.Ticket = ticket;
        }

        public Ticket Ticket { get; private set; }
    }
}
