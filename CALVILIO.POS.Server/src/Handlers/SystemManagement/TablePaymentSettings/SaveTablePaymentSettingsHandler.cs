/*
 * Stores a table payment settings file from an edit DTO and audits the save. The private helper
 * turns the DTO into an entity, either new or loaded, and copies the trimmed name, the trimmed
 * content and the type onto it. Process then saves the entity and registers an audit event that
 * carries the entity's audit string.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TablePaymentSettings
{
    public class SaveTablePaymentSettingsHandler : AutoCommitMessageHandler<SaveTablePaymentSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;
        private readonly IAuditEventDAO auditory;

        public SaveTablePaymentSettingsHandler(ISettingsFileRepository repository, IAuditEventDAO auditory)
        {
			this.repository = repository;
			this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveTablePaymentSettingsRequest request)
        {
            var entity = GetTablePaymentSettings(request.Data);
            repository.Save(entity);
            // Registration comes after Save, so a save that throws leaves no audit record.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.CardProcessorTablePaymentSettings_Save, request).Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_CARD_PROCESSOR_TABLE_PAYMENT_SETTINGS_SAVED, Audit.String(entity)));
            return new SaveTablePaymentSettingsResponse();
        }

        private SettingsFile GetTablePaymentSettings(SettingsFileForEditionDTO dto)
        {
            // An Id of 0 marks a new file, as the duplicate handler sends. Any other id loads the
            // stored entity, so Save updates it in place. Only name, type and content are copied,
            // and every other field of a loaded entity keeps its stored value.
            var entity = dto.Id == 0 ? new SettingsFile() : repository.FindById(dto.Id);
            // Trim removes only surrounding whitespace, so "  Bar " becomes "Bar". A null Name or
            // Content throws here.
            entity.Name = dto.Name.Trim();
            entity.Type = dto.Type;
            entity.Content = dto.Content.Trim();
            return entity;
        }
	}
}
