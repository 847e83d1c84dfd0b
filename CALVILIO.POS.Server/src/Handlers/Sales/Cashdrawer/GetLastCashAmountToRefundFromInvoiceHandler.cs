/*
 * Loads an invoice by id and returns the cash amount the invoice reports through
 * GetClosingCashAmount. All calculation happens in the invoice, and the auto-commit base class
 * handles the commit.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class GetLastCashAmountToRefundFromInvoiceHandler : AutoCommitMessageHandler<GetLastCashAmountToRefundFromInvoiceRequest>
    {
        public GetLastCashAmountToRefundFromInvoiceHandler(IInvoiceRepository invoiceRepository)
        {
            this.invoiceRepository = invoiceRepository;
        }

        private readonly IInvoiceRepository invoiceRepository;

        protected override AbstractMessage Process(GetLastCashAmountToRefundFromInvoiceRequest request)
        {
            var invoice = invoiceRepository.FindById(request.InvoiceId);

            var cashAmount = invoice.GetClosingCashAmount();

            return new GetLastCashAmountToRefundFromInvoiceResponse { Amount = cashAmount };
        }
    }
}
