/*
 * Builds a sales heat map over a date range, either for one requested workplace or for every
 * workplace returned for the sending user, and returns the DAO result unchanged in the response.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceSalesHeatMapHandler(
    IWidgetDAO dao,
    IWorkplaceRepository workplaceRepository,
    IDataByUserService dataByUser) : AutoCommitMessageHandler<GetWorkplaceSalesHeatMapRequest>
{
    protected override AbstractMessage Process(GetWorkplaceSalesHeatMapRequest request)
    {
        // An explicit WorkplaceId wins and yields a one-element set; the sender's UserId is read
        // only when no id is given.
        var workplaces = request.WorkplaceId.HasValue
            ? workplaceRepository.FindById(request.WorkplaceId.Value).AsArray()
            : dataByUser.GetWorkplacesBy(request.Sender.UserId.Value);

        // ToArray fixes the chosen set as an array before it reaches the DAO, whichever branch
        // produced it.
        var heatMap = dao.GetSalesHeatMap(workplaces.ToArray(), request.From, request.To, request.IncludeHalfHours);

        return new GetWorkplaceSalesHeatMapResponse
        {
            HeatMap = heatMap
        };
    }
}
