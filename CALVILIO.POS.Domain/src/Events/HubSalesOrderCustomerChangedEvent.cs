using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer of a sales order changes by a message received from the hub.
    /// </summary>
    public class HubSalesOrderCustomerChangedEvent : DomainEvent
    {
        public HubSalesOrderCustomerChangedEvent(SalesOrder order)
        {
            this.Order = order;
        }

        public SalesOrder Order { get; private set; }
    }
}
