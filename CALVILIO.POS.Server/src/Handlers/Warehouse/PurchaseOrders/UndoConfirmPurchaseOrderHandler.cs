/*
 * Reverses the confirmation of a purchase order. The sender's rights over the order are checked,
 * and the order is loaded for modification. Its UndoConfirm step is run, the change is audited
 * with the order's description and details, and the updated order is returned mapped for editing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class UndoConfirmPurchaseOrderHandler : AutoCommitMessageHandler<UndoConfirmPurchaseOrderRequest>
    {
        private readonly IPurchaseOrderRepository repository;
        private readonly IPurchaseOrderForEditionMapper mapper;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseDocumentService service;

        public UndoConfirmPurchaseOrderHandler(IPurchaseOrderRepository repository, IPurchaseOrderForEditionMapper mapper
                                            , IAuditEventDAO auditory, IWarehouseDocumentService service)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.auditory = auditory;
            this.service = service;
        }

        protected override AbstractMessage Process(UndoConfirmPurchaseOrderRequest request)
        {  
            // The rights check comes first, so an unauthorised request never loads or changes the
            // order.
            service.AssertUserCanHandlePurchaseOrder(request.Sender.UserId.Value, request.PurchaseOrderId);

            PurchaseOrder order = repository.GetForModification(request.PurchaseOrderId);

            // Any rule about which statuses can be un-confirmed lives in UndoConfirm. When it
            // refuses, the audit entry below is never reached.
            order.UndoConfirm();

            // The audit event is registered after the state change, so its details describe the
            // order as un-confirmed.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PurchaseOrder_UndoConfirm, request)
                    .Text(Msg.MSG_PURCHASE_ORDER_UNDO_CONFIRM, Audit.String(order)).Details(Audit.Details(order)));

            return new UndoConfirmPurchaseOrderResponse
            {
                Data = mapper.Map(order, request.Sender.UserId.Value)
            };
        }
    }
}
