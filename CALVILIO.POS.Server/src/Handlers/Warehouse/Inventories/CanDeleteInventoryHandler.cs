/*
 * Reports whether an inventory may be deleted, using whether its movements may still be updated.
 * If AssertCanUpdateMovements throws a DomainException, the exception text becomes the reason.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
	public class CanDeleteInventoryHandler : AutoCommitMessageHandler<CanDeleteInventoryRequest>
	{
		private readonly IInventoryRepository repository;
		private readonly IWarehouseCloseOutRepository closeOutRepository;

		public CanDeleteInventoryHandler(IInventoryRepository repository, IWarehouseCloseOutRepository closeOutRepository)
		{
			this.repository = repository;
			this.closeOutRepository = closeOutRepository;
		}

		protected override AbstractMessage Process(CanDeleteInventoryRequest request)
		{
			var inventory = repository.GetForReadonly(request.Id);

			// The helper returns true when the assertion fails. Negating it means deletion is
			// allowed exactly when the assertion passes.
			var canBeDeleted = !CanUpdateMovements(inventory, out var reason);

			return new CanDeleteInventoryResponse
			{
				CanBeDeleted = canBeDeleted,
				Reason = reason
			};
		}
		/// <summary>
		/// Returns false with an empty message on success, and true with the DomainException text
		/// on failure. Any other exception type propagates.
		/// </summary>
		private bool CanUpdateMovements(Inventory inventory, out string errorMessage)
		{
			try
			{
				closeOutRepository.AssertCanUpdateMovements(inventory);
				errorMessage = string.Empty;
				return false;
			}
			catch (DomainException exception)
			{
				errorMessage = exception.Message;
				return true;
			}
		}
	}
}
