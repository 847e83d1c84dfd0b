/*
 * Rejects a sales order by id on behalf of the request's sender, leaves all the work to the sales
 * order service, and answers with an empty response.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class RejectSalesOrderHandler : AutoCommitMessageHandler<RejectSalesOrderRequest>
	{
		private readonly ISalesOrderService service;

		public RejectSalesOrderHandler(ISalesOrderService service)
		{
			this.service = service;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(RejectSalesOrderRequest request)
		{
			service.Reject(request.Sender, request.SalesOrderId);
			return new RejectSalesOrderResponse();
		}
	}
}
