/*
 * Removes a line from a ticket held for modification by the sender's POS, then records an audit
 * event keyed by the ticket's global id. Unlike the printed-line removal, no cancelling user or
 * reason is passed to the ticket.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class RemoveTicketLineHandler : AutoCommitMessageHandler<RemoveTicketLineRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IAuditEventDAO auditory;

		public RemoveTicketLineHandler(ITicketRepository ticketRepository, IAuditEventDAO auditory)
		{
			this.ticketRepository = ticketRepository;
			this.auditory = auditory;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(RemoveTicketLineRequest request)
		{
			var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
			var ticketLine = ticket.GetLineById(request.TicketLineId);

			ticket.RemoveLine(ticketLine);

			// The line's total amount is read after RemoveLine, from the same line object that was
			// fetched before it.
			auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_RemoveLine, request, ticket.GlobalId)
				.Text(Res.Msg.MSG_TICKET_LINE_REMOVED, Audit.String(ticket), Audit.String(ticketLine, false), ticketLine.TotalAmount));

			return new RemoveTicketLineResponse();
		}
	}
}
