/*
 * Reopens an invoice from a point of sale and returns the ticket it yields, mapped to a DTO.
 * Parameters come from the request and the sending POS and user, and the invoice service does the
 * reopening.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class ReopenInvoiceFromPosHandler : AutoCommitMessageHandler<ReopenInvoiceFromPosRequest>
	{
		private readonly IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper;
		private readonly IInvoiceService service;
		private readonly ICreateDocumentParamsFactory paramsFactory;

		public ReopenInvoiceFromPosHandler(IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper, IInvoiceService service, ICreateDocumentParamsFactory paramsFactory)
		{
			this.mapper = mapper;
			this.service = service;
			this.paramsFactory = paramsFactory;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(ReopenInvoiceFromPosRequest request)
		{
			var reopenParams = paramsFactory.ReopenInvoiceParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);
			var ticket = service.Reopen(request.Sender, request.InvoiceId, reopenParams);

			// Writes the current session's pending changes out before the ticket is mapped, so the
			// database holds the reopened state at that point.
			UnitOfWork.CurrentSession.Flush();

			return new ReopenInvoiceFromPosResponse { Ticket = mapper.Map(ticket) };
		}
	}
}
