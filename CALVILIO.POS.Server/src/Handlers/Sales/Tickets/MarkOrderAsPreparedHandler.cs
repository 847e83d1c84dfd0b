/*
 * Moves a sales order to the Prepared delivery status. It audits the change against the order's
 * ticket, with the order's serial number, the new status description and the order details.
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

public class MarkOrderAsPreparedHandler : AutoCommitMessageHandler<MarkOrderAsPreparedRequest>
{
    private readonly ISalesOrderRepository repository;
    private readonly IAuditEventDAO audit;

    public MarkOrderAsPreparedHandler(ISalesOrderRepository repository, IAuditEventDAO audit)
    {
        this.repository = repository;
        this.audit = audit;
    }

    protected override AbstractMessage Process(MarkOrderAsPreparedRequest request)
    {
        SalesOrder salesOrder = this.repository.GetById(request.SalesOrderId);
        // The status has to be set before the audit call, because the audit text reads
        // DeliveryStatus back from the order. If the steps were swapped, the entry would show the
        // previous status instead.
        salesOrder.SetStatus(DeliveryStatus.Prepared);
        audit.Register(Audit.Event(AuditEventType.SalesOrder_MarkAsPrepared, request, salesOrder.Ticket.GlobalId).Text(Res.Msg.MSG_CHANGE_SALES_ORDER_DELIVERY_STATUS, salesOrder.SerialNumber, salesOrder.DeliveryStatus.GetDescription()).Details(Audit.Details(salesOrder, false)));
        return new MarkOrderAsPreparedResponse();
    }
}
