using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a delivery note is reopened, with the draft created from it.
    /// </summary>
    public class DeliveryNoteReopenedEvent : DomainEvent
    {
        public DeliveryNoteReopenedEvent(DeliveryNote note, DeliveryNoteDraft draft)
        {
            this.Note = note;
            this.Draft = draft;
        }

        public DeliveryNote Note { get; private set; }
        public DeliveryNoteDraft Draft { get; private set; }
    }
}
