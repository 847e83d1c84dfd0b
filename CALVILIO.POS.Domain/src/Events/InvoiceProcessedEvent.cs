using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when an invoice is marked as processed.
    /// </summary>
    public class InvoiceProcessedEvent : DomainEvent
    {
        public InvoiceProcessedEvent(Invoice invoice)
        {
            this.Invoice = invoice;
        }

        public Invoice Invoice { get; private set; }
    }
}
