/*
 * Cancels a single ticket line for the requesting POS and user, with a reason, and audits it as a
 * Ticket_CancelLine event. The flow mirrors the printed-line handler: resolve the ticket, POS,
 * user and line, subscribe to printer-failure and lines-cancelled events, then let the ticket
 * perform the cancellation. Here the ticket is loaded first, so an unavailable ticket fails before
 * the POS and user are looked up.
 */
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Ordering;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CancelTicketLineHandler : AutoCommitMessageHandler<CancelTicketLineRequest>
{
    private readonly IUserRepository userRepository;
    private readonly IPosRepository posRepository;
    private readonly ITicketRepository ticketRepository;
    private readonly IAuditEventDAO auditory;

    public CancelTicketLineHandler(IUserRepository userRepository, IPosRepository posRepository, ITicketRepository ticketRepository, IAuditEventDAO auditory)
    {
        this.userRepository = userRepository;
        this.auditory = auditory;
        this.ticketRepository = ticketRepository;
        this.posRepository = posRepository;
    }

    protected override AbstractMessage Process(CancelTicketLineRequest message)
    {
        var ticket = this.ticketRepository.GetForModification(message.TicketId, requesterPosId: message.Sender.PosId);
        var pos = this.posRepository.FindById(message.Sender.PosId!.Value);
        var user = this.userRepository.FindById(message.Sender.UserId!.Value);
        // GetLineById resolves the line on the loaded ticket, so the id must belong to that
        // ticket.
        var line = ticket.GetLineById(message.TicketLineId);

        // Subscriptions precede CancelLine so any event it raises is handled.
        this.On<PrinterFailedEvent>(x => this.FailWith<PrintError>(e => e.Message = x.ErrorMessage));

        this.On<TicketLinesCancelledEvent>(x => AuditTicketCancelledLine(message, ticket, line, x));

        // The audit entry is written only if the ticket raises TicketLinesCancelledEvent during
        // this call.
        ticket.CancelLine(line, pos, user, message.Reason);

        return new CancelTicketLineResponse();
    }

    private void AuditTicketCancelledLine(CancelTicketLineRequest message, Ticket ticket, TicketLine line, TicketLinesCancelledEvent @event)
    {
        // The entry records the ticket, the line and the line's total amount, and the event's
        // details become the audit details.
        this.auditory.Register(Audit.Event(AuditEventType.Ticket_CancelLine, message, ticketGlobalId: ticket.GlobalId)
            .Text(Msg.MSG_CANCELLED_LINE, Audit.String(ticket), Audit.String(line), line.TotalAmount)
            .Details(Audit.Details(@event)));
    }
}
