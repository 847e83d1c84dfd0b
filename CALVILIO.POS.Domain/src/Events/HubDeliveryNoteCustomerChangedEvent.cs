using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer of a delivery note changes by a message received from the hub.
    /// </summary>
    public class HubDeliveryNoteCustomerChangedEvent : DomainEvent
    {
        public HubDeliveryNoteCustomerChangedEvent(DeliveryNote note)
        {
            this.Note = note;
        }

        public DeliveryNote Note { get; private set; }
    }
}
