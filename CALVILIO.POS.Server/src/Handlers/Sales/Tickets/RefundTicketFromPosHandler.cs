/*
 * Refunds a ticket from a point of sale and returns the resulting sale. Refund parameters come
 * from the request and the sending POS and user, and the invoice service refunds the ticket by id.
 * The last-sale mapper converts the result for the response, and a printer failure during the
 * refund is answered with a PrintError.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class RefundTicketFromPosHandler : AutoCommitMessageHandler<RefundTicketFromPosRequest>
	{
		private readonly ICreateDocumentParamsFactory paramsFactory;
		private readonly ILastSaleMapper saleMapper;

		private readonly IInvoiceService invoiceService;

		public RefundTicketFromPosHandler(ICreateDocumentParamsFactory paramsFactory, IInvoiceService invoiceService, ILastSaleMapper saleMapper)
		{
			this.paramsFactory = paramsFactory;
			this.invoiceService = invoiceService;

			this.saleMapper = saleMapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(RefundTicketFromPosRequest request)
		{
			On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => e.Message = x.ErrorMessage));
			// A partial refund of an invoice goes through its ticket, so the source records
			// InvoiceLines instead of a plain ticket refund.
			var refundParams = paramsFactory.RefundParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value, request.IsInvoicePartialRefund ? RefundSource.InvoiceLines : RefundSource.Ticket);
			// Unlike the invoice refund handlers, the refund starts from the ticket id rather than
			// an invoice id.
			var refund = invoiceService.RefundFromTicket(request.Sender, request.TicketId, refundParams);

			return new RefundTicketFromPosResponse { Sale = saleMapper.Map(refund) };
		}
	}
}
