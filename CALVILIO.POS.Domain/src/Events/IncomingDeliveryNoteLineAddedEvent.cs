using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a line is added to an incoming delivery note.
    /// </summary>
    public class IncomingDeliveryNoteLineAddedEvent : DomainEvent
    {
        public IncomingDeliveryNoteLineAddedEvent(IncomingDeliveryNote note, IncomingDeliveryNoteLine line)
        {
            this.Note = note;
            this.Line = line;
        }

        public IncomingDeliveryNote Note { get; private set; }
        public IncomingDeliveryNoteLine Line { get; private set; }
    }
}
