/*
 * Finds the purchase order that an incoming delivery note was received against and returns it in
 * editable form. The link is found through the note's lines, some of which can point to a purchase
 * order line. The first line that has such a link decides which order is loaded and mapped for the
 * sending user. The handler overrides Handle directly instead of Process.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class GetPurchasePurchaseOrderByIncomingDeliveryNoteIdHandler : AbstractMessageHandler<GetPurchasePurchaseOrderByIncomingDeliveryNoteIdRequest>
    {
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IPurchaseOrderRepository purchaseOrderRepository;
        private readonly IPurchaseOrderForEditionMapper mapper;

        public GetPurchasePurchaseOrderByIncomingDeliveryNoteIdHandler(IIncomingDeliveryNoteRepository noteRepository, IPurchaseOrderRepository purchaseOrderRepository, IPurchaseOrderForEditionMapper mapper)
        {
            this.noteRepository = noteRepository;
            this.purchaseOrderRepository = purchaseOrderRepository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(GetPurchasePurchaseOrderByIncomingDeliveryNoteIdRequest message)
        {
            // Lines without a PurchaseOrderLineId are skipped. For example, line ids [null, 17,
            // 23] yield 17. A note with no lines, or with no linked lines, yields a null int?.
            var purchaseOrderLineId = noteRepository.GetForReadOnly(message.IncomingDeliveryNoteId)
                                .Lines
                                .Select(x => x.PurchaseOrderLineId)
                                .FirstOrDefault(x => x.HasValue);

            // Only the first linked line counts, so lines that point to other orders are ignored.
            // With no link the reply holds an empty PurchaseOrderForEditionDTO instead of null.
            var order = purchaseOrderLineId.HasValue ?
                   mapper.Map(purchaseOrderRepository.FindByLineId(purchaseOrderLineId.Value), message.Sender.UserId.Value)
                   :
                   new PurchaseOrderForEditionDTO();

            return new GetPurchasePurchaseOrderByIncomingDeliveryNoteIdResponse
            {
                Order = order,
            };
        }
    }
}
