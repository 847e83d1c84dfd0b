/*
 * Changes an invoice's payments on a request from the admin side. The work is delegated to the
 * invoice service, and an empty response is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class ChangeInvoicePaymentFromAdminHandler
        : AutoCommitMessageHandler<ChangeInvoicePaymentFromAdminRequest>
    {
        private readonly ICreateDocumentParamsFactory paramsFactory;
        private readonly IInvoiceService invoiceService;

        public ChangeInvoicePaymentFromAdminHandler(
            ICreateDocumentParamsFactory paramsFactory,
            IInvoiceService invoiceService)
        {
            this.paramsFactory = paramsFactory;
            this.invoiceService = invoiceService;
        }

        protected override AbstractMessage Process(ChangeInvoicePaymentFromAdminRequest request)
        {
            // Subscribed before the service call so that a printer failure raised while the
            // payments change turns the request into a PrintError carrying the printer's message.
            this.On<PrinterFailedEvent>(x =>
            {
                this.FailWith(new PrintError {Message = x.ErrorMessage});
            });

            // Built from the sender's user id alone, with no POS id. A sender without a user id
            // makes Value throw.
            var @params = this.paramsFactory.InvoiceParamsFromAdmin(request.Params, request.Sender.UserId.Value);

            this.invoiceService.ChangePayments(request.Sender, request.InvoiceId, @params);

            return new ChangeInvoicePaymentFromAdminResponse();
        }
    }
}
