/*
 * Carries the ticket whose price list changed and whether offers should be reset on frozen
 * tickets; both are fixed in the constructor.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events {
    public class TicketPriceListChangedEvent : DomainEvent
    {   
        public Ticket Ticket { get; private set; }
        public bool ResetOffersOnFrozenTickets { get; private set; }

        public TicketPriceListChangedEvent(Ticket ticket, bool resetOffersOnFrozenTickets)
        {
            Ticket = ticket;
            ResetOffersOnFrozenTickets = resetOffersOnFrozenTickets;
        }
    }
}
