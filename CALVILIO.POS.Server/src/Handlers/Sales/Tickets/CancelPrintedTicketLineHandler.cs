/*
 * Cancels a single already-printed line of a ticket for the requesting POS and user, with a
 * reason. The ticket, line, POS and user are resolved first. The handler then subscribes to
 * printer-failure and lines-cancelled events and asks the ticket to cancel the line. The
 * cancelled-lines event triggers an audit entry built from the request, the ticket and the line.
 */
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Ordering;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CancelPrintedTicketLineHandler : AutoCommitMessageHandler<CancelPrintedTicketLineRequest>
{
    private readonly IUserRepository userRepository;
    private readonly IPosRepository posRepository;
    private readonly ITicketRepository ticketRepository;
    private readonly IAuditEventDAO auditory;

    public CancelPrintedTicketLineHandler(IUserRepository userRepository, IPosRepository posRepository, ITicketRepository ticketRepository, IAuditEventDAO auditory)
    {
        this.userRepository = userRepository;
        this.auditory = auditory;
        this.ticketRepository = ticketRepository;
        this.posRepository = posRepository;
    }

    protected override AbstractMessage Process(CancelPrintedTicketLineRequest request)
    {
        var pos = this.posRepository.FindById(request.Sender.PosId!.Value);
        var user = this.userRepository.FindById(request.Sender.UserId!.Value);
        var ticket = this.ticketRepository.GetForModification(request.TicketId, requesterPosId: request.Sender.PosId);
        var line = ticket.GetLineById(request.TicketLineId);

        // Both subscriptions are registered before CancelPrintedLine so events raised during that
        // call are caught.
        this.On<PrinterFailedEvent>(x => this.FailWith<PrintError>(e => e.Message = x.ErrorMessage));

        // The closure keeps the line fetched earlier, so the audit describes that line even though
        // the event supplies its own details.
        this.On<TicketLinesCancelledEvent>(x => AuditTicketCancelledLines(request, ticket, line, x));

        ticket.CancelPrintedLine(line, pos, user, request.Reason);

        return new CancelPrintedTicketLineResponse();
    }

    private void AuditTicketCancelledLines(CancelPrintedTicketLineRequest message, Ticket ticket, TicketLine line, TicketLinesCancelledEvent @event)
    {
        // The audit text records the ticket, the line and the line's total amount, and the event
        // itself becomes the details.
        this.auditory.Register(Audit.Event(AuditEventType.Ticket_CancelPrintedLine, message, ticketGlobalId: ticket.GlobalId)
            .Text(Msg.MSG_CANCELLED_PRINTED_LINE, Audit.String(ticket), Audit.String(line), line.TotalAmount)
            .Details(Audit.Details(@event)));
    }
}
