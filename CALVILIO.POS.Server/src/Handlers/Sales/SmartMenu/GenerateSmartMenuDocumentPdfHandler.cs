/*
 * Renders a stored ticket, or the invoice made from it, as PDF bytes for the online menu, using
 * the print template set in the workplace's online-menu payment settings. Handle opens a
 * transaction, looks up the ticket by its global id and the workplace, and requires a template id
 * before loading the template and any invoice for the ticket. The invoice and ticket renderers
 * both build a print batch named "PDF", switch its preview type to PDF and hand back a preview.
 * The response carries only the PDF content.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu;

public class GenerateSmartMenuDocumentPdfHandler : AbstractMessageHandler<GenerateSmartMenuDocumentPdfRequest>
{
    /// <summary>
    /// Invoices are found through the ticket's internal Id, not the global id the request carries.
    /// </summary>
    private readonly IInvoiceRepository invoiceRepository;
    private readonly IPrintTemplateRepository repository;
    private readonly IPrintJobBatchFactory batchFactory;
    private readonly ITicketRepository ticketRepository;
    private readonly IWorkplaceRepository workplaceRepository;

    public GenerateSmartMenuDocumentPdfHandler(
        IInvoiceRepository invoiceRepository,
        IPrintTemplateRepository repository,
        IPrintJobBatchFactory batchFactory,
        ITicketRepository ticketRepository,
        IWorkplaceRepository workplaceRepository,
        ISalesOrderRepository salesOrderRepository
    )
    {
        this.invoiceRepository = invoiceRepository;
        this.repository = repository;
        this.batchFactory = batchFactory;
        this.ticketRepository = ticketRepository;
        this.workplaceRepository = workplaceRepository;
    }

    /// <summary>
    /// Runs inside a transaction that is always rolled back, so nothing read or built while
    /// rendering is persisted.
    /// </summary>
    public override Bus.Common.Messages.AbstractMessage Handle(GenerateSmartMenuDocumentPdfRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();

        // GetForReadOnly takes the global id from the message; a null result becomes a localized
        // domain exception before the template or invoice are read.
        Ticket ticket = ticketRepository.GetForReadOnly(message.TicketGlobalId);
        if (ticket is null) throw new DomainException(Localize.Text(Msg.MSG_TICKET_NOT_FOUND));

        Workplace workplace = workplaceRepository.Get();
        // The template id comes from workplace settings and must be configured before any document
        // can be rendered.
        Check.Require(workplace.SmartMenuPaymentSettings.DownloadInvoiceTemplateId.HasValue,
            "No se pueden generar documentos si no está configurada la plantilla.");

        // FindById is given the template id that was checked just above, so Value cannot be read
        // from an empty id here.
        var template = repository.FindById<RdlTemplate>(workplace.SmartMenuPaymentSettings.DownloadInvoiceTemplateId.Value);
        Invoice invoice = invoiceRepository.FindByTicketId(ticket.Id);

        // If the ticket already has an invoice, the invoice is rendered; otherwise the ticket
        // itself, using the same template.
        PdfPrintPreview pdf = invoice is not null ? GetInvoicePdf(template, invoice) : GetTicketPdf(template, ticket);

        // Reached only when rendering did not throw; the using declaration still disposes the
        // transaction when the method ends.
        transaction.Rollback();

        return new GenerateSmartMenuDocumentPdfResponse() { Content = pdf.Content };
    }

    private PdfPrintPreview GetInvoicePdf(RdlTemplate template, Invoice invoice)
    {
        PrintJobBatch printJob = batchFactory.Create("PDF", template, invoice);
        printJob.PrintPreviewType = RdlPrintPreviewType.Pdf;
        // Only the first preview page is returned, cast to a PDF preview.
        return (PdfPrintPreview)printJob.GetPrintPreview()[0];
    }

    private PdfPrintPreview GetTicketPdf(RdlTemplate template, Ticket ticket)
    {
        // The ticket overload takes an extra false argument that the invoice overload does not.
        PrintJobBatch printJob = batchFactory.Create("PDF", template, ticket, false);
        printJob.PrintPreviewType = RdlPrintPreviewType.Pdf;
        // Like the invoice path, only the first preview is returned, cast to a PDF preview.
        return (PdfPrintPreview)printJob.GetPrintPreview()[0];
    }
}
