/*
 * Deletes training sessions by the ids in the request in one repository call. It then registers a
 * single audit event rather than one per session, and returns an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TrainingSettings
{
    /// <summary>
    /// Deletes the chosen training sessions and records how many were asked for in the audit log.
    /// </summary>
    public class DeleteTrainingSessionsHandler : AutoCommitMessageHandler<DeleteTrainingSessionsRequest>
    {
        private readonly ITrainingSessionRepository repository;
        private readonly IAuditEventDAO audit;

        public DeleteTrainingSessionsHandler(ITrainingSessionRepository repository, IAuditEventDAO audit)
        {
            this.repository = repository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(DeleteTrainingSessionsRequest request)
        {
            // All ids go to the repository together; the handler does not itself check that each
            // id exists.
            repository.DeleteAll(request.Ids);
            // The count comes from the request array, not from the repository. For example, ids
            // {3, 7, 7} log a count of 3, even though duplicate or unknown ids may delete fewer
            // sessions.
            audit.Register(
                Services.Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.Training_Delete_All, request)
                .Text(Res.Msg.MSG_DELETED_TRAINING_SESSIONS, request.Ids.Length)
                );
            return new DeleteTrainingSessionsResponse();
        }
    }
}
