/*
 * Cancels a workplace's pending update on request: the workplace is looked up by the id in the
 * request, its update record is found and cancelled, and an audit entry is written naming this
 * server's application version and the workplace's name.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class CancelWorkplaceUpdateHandler : AutoCommitMessageHandler<CancelWorkPlaceUpdateRequest>
    {
        private readonly IWorkplaceUpdateRepository updateRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IAuditEventDAO audit;
        /// <summary>
        /// Read only for ApplicationVersion, which goes into the audit text.
        /// </summary>
        private readonly ISystemEnvironment environment;

        public CancelWorkplaceUpdateHandler(ISystemEnvironment environment, IAuditEventDAO audit, IWorkplaceRepository workplaceRepository, IWorkplaceUpdateRepository updateRepository)
        {
            this.environment = environment;
            this.audit = audit;
            this.workplaceRepository = workplaceRepository;
            this.updateRepository = updateRepository;
        }

        /// <summary>
        /// Cancels the pending update for the given workplace and audits it with this server's
        /// application version.
        /// </summary>
        protected override AbstractMessage Process(CancelWorkPlaceUpdateRequest request)
        {
            // Looked up first because both the update lookup and the audit text need the workplace
            // entity.
            var workplace = workplaceRepository.FindById(request.WorkplaceId);
            updateRepository.FindByWorkplace(workplace).Cancel();
            // Registered after Cancel, so an exception from Cancel leaves no audit entry for the
            // attempt.
            audit.Register(Audit.Event(AuditEventType.Workplace_CancelUpdate, request)
                                .Text(Res.Msg.MSG_WORKPLACE_UPDATE_CANCEL, environment.ApplicationVersion, workplace.Name));

            // The reply type is SendWorkPlaceUpdateResponse, not a cancel-specific response, so
            // callers must expect that type.
            return new SendWorkPlaceUpdateResponse();
        }
    }
}
