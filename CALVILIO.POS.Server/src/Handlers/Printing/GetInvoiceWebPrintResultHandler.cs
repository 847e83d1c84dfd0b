/*
 * Turns an invoice into a downloadable web print result. A print job batch is built for the
 * invoice's own POS, and the batch and requested filename are handed to the web print result
 * factory.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetInvoiceWebPrintResultHandler : AutoCommitMessageHandler<GetInvoiceWebPrintResultRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IWebPrintResultFactory webPrintFactory;

        public GetInvoiceWebPrintResultHandler(IInvoiceRepository invoiceRepository, IPrintJobBatchFactory batchFactory, IWebPrintResultFactory webPrintFactory)
        {
            this.invoiceRepository = invoiceRepository;
            this.batchFactory = batchFactory;
            this.webPrintFactory = webPrintFactory;
        }

        protected override AbstractMessage Process(GetInvoiceWebPrintResultRequest request)
        {
            var invoice = invoiceRepository.FindById(request.InvoiceId);
            // The request's ContentReplacement is passed where the preview handlers pass null. The
            // generated output can therefore be changed per request, while the previews cannot.
            var printTasks = batchFactory.Create(invoice.Pos, invoice, false, request.ContentReplacement);
            // The filename from the request is passed through unchanged, and the factory builds
            // the result DTO from the whole batch.
            var result = webPrintFactory.Create(printTasks, request.Filename);

            return new GetInvoiceWebPrintResultResponse { Result = result };
        }
    }
}
