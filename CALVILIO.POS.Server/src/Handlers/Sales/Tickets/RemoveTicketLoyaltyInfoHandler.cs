/*
 * Clears the loyalty information of a ticket held for modification by the sender's POS, passing
 * the sender's user id to the ticket. It then audits the change with a text that names the ticket.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class RemoveTicketLoyaltyInfoHandler : AutoCommitMessageHandler<RemoveTicketLoyaltyInfoRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IAuditEventDAO audit;

		public RemoveTicketLoyaltyInfoHandler(ITicketRepository ticketRepository, IAuditEventDAO audit)
		{
			this.ticketRepository = ticketRepository;
			this.audit = audit;
		}

		protected override AbstractMessage Process(RemoveTicketLoyaltyInfoRequest request)
		{
			var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
			ticket.RemoveLoyaltyInfo(request.Sender.UserId.Value);

			// This audit event is built from the sender alone, without the request or the ticket's
			// global id that the line-removal audits use.
			audit.Register(
				Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_RemoveLoyaltyInfo, request.Sender)
				     .Text(Res.Msg.MSG_REMOVE_LOYALTY_INFO, Audit.String(ticket)));

			return new RemoveTicketLoyaltyInfoResponse();
		}
	}
}
