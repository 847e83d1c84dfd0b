/*
 * Renders a sales order to PDF with a chosen template and emails it as an attachment from the
 * order's workplace account. The template and order are loaded by id, and the batch factory builds
 * a job for the "PDF" printer name with its preview type set to Pdf. The first preview's content
 * is attached as "<serial>.pdf". Success registers a SalesOrder_SendMail audit event against the
 * ticket's global id. Any exception from rendering, sending or auditing is logged and its message
 * returned in Result.Error rather than thrown.
 */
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
    public class SendSalesOrderEmailHandler : AutoCommitMessageHandler<SendSalesOrderEmailRequest>
    {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly ISalesOrderRepository orderRepository;
        private readonly ILog log;
        private readonly IAuditEventDAO auditory;

        public SendSalesOrderEmailHandler(IPrintJobBatchFactory batchFactory, IPrintTemplateRepository templateRepository,
                                               ISalesOrderRepository orderRepository, ILog log, IAuditEventDAO auditory)
        {
            this.batchFactory = batchFactory;
            this.templateRepository = templateRepository;
            this.orderRepository = orderRepository;
            this.log = log;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SendSalesOrderEmailRequest message)
        {
            DocumentEmailOptionsDTO options = message.Options;
            var template = templateRepository.FindById(options.Template.Id);
            var order = orderRepository.GetById(options.DocumentId);

            // The batch is built outside the try, so errors from the lookups or from creating it
            // propagate rather than landing in Result.Error.
            var jobBatch = batchFactory.Create("PDF", template, order, null);
            // This must be set before GetPrintPreview, because the cast below expects a
            // PdfPrintPreview.
            jobBatch.PrintPreviewType = RdlPrintPreviewType.Pdf;

            var response = new SendSalesOrderEmailResponse();
            Workplace workplace = order.Pos.Workplace;

            try
            {
                // Only the first preview is attached. A preview of another type makes the cast
                // throw, and the error is reported through Result.Error.
                var preview = (PdfPrintPreview)jobBatch.GetPrintPreview()[0];

                // An order with serial number P-3, for example, is sent with the attachment name
                // "P-3.pdf".
                workplace.EmailAccount.Send(options.Email, options.Subject, options.Body, string.Format("{0}.pdf", order.SerialNumber),
                    preview.Content);

                // If auditing fails after a successful send, the response still reports an error
                // even though the mail was delivered.
                auditory.Register(Audit.Event(AuditEventType.SalesOrder_SendMail, message, order.Ticket.GlobalId)
                                       .Text(Msg.MSG_SALES_ORDER_SEND_EMAIL,
                                             order.SerialNumber, options.Email));
            }
            catch (System.Exception e)
            {
                log.Error("No se ha podido enviar el pedido {0} a {1}".F(order.SerialNumber, options.Email), e);
                response.Result.Error = e.Message;
            }
            return response;
        }
    }
}
