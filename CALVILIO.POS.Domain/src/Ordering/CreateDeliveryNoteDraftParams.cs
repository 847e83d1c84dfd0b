/*
 * Bundles a delivery note with a delegate that creates a new ticket and a delegate that saves the
 * resulting DeliveryNoteDraft, so draft creation receives its data and its side effects in one
 * object. All three are checked non-null at construction and cannot be changed afterwards.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Ordering
{
    public class CreateDeliveryNoteDraftParams
    {
        private readonly DeliveryNote note;
        private readonly Func<Ticket> createNewTicket;
        private readonly Action<DeliveryNoteDraft> saveDraftUsing;

        public CreateDeliveryNoteDraftParams(DeliveryNote note, Func<Ticket> createNewTicket, Action<DeliveryNoteDraft> saveDraftUsing)
        {
            Check.Require(note != null, "La nota de entrega no puede ser nula");
            Check.Require(createNewTicket != null, "El delegado para crear un nuevo ticket no puede ser nulo");
            Check.Require(saveDraftUsing != null, "El delegado para guardar el borrador no puede ser nulo");
            
            this.createNewTicket = createNewTicket;
            this.saveDraftUsing = saveDraftUsing;
            this.note = note;
        }

        public DeliveryNote Note
        {
            get { return note; }
        }

        public Func<Ticket> CreateNewTicket
        {
            get { return createNewTicket; }
        }

        /// <summary>
        /// Exposes the delegate passed as saveDraftUsing; invoking it performs the save.
        /// </summary>
        public Action<DeliveryNoteDraft> SaveDraft
        {
            get { return saveDraftUsing; }
        }
    }
}
