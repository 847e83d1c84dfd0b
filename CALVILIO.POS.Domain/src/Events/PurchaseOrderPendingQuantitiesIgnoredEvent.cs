using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the pending quantities of a purchase order are ignored.
    /// </summary>
    public class PurchaseOrderPendingQuantitiesIgnoredEvent : DomainEvent
    {
        public PurchaseOrderPendingQuantitiesIgnoredEvent(PurchaseOrder purchaseOrder)
        {
            this.PurchaseOrder = purchaseOrder;
        }

        public PurchaseOrder PurchaseOrder { get; private set; }
    }
}
