/*
 * Reports whether an invoice has been refunded by loading the refunds of the requested invoice and
 * checking their refund source.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    /// <summary>
    /// Says whether an invoice already has a refund other than a product return.
    /// </summary>
    public class HasAlreadyBeenRefundedHandler : AutoCommitMessageHandler<HasAlreadyBeenRefundedRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;

        public HasAlreadyBeenRefundedHandler(IInvoiceRepository invoiceRepository)
        {
            this.invoiceRepository = invoiceRepository;
        }

        protected override AbstractMessage Process(HasAlreadyBeenRefundedRequest request)
        {
            // Refunds sourced from invoice lines do not count. An invoice whose only refunds are
            // line refunds gives false, and so does an invoice with no refunds, since Any on an
            // empty sequence is false.
            return new HasAlreadyBeenRefundedResponse
            {
                HasBeenRefunded = invoiceRepository.FindRefundsOf(request.InvoiceId).Any(x => x.RefundSource != RefundSource.InvoiceLines)
            };
        }
    }
}
