/*
 * Returns the pending sales orders for the requested product ids. The ids go straight to the DAO
 * query, and its results are copied into the response.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SalesOrder;

public class GetPendingSalesOrdersByProductHandler : AutoCommitMessageHandler<GetPendingSalesOrdersByProductRequest>
{
	private readonly ISalesOrderDAO dao;

	public GetPendingSalesOrdersByProductHandler(ISalesOrderDAO dao)
	{
		this.dao = dao;
	}

	protected override AbstractMessage Process(GetPendingSalesOrdersByProductRequest request)
	{
		// ToArray materializes the DAO result, so the response carries a fixed array rather than a
		// lazy sequence.
		var notes = dao.GetPendingSalesOrdersByProduct(request.ProductIds).ToArray();

		return new GetPendingSalesOrdersByProductResponse
		{
			SalesOrders = notes
		};
	}
}
