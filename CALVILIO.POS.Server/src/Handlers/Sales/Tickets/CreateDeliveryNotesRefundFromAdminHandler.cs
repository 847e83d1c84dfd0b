/*
 * Handles an admin request to refund a set of delivery notes. The request parameters and the
 * sender's user id become refund parameters, the invoice service refunds the listed delivery
 * notes, and an empty response is returned. A printer failure raised while the refund runs is
 * turned into a PrintError that carries the printer's error message.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Errors;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Events;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;


    public class CreateDeliveryNotesRefundFromAdminHandler : AutoCommitMessageHandler<CreateDeliveryNotesRefundFromAdminRequest> {

        private readonly ICreateDocumentParamsFactory paramsFactory;

        private readonly IInvoiceService invoiceService;

        public CreateDeliveryNotesRefundFromAdminHandler(ICreateDocumentParamsFactory paramsFactory, IInvoiceService invoiceService) {
            this.paramsFactory = paramsFactory;
            this.invoiceService = invoiceService;
        }

        protected override AbstractMessage Process(CreateDeliveryNotesRefundFromAdminRequest request) {
            // The subscription is registered before the refund starts, so it is already in place
            // if the refund's printing raises PrinterFailedEvent.
            this.On<PrinterFailedEvent>(x => this.FailWith<PrintError>(e => {
                e.Message = x.ErrorMessage;
            }));

            var createRefundParams = this.paramsFactory.RefundParamsFromAdmin(request.Params, request.Sender.UserId.Value);
            this.invoiceService.RefundFromNotes(request.Sender, request.DeliveryNoteIds, createRefundParams);
            return new CreateDeliveryNotesRefundFromAdminResponse();
        }
    }
}
