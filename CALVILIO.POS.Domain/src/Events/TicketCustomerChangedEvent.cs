using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer of a ticket changes. PreviousCustomer may be null.
    /// </summary>
    public class TicketCustomerChangedEvent : DomainEvent
    {
        public TicketCustomerChangedEvent(Ticket ticket, BuyerCustomer previousCustomer, bool reapplyOffers)
        {
            this.Ticket = ticket;
            this.PreviousCustomer = previousCustomer;
            this.ReapplyOffers = reapplyOffers;
        }

        public Ticket Ticket { get; private set; }
        public BuyerCustomer PreviousCustomer { get; private set; }
        public bool ReapplyOffers { get; private set; }
    }
}
