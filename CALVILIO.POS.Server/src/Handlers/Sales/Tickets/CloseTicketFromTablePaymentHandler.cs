/*
 * Closes a ticket into an invoice from a table payment. A printer-failure callback is set up
 * first. Then the invoice service creates the invoice from the ticket, with parameters built from
 * the request's payment and the sender's POS and user ids; the response carries no data.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Errors;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Events;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class CloseTicketFromTablePaymentHandler : AutoCommitMessageHandler<CloseTicketFromTablePaymentRequest>
    {
        private readonly ICreateDocumentParamsFactory paramsFactory;
        private readonly IInvoiceService invoiceService;

        public CloseTicketFromTablePaymentHandler(ICreateDocumentParamsFactory paramsFactory, IInvoiceService invoiceService)
        {
            this.paramsFactory = paramsFactory;
            this.invoiceService = invoiceService;
        }

        protected override AbstractMessage Process(CloseTicketFromTablePaymentRequest request)
        {
            // The callback maps a PrinterFailedEvent to a PrintError whose Message is the event's
            // ErrorMessage, and it is set up before CreateFromTicket runs.
            On<PrinterFailedEvent>(x => FailWith<PrintError>(e =>
            {
                e.Message = x.ErrorMessage;
            }));
            invoiceService.CreateFromTicket(request.Sender, request.TicketId, paramsFactory.InvoiceParamsFromTablePayment(request.Payment, request.Sender.PosId.Value, request.Sender.UserId.Value));

            return new CloseTicketFromTablePaymentResponse();
        }
    }
}
