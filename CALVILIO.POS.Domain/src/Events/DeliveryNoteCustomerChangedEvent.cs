using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer of a delivery note changes.
    /// </summary>
    public class DeliveryNoteCustomerChangedEvent : DomainEvent
    {
        public DeliveryNoteCustomerChangedEvent(DeliveryNote note)
        {
            this.Note = note;
        }

        public DeliveryNote Note { get; private set; }
    }
}
