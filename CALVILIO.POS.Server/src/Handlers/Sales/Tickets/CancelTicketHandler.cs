/*
 * Cancels a whole ticket within the auto-commit unit. It loads the sender's POS and user and the
 * ticket for modification, then deletes any sales-order and delivery-note drafts tied to that
 * ticket. Next it creates a cancellation, which is persisted through the cancellation repository,
 * and writes an audit entry. A printer failure event raised after the handler is registered turns
 * the response into a PrintError.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

/// <summary>
/// Holds the repositories needed to cancel a whole ticket, including the sales-order and
/// delivery-note draft repositories and the cancellation repository.
/// </summary>
public class CancelTicketHandler : AutoCommitMessageHandler<CancelTicketRequest>
{
    private readonly IPosRepository posRepository;
    private readonly IUserRepository userRepository;
    private readonly ITicketRepository ticketRepository;
    private readonly IAuditEventDAO auditory;
    private readonly ICancellationRepository cancellationRepository;
    private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
    private readonly IDeliveryNoteDraftRepository deliveryNoteDraftRepository;

    public CancelTicketHandler(
        IPosRepository posRepository,
        ITicketRepository ticketRepository,
        IAuditEventDAO auditory,
        IUserRepository userRepository,
        ICancellationRepository cancellationRepository,
        ISalesOrderDraftRepository salesOrderDraftRepository,
        IDeliveryNoteDraftRepository deliveryNoteDraftRepository)
    {
        this.posRepository = posRepository;
        this.cancellationRepository = cancellationRepository;
        this.salesOrderDraftRepository = salesOrderDraftRepository;
        this.deliveryNoteDraftRepository = deliveryNoteDraftRepository;
        this.userRepository = userRepository;
        this.ticketRepository = ticketRepository;
        this.auditory = auditory;
    }

    /// <summary>
    /// Cancels the whole ticket at the sender's terminal; the sales order or delivery note draft
    /// started on it goes too.
    /// </summary>
    protected override AbstractMessage Process(CancelTicketRequest request)
    {
        // A request without a sender POS id or user id throws here, because of the null-forgiving
        // Value.
        var pos = posRepository.FindById(request.Sender.PosId!.Value);
        var user = userRepository.FindById(request.Sender.UserId!.Value);
        // The sender POS id is passed positionally as the second argument. This is the same value
        // the sibling handlers pass by name as requesterPosId.
        var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);

        // Must be registered before the draft deletes and Cancellation.Create, because only events
        // raised after registration reach OnPrinterFailed.
        On<PrinterFailedEvent>(OnPrinterFailed);

        // Both draft repositories are cleared for this ticket before the cancellation is created.
        salesOrderDraftRepository.DeleteByTicket(ticket);
        deliveryNoteDraftRepository.DeleteByTicket(ticket);

        // The cancellation is stamped with the POS's business day and the current time truncated
        // to seconds. SaveUsing hands it cancellationRepository.Add, the call used to persist it.
        var cancellation = Cancellation.Create(new CreateCancellationParams(pos, user, pos.GetBusinessDay(), SystemTime.NowTruncToSeconds(), request.Type, request.Reason)
            .SaveUsing(cancellationRepository.Add), ticket);

        // The audit reason is read from the created cancellation rather than directly from the
        // request.
        auditory.Register(Audit.Event(AuditEventType.Ticket_Cancel, request, ticket.GlobalId)
            .Text(Msg.MSG_TICKET_CANCELLED, Audit.String(ticket), cancellation.Reason));

        return new CancelTicketResponse();
    }

    /// <summary>
    /// Turns a printer failure raised during cancellation into a PrintError response carrying the
    /// printer's message.
    /// </summary>
    private void OnPrinterFailed(PrinterFailedEvent x)
        => FailWith<PrintError>(e => e.Message = x.ErrorMessage);
}
