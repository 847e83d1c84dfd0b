/*
 * Holds one product's low-stock figures: minimum stock, current stock and requested quantity as
 * decimals that start at zero, plus the product id and name.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class LowStockWarningDTO
	{
		#region Constructor

		public LowStockWarningDTO()
		{
			ProductId = 0;
			ProductName = string.Empty;
			MinStock = 0m;
			CurrentStock = 0m;
			RequestedQuantity = 0m;
		}

		#endregion

		#region Properties

		public int ProductId { get; set; }
		public string ProductName { get; set; }
		public decimal MinStock { get; set; }
		public decimal CurrentStock { get; set; }
		public decimal RequestedQuantity { get; set; }

		#endregion
	}
}
