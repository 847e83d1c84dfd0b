/*
 * Refunds an invoice from a point of sale and returns the resulting sale to the caller. Refund
 * parameters are built from the request and the sending POS and user, with the refund source set
 * to Invoice. The invoice service performs the refund, and the last-sale mapper turns the returned
 * document into the response's Sale.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class RefundInvoiceFromPosHandler : AutoCommitMessageHandler<RefundInvoiceFromPosRequest>
	{
		private readonly ILastSaleMapper saleMapper;
		private readonly ICreateDocumentParamsFactory paramsFactory;
		private readonly IInvoiceService invoiceService;

		public RefundInvoiceFromPosHandler(ILastSaleMapper saleMapper, ICreateDocumentParamsFactory paramsFactory, IInvoiceService invoiceService)
		{
			this.paramsFactory = paramsFactory;
			this.invoiceService = invoiceService;

			this.saleMapper = saleMapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(RefundInvoiceFromPosRequest request)
		{
			// Registered before the refund, so a printer failure during it is answered with a
			// PrintError.
			On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => e.Message = x.ErrorMessage));

			var createInvoiceParams = paramsFactory.RefundParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value, POS.Common.Documents.RefundSource.Invoice);
			var refund = invoiceService.RefundFromInvoice(request.Sender, request.InvoiceId, createInvoiceParams);

			return new RefundInvoiceFromPosResponse { Sale = saleMapper.Map(refund) };
		}
	}
}
