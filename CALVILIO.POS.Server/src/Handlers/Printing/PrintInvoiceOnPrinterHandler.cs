/*
 * Handles a request to print one invoice on a printer and stored template named by the caller,
 * optionally with replacement content, and audits the print. Process loads the template and
 * invoice, has the batch factory build the job and print it, and then calls Printed() on the
 * invoice. It then registers a replacement event when the content is non-empty, plus one print or
 * reprint event chosen by PrintCount. Because Print() runs before Printed(), a print that throws
 * leaves the count unchanged and registers no audit.
 */
namespace CALVILIO.POS.Server.Handlers.Printing {
    using System.Linq;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.Messages;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class PrintInvoiceOnPrinterHandler : AutoCommitMessageHandler<PrintInvoiceOnPrinterRequest> {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IPrintTemplateRepository templateRepository;
        
        public PrintInvoiceOnPrinterHandler(IPrintJobBatchFactory batchFactory, IInvoiceRepository invoiceRepository, IAuditEventDAO auditory, IPrintTemplateRepository templateRepository) {
            this.batchFactory = batchFactory;
            this.auditory = auditory;
            this.templateRepository = templateRepository;
            this.invoiceRepository = invoiceRepository;
        }

        protected override AbstractMessage Process(PrintInvoiceOnPrinterRequest request) {
            
            // Template and printer are given by the caller, unlike PrintInvoiceHandler, which
            // resolves them from the sending POS.
            var template = this.templateRepository.FindById(request.TemplateId);
            var invoice = this.invoiceRepository.FindById(request.InvoiceId);

            // ContentReplacement is passed to the factory as it arrives; only the audit below
            // treats null and empty alike as no replacement.
            this.batchFactory.Create(request.Printer, template, invoice, request.ContentReplacement).Print();
            // PrintCount already includes this print when checked below: 1 means first print, 2 or
            // more means reprint.
            invoice.Printed();

            // A replacement is audited in addition to the printed or reprinted event, so such a
            // request registers two events.
            if (!string.IsNullOrEmpty(request.ContentReplacement)) {
                // Every event here is tied to the first ticket global id only, and First() throws
                // when the invoice has none, after the print and Printed() have already run.
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Invoice_ReplaceContentOnPrint, request, invoice.GetTicketGlobalIds().First())
                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_INVOICE_CONTENT_REPLACED_ON_PRINT, Audit.String(invoice))
                    .Details(request.ContentReplacement));
            }
            // A third print, for example, reads 3 here and is audited as Invoice_Reprint.
            if (invoice.PrintCount > 1) {
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Invoice_Reprint, request, invoice.GetTicketGlobalIds().First())
                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_INVOICE_REPRINTED, Audit.String(invoice)));
            } else {
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Invoice_Print, request, invoice.GetTicketGlobalIds().First())
                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_INVOICE_PRINTED, Audit.String(invoice)));
            }
            return new PrintInvoiceOnPrinterResponse();
        }
    }
}
