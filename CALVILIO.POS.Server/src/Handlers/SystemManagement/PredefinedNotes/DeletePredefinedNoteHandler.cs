/*
 * Deletes one predefined note by Id and records an audit event for it. The work sits in Process,
 * and there is no transaction code here, unlike the handlers that derive from
 * AbstractMessageHandler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PredefinedNotes
{
    public class DeletePredefinedNoteHandler(
        IPredefinedNoteRepository predefinedNoteRepository,
        IAuditEventDAO auditory)
        : AutoCommitMessageHandler<DeletePredefinedNoteRequest>
    {
        private readonly IPredefinedNoteRepository predefinedNoteRepository = predefinedNoteRepository;
        private readonly IAuditEventDAO auditory = auditory;

        protected override AbstractMessage Process(DeletePredefinedNoteRequest message)
        {
            var predefinedNote = predefinedNoteRepository.FindById(message.Id);
            // The loaded entity is kept in a local because the audit text below still describes it
            // after Delete.
            predefinedNoteRepository.Delete(predefinedNote);

            // The audit event is tied to the original request message, with a localized text
            // filled in with Audit.String of the deleted note.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PredefinedNote_Delete, message)
                .Text(POS.Common.Localization.Res.Msg.MSG_PREDEFINED_NOTE_DELETED, Audit.String(predefinedNote)));

            return new DeletePredefinedNoteResponse();
        }
    }
}
