/*
 * Prints an invoice at the sender's point of sale, marks it printed and records either a print or
 * a reprint audit event. The PrintCount check runs after Printed(). A count of 1 is therefore
 * logged as the first print, and any higher count as a reprint. The POS id comes from the request
 * sender and must be present, because PosId!.Value throws otherwise.
 */
namespace CALVILIO.POS.Server.Handlers.Printing {
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.Messages;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using System.Linq;

    public class PrintInvoiceHandler : AutoCommitMessageHandler<PrintInvoiceRequest> {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public PrintInvoiceHandler(IPrintJobBatchFactory batchFactory, IInvoiceRepository invoiceRepository, IPosRepository posRepository, IAuditEventDAO auditory) {
            this.batchFactory = batchFactory;
            this.auditory = auditory;
            this.posRepository = posRepository;
            this.invoiceRepository = invoiceRepository;
        }

        protected override AbstractMessage Process(PrintInvoiceRequest request) {
            var pos = posRepository.FindById(request.Sender.PosId!.Value);
            var invoice = this.invoiceRepository.FindById(request.InvoiceId);

            // The false flag is a fixed option for the batch factory. Printed() runs only if
            // Print() returns without throwing, so a failed print leaves the invoice unmarked.
            this.batchFactory.Create(pos, invoice, false).Print();
            invoice.Printed();

            if (invoice.PrintCount > 1) {
                // Both branches tie the event to the first ticket global id of the invoice.
                // First() throws if the invoice has none, after the invoice has already been
                // marked printed.
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Invoice_Reprint, request, invoice.GetTicketGlobalIds().First())
                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_INVOICE_REPRINTED, Audit.String(invoice)));

            } else {
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Invoice_Print, request, invoice.GetTicketGlobalIds().First())
                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_INVOICE_PRINTED, Audit.String(invoice)));
            }

            return new PrintInvoiceResponse();
        }
    }
}
