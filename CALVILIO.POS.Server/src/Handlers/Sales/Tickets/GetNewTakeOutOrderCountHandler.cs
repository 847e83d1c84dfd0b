/*
 * Reports the number of new take-out orders by passing the DAO's count straight into the response;
 * nothing is read from the request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetNewTakeOutOrderCountHandler : AutoCommitMessageHandler<GetNewTakeOutOrderCountRequest>
{
    private readonly ITakeOutOrdersDAO dao;

    public GetNewTakeOutOrderCountHandler(ITakeOutOrdersDAO dao)
    {
        this.dao = dao;
    }

    protected override AbstractMessage Process(GetNewTakeOutOrderCountRequest request)
    {
        return new GetNewTakeOutOrderCountResponse
        {
            Count = dao.GetNewOrderCount()
        };
    }
}
