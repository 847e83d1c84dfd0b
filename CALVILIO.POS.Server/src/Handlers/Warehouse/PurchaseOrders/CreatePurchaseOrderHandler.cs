/*
 * Builds a blank purchase order for the client to fill in. A new, unsaved PurchaseOrder is mapped
 * to an edition DTO for the requesting user, and the transaction is rolled back, so nothing is
 * stored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common.Attributes;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
	[AssertPermission(AuthorizationConstants.PURCHASE_ORDER)]
	public class CreatePurchaseOrderHandler : AbstractMessageHandler<CreatePurchaseOrderRequest>
	{
		private readonly IPurchaseOrderForEditionMapper mapper;

		public CreatePurchaseOrderHandler(IPurchaseOrderForEditionMapper mapper)
		{
			this.mapper = mapper;
		}

		public override AbstractMessage Handle(CreatePurchaseOrderRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				// The defaults the client sees come from a fresh PurchaseOrder mapped for this
				// user.
				var dto = mapper.Map(new PurchaseOrder(), message.Sender.UserId.Value);

				// The rollback discards anything done while mapping. The order only reaches
				// storage through a later save request.
				tx.Rollback();

				return new CreatePurchaseOrderResponse
				{
					Data = dto
				};
			}
		}
	}
}
