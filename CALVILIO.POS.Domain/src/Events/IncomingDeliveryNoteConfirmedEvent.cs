/*
 * Event carrying an incoming delivery note that was confirmed; the note is set once in the
 * constructor and is only readable from outside.
 */
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    public class IncomingDeliveryNoteConfirmedEvent : DomainEvent
    {
        public IncomingDeliveryNote Note { get; private set; }

        public IncomingDeliveryNoteConfirmedEvent(IncomingDeliveryNote note)
        {
            this.Note = note;
        }
    }
}
