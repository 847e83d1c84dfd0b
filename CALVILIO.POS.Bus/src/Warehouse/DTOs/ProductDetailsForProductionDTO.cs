/*
 * Describes a product for production: name, family, PLU, cost price, and lot control and automatic
 * lot flags. It also has three units of measurement, for production, stock and recipe. The full
 * constructor builds each unit from four flat arguments: id, name, factor to base, and is-base
 * flag. It keeps the barcodes twice, as the comma-separated BarcodeSummary and as the parsed
 * Barcodes array.
 */
using System.Linq;
using CALVILIO.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductDetailsForProductionDTO : IWithIdentity
	{
		#region Constructor

		/// <summary>
		/// Only ProductionUnit gets an empty UnitOfMeasurementDTO here, so StockUnit and RecipeUnit
		/// stay null after this constructor.
		/// </summary>
		public ProductDetailsForProductionDTO()
		{
			Id = 0;
			Name = string.Empty;
			FamilyName = string.Empty;
			ProductionUnit = new UnitOfMeasurementDTO();
			PLU = string.Empty;
			BarcodeSummary = string.Empty;
			Barcodes = new string[] {};
			CostPrice = 0;
			HasLotControl = false;
			GenerateAutomaticLot = false;
		}
		/// <summary>
		/// barcodeSummary must not be null, because the Barcodes parsing calls Split on it directly
		/// and would throw NullReferenceException.
		/// </summary>
		public ProductDetailsForProductionDTO(
			int id, 
			string name,
			string familyName,
			int productionUnitId,
			string productionUnitName,
			decimal productionUnitToBaseFactor,
			bool productionUnitIsBase,
			int stockUnitId,
			string stockUnitName,
			decimal stockUnitToBaseFactor,
			bool stockUnitIsBase,
			int recipeUnitId,
			string recipeUnitName,
			decimal recipeUnitToBaseFactor,
			bool recipeUnitIsBase,
			string plu, 
			bool hasLotControl,
			string barcodeSummary,
			decimal costPrice,
			bool generateAutomaticLot)
		{
			Id = id;
			Name = name;
			FamilyName = familyName;

			ProductionUnit = new UnitOfMeasurementDTO
			{
				Id = productionUnitId,
				Name = productionUnitName,
				UnitToBaseFactor = productionUnitToBaseFactor,
				IsBase = productionUnitIsBase
			};
			StockUnit = new UnitOfMeasurementDTO
			{
				Id = stockUnitId,
				Name = stockUnitName,
				UnitToBaseFactor = stockUnitToBaseFactor,
				IsBase = stockUnitIsBase
			};
			RecipeUnit = new UnitOfMeasurementDTO
			{
				Id = recipeUnitId,
				Name = recipeUnitName,
				UnitToBaseFactor = recipeUnitToBaseFactor,
				IsBase = recipeUnitIsBase
			};

			PLU = plu;
			BarcodeSummary = barcodeSummary;
			// The summary is split on commas, empty pieces are dropped, then each piece is
			// trimmed. For example, " a, b,,c " gives [a, b, c]. Trimming runs after the empty
			// pieces are removed, so a piece of only spaces, as in "a, ,b", survives as an empty
			// string.
			Barcodes = BarcodeSummary
				.Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries)
				.Select(x => x.Trim())
				.ToArray();
			CostPrice = costPrice;
			HasLotControl = hasLotControl;
			GenerateAutomaticLot = generateAutomaticLot;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public string FamilyName { get; set; }
		public UnitOfMeasurementDTO ProductionUnit { get; set; }
		public UnitOfMeasurementDTO StockUnit { get; set; }
		public UnitOfMeasurementDTO RecipeUnit { get; set; }
		public string PLU { get; set; }
		public string BarcodeSummary { get; set; }
		public string[] Barcodes { get; set; }
		public decimal CostPrice { get; set; }
		public bool HasLotControl { get; set; }
		public bool GenerateAutomaticLot { get; set; }

		#endregion
	}
}
