using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	/// <summary>
	/// A movement store that does nothing, for setups without warehouse stock tracking. Writes and
	/// deletes are ignored; every query returns an empty sequence, an empty dictionary or zero, so
	/// callers see no movements and no stock.
	/// </summary>
	public class NullMovementDAO : IMovementDAO
	{
		public void DeleteFromSource(int sourceId, MovementType sourceMovementType)
		{ }

		public IEnumerable<Movement> GetMovements(int sourceId, MovementType movementType)
		{
			return Enumerable.Empty<Movement>();
		}

		public void AddRange(IEnumerable<Movement> movements)
		{}

		/// <summary>
		/// The dictionary is new on each call and has no entries, whatever product ids are passed.
		/// </summary>
		public IDictionary<int, Stock> GetStocksInSaleUnitFor(int warehouseId, System.DateTime date, params int[] productIds)
		{
			return new Dictionary<int, Stock>();
		}
		
		/// <summary>
		/// Two overloads share this name and differ only in nullable versus zero-defaulted size and
		/// colour; both return zero, so a call with no size or colour given is resolved by the
		/// compiler, not by any difference in result.
		/// </summary>
		public decimal GetStocksInSaleUnitFor(int warehouseId, System.DateTime date, int productId, int? sizeId = null, int? colorId = null)
		{
			return decimal.Zero;
		}

		public IEnumerable<StockByWarehouse> GetStocksByWarehouses(int productId)
		{
			return Enumerable.Empty<StockByWarehouse>();
		}

		public decimal GetStocksInSaleUnitFor(int warehouseId, System.DateTime date, int productId, int sizeId = 0, int colorId = 0)
		{
			return 0;
		}

		/// <summary>
		/// Returns no later inventory movements, whatever date, warehouse or ignored inventory is
		/// given.
		/// </summary>
		public IEnumerable<InventoryProductMovement> GetNextInventoryProductMovements(System.DateTime date, int warehouseId, IEnumerable<MovementProduct> products, int? ignoredInventoryId = null)
		{
			return Enumerable.Empty<InventoryProductMovement>();
		}
	}
}
