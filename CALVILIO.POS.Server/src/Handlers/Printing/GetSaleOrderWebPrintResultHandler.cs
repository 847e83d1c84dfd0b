/*
 * Loads a sales order by id and passes it, together with its point of sale and the request's
 * content replacement, to the print job batch factory. The web print result factory then turns
 * that batch into a result under the file name from the request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetSaleOrderWebPrintResultHandler : AutoCommitMessageHandler<GetSalesOrderWebPrintResultRequest>
    {
        private readonly ISalesOrderRepository repository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IWebPrintResultFactory resultFactory;

        public GetSaleOrderWebPrintResultHandler(ISalesOrderRepository repository, IPrintJobBatchFactory batchFactory, IWebPrintResultFactory resultFactory)
        {
            this.repository = repository;
            this.batchFactory = batchFactory;
            this.resultFactory = resultFactory;
        }

        protected override AbstractMessage Process(GetSalesOrderWebPrintResultRequest request)
        {
            var salesOrder = repository.GetById(request.SaleOrderId);
            // The batch is built for the order's own Pos, and request.ContentReplacement is passed
            // through unchanged.
            var printJob = batchFactory.Create(salesOrder.Pos, salesOrder, request.ContentReplacement);
            var result = resultFactory.Create(printJob, request.Filename);

            return new GetSalesOrderWebPrintResultResponse() { Result = result };
        }
    }
}
