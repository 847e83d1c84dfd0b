/*
 * Reports whether a cash-control settings file may be deleted. CanBeDeleted is false when any POS
 * with cash control enabled references the settings file with the requested id, and true
 * otherwise.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CashControlSettings;

public class CanDeleteCashControlSettingsHandler : AutoCommitMessageHandler<CanDeleteCashControlSettingsRequest>
{
    private readonly IPosRepository posRepository;

    public CanDeleteCashControlSettingsHandler(IPosRepository posRepository)
    {
        this.posRepository = posRepository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(CanDeleteCashControlSettingsRequest request)
    {
        return new CanDeleteCashControlSettingsResponse()
        {
            CanBeDeleted = !IsUsedByPos(request.Id)
        };
    }

    private bool IsUsedByPos(int cashControlSettingsId)
    {
        // Only POS entries with cash control enabled are considered. A file referenced solely by a
        // POS with cash control switched off is treated as unused, so it can be deleted.
        return posRepository.FindAll()
                            .Where(x => x.CashControl.Enabled)
                            .Select(x => x.CashControl.SettingsFile)
                            .Where(x => x.Id == cashControlSettingsId)
                            .Any();
    }
}
