using System.Collections.Generic;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when payments are added to a ticket. OriginPos is the terminal that took them; IsTablePayment marks a payment made at the table.
    /// </summary>
    public class TicketPaymentAddedEvent : DomainEvent
    {
        public TicketPaymentAddedEvent(PosBase originPos, Ticket ticket, IEnumerable<DocumentPayment> newPayments, bool isTablePayment)
        {
            this.OriginPos = originPos;
            this.Ticket = ticket;
            this.NewPayments = newPayments;
            this.IsTablePayment = isTablePayment;
        }

        public PosBase OriginPos { get; private set; }
        public Ticket Ticket { get; private set; }
        public IEnumerable<DocumentPayment> NewPayments { get; private set; }
        public bool IsTablePayment { get; private set; }
    }
}
