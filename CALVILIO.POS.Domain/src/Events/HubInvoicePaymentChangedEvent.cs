using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the payments of an invoice change by a message received from the hub.
    /// </summary>
    public class HubInvoicePaymentChangedEvent : DomainEvent
    {
        public HubInvoicePaymentChangedEvent(Invoice invoice)
        {
            this.Invoice = invoice;
        }

        public Invoice Invoice { get; private set; }
    }
}
