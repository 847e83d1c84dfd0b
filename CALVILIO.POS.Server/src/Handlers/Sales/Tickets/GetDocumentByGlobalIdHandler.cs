/*
 * Serializes one document tied to a ticket, found by the ticket's global id, as XML or JSON.
 * Process checks in a fixed order: a missing ticket and a cancelled ticket both give an empty
 * Document. After that the invoice, delivery note and sales order are tried, and the first one
 * found becomes the only filled property. When none exists, the ticket itself is serialized.
 * Serialize picks the serializer from the requested format.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices.Impl;
using System;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetDocumentByGlobalIdHandler : AutoCommitMessageHandler<GetDocumentByGlobalIdRequest>
{
    private readonly ITicketRepository ticketRepository;
    private readonly ICancellationRepository cancellationRepository;
    private readonly IInvoiceRepository invoiceRepository;
    private readonly IDeliveryNoteRepository deliveryNoteRepository;
    private readonly ISalesOrderRepository salesOrderRepository;

    public GetDocumentByGlobalIdHandler(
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

    protected override AbstractMessage Process(GetDocumentByGlobalIdRequest request)
    {
        var globalId = request.GlobalId;

        // GetTicket turns TicketNotFoundException into null, so an unknown global id gives an
        // empty document instead of an error.
        Ticket ticket = this.GetTicket(globalId);

        if (ticket == null)
        {
            var emptyDocument = new Document();

            return new GetDocumentByGlobalIdResponse
            {
                Data = this.Serialize(request.Format, emptyDocument)
            };
        }

        // Cancellation is checked first, so a cancelled ticket serializes as empty even if it also
        // has an invoice or another document.
        if (cancellationRepository.FindByTicketId(ticket.Id) != null)
        {
            var cancellationDocument = new Document();

            return new GetDocumentByGlobalIdResponse
            {
                Data = this.Serialize(request.Format, cancellationDocument)
            };
        }

        // The order of these lookups decides the result: a ticket with both an invoice and a
        // delivery note returns only the invoice.
        Invoice invoice = invoiceRepository.FindByTicketId(ticket.Id);
        if (invoice != null)
        {
            var invoiceDocument = new Document
            {
                Invoice = invoice.ToModel()
            };

            return new GetDocumentByGlobalIdResponse
            {
                Data = this.Serialize(request.Format, invoiceDocument)
            };
        }

        DeliveryNote deliveryNote = deliveryNoteRepository.FindByTicketId(ticket.Id);
        if (deliveryNote != null)
        {
            var deliveryNoteDocument = new Document
            {
                DeliveryNote = deliveryNote.ToModel()
            };

            return new GetDocumentByGlobalIdResponse
            {
                Data = this.Serialize(request.Format, deliveryNoteDocument)
            };
        }

        SalesOrder salesOrder = salesOrderRepository.GetByTicketId(ticket.Id);
        if (salesOrder != null)
        {
            var salesOrderDocument = new Document
            {
                SalesOrder = salesOrder.ToModel()
            };

            return new GetDocumentByGlobalIdResponse
            {
                Data = this.Serialize(request.Format, salesOrderDocument)
            };
        }

        // Reached only when no cancellation, invoice, delivery note or sales order exists; the
        // model is built from the ticket's opener user and opener POS, with false as the third
        // argument.
        var ticketDocument = new Document
        {
            Ticket = ticket.ToModel(ticket.OpenerUser, ticket.OpenerPos, false)
        };

        return new GetDocumentByGlobalIdResponse
        {
            Data = this.Serialize(request.Format, ticketDocument)
        };
    }

    /// <summary>
    /// Only TicketNotFoundException is caught; any other failure from the repository propagates to
    /// the caller.
    /// </summary>
    private Ticket GetTicket(Guid globalId)
    {
        try
        {
            return ticketRepository.GetForReadOnly(globalId);
        }
        catch (TicketNotFoundException)
        {
            return null;
        }
    }

    /// <summary>
    /// Any format other than Xml or Json throws ArgumentOutOfRangeException carrying the rejected
    /// value.
    /// </summary>
    private string Serialize<T>(SerializationFormat format, T document)
    {
        switch (format)
        {
            case SerializationFormat.Xml:
                return XElementSerializer.SerializeToString(document);
            case SerializationFormat.Json:
                return JObjectSerializer.SerializeToFormattedJsonString(document);
            default:
                throw new ArgumentOutOfRangeException(nameof(format), format, null);
        }
    }

    /// <summary>
    /// Wrapper for the serialized output; at most one property is set per response, and none for
    /// missing or cancelled tickets.
    /// </summary>
    private class Document
    {
        public TicketModel Ticket { get; set; }

        public InvoiceModel Invoice { get; set; }

        public DeliveryNoteModel DeliveryNote { get; set; }

        public SalesOrderModel SalesOrder { get; set; }
    }
}
