/*
 * Deletes one SmartMenu order settings record by Id and then registers an audit event that
 * describes it. The entity is loaded first so the same instance can be passed to the repository
 * delete and rendered into the audit text.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class DeleteSmartMenuOrderSettingsHandler(ISmartMenuOrderSettingsRepository repository, IAuditEventDAO auditory) : AutoCommitMessageHandler<DeleteSmartMenuOrderSettingsRequest>
    {
        private readonly ISmartMenuOrderSettingsRepository repository = repository;
        private readonly IAuditEventDAO auditory = auditory;

        protected override AbstractMessage Process(DeleteSmartMenuOrderSettingsRequest message)
        {
            var model = repository.FindById(message.Id);
            repository.Delete(model);

            // Audit.String reads the model already loaded in memory, so it still works after the
            // repository delete. The original request message is attached to the event.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SmartMenuOrderSettings_Delete, message).Text(Msg.MSG_SMART_MENU_ORDER_SETTINGS_DELETED, Audit.String(model)));

            return new DeleteSmartMenuOrderSettingsResponse();
        }
    }
}
