/*
 * Collects a product's id, name, family, PLU, and barcode, category and allergen summaries,
 * together with arrays of its current stock and current prices.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductForDataSheetDTO
	{
		#region Constructor

		public ProductForDataSheetDTO()
		{
			Id = 0;
			Name = string.Empty;
			Family = string.Empty;
			BarcodeSummary = string.Empty;
			PLU = string.Empty;
			CategorySummary = string.Empty;
			// Both arrays start empty rather than null, so a product without stock or price rows
			// can be enumerated without a null check.
			CurrentStock = new CurrentStockDTO[] {};
			CurrentPrices = new ProductPriceDTO[] {};
			AllergenSummary = string.Empty;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public string Family { get; set; }
		public string BarcodeSummary { get; set; }
		public string PLU { get; set; }
		public string CategorySummary { get; set; }
		public CurrentStockDTO[] CurrentStock { get; set; }
		public ProductPriceDTO[] CurrentPrices { get; set; }
		public string AllergenSummary { get; set; }

		#endregion
	}
}
