/*
 * Sets or clears the table companions through a sales order. Process loads the sales order by id
 * and chooses the point of sale to act for. It then asks the table companions service to apply the
 * value to the order's ticket with the sender's user. Finally it writes an audit entry under that
 * ticket's global id, with text for either an assignment or a removal.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetSalesOrderTableCompanionsHandler : AutoCommitMessageHandler<SetSalesOrderTableCompanionsRequest>
    {
        private readonly ISalesOrderRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ITableCompanionsService tableCompanionsService;

        public SetSalesOrderTableCompanionsHandler(IAuditEventDAO auditory, ITableCompanionsService tableCompanionsService, ISalesOrderRepository repository)
        {
            this.tableCompanionsService = tableCompanionsService;
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetSalesOrderTableCompanionsRequest message)
        {
            var salesOrder = this.repository.GetById(message.SalesOrderId);
            // A sender without a PosId acts for the order's own point of sale. UserId has no
            // fallback, and a null one makes .Value throw.
            var posId = message.Sender.PosId ?? salesOrder.Pos.Id;
            this.tableCompanionsService.SetTableCompanions(salesOrder.Ticket.Id, message.TableCompanions, posId, message.Sender.UserId.Value);
            AuditOperation(this.auditory, message, message.TableCompanions, salesOrder);
            return new SetSalesOrderTableCompanionsResponse();
        }

        /// <summary>
        /// A positive count logs the assigned text, so 4 logs assigned with 4. Null, 0 or a
        /// negative value log the removed text, with that value passed along.
        /// </summary>
        private static void AuditOperation(IAuditEventDAO auditory, AbstractMessage message, int? tableCompanions, SalesOrder order)
        {
            if (tableCompanions.HasValue && tableCompanions > 0)
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetTableCompanions, message,
                            order.Ticket.GlobalId).
                            Text(Res.Msg.MSG_SALES_ORDER_TABLE_COMPANIONS_ASSIGNED,
                            Audit.String(order), tableCompanions));
            else auditory.Register(Audit.Event(AuditEventType.Ticket_SetTableCompanions, message,
                            order.Ticket.GlobalId).
                            Text(Res.Msg.MSG_SALES_ORDER_TABLE_COMPANIONS_REMOVED,
                            Audit.String(order), tableCompanions));
        }
    }
}
