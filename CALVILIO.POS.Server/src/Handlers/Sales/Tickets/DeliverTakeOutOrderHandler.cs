/*
 * Marks a take-out sales order as delivered and records an audit event for the change. The order
 * is loaded by id and its status set to Delivered. The audit entry is linked to the global id of
 * the order's ticket and includes the serial number, the new status description and the order's
 * details.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;


    public class DeliverTakeOutOrderHandler : AutoCommitMessageHandler<DeliverTakeOutOrderRequest> {

        private readonly ISalesOrderRepository repository;

        private readonly IAuditEventDAO audit;

        public DeliverTakeOutOrderHandler(ISalesOrderRepository repository, IAuditEventDAO audit) {
            this.repository = repository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(DeliverTakeOutOrderRequest request) {
            var salesOrder = this.repository.GetById(request.SalesOrderId);
            salesOrder.SetStatus(DeliveryStatus.Delivered);

            // The audit entry is registered after SetStatus, so its text and details show the
            // status just set.
            this.audit.Register(Audit
                .Event(Bus.Security.DTOs.AuditEventType.SalesOrder_Deliver, request, salesOrder.Ticket.GlobalId)
                .Text(Res.Msg.MSG_CHANGE_SALES_ORDER_DELIVERY_STATUS, salesOrder.SerialNumber, salesOrder.DeliveryStatus.GetDescription())
                .Details(Audit.Details(salesOrder, false)));

            return new DeliverTakeOutOrderResponse();
        }
    }
}
