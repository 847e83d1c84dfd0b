/*
 * Returns today's sales figure for either one requested workplace or all workplaces returned for
 * the sending user, with the same branching as its sibling handlers written as an if/else.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceTodaySalesWidgetHandler(
    IWidgetDAO dao,
    IWorkplaceRepository repository,
    IDataByUserService dataByUser) : AutoCommitMessageHandler<GetWorkplaceTodaySalesWidgetRequest>
{
    protected override AbstractMessage Process(GetWorkplaceTodaySalesWidgetRequest request)
    {
        // Declared as IEnumerable so both branches can assign to it.
        IEnumerable<Workplace> workplaces;
        // A given WorkplaceId yields a one-element set; only without it is the sender's UserId
        // read.
        if (request.WorkplaceId.HasValue)
        {
            workplaces = repository.FindById(request.WorkplaceId.Value).AsArray();
        }
        else
        {
            workplaces = dataByUser.GetWorkplacesBy(request.Sender.UserId.Value);
        }
        
        // ToArray turns either branch's result into the array the DAO takes; a single call covers
        // every chosen workplace.
        var sales = dao.GetTodaySales(workplaces.ToArray());
        return new GetWorkplaceTodaySalesWidgetResponse { Sales = sales };
    }
}
