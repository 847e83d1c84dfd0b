using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the content of a ticket changes as a whole (e.g. when it is split). IsEphemeralContent marks a content that will not stay.
    /// </summary>
    public class TicketContentChangedEvent : DomainEvent
    {
        public TicketContentChangedEvent(Ticket ticket, bool isEphemeralContent)
        {
            this.Ticket = ticket;
            this.IsEphemeralContent = isEphemeralContent;
        }

        public Ticket Ticket { get; private set; }
        public bool IsEphemeralContent { get; private set; }
    }
}
