/*
 * Returns one tickets widget per workplace returned for the sending user, each filled by its own
 * DAO call on that single workplace.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceTicketsWidgetsHandler(IWidgetDAO dao, IDataByUserService dataByUser) : AutoCommitMessageHandler<GetWorkplaceTicketsWidgetsRequest>
{
    protected override AbstractMessage Process(GetWorkplaceTicketsWidgetsRequest request)
    {
        // No ToArray here; the Select below enumerates this sequence once.
        var workplaces = dataByUser.GetWorkplacesBy(request.Sender.UserId.Value);

        // The final ToArray runs the Select inside Process, so all GetTickets calls happen here; N
        // workplaces mean N DAO calls.
        return new GetWorkplaceTicketsWidgetsResponse
        {
            Tickets = workplaces
                .Select(w => new WorkplaceTicketsWidgetDTO
                {
                    WorkplaceId = w.Id,
                    WorkplaceName = w.Name,
                    Tickets = dao.GetTickets([w])
                })
                .ToArray()
        };
    }
}
