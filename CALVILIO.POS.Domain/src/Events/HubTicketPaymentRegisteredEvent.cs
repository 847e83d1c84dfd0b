using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the payments of a ticket received from the hub have been registered or cleared.
    /// </summary>
    public class HubTicketPaymentRegisteredEvent : DomainEvent
    {
        public HubTicketPaymentRegisteredEvent(Ticket ticket)
        {
            this.Ticket = ticket;
        }

        public Ticket Ticket { get; private set; }
    }
}
