/*
 * Builds an editable draft from a delivery note that is not frozen. Create checks its parameters
 * and clones the note's ticket as open. It then gets a fresh ticket from the caller, reopens the
 * clone into it, and wraps that ticket with the note's serial number, notes and delivery address.
 * The draft is handed to the save callback before it is returned. After creation only the ticket
 * and the delivery address can be replaced; the id, serial number and notes stay fixed.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using System;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Services;
using Math = CALVILIO.POS.Common.Ordering.Math;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Ordering
{
    public class DeliveryNoteDraft : IWithIdentity {
        private readonly int id;
		private readonly string notes;
        private readonly Restaurant.SerialNumber serialNumber;

        private Ticket ticket;
        private Address deliveryAddress;

        /// <summary>
        /// This parameterless constructor leaves every field at its default and can only be reached
        /// from inside the class.
        /// </summary>
        private DeliveryNoteDraft(){}

        public static DeliveryNoteDraft Create(CreateDeliveryNoteDraftParams @params) {

            DBC.Check.Require(@params.Note != null, "La nota de entrega no puede ser nula");
            DBC.Check.Require(!@params.Note.IsFrozen, "La nota de entrega no puede estar congelada");
            DBC.Check.Require(@params.SaveDraft != null, "El delegado para guardar el borrador no puede ser nulo");
            DBC.Check.Require(@params.CreateNewTicket != null, "El delegado para crear un nuevo ticket no puede ser nulo");

            var note = @params.Note;
            // The draft never holds the note's own ticket. It holds the ticket returned by
            // CreateNewTicket, and the clone of the note's ticket is reopened into that one.
            var clonedTicket = note.Ticket.CloneAsOpen(true, true, true);
            var ticket = @params.CreateNewTicket.Invoke();
            clonedTicket.ReopenTo(ticket);
            var draft = new DeliveryNoteDraft(note.SerialNumber, ticket, note.Notes, note.DeliveryAddress);

            // The save callback runs before the draft is returned, so it sees the draft while Id
            // is still 0.
            @params.SaveDraft.Invoke(draft);
            return draft;
        }

        internal DeliveryNoteDraft(Restaurant.SerialNumber serialNumber, Ticket ticket, string notes, Address deliveryAddress) {
            // Id always starts at 0 here, and nothing in this class assigns it afterwards.
            id = 0;
            this.serialNumber = serialNumber;
            this.notes = notes;
            this.ticket = ticket;
            this.deliveryAddress = deliveryAddress;
        }

        #region IWithIdentity Properties

        public virtual int Id {
            get { return id; }
        }

        #endregion

		public virtual string Notes {
			get { return notes; }
		}

        public virtual Restaurant.SerialNumber SerialNumber {
            get { return serialNumber; }
        }

        #region Properties
        public virtual Ticket Ticket {
            get { return ticket; }
        }
        #endregion

        public void ChangeTicketTo(Ticket newTicket) {
            DBC.Check.Require(newTicket != null, "El nuevo ticket no puede ser nulo");
            this.ticket  = newTicket;
        }

        public virtual Address DeliveryAddress {
            get { return deliveryAddress; }
        }
        /// <summary>
        /// Unlike ChangeTicketTo, this method has no null check, so the delivery address can be set
        /// to null.
        /// </summary>
        public void SetDeliveryAddress(Address address) {
            deliveryAddress = address;
        }
    }
}
