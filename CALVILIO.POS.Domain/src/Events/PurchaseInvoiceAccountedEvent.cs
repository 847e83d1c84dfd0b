using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a purchase invoice is accounted.
    /// </summary>
    public class PurchaseInvoiceAccountedEvent : DomainEvent
    {
        public PurchaseInvoiceAccountedEvent(PurchaseInvoice purchaseInvoice)
        {
            this.PurchaseInvoice = purchaseInvoice;
        }

        public PurchaseInvoice PurchaseInvoice { get; private set; }
    }
}
