using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when an invoice is reopened. ReopenedTicket is the ticket to continue with.
    /// </summary>
    public class InvoiceReopenedEvent : DomainEvent
    {
        public InvoiceReopenedEvent(Invoice invoice, Ticket reopenedTicket)
        {
            this.Invoice = invoice;
            this.ReopenedTicket = reopenedTicket;
        }

        public Invoice Invoice { get; private set; }
        public Ticket ReopenedTicket { get; private set; }
    }
}
