/*
 * Deletes a preparation order by Id and records an audit event describing it, with the same steps
 * as the predefined-note delete handler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationOrders
{
    public class DeletePreparationOrderHandler(
        IPreparationOrderRepository repository,
        IAuditEventDAO auditory)
        : AutoCommitMessageHandler<DeletePreparationOrderRequest>
    {
        private readonly IPreparationOrderRepository repository = repository;
        private readonly IAuditEventDAO auditory = auditory;

        protected override AbstractMessage Process(DeletePreparationOrderRequest message)
        {
            var preparationOrder = repository.FindById(message.Id);
            // The entity stays in a local after Delete so the audit text can still name it.
            repository.Delete(preparationOrder);

            // The event is tied to the incoming request and uses the preparation-order-deleted
            // message with Audit.String of the removed order.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PreparationOrder_Delete, message)
                .Text(POS.Common.Localization.Res.Msg.MSG_PREPARATION_ORDER_DELETED, Audit.String(preparationOrder)));

            return new DeletePreparationOrderResponse();
        }
    }
}
