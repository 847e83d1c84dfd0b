using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when an invoice is marked as unprocessed.
    /// </summary>
    public class InvoiceUnprocessedEvent : DomainEvent
    {
        public InvoiceUnprocessedEvent(Invoice invoice)
        {
            this.Invoice = invoice;
        }

        public Invoice Invoice { get; private set; }
    }
}
