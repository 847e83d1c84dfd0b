using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the cooking of some lines of a ticket finishes.
    /// </summary>
    public class TicketLinesCookingFinishedEvent : DomainEvent
    {
        public TicketLinesCookingFinishedEvent(Ticket ticket, TicketLine[] lines)
        {
            this.Ticket = ticket;
            this.Lines = lines;
        }

        public Ticket Ticket { get; private set; }
        public TicketLine[] Lines { get; private set; }
    }
}
