using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the addins of a line change, with the addins before and after.
    /// </summary>
    public class TicketLineAddinsChangedEvent : DomainEvent
    {
        public TicketLineAddinsChangedEvent(Ticket ticket, TicketLine line, SoldProduct[] originalAddins, SoldProduct[] newAddins)
        {
            this.Ticket = ticket;
            this.Line = line;
            this.OriginalAddins = originalAddins;
            this.NewAddins = newAddins;
        }

        public Ticket Ticket { get; private set; }
        public TicketLine Line { get; private set; }
        public SoldProduct[] OriginalAddins { get; private set; }
        public SoldProduct[] NewAddins { get; private set; }
    }
}
