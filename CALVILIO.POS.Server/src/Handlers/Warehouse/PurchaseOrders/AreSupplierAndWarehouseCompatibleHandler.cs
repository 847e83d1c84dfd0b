/*
 * Answers whether a purchase order may go from a supplier to a warehouse. It looks up the
 * supplier's internal-supplier record and the warehouse's internal-customer record, then reduces
 * whether each one exists to a single flag in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.Common.Attributes;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
	/// <summary>
	///     Comprueba si un proveedor y un almacén son compatibles.
	/// </summary>
	[AssertPermission(AuthorizationConstants.PURCHASE_ORDER)]
	public class AreSupplierAndWarehouseCompatibleHandler : AutoCommitMessageHandler<AreSupplierAndWarehouseCompatibleRequest>
	{
		private readonly IInternalCustomerRepository internalCustomerRepository;
		private readonly IInternalSupplierRepository internalSupplierRepository;

		public AreSupplierAndWarehouseCompatibleHandler(IInternalCustomerRepository internalCustomerRepository, IInternalSupplierRepository internalSupplierRepository)
		{
			this.internalCustomerRepository = internalCustomerRepository;
			this.internalSupplierRepository = internalSupplierRepository;
		}

		protected override AbstractMessage Process(AreSupplierAndWarehouseCompatibleRequest request)
		{
			var internalSupplier = internalSupplierRepository.FindBySupplierId(request.SupplierId);
			var internalCustomer = internalCustomerRepository.FindByWarehouseId(request.WarehouseId);
			// Only one case is incompatible: the warehouse has an internal customer and the
			// supplier has no internal supplier. For example, both found gives true, neither found
			// gives true, and only the warehouse found gives false.
			return new AreSupplierAndWarehouseCompatibleResponse
			{
				AreCompatible = internalSupplier.HasValue || !internalCustomer.HasValue
			};
		}
	}
}
