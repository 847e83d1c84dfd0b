/*
 * Clears the quantities still pending on a purchase order, audits the change, and returns the
 * updated order as an edition DTO for the requesting user. The permission check runs before the
 * order is loaded, so an unauthorised sender stops the handler before any change is made.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class DiscardPurchaseOrderPendingQuantitiesHandler : AutoCommitMessageHandler<DiscardPurchaseOrderPendingQuantitiesRequest>
    {
        private readonly IPurchaseOrderRepository repository;
        private readonly IPurchaseOrderForEditionMapper mapper;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseDocumentService service;

        public DiscardPurchaseOrderPendingQuantitiesHandler(IPurchaseOrderRepository repository, IPurchaseOrderForEditionMapper mapper, IAuditEventDAO auditory, IWarehouseDocumentService service) 
        {
            this.repository = repository;
            this.mapper = mapper;
            this.auditory = auditory;
            this.service = service;
        }

        protected override AbstractMessage Process(DiscardPurchaseOrderPendingQuantitiesRequest request)
        {
            // This throws if the sender carries no user id or may not handle this order. Either
            // way, the order is never loaded or changed.
            service.AssertUserCanHandlePurchaseOrder(request.Sender.UserId.Value, request.PurchaseOrderId);
            var order = repository.GetForModification(request.PurchaseOrderId);
            // The change is made to the tracked domain order. No explicit Save is called here.
            order.DiscardPendingQuantities();
            // The audit carries both the text summary and the full details of the order after the
            // discard.
            auditory.Register(Audit.Event(AuditEventType.PurchaseOrder_DiscardPendingQuantities, request)
                .Text(Msg.MSG_PURCHASE_ORDER_DISCARD_PENDING_QUANTITIES, Audit.String(order)).Details(Audit.Details(order)));

            // The DTO is mapped for the sender, so it reflects the order as it stands after the
            // discard.
            return new DiscardPurchaseOrderPendingQuantitiesResponse { Data = mapper.Map(order, request.Sender.UserId.Value) };
        }
    }
}
