using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer data of a delivery note is updated.
    /// </summary>
    public class DeliveryNoteCustomerDataUpdatedEvent : DomainEvent
    {
        public DeliveryNoteCustomerDataUpdatedEvent(DeliveryNote note)
        {
            this.Note = note;
        }

        public DeliveryNote Note { get; private set; }
    }
}
