/*
 * Wraps a single delivery note so handlers can react when that note is raised as unprocessed; the
 * note is stored as given and exposed read-only.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class DeliveryNoteUnprocessedEvent : DomainEvent
    {
        private readonly DeliveryNote note;

        public DeliveryNoteUnprocessedEvent(DeliveryNote note)
        {
            this.note = note;
        }

        public DeliveryNote Note
        {
            get { return note; }
        }
    }
}
