using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services.Impl;

/// <summary>
/// Previews the most advanced document made from a ticket: its cancellation, invoice, delivery
/// note or sales order, and the ticket itself only when it has none of them.
/// </summary>
public class DocumentPreviewProvider : IDocumentPreviewProvider
{
    private readonly ITicketRepository ticketRepository;
    private readonly ICancellationRepository cancellationRepository;
    private readonly IInvoiceRepository invoiceRepository;
    private readonly IDeliveryNoteRepository deliveryNoteRepository;
    private readonly ISalesOrderRepository salesOrderRepository;
    private readonly IPrintJobBatchFactory batchFactory;

    public DocumentPreviewProvider(
        ITicketRepository ticketRepository,
        ICancellationRepository cancellationRepository,
        IInvoiceRepository invoiceRepository,
        IDeliveryNoteRepository deliveryNoteRepository,
        ISalesOrderRepository salesOrderRepository,
        IPrintJobBatchFactory batchFactory)
    {
        this.ticketRepository = ticketRepository;
        this.cancellationRepository = cancellationRepository;
        this.invoiceRepository = invoiceRepository;
        this.deliveryNoteRepository = deliveryNoteRepository;
        this.salesOrderRepository = salesOrderRepository;
        this.batchFactory = batchFactory;
    }

    /// <summary>
    /// Throws TicketNotFoundException when no ticket has the global id. Without a POS, each
    /// document is previewed with the print options of the POS it was made on.
    /// </summary>
    public PrintPreview[] GetPreviews(Guid ticketGlobalId, Maybe<PosBase> pos)
    {
        // Read-only load, since a preview must not change the ticket.
        var ticket = ticketRepository.GetForReadOnly(ticketGlobalId);

        // The lookups run in the order GetDocumentByGlobalIdHandler uses: a cancelled ticket shows
        // its cancellation, then the first of invoice, delivery note and sales order wins.
        var cancellation = cancellationRepository.FindByTicketId(ticket.Id);
        if (cancellation != null)
        {
            return batchFactory.Create(pos.GetValueOr(cancellation.Pos), cancellation).GetPrintPreview();
        }

        var invoice = invoiceRepository.FindByTicketId(ticket.Id);
        if (invoice != null)
        {
            return batchFactory.Create(pos.GetValueOr(invoice.Pos), invoice, false).GetPrintPreview();
        }

        var deliveryNote = deliveryNoteRepository.FindByTicketId(ticket.Id);
        if (deliveryNote != null)
        {
            return batchFactory.Create(pos.GetValueOr(deliveryNote.Pos), deliveryNote).GetPrintPreview();
        }

        var salesOrder = salesOrderRepository.GetByTicketId(ticket.Id);
        if (salesOrder != null)
        {
            return batchFactory.Create(pos.GetValueOr(salesOrder.Pos), salesOrder).GetPrintPreview();
        }

        // An open ticket previews as a ticket, as GetTicketPreviewHandler builds it.
        return batchFactory.Create(pos.GetValueOr(ticket.OpenerPos), ticket, true, true).GetPrintPreview();
    }
}
