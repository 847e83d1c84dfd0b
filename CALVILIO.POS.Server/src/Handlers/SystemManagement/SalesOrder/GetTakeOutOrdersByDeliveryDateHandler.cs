/*
 * Returns take-out orders whose delivery falls within a 30-day window starting at the requested
 * date. The types and statuses are chosen by the request, and the results are filtered for trainee
 * users.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SalesOrder;

public class GetTakeOutOrdersByDeliveryDateHandler : AutoCommitMessageHandler<GetTakeOutOrdersByDeliveryDateRequest>
{
	private readonly ISalesOrderDAO dao;
	private readonly IUserRepository userRepository;

	public GetTakeOutOrdersByDeliveryDateHandler(ISalesOrderDAO dao, IUserRepository userRepository)
	{
		this.dao = dao;
		this.userRepository = userRepository;
	}

	protected override AbstractMessage Process(GetTakeOutOrdersByDeliveryDateRequest request)
	{
		// Sender.UserId must have a value, or Value throws. The user is fetched only for its
		// IsTrainee flag.
		var user = userRepository.FindById(request.Sender.UserId.Value);
		// A DeliveryDate at 00:00:00 gives an end of 23:59:59 on the 30th day, which is
		// DeliveryDate plus 29 days. The flag passed here is true, where the standard handler
		// passes false.
		var notes = dao.GetSalesOrdersByDeliveryDate(request.DeliveryDate, request.DeliveryDate.AddDays(30).AddSeconds(-1), request.Types, request.Statuses, true, user.IsTrainee).ToArray();
		return new GetTakeOutOrdersByDeliveryDateResponse
		{
			SalesOrders = notes
		};
	}
}
