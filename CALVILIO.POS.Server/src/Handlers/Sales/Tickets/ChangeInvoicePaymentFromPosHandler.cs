/*
 * Changes an invoice's payments on a request from a point of sale and sends back the updated sale.
 * The parameters are built from the request together with the sender's POS and user ids. The
 * invoice service applies them, and the invoice it returns is mapped into the response.
 */
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class ChangeInvoicePaymentFromPosHandler
        : AutoCommitMessageHandler<ChangeInvoicePaymentFromPosRequest>
    {
        private readonly ILastSaleMapper saleMapper;
        private readonly ICreateDocumentParamsFactory paramsFactory;
        private readonly IInvoiceService invoiceService;

        public ChangeInvoicePaymentFromPosHandler(
            ILastSaleMapper saleMapper,
            ICreateDocumentParamsFactory paramsFactory,
            IInvoiceService invoiceService)
        {
            this.saleMapper = saleMapper;
            this.paramsFactory = paramsFactory;
            this.invoiceService = invoiceService;
        }

        protected override AbstractMessage Process(ChangeInvoicePaymentFromPosRequest request)
        {
            // Registered before ChangePayments so that a printer failure during the change becomes
            // a PrintError with the printer's message.
            this.On<PrinterFailedEvent>(x =>
            {
                this.FailWith(new PrintError {Message = x.ErrorMessage});
            });

            // Both PosId and UserId on the sender must have values; otherwise Nullable.Value
            // throws before any change is made.
            var @params = this.paramsFactory.InvoiceParamsFromPos(request.Params,
                request.Sender.PosId.Value,
                request.Sender.UserId.Value);

            var invoice = this.invoiceService.ChangePayments(request.Sender, request.InvoiceId, @params);

            return new ChangeInvoicePaymentFromPosResponse
            {
                Sale = this.saleMapper.Map(invoice)
            };
        }
    }
}
