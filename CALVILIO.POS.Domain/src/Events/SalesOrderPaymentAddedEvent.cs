/*
 * Announces payments added to a sales order, carrying the order, the origin POS and only the newly
 * added payments.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Events
{
    public class SalesOrderPaymentAddedEvent : DomainEvent
    {
        public SalesOrderPaymentAddedEvent(PosBase originPos, SalesOrder salesOrder, IEnumerable<DocumentPayment> newPayments)
        {
            this.SalesOrder = salesOrder;
            this.OriginPos = originPos;
            // The sequence is stored as passed and not enumerated here, so a lazy source is
            // evaluated on each read of NewPayments.
            this.NewPayments = newPayments;
        }

        public SalesOrder SalesOrder { get; private set; }
        public PosBase OriginPos { get; private set; }
        public IEnumerable<DocumentPayment> NewPayments { get; set; }
    }
}
