/*
 * Renders an invoice to PDF with a chosen template and emails it as an attachment from the
 * invoice's workplace account. The template and invoice are loaded by id. Inside the try, the
 * batch factory builds a job for the "PDF" printer name with a Pdf preview type, and the first
 * preview's content is attached as "<serial>.pdf". Success registers a Ticket_SendMail audit event
 * against the invoice's first ticket global id. Any exception in the try is logged and its message
 * returned in Result.Error rather than thrown.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Printing;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using log4net;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class SendInvoiceEmailHandler : AutoCommitMessageHandler<SendInvoiceEmailRequest>
    {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly ILog log;
        private readonly IAuditEventDAO auditory;

        public SendInvoiceEmailHandler(IPrintJobBatchFactory batchFactory, IPrintTemplateRepository templateRepository,
                                       IInvoiceRepository invoiceRepository, ILog log, IAuditEventDAO auditory)
        {
            this.batchFactory = batchFactory;
            this.templateRepository = templateRepository;
            this.invoiceRepository = invoiceRepository;
            this.log = log;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SendInvoiceEmailRequest message)
        {
            DocumentEmailOptionsDTO options = message.Options;
            var template = templateRepository.FindById(options.Template.Id);
            var invoice = invoiceRepository.FindById(options.DocumentId);
            var response = new SendInvoiceEmailResponse();
            // The lookups and the workplace access sit outside the try, so failures there
            // propagate to the caller.
            Workplace workplace = invoice.Pos.Workplace;

            try
            {
                // The batch is built inside the try, so a failure while creating it is also
                // reported through Result.Error.
                var jobBatch = batchFactory.Create("PDF", template, invoice, null);
                jobBatch.PrintPreviewType = RdlPrintPreviewType.Pdf;

                // The preview type set above makes the first preview a PdfPrintPreview. Any other
                // type makes the cast throw, and the error lands in Result.Error.
                var preview = (PdfPrintPreview)jobBatch.GetPrintPreview()[0];

                // An invoice with serial number F-7, for example, is attached as "F-7.pdf".
                workplace.EmailAccount.Send(options.Email, options.Subject, options.Body, string.Format("{0}.pdf", invoice.SerialNumber),
                    preview.Content);

                // First() throws for an invoice without tickets. After a successful send, that
                // still yields an error in the response.
                auditory.Register(Audit.Event(AuditEventType.Ticket_SendMail, message, invoice.GetTicketGlobalIds().First())
                                       .Text(Msg.MSG_INVOICE_SEND_EMAIL,
                                             invoice.SerialNumber, options.Email));
            }
            catch (System.Exception e)
            {
                log.Error("No se ha podido enviar la factura {0} a {1}".F(invoice.SerialNumber, options.Email), e);
                response.Result.Error = e.Message;
            }
            return response;
        }
    }
}
