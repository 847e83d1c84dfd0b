/*
 * Prints a sales order through the point of sale that sent the request and audits it as a first
 * print or a reprint. The POS comes from the sender's PosId and the order from its id. The factory
 * builds a print batch for them, the batch is printed, and the order is marked printed. The
 * order's print count then chooses the audit event type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class PrintSalesOrderHandler : AutoCommitMessageHandler<PrintSalesOrderRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IAuditEventDAO audit;
        private readonly IPrintJobBatchFactory batchFactory;

        public PrintSalesOrderHandler(IPosRepository posRepository, ISalesOrderRepository salesOrderRepository,
                              IAuditEventDAO audit, IPrintJobBatchFactory batchFactory)
            : base()
        {
            this.posRepository = posRepository;
            this.batchFactory = batchFactory;
            this.salesOrderRepository = salesOrderRepository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(PrintSalesOrderRequest request)
        {
            // The request must carry a sender PosId, since its Value is read directly.
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            var salesOrder = salesOrderRepository.GetById(request.OrderId);

            // Printed() runs only if Print returns without throwing, so a failed print does not
            // reach the marking or the audit.
            batchFactory.Create(pos, salesOrder, null).Print();
            salesOrder.Printed();

            // PrintCount is read after Printed(), so a count of 1 is logged as SalesOrder_Print
            // and 2 or more as SalesOrder_Reprint. Both events use the order's serial number and
            // the ticket's global id.
            if (salesOrder.PrintCount > 1)
            {
                audit.Register(Audit.Event(AuditEventType.SalesOrder_Reprint, request, salesOrder.Ticket.GlobalId)
                                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_SALES_ORDER_REPRINTED,
                                          Audit.String(salesOrder.SerialNumber)));
            }
            else
            {
                audit.Register(Audit.Event(AuditEventType.SalesOrder_Print, request, salesOrder.Ticket.GlobalId)
                                    .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_SALES_ORDER_PRINTED,
                                          Audit.String(salesOrder.SerialNumber)));
            }

            return new PrintSalesOrderResponse();
        }
    }
}
