/*
 * Describes lines cancelled from a ticket, carrying the cancelled PreparedTicket, the TicketLine
 * array, the POS and user involved, and the sale center as an id.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class TicketLinesCancelledEvent : DomainEvent
    {
        private readonly PreparedTicket cancelledPreparedTicket;
        private readonly TicketLine[] cancelledLines;

        private readonly PosBase pos;
        private readonly User user;
        /// <summary>
        /// Only the numeric id is kept, not a SaleCenter reference.
        /// </summary>
        private readonly int saleCenterId;

        public TicketLinesCancelledEvent(PreparedTicket cancelledPreparedTicket, TicketLine[] cancelledLines, 
            PosBase pos, User user, int saleCenterId)
        {
            this.pos = pos;
            this.user = user;
            this.cancelledPreparedTicket = cancelledPreparedTicket;
            // The array is stored by reference, so later changes to it show through
            // CancelledLines.
            this.cancelledLines = cancelledLines;
            this.saleCenterId = saleCenterId;
        }

        public PreparedTicket CancelledPreparedTicket => cancelledPreparedTicket;
        public PosBase Pos => pos;
        public User User => user;
        public TicketLine[] CancelledLines => cancelledLines;
        public int SaleCenterId => saleCenterId;
    }
}
