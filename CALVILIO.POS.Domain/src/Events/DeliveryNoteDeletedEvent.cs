using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a delivery note is deleted.
    /// </summary>
    public class DeliveryNoteDeletedEvent : DomainEvent
    {
        public DeliveryNoteDeletedEvent(DeliveryNote deliveryNote)
        {
            this.DeliveryNote = deliveryNote;
        }

        public DeliveryNote DeliveryNote { get; private set; }
    }
}
