/*
 * Deletes a table payment settings file by id and registers an audit event describing it. No usage
 * check runs here. Workplace usage is only reported by CanDeleteTablePaymentSettingsHandler, which
 * this handler does not call.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TablePaymentSettings
{
    public class DeleteTablePaymentSettingsHandler : AutoCommitMessageHandler<DeleteTablePaymentSettingsRequest>
    {
        private readonly ISettingsFileRepository settingsFileRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteTablePaymentSettingsHandler(ISettingsFileRepository settingsFileRepository, IAuditEventDAO auditory)
        {
            this.settingsFileRepository = settingsFileRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteTablePaymentSettingsRequest message)
        {
            var entity = settingsFileRepository.FindById(message.Id);
            settingsFileRepository.Delete(entity);
            // The audit text is built from the entity loaded before Delete, so it describes the
            // removed file. Registration follows Delete, so a delete that throws is not audited.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.CardProcessorTablePaymentSettings_Delete, message).Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_CARD_PROCESSOR_TABLE_PAYMENT_SETTINGS_DELETED, Audit.String(entity)));
            return new DeleteTablePaymentSettingsResponse(); ;
        }
    }
}
