using CALVILIO.Common.Extensions;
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
    /// Turns a printer failure raised during cancellation into a PrintError response carrying the
    /// printer's message.
    /// </summary>
    private void OnPrinterFailed(PrinterFailedEvent x)
        => FailWith<PrintError>(e => e.Message = x.ErrorMessage);
}
