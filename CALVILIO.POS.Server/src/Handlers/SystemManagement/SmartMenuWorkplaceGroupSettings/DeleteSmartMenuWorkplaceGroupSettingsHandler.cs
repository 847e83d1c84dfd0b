/*
 * Deletes one smart-menu workplace group settings record by id and records an audit event for it.
 * Process loads the entity, removes it through the repository, then registers an audit entry whose
 * text carries the deleted entity's name, and replies with an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuWorkplaceGroupSettings;

public class DeleteSmartMenuWorkplaceGroupSettingsHandler
    : AutoCommitMessageHandler<DeleteSmartMenuWorkplaceGroupSettingsRequest>
{
    private readonly ISmartMenuWorkplaceGroupSettingsRepository repository;
    private readonly IAuditEventDAO audit;

    public DeleteSmartMenuWorkplaceGroupSettingsHandler(ISmartMenuWorkplaceGroupSettingsRepository repository,
        IAuditEventDAO audit)
    {
        this.repository = repository;
        this.audit = audit;
    }

    protected override AbstractMessage Process(DeleteSmartMenuWorkplaceGroupSettingsRequest request)
    {
        var entity = repository.FindById(request.Id);

        // The entity is loaded before the delete so its name is still at hand for the audit text
        // below.
        repository.Delete(entity);

        // A null name is logged as an empty string rather than passed on as null.
        audit.Register(Audit
            .Event(AuditEventType.SmartMenuWorkplaceGroupSettings_Delete, request)
            .Text(Msg.MSG_SMART_MENU_WORKPLACE_GROUP_SETTINGS_DELETED, entity.Name?? ""));

        return new DeleteSmartMenuWorkplaceGroupSettingsResponse();
    }
}
