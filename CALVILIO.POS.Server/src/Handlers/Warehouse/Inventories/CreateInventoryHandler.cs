/*
 * Builds the editing DTO for a brand-new inventory inside a transaction. The transaction is rolled
 * back, so nothing the mapping writes is kept.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
	public class CreateInventoryHandler : AbstractMessageHandler<CreateInventoryRequest>
	{
		private readonly IInventoryForEditionMapper mapper;

		public CreateInventoryHandler(IInventoryForEditionMapper mapper)
		{
			this.mapper = mapper;
		}

		public override AbstractMessage Handle(CreateInventoryRequest message)
		{
			using (var transaction = UnitOfWork.Current.BeginTransaction())
			{
				var dto = mapper.Map(new Inventory(), message.Sender.UserId.Value);
				// Rolling back before returning discards any changes the mapper made while mapping
				// the unsaved inventory.
				transaction.Rollback();
				return new CreateInventoryResponse
				{
					Data = dto,
				};
			}
		}
	}
}
