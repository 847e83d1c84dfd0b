/*
 * Reverses the confirmation of an incoming delivery note. The user's rights over the note are
 * checked first. The note is then loaded for modification, and its UndoConfirm step is run. An
 * audit event with the note's description and details is recorded, and the note is returned mapped
 * for editing by the sender.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class UndoConfirmIncomingDeliveryNoteHandler : AutoCommitMessageHandler<UndoConfirmIncomingDeliveryNoteRequest>
    {
        private readonly IWarehouseDocumentService service;
		private readonly IIncomingDeliveryNoteRepository repository;
		private readonly IAuditEventDAO auditory;
        private readonly IIncomingDeliveryNoteForEditionMapper mapper;

        public UndoConfirmIncomingDeliveryNoteHandler(IWarehouseDocumentService service, IIncomingDeliveryNoteRepository repository
			, IAuditEventDAO auditory, IIncomingDeliveryNoteForEditionMapper mapper)
        {
            this.service = service;
			this.repository = repository;
			this.auditory = auditory;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(UndoConfirmIncomingDeliveryNoteRequest request)
        {
            // The permission check comes before loading and changing the note, so an unauthorised
            // user causes no state change.
            service.AssertUserCanHandleIncomingDeliveryNote(request.Sender.UserId.Value, request.IncomingDeliveryNoteId);

			var note = repository.GetForModification(request.IncomingDeliveryNoteId);

			// Whether the note may be un-confirmed is decided inside UndoConfirm. Any refusal
			// happens before an audit entry is written.
			note.UndoConfirm();

			// The audit details are taken after UndoConfirm, so they record the note's reverted
			// state.
			auditory.Register(Audit.Event(AuditEventType.IncomingDeliveryNote_UndoConfirm, request)
					.Text(Msg.MSG_INCOMING_DELIVERY_NOTE_UNDO_CONFIRM, Audit.String(note))
					.Details(Audit.Details(note)));

			return new UndoConfirmIncomingDeliveryNoteResponse
			{
				Data = mapper.Map(note, request.Sender.UserId.Value)
			};
		}

	}
}
