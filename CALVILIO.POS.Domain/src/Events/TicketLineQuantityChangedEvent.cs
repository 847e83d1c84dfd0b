/*
 * Reports a quantity change on a ticket line, keeping the quantity from before the change
 * alongside the line, plus the POS and user involved.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class TicketLineQuantityChangedEvent : DomainEvent
    {
        public Ticket Ticket { get; private set; }
        public TicketLine Line { get; private set; }
        public decimal OriginalQuantity { get; private set; }

        public PosBase Pos { get; private set; }
        public User User { get; private set; }
        /// <summary>
        /// The raiser decides whether kitchen printers should hear of the change; the event only
        /// carries the flag.
        /// </summary>
        public bool NotifyInKitchenPrinters { get; private set; }

        public TicketLineQuantityChangedEvent(Ticket ticket, TicketLine line, decimal originalQuantity,
            PosBase pos, User user, bool notifyInKitchenPrinters)
        {
            User = user;
            NotifyInKitchenPrinters = notifyInKitchenPrinters;
            Pos = pos;
            OriginalQuantity = originalQuantity;
            Ticket = ticket;
            Line = line;
        }
    }
}
