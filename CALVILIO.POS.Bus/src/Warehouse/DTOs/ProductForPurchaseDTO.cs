/*
 * Describes one purchasable product variant: id, name, size, color, purchase unit, and the
 * purchase VAT id, VAT rate and surcharge rate. The full constructor builds the size, color and
 * unit from flat arguments.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs; 

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductForPurchaseDTO 
	{
		#region Constructor

		/// <summary>
		/// The nested size, color and unit start as empty instances, and the VAT id and rates start
		/// at zero.
		/// </summary>
		public ProductForPurchaseDTO()
		{
			Id = 0;
			Name = string.Empty;
			Size = new SizeDTO();
			Color = new ColorDTO();
			PurchaseUnit = new UnitOfMeasurementDTO();
			VatId = 0;
			VatRate = 0;
			SurchargeRate = 0;
		}
		/// <summary>
		/// The purchaseVatId, purchaseVatRate and purchaseSurchargeRate arguments land in VatId,
		/// VatRate and SurchargeRate. Unlike the inventory count type, this one takes colorPriority
		/// before colorValue and unitIsBase before unitToBaseFactor.
		/// </summary>
		public ProductForPurchaseDTO(
			int id, 
			string name,
			int sizeId,
			string sizeName,
			int sizePriority,
			int colorId,
			string colorName, 
			int colorPriority,
			string colorValue,
			int unitId,
			string unitName,
			bool unitIsBase,
			decimal unitToBaseFactor,
			int purchaseVatId, 
			decimal purchaseVatRate,
			decimal purchaseSurchargeRate)
		{
			Id = id;
			Name = name;
			Size = new SizeDTO 
			{
				Id = sizeId,
				Name = sizeName,
				Priority = sizePriority
			};
			// colorValue is HTML colour text such as "#0000FF", parsed into a System.Drawing.Color
			// by ColorTranslator.FromHtml.
			Color = new ColorDTO
			{
				Id = colorId,
				Name = colorName,
				Priority = colorPriority,
				Value = System.Drawing.ColorTranslator.FromHtml(colorValue)
			};
			PurchaseUnit = new UnitOfMeasurementDTO
			{
				Id = unitId,
				Name = unitName,
				IsBase = unitIsBase,
				UnitToBaseFactor = unitToBaseFactor
			};
			VatId = purchaseVatId;
			VatRate = purchaseVatRate;
			SurchargeRate = purchaseSurchargeRate;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public SizeDTO Size { get; set; }
		public ColorDTO Color { get; set; }
		public UnitOfMeasurementDTO PurchaseUnit { get; set; }
		public int VatId { get; set; }
		public decimal VatRate { get; set; }
		public decimal SurchargeRate { get; set; }

		#endregion
	}
}
