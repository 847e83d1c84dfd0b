/*
 * Holds a product row for a stock control search: id, name, family, PLU, and barcode and category
 * summaries as plain strings.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductDetailsForStockControlSearchDTO
	{
		#region Constructor

		/// <summary>
		/// Stores each argument unchanged, so a null argument stays null.
		/// </summary>
		public ProductDetailsForStockControlSearchDTO(
			int id, 
			string name, 
			string family, 
			string barcodeSummary, 
			string categorySummary,
			string plu)
		{
			Id = id;
			Name = name;
			Family = family;
			BarcodeSummary = barcodeSummary;
			PLU = plu;
			CategorySummary = categorySummary;
		}
		/// <summary>
		/// Sets every string to empty rather than null and the id to zero.
		/// </summary>
		public ProductDetailsForStockControlSearchDTO()
		{
			Id = 0;
			Name = string.Empty;
			Family = string.Empty;
			BarcodeSummary = string.Empty;
			PLU = string.Empty;
			CategorySummary = string.Empty;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public string Family { get; set; }
		public string BarcodeSummary { get; set; }
		public string PLU { get; set; }
		public string CategorySummary { get; set; }

		#endregion
	}
}
