/*
 * Deletes the workplace with the requested id and records an audit event naming it. The entity is
 * loaded and its SifSettings cleared before it is passed to the repository's Delete. The audit
 * entry is then built from the request, with the workplace's name as the message argument.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Security;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class DeleteWorkplaceHandler(IWorkplaceRepository workplaceRepository, IAuditEventDAO audit) : AutoCommitMessageHandler<DeleteWorkplaceRequest>
{
    protected override AbstractMessage Process(DeleteWorkplaceRequest request)
    {
        var workplace = workplaceRepository.FindById(request.Id);
        // SifSettings is set to null on the loaded entity before Delete receives it.
        workplace.SifSettings = null;
        workplaceRepository.Delete(workplace);

        // The name is read from the in-memory entity after Delete has run, so it comes from the
        // object loaded above.
        audit.Register(Services.Audit.Event(AuditEventType.Workplace_Delete, request).Text(Res.Msg.MSG_WORKPLACE_DELETED, $"{workplace.Name}"));
        return new DeleteWorkplaceResponse();
    }
}
