/*
 * Fetches a table-companions heat map for one workplace over a date range, passing the
 * IncludeHalfHours flag through, and returns it unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceTableCompanionsHeatMapHandler(IWidgetDAO dao) : AutoCommitMessageHandler<GetWorkplaceTableCompanionsHeatMapRequest>
{
    protected override AbstractMessage Process(GetWorkplaceTableCompanionsHeatMapRequest request)
    {
        // WorkplaceId goes straight to the DAO; unlike the sales and tickets heat maps, there is
        // no fallback to the sender's workplaces.
        var heatMap = dao.GetTableCompanionsHeatMap(request.WorkplaceId, request.From, request.To, request.IncludeHalfHours);

        return new GetWorkplaceTableCompanionsHeatMapResponse
        {
            HeatMap = heatMap
        };
    }
}
