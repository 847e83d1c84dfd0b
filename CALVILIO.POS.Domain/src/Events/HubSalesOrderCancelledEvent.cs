using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the cancellation of a sales order received from the hub has been stored.
    /// </summary>
    public class HubSalesOrderCancelledEvent : DomainEvent
    {
        public HubSalesOrderCancelledEvent(SalesOrder salesOrder)
        {
            this.SalesOrder = salesOrder;
        }

        public SalesOrder SalesOrder { get; private set; }
    }
}
