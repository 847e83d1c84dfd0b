using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a delivery note is frozen.
    /// </summary>
    public class DeliveryNoteFrozenEvent : DomainEvent
    {
        public DeliveryNoteFrozenEvent(DeliveryNote note)
        {
            this.Note = note;
        }

        public DeliveryNote Note { get; private set; }
    }
}
