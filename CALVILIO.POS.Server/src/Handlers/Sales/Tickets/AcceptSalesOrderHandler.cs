/*
 * Marks a sales order as accepted for delivery and records an audit event for it. The order is
 * loaded by id and its delivery status is set to Accepted. The audit text is built afterwards, so
 * it shows the new status description along with the order's serial number and details. The
 * response carries no data.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class AcceptSalesOrderHandler : AutoCommitMessageHandler<AcceptSalesOrderRequest>
    {
        private readonly ISalesOrderRepository repository;
        private readonly IAuditEventDAO audit;

        public AcceptSalesOrderHandler(ISalesOrderRepository repository, IAuditEventDAO audit)
        {
            this.repository = repository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(AcceptSalesOrderRequest request)
        {
            var order = repository.GetById(request.SalesOrderId);
            // The status changes before the audit call, so DeliveryStatus read below already holds
            // Accepted.
            order.SetStatus(CALVILIO.POS.Common.Restaurant.DeliveryStatus.Accepted);
            audit.Register(Audit
                .Event(Bus.Security.DTOs.AuditEventType.SalesOrder_Accept, request, order.Ticket.GlobalId)
                .Text(Res.Msg.MSG_CHANGE_SALES_ORDER_DELIVERY_STATUS, order.SerialNumber, order.DeliveryStatus.GetDescription())
                .Details(Audit.Details(order)));

            return new AcceptSalesOrderResponse();
        }
    }
}
