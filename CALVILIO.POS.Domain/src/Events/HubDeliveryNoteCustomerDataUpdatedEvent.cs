using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer data of a delivery note is updated by a message received from the hub.
    /// </summary>
    public class HubDeliveryNoteCustomerDataUpdatedEvent : DomainEvent
    {
        public HubDeliveryNoteCustomerDataUpdatedEvent(DeliveryNote note)
        {
            this.Note = note;
        }

        public DeliveryNote Note { get; private set; }
    }
}
