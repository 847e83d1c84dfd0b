/*
 * Removes an already printed line from a ticket and records an audit event for it. The ticket is
 * loaded for modification by the sender's POS and the line is found by id. The sending user is
 * passed as the one cancelling the line, together with the request's reason.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class RemovePrintedTicketLineHandler : AutoCommitMessageHandler<RemovePrintedTicketLineRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IAuditEventDAO auditory;
		private readonly IUserRepository userRepository;

		public RemovePrintedTicketLineHandler(ITicketRepository ticketRepository, IAuditEventDAO auditory, IUserRepository userRepository)
		{
			this.ticketRepository = ticketRepository;
			this.auditory = auditory;
			this.userRepository = userRepository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(RemovePrintedTicketLineRequest request)
		{
			var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
			var ticketLine = ticket.GetLineById(request.TicketLineId);

		    var cancelledBy = userRepository.FindById(request.Sender.UserId.Value);
			ticket.RemovePrintedLine(ticketLine, cancelledBy, request.Reason);

			// The audit text names the ticket, the line and its total amount, read from the line
			// object after removal, and the event is keyed by the ticket's global id.
			auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_RemovePrintedLine, request, ticket.GlobalId)
				.Text(Res.Msg.MSG_PRINTED_TICKET_LINE_REMOVED, Audit.String(ticket), Audit.String(ticketLine, false), ticketLine.TotalAmount));

			return new RemovePrintedTicketLineResponse();
		}
	}
}
