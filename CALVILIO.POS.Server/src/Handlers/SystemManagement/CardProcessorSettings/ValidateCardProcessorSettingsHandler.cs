/*
 * Validates a settings file edition DTO by passing it, together with every stored settings file,
 * to SettingsFileForEditionDTOValidator, and returns the resulting notification.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CardProcessorSettings
{
    public class ValidateCardProcessorSettingsHandler : AutoCommitMessageHandler<ValidateCardProcessorSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;

        public ValidateCardProcessorSettingsHandler(ISettingsFileRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateCardProcessorSettingsRequest request)
        {
            var response = new ValidateCardProcessorSettingsResponse();
            // FindAll is passed unfiltered, so the validator sees files of every type, not just
            // card processor ones.
            response.Notification = SettingsFileForEditionDTOValidator.Validate(request.Data, repository.FindAll());

            return response;
        }
    }
}
