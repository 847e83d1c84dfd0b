/*
 * Gives a ticket line away: loads the ticket for modification under the sender's POS and finds the
 * line. It then sets a discount rate of 1 on the line, credited to the sending user, and records
 * an audit event naming the ticket and the line.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class InviteTicketLineHandler : AutoCommitMessageHandler<InviteTicketLineRequest>
{
    private readonly ITicketRepository ticketRepository;
    private readonly IAuditEventDAO auditory;

    public InviteTicketLineHandler(ITicketRepository ticketRepository, IAuditEventDAO auditory)
    {
        this.ticketRepository = ticketRepository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(InviteTicketLineRequest request)
    {
        Ticket ticket = this.ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
        TicketLine ticketLine = ticket.GetLineById(request.TicketLineId);

        // The rate passed is 1, which the audit entry below records as the line being on the
        // house. UserId.Value throws InvalidOperationException if the sender has no user id,
        // before the discount is applied.
        ticket.SetDiscountRate(ticketLine, 1, request.Sender.UserId.Value);

        auditory.Register(Audit.Event(AuditEventType.Ticket_AddFreeLine, request, ticket.GlobalId)
                               .Text(Res.Msg.MSG_TICKET_LINE_WAS_ON_THE_HOUSE, Audit.String(ticket), Audit.String(ticketLine, false)));

        return new InviteTicketLineResponse();
    }
}
