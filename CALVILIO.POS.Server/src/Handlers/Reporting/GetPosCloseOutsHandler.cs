/*
 * Asks the close-out data access object for close-outs between the request's from and to close
 * dates for the given POS group ids, and returns them as they come.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetPosCloseOutsHandler(IPosCloseOutDAO dao) : AutoCommitMessageHandler<GetPosCloseOutsRequest>
{
    protected override AbstractMessage Process(GetPosCloseOutsRequest request)
    {
        return new GetPosCloseOutsResponse()
        {
            PosCloseOuts = dao.GetBetweenCloseDates(request.FromCloseDate, request.ToCloseDate, request.PosGroupIds)
        };
    }
}
