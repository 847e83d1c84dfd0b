/*
 * Holds a product row for a purchase search: id, name, family, PLU, and barcode, category and
 * provider reference summaries as plain strings. Every string starts empty rather than null.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductDetailsForPurchaseSearchDTO
	{
		#region Constructor

		public ProductDetailsForPurchaseSearchDTO()
		{
			Id = 0;
			Name = string.Empty;
			Family = string.Empty;
			BarcodeSummary = string.Empty;
			PLU = string.Empty;
			CategorySummary = string.Empty;
			ProviderReferenceSummary = string.Empty;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public string Family { get; set; }
		public string BarcodeSummary { get; set; }
		public string PLU { get; set; }
		public string CategorySummary { get; set; }
		public string ProviderReferenceSummary { get; set; }

		#endregion
	}
}
