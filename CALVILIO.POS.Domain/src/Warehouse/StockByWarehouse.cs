/*
 * Immutable pair of a warehouse id and the stock quantity recorded for it, with no validation of
 * either value.
 */
namespace CALVILIO.POS.Domain.Warehouse
{
	public class StockByWarehouse
	{
		private readonly int warehouseId;
		private readonly decimal stock;

		public StockByWarehouse(int warehouseId, decimal stock)
		{
			this.warehouseId = warehouseId;
			this.stock = stock;
		}

		public int WarehouseId
		{
			get { return warehouseId; }
		}

		public decimal Stock
		{
			get { return stock; }
		}
	}
}
