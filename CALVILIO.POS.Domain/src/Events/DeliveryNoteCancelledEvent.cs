/*
 * Carries a delivery note together with the note that cancels it, so cancellation handlers receive
 * both documents.
 */
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    public class DeliveryNoteCancelledEvent : DomainEvent
    {
        private readonly DeliveryNote originalNote;
        private readonly DeliveryNote cancellationNote;

        /// <summary>
        /// Both notes are stored as given; nothing checks how one relates to the other.
        /// </summary>
        public DeliveryNoteCancelledEvent(DeliveryNote originalNote, DeliveryNote cancellationNote)
        {
            this.originalNote = originalNote;
            this.cancellationNote = cancellationNote;
        }

        public DeliveryNote OriginalNote
        {
            get { return originalNote; }
        }

        public DeliveryNote CancellationNote
        {
            get { return cancellationNote; }
        }
    }
}
