/*
 * Pairs a product id with its cost price, both starting at zero.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductCostPriceDTO
	{
		#region Constructor

		public ProductCostPriceDTO()
		{
			ProductId = 0;
			CostPrice = 0m;
		}

		#endregion

		#region Properties

		public int ProductId { get; set; }
		public decimal CostPrice { get; set; }

		#endregion
	}
}
