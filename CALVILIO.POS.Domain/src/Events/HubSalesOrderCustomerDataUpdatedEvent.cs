using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer data of a sales order is updated by a message received from the hub.
    /// </summary>
    public class HubSalesOrderCustomerDataUpdatedEvent : DomainEvent
    {
        public HubSalesOrderCustomerDataUpdatedEvent(SalesOrder order)
        {
            this.Order = order;
        }

        public SalesOrder Order { get; private set; }
    }
}
