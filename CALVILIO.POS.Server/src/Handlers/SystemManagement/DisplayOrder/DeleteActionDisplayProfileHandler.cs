/*
 * Handles a request to remove an action display profile: it loads the profile by the request's id,
 * deletes it through the repository, records an audit event of the delete type whose text carries
 * the profile's string form, and answers with an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

using DomainRepositories = CALVILIO.POS.Domain.Repositories;
using BusSecurity = CALVILIO.POS.Bus.Security;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class DeleteActionDisplayProfileHandler : AutoCommitMessageHandler<DeleteActionDisplayProfileRequest>
{
    private readonly IAuditEventDAO audit;
    private readonly DomainRepositories.IActionDisplayProfileRepository repository;

    public DeleteActionDisplayProfileHandler(IAuditEventDAO audit, DomainRepositories.IActionDisplayProfileRepository repository)
    {
        this.audit = audit;
        this.repository = repository;
    }

    protected override AbstractMessage Process(DeleteActionDisplayProfileRequest request)
    {
        var domain =  repository.FindById(request.Id);
        repository.Delete(domain);
        // The profile was read before Delete ran, so the in-memory object can still be turned into
        // text for the audit message.
        audit.Register(CALVILIO.POS.Server.Services.Audit.Event(BusSecurity.DTOs.AuditEventType.ActionDisplayProfile_Delete, request).Text(Msg.MSG_ACTION_DISPLAY_PROFILE_DELETED, Audit.String(domain)));
        return new DeleteActionDisplayProfileResponse();
    }
}
