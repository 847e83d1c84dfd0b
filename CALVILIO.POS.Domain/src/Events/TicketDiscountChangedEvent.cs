using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the discount of a ticket changes.
    /// </summary>
    public class TicketDiscountChangedEvent : DomainEvent
    {
        public TicketDiscountChangedEvent(Ticket ticket)
        {
            this.Ticket = ticket;
        }

        public Ticket Ticket { get; private set; }
    }
}
