using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a delivery note received from the hub has been stored.
    /// </summary>
    public class HubDeliveryNoteCreatedEvent : DomainEvent
    {
        public HubDeliveryNoteCreatedEvent(DeliveryNote deliveryNote)
        {
            this.DeliveryNote = deliveryNote;
        }

        public DeliveryNote DeliveryNote { get; private set; }
    }
}
