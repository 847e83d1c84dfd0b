using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a sales order is created, with the point of sale it came from, whether it is to be printed and the payments taken at creation.
    /// </summary>
    public class SalesOrderCreatedEvent : DomainEvent
    {
        public SalesOrderCreatedEvent(PosBase originPos, SalesOrder salesOrder, bool printOrder, DocumentPayment[] creationPayments)
        {
            this.OriginPos = originPos;
            this.SalesOrder = salesOrder;
            this.PrintOrder = printOrder;
            this.CreationPayments = creationPayments;
        }

        public PosBase OriginPos { get; private set; }
        public SalesOrder SalesOrder { get; private set; }
        public bool PrintOrder { get; private set; }
        public DocumentPayment[] CreationPayments { get; private set; }
    }
}
