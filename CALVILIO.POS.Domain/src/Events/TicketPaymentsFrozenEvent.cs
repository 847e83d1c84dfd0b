using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the payments of a ticket are frozen.
    /// </summary>
    public class TicketPaymentsFrozenEvent : DomainEvent
    {
        public TicketPaymentsFrozenEvent(Ticket ticket)
        {
            this.Ticket = ticket;
        }

        public Ticket Ticket { get; private set; }
    }
}
