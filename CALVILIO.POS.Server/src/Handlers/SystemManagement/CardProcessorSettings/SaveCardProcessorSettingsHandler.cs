/*
 * Stores a settings file from its edition DTO and records an audit event. GetCardProcessorSettings
 * creates a new SettingsFile for Id 0 or loads the stored one. It then copies the trimmed name,
 * the type and the trimmed content, and Process saves and audits the result.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CardProcessorSettings
{
    public class SaveCardProcessorSettingsHandler : AutoCommitMessageHandler<SaveCardProcessorSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;
        private readonly IAuditEventDAO auditory;

        public SaveCardProcessorSettingsHandler(ISettingsFileRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveCardProcessorSettingsRequest request)
        {
            var cardProcessorSettings = GetCardProcessorSettings(request.Data);

            repository.Save(cardProcessorSettings);

            var auditEvent = Audit
                .Event(AuditEventType.CardProcessorSettings_Save, request)
                .Text(Msg.MSG_CARD_PROCESSOR_SETTINGS_SAVED, Audit.String(cardProcessorSettings));
            auditory.Register(auditEvent);

            return new SaveCardProcessorSettingsResponse();
        }

        private SettingsFile GetCardProcessorSettings(SettingsFileForEditionDTO dto)
        {
            // Id 0 comes from a new or duplicated form; any other Id overwrites the stored file in
            // place.
            var cardProcessorSettings = dto.Id == 0 ? new SettingsFile() : repository.FindById(dto.Id);
            cardProcessorSettings.Name = dto.Name.Trim();
            // Type is copied as sent rather than set to CardProcessor, and it decides whether
            // GetAllCardProcessorSettingsHandler lists the file.
            cardProcessorSettings.Type = dto.Type;
            // Trimming drops leading and trailing whitespace from the stored file text.
            cardProcessorSettings.Content = dto.Content.Trim();

            return cardProcessorSettings;
        }
    }
}
