/*
 * Describes a product for stock control: name, family, PLU, cost price, stock unit, and lot
 * control and size/color flags. The full constructor parses the barcodes and category ids out of
 * comma-separated summaries into Barcodes and CategoryIds. It keeps BarcodeSummary and
 * CategorySummary as strings next to the parsed arrays.
 */
using System.Linq;
using CALVILIO.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using System;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductDetailsForStockControlDTO : IWithIdentity
	{
		#region Constructor

		/// <summary>
		/// The arrays start as shared empty instances and Unit as an empty UnitOfMeasurementDTO, so
		/// a default instance has no null members.
		/// </summary>
		public ProductDetailsForStockControlDTO()
		{
			Id = 0;
			Name = "";
			FamilyName = "";
			Barcodes = Array.Empty<string>();
			BarcodeSummary = "";
			PLU = "";
			CostPrice = 0m;
			Unit = new UnitOfMeasurementDTO();
			HasLotControl = false;
			CategoryIds = Array.Empty<int>();
			CategorySummary = string.Empty;
			IsSoldBySizeAndColor = false;
		}
		/// <summary>
		/// Both barcodeSummary and categoryIdsSummary are split directly, so a null value for
		/// either throws NullReferenceException. The category id summary string is not stored; only
		/// the parsed CategoryIds and the separate categorySummary are kept.
		/// </summary>
		public ProductDetailsForStockControlDTO(
			int id, 
			string name,
			string familyName,
			string categoryIdsSummary,
			bool isSoldBySizeAndColor,
			bool hasLotControl,
			string barcodeSummary,
			string plu,
			decimal costPrice,
			int stockUnitId,
			string stockUnitName,
			decimal stockUnitToBaseFactor,
			bool stockUnitIsBase,
			string categorySummary)
		{
			Id = id;
			Name = name;
			FamilyName = familyName;
			BarcodeSummary = barcodeSummary;
			// The summary is split on commas, empty pieces are dropped and the rest are trimmed,
			// so " x, y " gives [x, y]. A piece of only spaces ends up as an empty string.
			Barcodes = barcodeSummary
				.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)
				.Select(x => x.Trim())
				.ToArray();
			PLU = plu;
			CostPrice = costPrice;
			Unit = new UnitOfMeasurementDTO 
			{
				Id = stockUnitId,
				Name = stockUnitName,
				IsBase = stockUnitIsBase,
				UnitToBaseFactor = stockUnitToBaseFactor
			};
			HasLotControl = hasLotControl;
			// Each piece is trimmed and then converted with Convert.ToInt32, so "4, 9" gives [4,
			// 9]. A piece that is non-numeric or only spaces throws FormatException.
			CategoryIds = categoryIdsSummary
				.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)
				.Select(x => Convert.ToInt32(x.Trim()))
				.ToArray();
			CategorySummary = categorySummary;
			IsSoldBySizeAndColor = isSoldBySizeAndColor;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public string FamilyName { get; set; }
		public string[] Barcodes { get; set; }
		public string BarcodeSummary { get; set; }
		public string PLU { get; set; }
		public decimal CostPrice { get; set; }
		public UnitOfMeasurementDTO Unit { get; set; }
		public bool HasLotControl { get; set; }
		public int[] CategoryIds { get; set; }
		public string CategorySummary { get; set; }
		public bool IsSoldBySizeAndColor { get; set; }

		#endregion
	}
}
