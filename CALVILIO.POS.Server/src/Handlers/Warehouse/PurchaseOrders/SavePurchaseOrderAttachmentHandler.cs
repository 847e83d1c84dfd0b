/*
 * Attaches a document to a purchase order and records the action in the audit log. The order is
 * loaded for modification and the attachment is stored through the attachment service. An audit
 * event of the purchase-order attach type is then registered, with a localized text built from the
 * order and the file name. The reply is an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class SavePurchaseOrderAttachmentHandler : AutoCommitMessageHandler<SavePurchaseOrderAttachmentRequest>
    {
        private readonly IAttachmentService service;
        private readonly IPurchaseOrderRepository repository;
        private readonly IAuditEventDAO auditory;

        public SavePurchaseOrderAttachmentHandler(IAttachmentService service, IPurchaseOrderRepository repository, IAuditEventDAO auditory)
        {
            this.service = service;
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SavePurchaseOrderAttachmentRequest request)
        {
            var order = repository.GetForModification(request.PurchaseOrderId);
            // The attachment is stored before the audit event, which reads its file name from the
            // same request.
            service.Set(order, request.Attachment);
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PurchaseOrder_AttachDocument, request)
                .Text(Msg.MSG_PURCHASE_ORDER_ATTACH_DOCUMENT, Audit.String(order), request.Attachment.FileName));

            return new SavePurchaseOrderAttachmentResponse();
        }
    }
}
