/*
 * Builds the occupancy widget for the requesting user. It looks up the user's workplaces from the
 * sender's user id, then reads occupancy through the widget data access for just those workplaces.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetOccupancyWidgetHandler(IWidgetDAO dao, IDataByUserService dataByUser): AutoCommitMessageHandler<GetOccupancyWidgetRequest>
{
    protected override AbstractMessage Process(GetOccupancyWidgetRequest request)
    {
        var workplaces = dataByUser.GetWorkplacesBy(request.Sender.UserId.Value).ToArray();

        return new GetOccupancyWidgetResponse()
        {
            Occupancy = dao.GetOccupancy(workplaces)
        };
    }
}
