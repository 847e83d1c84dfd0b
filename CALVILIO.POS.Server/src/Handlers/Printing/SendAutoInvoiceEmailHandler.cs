/*
 * Emails an auto-invoice message for a stored invoice from its workplace's email account, with no
 * attachment, and reports failures in the response instead of throwing. The invoice is loaded by
 * id and the mail is sent with the caller's address, subject and body. An audit event is then
 * registered against the invoice's first ticket global id. Any exception inside the try is logged
 * with the serial number and address, and its message is copied into Result.Error.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using log4net;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class SendAutoInvoiceEmailHandler : AutoCommitMessageHandler<SendAutoInvoiceEmailRequest>
    {
        private readonly IInvoiceRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ILog log;

        public SendAutoInvoiceEmailHandler(IInvoiceRepository repository, ILog log, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.log = log;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SendAutoInvoiceEmailRequest request)
        {
            AutoInvoiceEmailOptionsDTO options = request.Options;
            // The lookup and the workplace access sit outside the try, so failures there propagate
            // instead of being reported in Result.Error.
            var invoice = repository.FindById(options.InvoiceId);
            var response = new SendAutoInvoiceEmailResponse();
            Workplace workplace = invoice.Pos.Workplace;

            try
            {
                workplace.EmailAccount.Send(options.Email, options.Subject, options.Body);

                // First() throws for an invoice without tickets. Because it is inside the try,
                // that failure, like an audit failure, is reported as an error even though the
                // mail has already been sent.
                auditory.Register(Audit.Event(AuditEventType.Invoice_SendAutoInvoiceLink, request, invoice.GetTicketGlobalIds().First())
                                       .Text(Msg.MSG_INVOICE_SEND_AUTO_INVOICE_EMAIL,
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
