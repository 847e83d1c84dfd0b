using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a tip is added to an invoice.
    /// </summary>
    public class InvoiceTipAddedEvent : DomainEvent
    {
        public InvoiceTipAddedEvent(Invoice invoice)
        {
            this.Invoice = invoice;
        }

        public Invoice Invoice { get; private set; }
    }
}
