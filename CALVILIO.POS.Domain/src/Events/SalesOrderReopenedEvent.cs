using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a sales order is reopened, with the draft created from it.
    /// </summary>
    public class SalesOrderReopenedEvent : DomainEvent
    {
        public SalesOrderReopenedEvent(SalesOrder salesOrder, SalesOrderDraft draftOrder)
        {
            this.SalesOrder = salesOrder;
            this.DraftOrder = draftOrder;
        }

        public SalesOrder SalesOrder { get; private set; }
        public SalesOrderDraft DraftOrder { get; private set; }
    }
}
