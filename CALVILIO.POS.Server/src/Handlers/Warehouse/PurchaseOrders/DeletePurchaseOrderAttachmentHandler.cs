/*
 * Removes one attachment from a purchase order and records an audit event that names the order.
 * The base AutoCommitMessageHandler calls Process. This handler loads the order for modification,
 * has the attachment service remove the given attachment, and then registers the audit entry.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class DeletePurchaseOrderAttachmentHandler : AutoCommitMessageHandler<DeletePurchaseOrderAttachmentRequest>
    {
        private readonly IAttachmentService service;
        private readonly IPurchaseOrderRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeletePurchaseOrderAttachmentHandler(IAttachmentService service, IPurchaseOrderRepository repository, IAuditEventDAO auditory)
        {
            this.service = service;
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeletePurchaseOrderAttachmentRequest request)
        {
            // The order is loaded for modification because the attachment service is given the
            // domain order, not just its id.
            var order = this.repository.GetForModification(request.PurchaseOrderId);
            service.Remove(order, request.Attachment);
            // The audit event is registered only after Remove returns, so a failed removal leaves
            // no audit record. Unlike the save audit, it carries the order's text but no details.
            auditory.Register(Audit.Event(AuditEventType.PurchaseOrder_DeleteAttachedDocument, request).Text(Msg.MSG_PURCHASE_ORDER_DELETE_ATTACHED_DOCUMENT, Audit.String(order)));    
            
            
            return new DeletePurchaseOrderAttachmentResponse();
        }
    }
}
