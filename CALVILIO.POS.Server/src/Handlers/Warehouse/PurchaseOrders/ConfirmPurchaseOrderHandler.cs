/*
 * Confirms one purchase order for the requesting user. It checks that the user may handle the
 * order, loads the order for modification, confirms it, records an audit event, and returns the
 * order mapped for editing by that user.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common.Attributes;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
	/// <summary>
	///     Gestiona la confirmación de un pedido de compra.
	/// </summary>
	[AssertPermission(AuthorizationConstants.PURCHASE_ORDER)]
	public class ConfirmPurchaseOrderHandler : AutoCommitMessageHandler<ConfirmPurchaseOrderRequest>
	{
		private readonly IPurchaseOrderRepository repository;
		private readonly IPurchaseOrderForEditionMapper mapper;
		private readonly IAuditEventDAO auditory;
		private readonly IWarehouseDocumentService service;

		public ConfirmPurchaseOrderHandler(IPurchaseOrderRepository repository, IPurchaseOrderForEditionMapper mapper, IAuditEventDAO auditory, IWarehouseDocumentService service)
		{
			this.repository = repository;
			this.mapper = mapper;
			this.auditory = auditory;
			this.service = service;
		}

		protected override AbstractMessage Process(ConfirmPurchaseOrderRequest request)
		{
			// The permission check runs before the order is loaded, so a refused user never
			// reaches Confirm.
			service.AssertUserCanHandlePurchaseOrder(request.Sender.UserId.Value, request.PurchaseOrderId);
			var purchaseOrder = repository.GetForModification(request.PurchaseOrderId);
			purchaseOrder.Confirm();
			// The audit event is registered after Confirm, so its text and details describe the
			// confirmed order.
			auditory.Register(Audit.Event(AuditEventType.PurchaseOrder_Confirm, request).
				Text(Res.Msg.MSG_PURCHASE_ORDER_CONFIRM, Audit.String(purchaseOrder)).Details(Audit.Details(purchaseOrder)));
			// The reply carries the updated order mapped for the same user, so the client can
			// refresh its edit view.
			return new ConfirmPurchaseOrderResponse
			{
				Data = mapper.Map(purchaseOrder, request.Sender.UserId.Value)
			};
		}
	}
}
