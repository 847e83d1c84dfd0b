/*
 * Assigns a delivery person to a sales order and audits the assignment. The user is looked up by
 * the requested delivery person id and the order by its id. The order itself applies the change.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class ChangeSalesOrderDeliveryPersonHandler : AutoCommitMessageHandler<ChangeSalesOrderDeliveryPersonRequest>
    {
        private readonly IUserRepository userRepository;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IAuditEventDAO audit;

        public ChangeSalesOrderDeliveryPersonHandler(IUserRepository userRepository, 
            ISalesOrderRepository salesOrderRepository, IAuditEventDAO audit)
        {
            this.userRepository = userRepository;
            this.salesOrderRepository = salesOrderRepository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(ChangeSalesOrderDeliveryPersonRequest request)
        {
            var deliveryman = userRepository.FindById(request.DeliveryPersonId);
            var salesOrder = salesOrderRepository.GetById(request.OrderId);

            salesOrder.ChangeDeliveryPerson(deliveryman);

            // The audit text carries the order's serial number and the delivery person's name. It
            // is registered only after ChangeDeliveryPerson returns, so the details reflect the
            // order as changed. The event is keyed by the ticket's global id.
            audit.Register(Services.Audit.Event(Bus.Security.DTOs.AuditEventType.SalesOrder_ChangeDeliveryUser, request, salesOrder.Ticket.GlobalId)
                .Text(Res.Msg.MSG_CHANGE_SALES_ORDER_SET_DELIVERY_ORDER,
                    salesOrder.SerialNumber,
                    deliveryman.Name)
                .Details(Audit.Details(salesOrder, false)));

            return new ChangeSalesOrderDeliveryPersonResponse();
        }
    }
}
