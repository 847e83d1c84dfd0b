using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a purchase order is confirmed.
    /// </summary>
    public class PurchaseOrderConfirmedEvent : DomainEvent
    {
        public PurchaseOrderConfirmedEvent(PurchaseOrder purchaseOrder)
        {
            this.PurchaseOrder = purchaseOrder;
        }

        public PurchaseOrder PurchaseOrder { get; private set; }
    }
}
