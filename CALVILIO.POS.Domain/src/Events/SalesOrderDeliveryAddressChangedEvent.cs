using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the delivery address of a sales order changes.
    /// </summary>
    public class SalesOrderDeliveryAddressChangedEvent : DomainEvent
    {
        public SalesOrderDeliveryAddressChangedEvent(SalesOrder salesOrder)
        {
            this.SalesOrder = salesOrder;
        }

        public SalesOrder SalesOrder { get; private set; }
    }
}
