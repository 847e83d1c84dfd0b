/*
 * Reports whether a card-processor settings file may be deleted. CanBeDeleted is false when any
 * POS with an enabled card processor references the settings file with the requested id, and true
 * otherwise.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CardProcessorSettings;

public class CanDeleteCardProcessorSettingsHandler : AutoCommitMessageHandler<CanDeleteCardProcessorSettingsRequest>
{
    private readonly IPosRepository posRepository;

    public CanDeleteCardProcessorSettingsHandler(IPosRepository posRepository)
    {
        this.posRepository = posRepository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(CanDeleteCardProcessorSettingsRequest request)
    {
        return new CanDeleteCardProcessorSettingsResponse()
        {
            CanBeDeleted = !IsUsedByPos(request.Id)
        };
    }

    private bool IsUsedByPos(int cardProcessorSettingsId)
    {
        // Disabled card processors are filtered out first. A file referenced only by a POS whose
        // card processor is turned off therefore counts as unused and can be deleted.
        return posRepository.FindAll()
                            .Where(x => x.CardProcessor.Enabled)
                            .Select(x => x.CardProcessor.SettingsFile)
                            .Where(x => x.Id == cardProcessorSettingsId)
                            .Any();
    }
}
