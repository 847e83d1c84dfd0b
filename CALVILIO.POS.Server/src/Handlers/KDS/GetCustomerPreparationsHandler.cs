/*
 * Returns customer-facing preparation lists in one response: pending preparations as InProgress
 * and ready ones as Ready.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class GetCustomerPreparationsHandler : AutoCommitMessageHandler<GetCustomerPreparationsRequest>
{
    private readonly ICustomerPreparationDAO customerPreparationDAO;

    public GetCustomerPreparationsHandler(
        ICustomerPreparationDAO customerPreparationDAO)
    {
        this.customerPreparationDAO = customerPreparationDAO;
    }

    protected override AbstractMessage Process(GetCustomerPreparationsRequest request)
    {
        return new GetCustomerPreparationsResponse()
        {
            InProgress = customerPreparationDAO.GetPendingCustomerPreparations().ToArray(),
            Ready = customerPreparationDAO.GetReadyCustomerPreparations(request.IncludeServedOrders).ToArray()
        };
    }
}
