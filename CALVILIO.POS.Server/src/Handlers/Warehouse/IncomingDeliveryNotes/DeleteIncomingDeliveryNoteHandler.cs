/*
 * Handles a request to delete an incoming delivery note. The note is loaded for modification and
 * the delete is refused if its warehouse is closed. Its attachments are then removed, the sender's
 * right to handle the note is checked, and the note is deleted, marked deleted and written to the
 * audit log. The steps run in this fixed order inside the base handler's Process hook, so an
 * assertion that throws stops every step after it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class DeleteIncomingDeliveryNoteHandler : AutoCommitMessageHandler<DeleteIncomingDeliveryNoteRequest>
    {
        private readonly IIncomingDeliveryNoteRepository incomingDeliveryNoteRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseDocumentService documentService;
        private readonly IAttachmentService attachmentService;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

        public DeleteIncomingDeliveryNoteHandler(
            IIncomingDeliveryNoteRepository incomingDeliveryNoteRepository,
            IAuditEventDAO auditory,
            IWarehouseDocumentService documentService,
            IAttachmentService attachmentService,
            IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.incomingDeliveryNoteRepository = incomingDeliveryNoteRepository;
            this.auditory = auditory;
            this.documentService = documentService;
            this.attachmentService = attachmentService;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
        }

        protected override AbstractMessage Process(DeleteIncomingDeliveryNoteRequest message)
        {
            // GetForModification is used rather than GetForReadOnly because this same instance is
            // then passed to Delete and to Deleted.
            var deliveryNote = incomingDeliveryNoteRepository.GetForModification(message.Id);
            warehouseCloseOutRepository.AssertWarehouseIsNotClosed(deliveryNote);
            attachmentService.RemoveAll(deliveryNote);
            documentService.AssertUserCanHandleIncomingDeliveryNote(message.Sender.UserId.Value, message.Id);
            incomingDeliveryNoteRepository.Delete(deliveryNote);
            // Deleted is called on the entity after the repository Delete, and the note object is
            // still in hand, so the audit text below can still describe it.
            deliveryNote.Deleted();
            // Audit.String builds the event text from the note, so the entry shows the note's
            // values as they were when it was loaded.
            auditory.Register(Audit.Event(AuditEventType.IncomingDeliveryNote_Delete, message)
                .Text(Msg.MSG_INCOMING_DELIVERY_NOTE_DELETED, Audit.String(deliveryNote)));
            return new DeleteIncomingDeliveryNoteResponse();
        }
    }
}
