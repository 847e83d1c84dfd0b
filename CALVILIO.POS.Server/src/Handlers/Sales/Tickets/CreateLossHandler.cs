/*
 * Writes off a ticket as a stock loss and deletes it. The ticket is loaded for modification at the
 * sender's terminal and refused when frozen. Its lines become a loss in the warehouse matched to
 * the terminal and the ticket's sale center, and the loss is saved and flushed. Then the ticket's
 * drafts and online reservation are removed, the ticket is deleted, and an audit event with the
 * reason is registered.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CreateLossHandler : AutoCommitMessageHandler<CreateLossRequest>
{
    private readonly ITicketRepository ticketRepository;
    private readonly IStockChangeRepository stockChangeRepository;
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IAuditEventDAO auditory;
    private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
    private readonly IWarehouseRepository warehouseRepository;
    private readonly IDeliveryNoteDraftRepository deliveryNoteDraftRepository;
    private readonly IOnlineReservationRepository onlineReservationRepository;

    public CreateLossHandler(
        ITicketRepository ticketRepository,
        IAuditEventDAO auditory,
        IStockChangeRepository stockChangeRepository,
        ISaleFormatRepository saleFormatRepository,
        IWarehouseRepository warehouseRepository,
        ISalesOrderDraftRepository salesOrderDraftRepository,
        IDeliveryNoteDraftRepository deliveryNoteDraftRepository,
        IOnlineReservationRepository onlineReservationRepository)
    {
        this.ticketRepository = ticketRepository;
        this.auditory = auditory;
        this.stockChangeRepository = stockChangeRepository;
        this.saleFormatRepository = saleFormatRepository;
        this.warehouseRepository = warehouseRepository;
        this.salesOrderDraftRepository = salesOrderDraftRepository;
        this.deliveryNoteDraftRepository = deliveryNoteDraftRepository;
        this.onlineReservationRepository = onlineReservationRepository;
    }

    /// <summary>
    /// Turns the ticket's lines into a loss of the warehouse serving its sale center at the
    /// sender's terminal, then removes the ticket with whatever still points at it: its drafts
    /// and its online reservation.
    /// </summary>
    protected override AbstractMessage Process(CreateLossRequest request)
    {
        var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
        // A frozen ticket is rejected before any stock or deletion work starts.
        if (ticket.IsFrozen)
            throw new FrozenTicketException(ticket.Id);

        // The sender must carry a POS id for the warehouse lookup.
        var warehouse = warehouseRepository.FindByPosAndSaleCenter(request.Sender.PosId!.Value, ticket.Location.SaleCenterId);
        // LossFrom receives the sale format lookup as a delegate and an array copy of the ticket's
        // lines, together with the warehouse and the request's reason.
        var loss = StockChange.LossFrom(saleFormatRepository.FindById, ticket.Lines.ToArray(), warehouse, request.Reason);
        stockChangeRepository.Save(loss);
        // The flush writes the loss before Updated() is called on it.
        UnitOfWork.Current.Flush();
        loss.Updated();

        // Drafts and the online reservation that refer to the ticket are removed before the ticket
        // itself.
        salesOrderDraftRepository.DeleteByTicket(ticket);
        deliveryNoteDraftRepository.DeleteByTicket(ticket);
        // Apply passes the reservation found for the ticket to Delete.
        onlineReservationRepository.FindByTicketId(ticket.Id).Apply(onlineReservationRepository.Delete);
        ticket.Deleted();
        ticketRepository.Delete(ticket);

        // The deleted ticket object is still in memory, so its global id and description can fill
        // the audit entry.
        auditory.Register(Audit.Event(AuditEventType.Ticket_Loss, request, ticket.GlobalId)
            .Text(Res.Msg.MSG_TICKET_LOSS_CREATED, Audit.String(ticket), request.Reason));

        return new CreateLossResponse();
    }
}
