/*
 * Returns one pending sales order by id. The request's IsTrainingMode flag is passed to the DAO
 * with the id, and the DAO's result goes into the response unchanged.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetPendingSalesOrderByIdHandler : AutoCommitMessageHandler<GetPendingSalesOrderByIdRequest>
	{
		private readonly ISalesOrderDAO dao;

		public GetPendingSalesOrderByIdHandler(ISalesOrderDAO dao)
		{
			this.dao = dao;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetPendingSalesOrderByIdRequest request)
		{
			return new GetPendingSalesOrderByIdResponse { Order = dao.GetPendingSalesOrderById(request.OrderId, request.IsTrainingMode) };
		}
	}
}
