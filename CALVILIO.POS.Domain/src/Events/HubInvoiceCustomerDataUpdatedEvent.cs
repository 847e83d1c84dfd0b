using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer data of an invoice is updated by a message received from the hub.
    /// </summary>
    public class HubInvoiceCustomerDataUpdatedEvent : DomainEvent
    {
        public HubInvoiceCustomerDataUpdatedEvent(Invoice invoice)
        {
            this.Invoice = invoice;
        }

        public Invoice Invoice { get; private set; }
    }
}
