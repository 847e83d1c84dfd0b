/*
 * Removes one attachment from an incoming delivery note and records the removal in the audit log.
 * Process loads the note for modification and checks that the sender may handle it. It then hands
 * the note and the requested attachment to the attachment service for removal, registers an audit
 * event naming the note and returns an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    /// <summary>
    /// Handler para eliminar un documento adjunto de un albarán de entrada
    /// </summary>
    public class DeleteIncomingDeliveryNoteAttachmentHandler : AutoCommitMessageHandler<DeleteIncomingDeliveryNoteAttachmentRequest>
    {
        private readonly IAttachmentService attachmentRepository;
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseDocumentService documentService;

        public DeleteIncomingDeliveryNoteAttachmentHandler(IAttachmentService attachmentRepository, IIncomingDeliveryNoteRepository noteRepository, IAuditEventDAO auditory, IWarehouseDocumentService documentService)
        {
            this.attachmentRepository = attachmentRepository;
            this.noteRepository = noteRepository;
            this.auditory = auditory;
            this.documentService = documentService;
        }

        protected override AbstractMessage Process(DeleteIncomingDeliveryNoteAttachmentRequest request)
        {
            // Loading for modification fails for an unknown note id before any attachment is
            // removed.
            var note = noteRepository.GetForModification(request.IncomingDeliveryNoteId);
            // Unlike the confirm handler, here the note is loaded before this permission check. An
            // unknown id fails on the load and a forbidden user fails here; in both cases nothing
            // has been removed yet.
            documentService.AssertUserCanHandleIncomingDeliveryNote(request.Sender.UserId.Value, request.IncomingDeliveryNoteId);
            // The loaded note and the attachment exactly as given in the request both go to the
            // service, which performs the removal.
            attachmentRepository.Remove(note, request.Attachment);

            // The audit entry names the note but not the removed attachment.
            auditory.Register(Audit.Event(AuditEventType.IncomingDeliveryNote_DeleteAttachedDocument, request)
                .Text(Msg.MSG_INCOMING_DELIVERY_NOTE_DELETE_ATTACHED_DOCUMENT, Audit.String(note)));

            // The response carries no data.
            return new DeleteIncomingDeliveryNoteAttachmentResponse();
        }
    }
}
