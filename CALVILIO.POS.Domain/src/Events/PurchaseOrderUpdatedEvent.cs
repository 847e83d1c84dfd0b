using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a purchase order is updated.
    /// </summary>
    public class PurchaseOrderUpdatedEvent : DomainEvent
    {
        public PurchaseOrderUpdatedEvent(PurchaseOrder purchaseOrder)
        {
            this.PurchaseOrder = purchaseOrder;
        }

        public PurchaseOrder PurchaseOrder { get; private set; }
    }
}
