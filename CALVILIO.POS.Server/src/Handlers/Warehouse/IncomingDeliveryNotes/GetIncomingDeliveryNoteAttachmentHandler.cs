/*
 * Returns the attachments of one incoming delivery note. The note is loaded read-only by id and
 * handed to the attachment service, whose result goes straight into the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class GetIncomingDeliveryNoteAttachmentHandler : AutoCommitMessageHandler<GetIncomingDeliveryNoteAttachmentRequest>
    {
        private readonly IAttachmentService service;
        private readonly IIncomingDeliveryNoteRepository noteRepository;

        public GetIncomingDeliveryNoteAttachmentHandler(IAttachmentService service, IIncomingDeliveryNoteRepository noteRepository)
        {
            this.service = service;
            this.noteRepository = noteRepository;
        }

        protected override AbstractMessage Process(GetIncomingDeliveryNoteAttachmentRequest request)
        {
            // The attachment service works on the note entity rather than on an id, so the request
            // id is resolved to a note first.
            var note = noteRepository.GetForReadOnly(request.IncomingDeliveryNoteId);
            return new GetIncomingDeliveryNoteAttachmentResponse
            {
                Attachments = service.Get(note),
            };
        }
    }
}
