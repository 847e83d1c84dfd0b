/*
 * Bundles the callbacks a delivery-note reopen relies on. They create and delete tickets, save a
 * draft, delete the note, look up coupons by line id and send the deletion to the external
 * document info service. The constructor checks the delegates once, and read-only properties then
 * hand them out unchanged. None of them is called here.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Documents
{
	public class ReopenDeliveryNoteParams
	{
		private readonly Action<Ticket> deleteTicketUsing;
		private readonly Action<DeliveryNoteDraft> saveDraftUsing;
		private readonly Action<DeliveryNote> deleteNoteUsing;
		/// <summary>
		/// The only delegate the constructor does not check, so GetCouponByLineId may return null.
		/// </summary>
		private readonly Func<Guid, IEnumerable<Coupon>> getCouponByLineId;
		private readonly Func<Ticket> createNewTicket;
		private readonly Action<DeliveryNote> submitDeletionToDocumenExternalInfoService;

		public ReopenDeliveryNoteParams(
			Func<Ticket> createNewTicket,
			Action<Ticket> deleteTicketUsing,
			Action<DeliveryNoteDraft> saveDraftUsing,
			Action<DeliveryNote> deleteNoteUsing,
			Func<Guid, IEnumerable<Coupon>> getCouponByLineId,
			Action<DeliveryNote> submitDeletionToDocumenExternalInfoService
			)
		{
			// Five of the six delegates must be non-null; a null one fails Check.Require before
			// any field is assigned.
			Check.Require(saveDraftUsing != null, "El delegado para guardar el borrador no puede ser nulo");
			Check.Require(createNewTicket != null, "El delegado para crear un nuevo ticket no puede ser nulo");
			Check.Require(deleteNoteUsing != null, "El delegado para borrar el albarán no puede ser nulo");
			Check.Require(deleteTicketUsing != null, "El delegado para borrar el ticket no puede ser nulo");
			Check.Require(submitDeletionToDocumenExternalInfoService != null, "El delegado para enviar la eliminación a servicios externos no puede ser nulo");
			this.createNewTicket = createNewTicket;
			this.saveDraftUsing = saveDraftUsing;
			this.deleteNoteUsing = deleteNoteUsing;
			this.deleteTicketUsing = deleteTicketUsing;
			this.getCouponByLineId = getCouponByLineId;
			this.submitDeletionToDocumenExternalInfoService = submitDeletionToDocumenExternalInfoService;
		}

		/// <summary>
		/// The property names drop the "Using" suffix of their backing fields; for example,
		/// SaveDraft returns saveDraftUsing.
		/// </summary>
		public Action<DeliveryNoteDraft> SaveDraft
		{
			get { return this.saveDraftUsing; }
		}

		public Action<DeliveryNote> DeleteNote
		{
			get { return this.deleteNoteUsing; }
		}

		public Action<Ticket> DeleteTicket
		{
			get { return this.deleteTicketUsing; }
		}

		public Func<Guid, IEnumerable<Coupon>> GetCouponByLineId
		{
			get { return this.getCouponByLineId; }
		}

		public Func<Ticket> CreateNewTicket
		{
			get { return this.createNewTicket; }
		}

		public Action<DeliveryNote> SubmitDeletionToDocumenExternalInfoService
		{
			get { return this.submitDeletionToDocumenExternalInfoService; }
		}
	}
}
