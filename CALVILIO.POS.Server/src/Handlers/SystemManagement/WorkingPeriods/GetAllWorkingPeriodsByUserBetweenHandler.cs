/*
 * Returns the working periods between From and To that belong to the requesting user only; the
 * user id comes from the message sender, not from the request body.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public class GetAllWorkingPeriodsByUserBetweenHandler : AutoCommitMessageHandler<GetAllWorkingPeriodsByUserBetweenRequest>
{
    private readonly IWorkingPeriodDAO dao;

    public GetAllWorkingPeriodsByUserBetweenHandler(IWorkingPeriodDAO dao)
    {
        this.dao = dao;
    }

    protected override AbstractMessage Process(GetAllWorkingPeriodsByUserBetweenRequest request)
    {
        return new GetAllWorkingPeriodsByUserBetweenResponse
        {
            All=dao.GetBetweenByUser(request.From, request.To, request.Sender.UserId!.Value)
        };
    }
}
