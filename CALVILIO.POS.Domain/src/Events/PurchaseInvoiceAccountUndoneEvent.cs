using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the accounting of a purchase invoice is undone.
    /// </summary>
    public class PurchaseInvoiceAccountUndoneEvent : DomainEvent
    {
        public PurchaseInvoiceAccountUndoneEvent(PurchaseInvoice purchaseInvoice)
        {
            this.PurchaseInvoice = purchaseInvoice;
        }

        public PurchaseInvoice PurchaseInvoice { get; private set; }
    }
}
