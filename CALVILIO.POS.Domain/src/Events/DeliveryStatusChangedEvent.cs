using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the delivery status of a sales order changes.
    /// </summary>
    public class DeliveryStatusChangedEvent : DomainEvent
    {
        public DeliveryStatusChangedEvent(SalesOrder salesOrder)
        {
            this.SalesOrder = salesOrder;
        }

        public SalesOrder SalesOrder { get; private set; }
    }
}
