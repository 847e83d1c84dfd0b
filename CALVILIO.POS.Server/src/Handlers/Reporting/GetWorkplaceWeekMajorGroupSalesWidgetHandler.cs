/*
 * Returns this week's sales per major group for either one requested workplace or all workplaces
 * returned for the sending user, passing the DAO result through unchanged.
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

public class GetWorkplaceWeekMajorGroupSalesWidgetHandler(
    IWidgetDAO dao,
    IWorkplaceRepository repository,
    IDataByUserService dataByUser) : AutoCommitMessageHandler<GetWorkplaceWeekMajorGroupSalesWidgetRequest>
{
    protected override AbstractMessage Process(GetWorkplaceWeekMajorGroupSalesWidgetRequest request)
    {
        // A given WorkplaceId yields a one-element set; only without it is the sender's UserId
        // read to find the user's workplaces.
        var workplaces = request.WorkplaceId.HasValue
            ? repository.FindById(request.WorkplaceId.Value).AsArray()
            : dataByUser.GetWorkplacesBy(request.Sender.UserId.Value);

        // One DAO call covers the whole set, as an array.
        var sales = dao.GetWeekMajorGroupSales(workplaces.ToArray());
        return new GetWorkplaceWeekMajorGroupSalesWidgetResponse { Sales = sales };
    }
}
