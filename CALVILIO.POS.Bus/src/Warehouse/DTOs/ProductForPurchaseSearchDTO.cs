/*
 * Holds a product variant row for a purchase search: id, name, family, PLU, and barcode, category
 * and provider reference summaries. It also nests the size and color built from flat constructor
 * arguments.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductForPurchaseSearchDTO
	{
		#region Constructor

		/// <summary>
		/// ProviderReferenceSummary is not assigned here, so it stays null while the other strings
		/// start empty. Color and Size start as empty instances.
		/// </summary>
		public ProductForPurchaseSearchDTO()
		{
			Id = 0;
			Name = string.Empty;
			Family = string.Empty;
			BarcodeSummary = string.Empty;
			PLU = string.Empty;
			CategorySummary = string.Empty;
			Color = new ColorDTO();
			Size = new SizeDTO();
		}
		/// <summary>
		/// The pLU argument is stored in PLU. The size and color arrive as flat id, name and
		/// priority values, and the color also as HTML colour text, then are assembled into nested
		/// objects.
		/// </summary>
		public ProductForPurchaseSearchDTO(
			int id, 
			string name, 
			string family, 
			string barcodeSummary, 
			string pLU, 
			string categorySummary, 
			string providerReferenceSummary,
			int sizeId,
			string sizeName,
			int sizePriority,
			int colorId,
			string colorName,
			int colorPriority,
			string colorValue)
		{
			Id = id;
			Name = name;
			Family = family;
			BarcodeSummary = barcodeSummary;
			PLU = pLU;
			CategorySummary = categorySummary;
			ProviderReferenceSummary = providerReferenceSummary;
			Size = new SizeDTO 
			{
				Id = sizeId,
				Name = sizeName,
				Priority = sizePriority
			};
			// ColorTranslator.FromHtml turns colour text such as "#FFA500" into the
			// System.Drawing.Color held in Value.
			Color = new ColorDTO 
			{
				Id = colorId,
				Name = colorName,
				Priority = colorPriority,
				Value = System.Drawing.ColorTranslator.FromHtml(colorValue)
			};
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
		public SizeDTO Size { get; set; }
		public ColorDTO Color { get; set; }

		#endregion
	}
}
