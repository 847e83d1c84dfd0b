/*
 * Returns the attachments stored for one purchase order. The order is loaded read-only by id, and
 * the attachment service is asked for its attachments under the PurchaseOrder type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class GetPurchaseOrderAttachmentHandler : AutoCommitMessageHandler<GetPurchaseOrderAttachmentRequest>
    {
        private readonly IAttachmentService service;
        private readonly IPurchaseOrderRepository repository;

        public GetPurchaseOrderAttachmentHandler(IAttachmentService service, IPurchaseOrderRepository repository)
        {
            this.service = service;
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetPurchaseOrderAttachmentRequest request)
        {
            // A read-only load is enough here because nothing on the order changes, unlike the
            // save handler, which loads with GetForModification.
            var order = repository.GetForReadOnly(request.PurchaseOrderId);
            return new GetPurchaseOrderAttachmentResponse
            {
                Attachments = service.Get<PurchaseOrder>(order)
            };
        }
    }
}
