/*
 * Lists the sales orders that fall between two business days, limited to the given point-of-sale
 * group ids. The DAO query result is copied to the response as an array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SalesOrder;

public class GetSalesOrdersByBusinessDayHandler : AutoCommitMessageHandler<GetSalesOrdersByBusinessDayRequest>
{
	private readonly ISalesOrderDAO dao;

	public GetSalesOrdersByBusinessDayHandler(ISalesOrderDAO dao)
	{
		this.dao = dao;
	}

	protected override AbstractMessage Process(GetSalesOrdersByBusinessDayRequest request)
	{
		// The from day, the to day and the group ids are forwarded unchanged. How the range bounds
		// and an empty group list are treated is left to the DAO.
		var notes = dao.GetSalesOrdersBetweenBusinessDay(request.FromBusinessDay, request.ToBusinessDay,
				request.PosGroupIds)
			.ToArray();
		return new GetSalesOrdersByBusinessDayResponse
		{
			SalesOrders = notes
		};
	}
}
