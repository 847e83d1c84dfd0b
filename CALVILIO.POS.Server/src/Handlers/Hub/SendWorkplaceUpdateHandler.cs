/*
 * Sends an update to one workplace and audits it. The workplace is loaded by id, its
 * workplace-update record is found, and SendUpdate is called. The audit text names the application
 * version taken from the server's system environment, not from the workplace, together with the
 * workplace name.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class SendWorkplaceUpdateHandler : AutoCommitMessageHandler<SendWorkPlaceUpdateRequest>
    {
        private readonly IWorkplaceUpdateRepository updateRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IAuditEventDAO audit;
        private readonly ISystemEnvironment environment;

        public SendWorkplaceUpdateHandler(IWorkplaceUpdateRepository updateRepository, IWorkplaceRepository workplaceRepository, IAuditEventDAO audit, ISystemEnvironment environment)
        {
            this.updateRepository = updateRepository;
            this.workplaceRepository = workplaceRepository;
            this.audit = audit;
            this.environment = environment;
        }

        protected override AbstractMessage Process(SendWorkPlaceUpdateRequest request)
        {
            var workplace = workplaceRepository.FindById(request.WorkplaceId);
            updateRepository.FindByWorkplace(workplace).SendUpdate();
            // The audit runs after SendUpdate, so it is only recorded when SendUpdate returns
            // without throwing.
            audit.Register(Audit.Event(AuditEventType.Workplace_SendUpdate, request).Text(Res.Msg.MSG_WORKPLACE_UPDATE_SEND, environment.ApplicationVersion, workplace.Name));
            return new SendWorkPlaceUpdateResponse();
        }
    }
}
