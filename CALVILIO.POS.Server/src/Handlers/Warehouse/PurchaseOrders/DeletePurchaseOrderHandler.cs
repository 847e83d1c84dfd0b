/*
 * Deletes a purchase order along with all of its attachments and audits the deletion. Process
 * loads the order, removes every attachment, checks that the sender may handle the order, deletes
 * it through the repository, and registers an audit event that names it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class DeletePurchaseOrderHandler : AutoCommitMessageHandler<DeletePurchaseOrderRequest>
    {

        private readonly IPurchaseOrderRepository purchaseOrderRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseDocumentService documentService;
        private readonly IAttachmentService attachmentService;

        public DeletePurchaseOrderHandler(IPurchaseOrderRepository purchaseOrderRepository, IAuditEventDAO auditory,
            IWarehouseDocumentService documentService,
            IAttachmentService attachmentService)
        {
            this.purchaseOrderRepository = purchaseOrderRepository;
            this.auditory = auditory;
            this.documentService = documentService;
            this.attachmentService = attachmentService;
        }

        protected override AbstractMessage Process(DeletePurchaseOrderRequest message)
        {
            // The order stays in memory after deletion, so the audit text below can still be built
            // from it.
            var order = purchaseOrderRepository.GetForModification(message.Id);
   
            attachmentService.RemoveAll(order);
            
            // UserId.Value throws if the sender carries no user id, which stops the handler before
            // anything is deleted.
            documentService.AssertUserCanHandlePurchaseOrder(message.Sender.UserId.Value, message.Id);
            purchaseOrderRepository.Delete(order);
            
            // Audit.String(order) is built from the order already loaded, even though the
            // repository has just deleted it.
            auditory.Register(Audit.Event(AuditEventType.PurchaseOrder_Delete, message).Text(Msg.MSG_PURCHASE_ORDER_DELETED, Audit.String(order)));

            return new DeletePurchaseOrderResponse();
        }

    }
}
