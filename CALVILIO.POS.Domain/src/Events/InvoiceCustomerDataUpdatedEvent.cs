using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer data of an invoice is updated.
    /// </summary>
    public class InvoiceCustomerDataUpdatedEvent : DomainEvent
    {
        public InvoiceCustomerDataUpdatedEvent(Invoice invoice)
        {
            this.Invoice = invoice;
        }

        public Invoice Invoice { get; private set; }
    }
}
