/*
 * Resolves a ticket's global id and a requested entity type into the id of the matching document.
 * Process loads the ticket and, for the Ticket type, returns the ticket's own id. Otherwise it
 * looks up the cancellation, invoice, delivery note and sales order in turn. It returns the id of
 * the first one that exists and matches the requested type, and throws TicketNotFoundException
 * when none does.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System;
using EntityType = CALVILIO.POS.Common.BarcodeEncoder.EntityType;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetDocumentIdByGlobalIdHandler : AutoCommitMessageHandler<GetDocumentIdByGlobalIdRequest>
{
    private readonly ITicketRepository ticketRepository;
    private readonly ICancellationRepository cancellationRepository;
    private readonly IInvoiceRepository invoiceRepository;
    private readonly IDeliveryNoteRepository deliveryNoteRepository;
    private readonly ISalesOrderRepository salesOrderRepository;

    public GetDocumentIdByGlobalIdHandler(
        ITicketRepository ticketRepository,
        ICancellationRepository cancellationRepository,
        IInvoiceRepository invoiceRepository,
        IDeliveryNoteRepository deliveryNoteRepository,
        ISalesOrderRepository salesOrderRepository)
    {
        this.ticketRepository = ticketRepository;
        this.cancellationRepository = cancellationRepository;
        this.invoiceRepository = invoiceRepository;
        this.deliveryNoteRepository = deliveryNoteRepository;
        this.salesOrderRepository = salesOrderRepository;
    }

    protected override AbstractMessage Process(GetDocumentIdByGlobalIdRequest request)
    {
        var globalId = request.GlobalId;
        EntityType type = request.Type;

        // Guid.Parse throws FormatException when the global id string is not a valid Guid; a null
        // ticket is turned into a localized domain error.
        Ticket ticket = this.ticketRepository.GetForReadOnly(Guid.Parse(globalId));

        if (ticket == null)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_WITH_GLOBAL_ID_NOT_FOUND, globalId));
        }

        // The Ticket type returns before any document repository is queried.
        if (type == EntityType.Ticket)
        {
            return new GetDocumentIdByGlobalIdResponse
            {
                Id = ticket.Id
            };
        }

        // Each lookup runs even when another type was asked for; a request for SalesOrder queries
        // cancellation, invoice and delivery note first.
        var cancellation = this.cancellationRepository.FindByTicketId(ticket.Id);
        if (cancellation != null && type == EntityType.Cancellation)
        {
            return new GetDocumentIdByGlobalIdResponse
            {
                Id = cancellation.Id
            };
        }

        var invoice = this.invoiceRepository.FindByTicketId(ticket.Id);
        if (invoice != null && type == EntityType.Invoice)
        {
            return new GetDocumentIdByGlobalIdResponse
            {
                Id = invoice.Id
            };
        }

        var deliveryNote = this.deliveryNoteRepository.FindByTicketId(ticket.Id);
        if (deliveryNote != null && type == EntityType.DeliveryNote)
        {
            return new GetDocumentIdByGlobalIdResponse
            {
                Id = deliveryNote.Id
            };
        }

        var salesOrder = this.salesOrderRepository.GetByTicketId(ticket.Id);
        if (salesOrder != null && type == EntityType.SalesOrder)
        {
            return new GetDocumentIdByGlobalIdResponse
            {
                Id = salesOrder.Id
            };
        }

        // Reached when the requested document does not exist or the type is none of the five
        // handled above; the exception carries the parsed global id, not the ticket id.
        throw new TicketNotFoundException(Guid.Parse(globalId));
    }
}
