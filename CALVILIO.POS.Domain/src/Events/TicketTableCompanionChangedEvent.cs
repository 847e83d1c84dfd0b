using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the table companions of a ticket change.
    /// </summary>
    public class TicketTableCompanionChangedEvent : DomainEvent
    {
        public TicketTableCompanionChangedEvent(Ticket ticket)
        {
            this.Ticket = ticket;
        }

        public Ticket Ticket { get; private set; }
    }
}
