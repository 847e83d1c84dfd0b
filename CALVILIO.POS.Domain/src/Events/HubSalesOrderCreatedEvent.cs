using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a sales order received from the hub has been stored.
    /// </summary>
    public class HubSalesOrderCreatedEvent : DomainEvent
    {
        public HubSalesOrderCreatedEvent(SalesOrder salesOrder)
        {
            this.SalesOrder = salesOrder;
        }

        public SalesOrder SalesOrder { get; private set; }
    }
}
