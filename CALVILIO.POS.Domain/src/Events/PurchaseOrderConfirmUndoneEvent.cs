using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the confirmation of a purchase order is undone.
    /// </summary>
    public class PurchaseOrderConfirmUndoneEvent : DomainEvent
    {
        public PurchaseOrderConfirmUndoneEvent(PurchaseOrder purchaseOrder)
        {
            this.PurchaseOrder = purchaseOrder;
        }

        public PurchaseOrder PurchaseOrder { get; private set; }
    }
}
