/*
 * Describes a ticket cancellation: the ticket, which of its prepared lines were cancelled, the
 * origin POS and user acting, and the CancellationSource behind it. All five values are set once
 * in the constructor and exposed through read-only properties.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    public class TicketCancelledEvent : DomainEvent
    {
        private readonly PosBase originPos;
        private readonly User user;
        private readonly CancellationSource source;
        private readonly Ticket ticket;
        private readonly PreparedLine[] cancelledLines;

        public TicketCancelledEvent(Ticket ticket, PreparedLine[] cancelledLines, PosBase originPos,
            User user, CancellationSource source)
        {
            this.ticket = ticket;
            this.cancelledLines = cancelledLines;
            this.originPos = originPos;
            this.user = user;
            this.source = source;
        }


        public Ticket Ticket => ticket;
        public PreparedLine[] CancelledLines => cancelledLines;
        public CancellationSource Source => source;
        public PosBase OriginPos => originPos;
        public User User => user;
    }
}
