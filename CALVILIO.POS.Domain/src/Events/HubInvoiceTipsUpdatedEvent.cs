using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the tips of an invoice are updated by a message received from the hub.
    /// </summary>
    public class HubInvoiceTipsUpdatedEvent : DomainEvent
    {
        public HubInvoiceTipsUpdatedEvent(Invoice invoice)
        {
            this.Invoice = invoice;
        }

        public Invoice Invoice { get; private set; }
    }
}
