/*
 * Refunds a sales order on behalf of a POS and returns the resulting invoice as a sale DTO. Refund
 * parameters are built from the request, the sender's POS and user ids, and
 * RefundSource.SalesOrder. They go with the sales order id to the invoice service, and the invoice
 * it returns is mapped with the last-sale mapper. A printer failure during the refund becomes a
 * PrintError.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Errors;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Common.Documents;
    using CALVILIO.POS.Domain.Events;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;


    public class CreateSalesOrderRefundFromPosHandler : AutoCommitMessageHandler<CreateSalesOrderRefundFromPosRequest> {

        private readonly ILastSaleMapper saleMapper;

        private readonly ICreateDocumentParamsFactory paramsFactory;

        private readonly IInvoiceService invoiceService;

        public CreateSalesOrderRefundFromPosHandler(ILastSaleMapper saleMapper, ICreateDocumentParamsFactory paramsFactory, IInvoiceService invoiceService) {
            this.paramsFactory = paramsFactory;
            this.invoiceService = invoiceService;
            this.saleMapper = saleMapper;
        }

        protected override AbstractMessage Process(CreateSalesOrderRefundFromPosRequest request) {
            this.On<PrinterFailedEvent>(x => this.FailWith<PrintError>(e => {
                e.Message = x.ErrorMessage;
            }));

            // Unlike the admin path, which calls RefundParamsFromAdmin without a source, the POS
            // path states the refund source explicitly.
            var createRefundParams = this.paramsFactory.RefundParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value, RefundSource.SalesOrder);
            var invoice = this.invoiceService.RefundFromSalesOrder(request.Sender, request.SalesOrderId, createRefundParams);
            // The response type is the delivery-notes one, but Sale holds the invoice created by
            // the sales order refund.
            return new CreateDeliveryNotesRefundFromPosResponse() {
                Sale = this.saleMapper.Map(invoice)
            };
        }
    }
}
