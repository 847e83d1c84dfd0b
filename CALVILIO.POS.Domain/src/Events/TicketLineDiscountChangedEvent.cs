/*
 * Reports a discount change on one ticket line, carrying the ticket and that line.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    public class TicketLineDiscountChangedEvent : DomainEvent
    {
        public Ticket Ticket { get; private set; }
		public TicketLine Line { get; private set; }

		public TicketLineDiscountChangedEvent(Ticket ticket, TicketLine line)
        {
			this.Ticket = ticket;
			this.Line = line;
        }

    }
}
