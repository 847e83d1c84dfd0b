/*
 * Returns the sales orders of the Standard type whose delivery falls on the requested date. The
 * results are filtered by the DAO according to whether the sending user is a trainee.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SalesOrder;

public class GetPendingStandardSalesOrdersByDeliveryDateHandler : AutoCommitMessageHandler<GetPendingStandardSalesOrdersByDeliveryDateRequest>
{
	private readonly ISalesOrderDAO dao;
	private readonly IUserRepository userRepository;

	public GetPendingStandardSalesOrdersByDeliveryDateHandler(ISalesOrderDAO dao, IUserRepository userRepository)
	{
		this.dao = dao;
		this.userRepository = userRepository;
	}

	protected override AbstractMessage Process(GetPendingStandardSalesOrdersByDeliveryDateRequest request)
	{
		// Value throws InvalidOperationException when the request has no user id. The user is
		// loaded only to read IsTrainee.
		var user = userRepository.FindById(request.Sender.UserId.Value);
		// The window ends one second before the next day. A DeliveryDate at 00:00:00 gives an end
		// of 23:59:59 on the same day. Only Standard is passed as the type, statuses are null, and
		// the flag is false where the take-out handler passes true.
		var notes = dao.GetSalesOrdersByDeliveryDate(request.DeliveryDate, request.DeliveryDate.AddDays(1).AddSeconds(-1), SalesOrderType.Standard.AsArray(), null, false, user.IsTrainee).ToArray();

		return new GetPendingStandardSalesOrdersByDeliveryDateResponse
		{
			SalesOrders = notes
		};
	}
}
