/*
 * Attaches a document to an incoming delivery note and records an audit event that names the note
 * and the attached file. The note is loaded for modification because the attachment service sets
 * the attachment on that entity.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class SaveIncomingDeliveryNoteAttachmentHandler : AutoCommitMessageHandler<SaveIncomingDeliveryNoteAttachmentRequest>
    {
        private readonly IAttachmentService service;
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IAuditEventDAO auditory;

        public SaveIncomingDeliveryNoteAttachmentHandler(IAttachmentService service, IIncomingDeliveryNoteRepository noteRepository, IAuditEventDAO auditory)
        {
            this.service = service;
            this.noteRepository = noteRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveIncomingDeliveryNoteAttachmentRequest request)
        {
            var note = noteRepository.GetForModification(request.IncomingDeliveryNoteId);
            // The audit entry is written only after Set returns, so a Set that throws leaves no
            // audit record. The file name logged is the one sent in the request.
            service.Set(note, request.Attachment);
            auditory.Register(Audit.Event(AuditEventType.IncomingDeliveryNote_AttachDocument, request)
                .Text(Msg.MSG_INCOMING_DELIVERY_NOTE_ATTACH_DOCUMENT, Audit.String(note), request.Attachment.FileName));
            return new SaveIncomingDeliveryNoteAttachmentResponse();
        }
    }
}
