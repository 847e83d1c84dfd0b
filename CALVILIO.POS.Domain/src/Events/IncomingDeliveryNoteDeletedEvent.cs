/*
 * Event carrying an incoming delivery note that was deleted; the note is set once in the
 * constructor and is only readable from outside.
 */
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    public class IncomingDeliveryNoteDeletedEvent : DomainEvent
    {
        public IncomingDeliveryNote Note { get; private set; }

        public IncomingDeliveryNoteDeletedEvent(IncomingDeliveryNote note)
        {
            this.Note = note;
        }
    }
}
