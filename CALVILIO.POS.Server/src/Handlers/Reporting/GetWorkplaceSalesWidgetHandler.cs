/*
 * Returns a sales widget for one workplace, pairing the loaded workplace's id and name with the
 * sales figure the DAO computes for it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceSalesWidgetHandler(IWidgetDAO dao, IWorkplaceRepository repository)
    : AutoCommitMessageHandler<GetWorkplaceSalesWidgetRequest>
{
    protected override AbstractMessage Process(GetWorkplaceSalesWidgetRequest request)
    {
        // The DTO's id and name come from this loaded entity, not from the request.
        var workplace = repository.FindById(request.WorkplaceId);
        // GetSales takes a collection; it gets a one-element collection holding just this
        // workplace.
        return new GetWorkplaceSalesWidgetResponse
        {
            Sales = new WorkplaceSalesWidgetDTO
            {
                WorkplaceId = workplace.Id,
                WorkplaceName = workplace.Name,
                Sales = dao.GetSales([workplace])
            }
        };
    }
}
