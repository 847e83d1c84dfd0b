/*
 * Returns the pending preparation items for one kitchen display. The display is looked up by
 * DisplayId and handed to the preparation DAO, whose result becomes the response's Items.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class GetPendingPreparationsHandler : AutoCommitMessageHandler<GetPendingPreparationsRequest>
{
    private readonly IPreparationDAO dao;
    private readonly IKitchenDisplayRepository kitchenDisplayRepository;

    public GetPendingPreparationsHandler(
        IPreparationDAO dao,
        IKitchenDisplayRepository kitchenDisplayRepository)
    {
        this.dao = dao;
        this.kitchenDisplayRepository = kitchenDisplayRepository;
    }

    protected override AbstractMessage Process(GetPendingPreparationsRequest request)
    {
        var display = kitchenDisplayRepository.FindById(request.DisplayId);
        // Unlike the last-updated query, this call takes only the display and has no sibling-items
        // option.
        var items = dao.FindPreparationItems(display);

        return new GetPendingPreparationsResponse()
        {
            Items = items
        };
    }
}
