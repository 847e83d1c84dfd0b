/*
 * Records that a sales order was printed without printing it. GetById loads the order, Printed
 * updates it, and an empty response is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class MarkSalesOrderAsPrintedHandler : AutoCommitMessageHandler<MarkSalesOrderAsPrintedRequest>
    {
        private readonly ISalesOrderRepository repository;
        public MarkSalesOrderAsPrintedHandler(ISalesOrderRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(MarkSalesOrderAsPrintedRequest request)
        {
            var salesOrder = repository.GetById(request.SalesOrderId);
            // Only the order's own printed state is touched; no print job runs and no audit event
            // is registered.
            salesOrder.Printed();

            return new MarkSalesOrderAsPrintedResponse();
        }
    }
}
