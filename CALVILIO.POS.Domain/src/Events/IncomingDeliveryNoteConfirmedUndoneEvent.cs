using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the confirmation of an incoming delivery note is undone.
    /// </summary>
    public class IncomingDeliveryNoteConfirmedUndoneEvent : DomainEvent
    {
        public IncomingDeliveryNoteConfirmedUndoneEvent(IncomingDeliveryNote note)
        {
            this.Note = note;
        }

        public IncomingDeliveryNote Note { get; private set; }
    }
}
