/*
 * Validates a table payment settings edit DTO and saves nothing. The DTO goes to
 * SettingsFileForEditionDTOValidator together with every stored settings file, and the resulting
 * notification is returned unchanged.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using System.Linq;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TablePaymentSettings
{
    public class ValidateTablePaymentSettingsHandler : AutoCommitMessageHandler<ValidateTablePaymentSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;

        public ValidateTablePaymentSettingsHandler(ISettingsFileRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateTablePaymentSettingsRequest request)
        {
            // FindAll is not filtered by type, so the validator receives stored settings files of
            // every type, not only table payment ones.
            var notificationMessages = SettingsFileForEditionDTOValidator.Validate(request.Data, repository.FindAll().ToArray());
            return new ValidateTablePaymentSettingsResponse
            {
                Notification = notificationMessages
            };
        }
	}
}
