/*
 * Reopens a delivery note from a point of sale and returns the resulting ticket. Reopen parameters
 * are built from the request and the sending POS and user. The delivery note service reopens the
 * note by id and returns a ticket, which the mapper turns into the DTO sent back.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class ReopenDeliveryNoteFromPosHandler : AutoCommitMessageHandler<ReopenDeliveryNoteFromPosRequest>
	{
		private readonly IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper;
		private readonly IDeliveryNoteService service;
		private readonly ICreateDocumentParamsFactory paramsFactory;

		public ReopenDeliveryNoteFromPosHandler(IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper, IDeliveryNoteService service, ICreateDocumentParamsFactory paramsFactory)
		{
			this.mapper = mapper;
			this.service = service;
			this.paramsFactory = paramsFactory;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(ReopenDeliveryNoteFromPosRequest request)
		{
			var createDeliveryNoteParams = paramsFactory.ReopenDeliveryNoteParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);
			// The response carries the ticket that the service returns, not the delivery note.
			var ticket = service.Reopen(request.Sender, request.DeliveryNoteId, createDeliveryNoteParams);

			return new ReopenDeliveryNoteFromPosResponse { Ticket = mapper.Map(ticket) };
		}
	}
}
