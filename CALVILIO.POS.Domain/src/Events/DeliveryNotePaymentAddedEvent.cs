using System.Collections.Generic;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when payments are added to a delivery note. OriginPos is the terminal that took them.
    /// </summary>
    public class DeliveryNotePaymentAddedEvent : DomainEvent
    {
        public DeliveryNotePaymentAddedEvent(PosBase originPos, DeliveryNote deliveryNote, IEnumerable<DocumentPayment> newPayments)
        {
            this.OriginPos = originPos;
            this.DeliveryNote = deliveryNote;
            this.NewPayments = newPayments;
        }

        public PosBase OriginPos { get; private set; }
        public DeliveryNote DeliveryNote { get; private set; }
        public IEnumerable<DocumentPayment> NewPayments { get; private set; }
    }
}
