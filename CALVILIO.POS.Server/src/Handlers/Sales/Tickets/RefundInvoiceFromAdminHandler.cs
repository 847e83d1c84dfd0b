/*
 * Refunds an invoice on a request from administration. The params factory builds refund parameters
 * from the request and the sending user only, with no POS id, and the invoice service performs the
 * refund. A printer failure raised while it runs is answered with a PrintError, and success
 * returns an empty response.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class RefundInvoiceFromAdminHandler : AutoCommitMessageHandler<RefundInvoiceFromAdminRequest>
	{
		private readonly ICreateDocumentParamsFactory paramsFactory;
		private readonly IInvoiceService invoiceService;

		public RefundInvoiceFromAdminHandler(ICreateDocumentParamsFactory paramsFactory, IInvoiceService invoiceService)
		{
			this.paramsFactory = paramsFactory;
			this.invoiceService = invoiceService;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(RefundInvoiceFromAdminRequest request)
		{
			On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => e.Message = x.ErrorMessage));

			var createInvoiceParams = paramsFactory.RefundParamsFromAdmin(request.Params, request.Sender.UserId.Value);
			invoiceService.RefundFromInvoice(request.Sender, request.InvoiceId, createInvoiceParams);

			return new RefundInvoiceFromAdminResponse();
		}
	}
}
