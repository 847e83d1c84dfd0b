/*
 * Returns one sales widget per workplace returned for the sending user, each filled by its own DAO
 * call on that single workplace.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceSalesWidgetsHandler(IWidgetDAO dao, IDataByUserService dataByUser) : AutoCommitMessageHandler<GetWorkplaceSalesWidgetsRequest>
{
    protected override AbstractMessage Process(GetWorkplaceSalesWidgetsRequest request)
    {
        // ToArray enumerates the user's workplaces here, at the start of Process.
        var workplaces = dataByUser.GetWorkplacesBy(request.Sender.UserId.Value).ToArray();
        
        // The final ToArray runs the Select here, so every GetSales call happens inside Process; N
        // workplaces mean N separate DAO calls.
        return new GetWorkplaceSalesWidgetsResponse
        {
            Sales = workplaces
                .Select(w => new WorkplaceSalesWidgetDTO
                {
                    WorkplaceId = w.Id,
                    WorkplaceName = w.Name,
                    Sales = dao.GetSales([w])
                })
                .ToArray()
        };
    }
}
