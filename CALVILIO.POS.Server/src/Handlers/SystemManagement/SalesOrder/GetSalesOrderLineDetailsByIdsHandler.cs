/*
 * Returns line details for the sales orders whose ids are given in the request. The ids are passed
 * directly to the DAO, and its rows are returned as an array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SalesOrder;

public class GetSalesOrderLineDetailsByIdsHandler : AutoCommitMessageHandler<GetSalesOrderLineDetailsByIdsRequest>
{
	private readonly ISalesOrderDAO salesOrderDao;

	public GetSalesOrderLineDetailsByIdsHandler(ISalesOrderDAO salesOrderDao)
	{
		this.salesOrderDao = salesOrderDao;
	}

	protected override AbstractMessage Process(GetSalesOrderLineDetailsByIdsRequest request)
	{
		// The ids are not checked or deduplicated here; whatever the DAO returns for them is
		// materialized with ToArray.
		var linesDetails = this.salesOrderDao.GetSalesOrderLineDetailsByIds(request.SalesOrdersIds).ToArray();

		return new GetSalesOrderLineDetailsByIdsResponse
		{
			LineDetails = linesDetails
		};
	}
}
