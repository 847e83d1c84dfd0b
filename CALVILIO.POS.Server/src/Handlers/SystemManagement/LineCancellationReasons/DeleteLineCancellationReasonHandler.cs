/*
 * Deletes one line cancellation reason by the requested id and registers an audit event describing
 * it. The work is done in Process, the override point of AutoCommitMessageHandler, so this handler
 * opens no UnitOfWork transaction of its own, unlike the Create, Edit and Save handlers.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using res = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.LineCancellationReasons
{
    public class DeleteLineCancellationReasonHandler : AutoCommitMessageHandler<DeleteLineCancellationReasonRequest>
    {
        private readonly ILineCancellationReasonRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeleteLineCancellationReasonHandler(ILineCancellationReasonRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteLineCancellationReasonRequest message)
        {
            var reason = repository.FindById(message.Id);

            repository.Delete(reason);

            // The audit text is built from the entity loaded before Delete, so it describes the
            // record just removed. The request message is also passed to the event.
            auditory.Register(Services.Audit
                            .Event(AuditEventType.LineCancellationReason_Delete, message)
                            .Text(res.Msg.MSG_LINE_CANCELLATION_REASON_DELETED, Services.Audit.String(reason)));

            return new DeleteLineCancellationReasonResponse();
        }
    }
}
