/*
 * Event payload for a newly created delivery note: the note, the point of sale it came from,
 * whether it should be printed, and the payments taken at creation. All values are fixed at
 * construction and exposed read-only.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class DeliveryNoteCreatedEvent : DomainEvent
    {
        private readonly DeliveryNote deliveryNote;
        private readonly bool printDeliveryNote;
        private readonly PosBase originPos;
        private readonly DocumentPayment[] creationPayments;

        public DeliveryNoteCreatedEvent(PosBase originPos, DeliveryNote deliveryNote, bool printDeliveryNote, DocumentPayment[] creationPayments)
        {
            this.originPos = originPos;
            this.deliveryNote = deliveryNote;
            this.printDeliveryNote = printDeliveryNote;
            this.creationPayments = creationPayments;
        }

        public DeliveryNote DeliveryNote
        {
            get { return deliveryNote; }
        }

        public PosBase OriginPos
        {
            get { return originPos; }
        }

        public bool PrintDeliveryNote
        {
            get { return printDeliveryNote; }
        }

        /// <summary>
        /// Returns the stored array itself, so a change one handler makes to its slots is seen by
        /// every later handler.
        /// </summary>
        public DocumentPayment[] CreationPayments
        {
            get { return creationPayments; }
        }
    }
}
