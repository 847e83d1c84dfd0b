/*
 * Handles an admin request to refund a single sales order. The request parameters and the sender's
 * user id become refund parameters, and the invoice service refunds the given sales order. A
 * printer failure raised during the refund becomes a PrintError that carries the printer's
 * message.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Errors;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Events;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;


    public class CreateSalesOrderRefundFromAdminHandler : AutoCommitMessageHandler<CreateSalesOrderRefundFromAdminRequest> {

        private readonly ICreateDocumentParamsFactory paramsFactory;

        private readonly IInvoiceService invoiceService;

        public CreateSalesOrderRefundFromAdminHandler(ICreateDocumentParamsFactory paramsFactory, IInvoiceService invoiceService) {
            this.paramsFactory = paramsFactory;
            this.invoiceService = invoiceService;
        }

        protected override AbstractMessage Process(CreateSalesOrderRefundFromAdminRequest request) {
            this.On<PrinterFailedEvent>(x => this.FailWith<PrintError>(e => {
                e.Message = x.ErrorMessage;
            }));

            var createRefundParams = this.paramsFactory.RefundParamsFromAdmin(request.Params, request.Sender.UserId.Value);
            this.invoiceService.RefundFromSalesOrder(request.Sender, request.SalesOrderId, createRefundParams);
            // The reply is the delivery-notes refund response type, the same type the
            // delivery-notes admin handler returns.
            return new CreateDeliveryNotesRefundFromAdminResponse();
        }
    }
}
