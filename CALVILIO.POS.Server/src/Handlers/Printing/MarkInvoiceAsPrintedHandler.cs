/*
 * Records that an invoice was printed without printing it. The invoice is loaded by id, its
 * Printed method updates it, and an empty response is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class MarkInvoiceAsPrintedHandler : AutoCommitMessageHandler<MarkInvoiceAsPrintedRequest>
    {
        readonly IInvoiceRepository invoiceRepository;

        public MarkInvoiceAsPrintedHandler(IInvoiceRepository invoiceRepository)
        {
            this.invoiceRepository = invoiceRepository;
        }

        protected override AbstractMessage Process(MarkInvoiceAsPrintedRequest request)
        {
            var invoice = invoiceRepository.FindById(request.InvoiceId);
            // Only the invoice's printed state changes here; no print job runs and no audit event
            // is registered.
            invoice.Printed();

            return new MarkInvoiceAsPrintedResponse();
        }
    }
}
