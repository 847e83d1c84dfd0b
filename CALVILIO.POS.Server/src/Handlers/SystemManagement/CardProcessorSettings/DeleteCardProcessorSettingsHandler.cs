/*
 * Deletes one card processor settings file by the request's Id and records an audit event naming
 * it. The entity is loaded before deletion, and the same in-memory object describes it in the
 * audit text afterwards.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CardProcessorSettings
{
    public class DeleteCardProcessorSettingsHandler : AutoCommitMessageHandler<DeleteCardProcessorSettingsRequest>
    {
        private readonly ISettingsFileRepository settingsFileRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteCardProcessorSettingsHandler(ISettingsFileRepository settingsFileRepository, IAuditEventDAO auditory)
        {
            this.settingsFileRepository = settingsFileRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteCardProcessorSettingsRequest message)
        {
            // Delete takes the loaded entity rather than the Id, so the lookup must come first.
            var cardProcessorSettings = settingsFileRepository.FindById(message.Id);
            settingsFileRepository.Delete(cardProcessorSettings);
            var auditEvent = Audit
                .Event(AuditEventType.CardProcessorSettings_Delete, message)
                .Text(Msg.MSG_CARD_PROCESSOR_SETTINGS_DELETED, Audit.String(cardProcessorSettings));
            auditory.Register(auditEvent);

            return new DeleteCardProcessorSettingsResponse();
        }
    }
}
