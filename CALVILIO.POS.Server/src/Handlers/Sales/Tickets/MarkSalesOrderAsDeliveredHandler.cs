/*
 * Moves a sales order to the Delivered delivery status. It registers an audit event tied to the
 * ticket's global id, carrying the serial number, the status description and the order details.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class MarkSalesOrderAsDeliveredHandler : AutoCommitMessageHandler<MarkSalesOrderAsDeliveredRequest>
{
    private readonly ISalesOrderRepository repository;
    private readonly IAuditEventDAO audit;

    public MarkSalesOrderAsDeliveredHandler(ISalesOrderRepository repository, IAuditEventDAO audit)
    {
        this.repository = repository;
        this.audit = audit;
    }

    protected override AbstractMessage Process(MarkSalesOrderAsDeliveredRequest request)
    {
        SalesOrder salesOrder = this.repository.GetById(request.SalesOrderId);
        // This must stay ahead of the audit call, since the audit message takes its status text
        // from salesOrder.DeliveryStatus after the change. Moving the audit first would log the
        // old status.
        salesOrder.SetStatus(DeliveryStatus.Delivered);
        audit.Register(Audit.Event(AuditEventType.SalesOrder_MarkAsDelivered, request, salesOrder.Ticket.GlobalId).Text(Res.Msg.MSG_CHANGE_SALES_ORDER_DELIVERY_STATUS, salesOrder.SerialNumber, salesOrder.DeliveryStatus.GetDescription()).Details(Audit.Details(salesOrder, false)));
        return new MarkSalesOrderAsDeliveredResponse();
    }
}
