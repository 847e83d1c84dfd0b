using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the offers applied to a ticket change.
    /// </summary>
    public class TicketOffersChangedEvent : DomainEvent
    {
        public TicketOffersChangedEvent(Ticket ticket)
        {
            this.Ticket = ticket;
        }

        public Ticket Ticket { get; private set; }
    }
}
