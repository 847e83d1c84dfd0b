/*
 * Loads the ticket for modification, assigns the requested minimum amount to it, and writes one
 * audit entry keyed by the ticket's global id before returning an empty response. Nothing is
 * written to the audit if loading the ticket fails.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetMinTicketAmountHandler : AutoCommitMessageHandler<SetMinTicketAmountRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IAuditEventDAO auditory;

        public SetMinTicketAmountHandler(ITicketRepository ticketRepository, IAuditEventDAO auditory)
        {
            this.ticketRepository = ticketRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetMinTicketAmountRequest request)
        {
            // The sender's PosId is passed as it is, without .Value, so unlike the table
            // companions handlers this line does not itself require a sending POS.
            var ticket = this.ticketRepository.GetForModification(request.TicketId, requesterPosId: request.Sender.PosId);
            // The amount is stored as given, with no range or sign check in this handler.
            ticket.MinRequiredAmount = request.MinAmount;

            // The requested amount itself goes into the audit text, next to the ticket.
            auditory.Register(Audit.Event(AuditEventType.Ticket_SetMinAmount, request, ticket.GlobalId).
                Text(Res.Msg.MSG_SET_MIN_TICKET_AMOUNT, Audit.String(ticket), request.MinAmount));

            // The response carries no data.
            return new SetMinTicketAmountResponse();
        }
    }
}
