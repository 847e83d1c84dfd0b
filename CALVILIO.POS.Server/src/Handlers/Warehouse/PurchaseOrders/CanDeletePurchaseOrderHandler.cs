/*
 * Decides whether a purchase order may be deleted. Deletion is refused while any non-frozen sales
 * order carries the order's supplier document number as its customer document number, and the
 * refusal names those sales orders in a localized reason.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.Common.Attributes;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
	/// <summary>
	///     Comprueba si un pedido de compra se puede borrar o no.
	/// </summary>
	[AssertPermission(AuthorizationConstants.PURCHASE_ORDER)]
	public class CanDeletePurchaseOrderHandler : AutoCommitMessageHandler<CanDeletePurchaseOrderRequest>
	{
		private readonly ISalesOrderRepository salesOrderRepository;
		private readonly IPurchaseOrderRepository purchaseOrderRepository;

		public CanDeletePurchaseOrderHandler(ISalesOrderRepository salesOrderRepository, IPurchaseOrderRepository purchaseOrderRepository)
		{
			this.salesOrderRepository = salesOrderRepository;
			this.purchaseOrderRepository = purchaseOrderRepository;
		}

		protected override AbstractMessage Process(CanDeletePurchaseOrderRequest request)
		{
			var purchaseOrder = purchaseOrderRepository.FindById(request.Id);
			// The link to sales orders is by document number, not by id. Frozen sales orders are
			// filtered out, so they never block the deletion.
			var salesOrders =
				salesOrderRepository.FindByCustomerDocumentNumber(purchaseOrder.SupplierDocumentNumber)
					.Where(x => !x.IsFrozen)
					.ToArray();

			if (salesOrders.Any())
			{
				// Serial numbers are joined with commas and no spaces, so sales orders 12 and 15
				// give "12,15". That string fills the placeholder of the localized reason.
				var salesOrderSerialNumbers = string.Join(",", salesOrders.Select(x => $"{x.SerialNumber}").ToArray());
				return new CanDeletePurchaseOrderResponse
				{
					CanBeDeleted = false,
					Reason = Localize.Text(Res.Msg.MSG_CANNOT_DELETE_PURCHASE_ORDER_BECAUSE_HAS_SALE_ORDER, salesOrderSerialNumbers)
				};
			}

			// No open sales order refers to this order, so deletion is allowed and no reason is
			// set.
			return new CanDeletePurchaseOrderResponse
			{
				CanBeDeleted = true
			};
		}
	}
}
