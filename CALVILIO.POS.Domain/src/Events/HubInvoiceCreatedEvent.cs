using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when an invoice received from the hub has been stored.
    /// </summary>
    public class HubInvoiceCreatedEvent : DomainEvent
    {
        public HubInvoiceCreatedEvent(Invoice invoice)
        {
            this.Invoice = invoice;
        }

        public Invoice Invoice { get; private set; }
    }
}
