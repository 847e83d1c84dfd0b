/*
 * Returns the most recently updated pending preparation items for one kitchen display. The display
 * is resolved from DisplayId first, because the DAO query takes the display entity rather than its
 * id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class GetLastUpdatedPendingPreparationsHandler : AutoCommitMessageHandler<GetLastUpdatedPendingPreparationsRequest>
{
    private readonly IPreparationDAO dao;
    private readonly IKitchenDisplayRepository kitchenDisplayRepository;

    public GetLastUpdatedPendingPreparationsHandler(
        IPreparationDAO dao,
        IKitchenDisplayRepository kitchenDisplayRepository)
    {
        this.dao = dao;
        this.kitchenDisplayRepository = kitchenDisplayRepository;
    }

    protected override AbstractMessage Process(GetLastUpdatedPendingPreparationsRequest request)
    {
        var display = kitchenDisplayRepository.FindById(request.DisplayId);
        // IncludeSiblingItems is forwarded unchanged; the DAO's result is returned as is, without
        // filtering here.
        var items = dao.FindLastUpdatedPreparationItems(display, request.IncludeSiblingItems);

        return new GetLastUpdatedPendingPreparationsResponse()
        {
            Items = items
        };
    }
}
