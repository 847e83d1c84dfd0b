/*
 * Checks a settings-file edition DTO with SettingsFileForEditionDTOValidator against every stored
 * settings file and returns the resulting notification. Nothing is saved, and files of all types
 * are passed in, not just cash-control ones.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CashControlSettings;

public class ValidateCashControlSettingsHandler : AutoCommitMessageHandler<ValidateCashControlSettingsRequest>
{
    private readonly ISettingsFileRepository repository;

    public ValidateCashControlSettingsHandler(ISettingsFileRepository repository)
    {
        this.repository = repository;
    }

    protected override AbstractMessage Process(ValidateCashControlSettingsRequest request)
    {
        return new ValidateCashControlSettingsResponse()
        {
            Notification = SettingsFileForEditionDTOValidator.Validate(request.Data, repository.FindAll())
        };
    }
}
