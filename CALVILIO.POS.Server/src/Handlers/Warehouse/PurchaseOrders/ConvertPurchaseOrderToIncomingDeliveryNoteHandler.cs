/*
 * Turns a purchase order sent by the client into an incoming delivery note. It maps the posted
 * edition DTO to a PurchaseOrder, saves and flushes it, and then returns the stored order's id
 * together with a delivery-note edition DTO built from that order. The caller needs both the
 * purchase-order and the incoming-delivery-note permissions.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common.Attributes;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
	/// <summary>
	///     Gestiona la conversión de un pedido de compra en un albarán de entrada.
	/// </summary>
	[AssertPermission(AuthorizationConstants.PURCHASE_ORDER)]
	[AssertPermission(AuthorizationConstants.INCOMING_DELIVERY_NOTE)]
	public class ConvertPurchaseOrderToIncomingDeliveryNoteHandler : AutoCommitMessageHandler<ConvertPurchaseOrderToIncomingDeliveryNoteRequest>
	{
		private readonly IMapper<PurchaseOrderForEditionDTO, PurchaseOrder> purchaseMapper;
		private readonly IMapper<PurchaseOrder, IncomingDeliveryNoteForEditionDTO> mapper;
		private readonly IPurchaseOrderRepository purchaseOrderRepository;
		public ConvertPurchaseOrderToIncomingDeliveryNoteHandler(IMapper<PurchaseOrderForEditionDTO, PurchaseOrder> purchaseMapper, IPurchaseOrderRepository purchaseOrderRepository,
			IMapper<PurchaseOrder, IncomingDeliveryNoteForEditionDTO> mapper)
		{
			this.purchaseMapper = purchaseMapper;
			this.purchaseOrderRepository = purchaseOrderRepository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(ConvertPurchaseOrderToIncomingDeliveryNoteRequest request)
		{
			// The client's edited version of the order is what gets stored, not a copy reloaded
			// from the repository.
			var purchaseOrder = purchaseMapper.Map(request.PurchaseOrder);
			purchaseOrderRepository.Save(purchaseOrder);
			// Flushing writes the pending save before the response is built, so the returned id
			// and the mapped note match the stored order.
			UnitOfWork.CurrentSession.Flush();
			// The delivery note comes back only as an edition DTO built from the order; this
			// handler does not save any delivery note.
			return new ConvertPurchaseOrderToIncomingDeliveryNoteResponse
			{
				PurchaseOrderId = purchaseOrder.Id,
				Note = mapper.Map(purchaseOrder)
			};
		}
	}
}
