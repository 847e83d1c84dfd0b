using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the lines of an incoming delivery note are cleared. Carries the removed lines.
    /// </summary>
    public class IncomingDeliveryNoteLinesClearedEvent : DomainEvent
    {
        public IncomingDeliveryNoteLinesClearedEvent(IncomingDeliveryNote note, IncomingDeliveryNoteLine[] lines)
        {
            this.Note = note;
            this.Lines = lines;
        }

        public IncomingDeliveryNote Note { get; private set; }
        public IncomingDeliveryNoteLine[] Lines { get; private set; }
    }
}
