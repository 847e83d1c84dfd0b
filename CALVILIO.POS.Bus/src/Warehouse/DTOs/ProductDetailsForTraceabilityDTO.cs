/*
 * Holds a product for traceability: id, name, family, barcode summary, and whether lot control
 * applies on sale.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductDetailsForTraceabilityDTO
	{
		#region Constructor

		public ProductDetailsForTraceabilityDTO()
		{
			Id = 0;
			Name = string.Empty;
			FamilyName = string.Empty;
			BarcodeSummary = string.Empty;
			HasLotControlOnSale = false;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public string FamilyName { get; set; }
		public string BarcodeSummary { get; set; }
		public bool HasLotControlOnSale { get; set; }

		#endregion
	}
}
