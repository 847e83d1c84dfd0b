using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a purchase invoice is updated.
    /// </summary>
    public class PurchaseInvoiceUpdatedEvent : DomainEvent
    {
        public PurchaseInvoiceUpdatedEvent(PurchaseInvoice purchaseInvoice)
        {
            this.PurchaseInvoice = purchaseInvoice;
        }

        public PurchaseInvoice PurchaseInvoice { get; private set; }
    }
}
