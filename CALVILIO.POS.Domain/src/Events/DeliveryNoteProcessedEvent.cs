using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a delivery note is marked as processed.
    /// </summary>
    public class DeliveryNoteProcessedEvent : DomainEvent
    {
        public DeliveryNoteProcessedEvent(DeliveryNote note)
        {
            this.Note = note;
        }

        public DeliveryNote Note { get; private set; }
    }
}
