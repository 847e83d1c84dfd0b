/*
 * Reopens a sales order from a point of sale and returns the resulting ticket as a DTO. Reopen
 * parameters are built from the request and the sending POS and user. The sales order service
 * reopens the order by id, and the mapper converts the ticket it returns for the response.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class ReopenSalesOrderFromPosHandler : AutoCommitMessageHandler<ReopenSalesOrderFromPosRequest>
	{
		private readonly IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper;
		private readonly ISalesOrderService service;
		private readonly ICreateDocumentParamsFactory paramsFactory;

		public ReopenSalesOrderFromPosHandler(IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper, ISalesOrderService service, ICreateDocumentParamsFactory paramsFactory)
		{
			this.mapper = mapper;
			this.service = service;
			this.paramsFactory = paramsFactory;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(ReopenSalesOrderFromPosRequest request)
		{
			var createInvoceParams = paramsFactory.ReopenSalesOrderParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);
			var ticket = service.Reopen(request.Sender, request.SalesOrderId, createInvoceParams);

			return new ReopenSalesOrderFromPosResponse { Ticket = mapper.Map(ticket) };
		}
	}
}
