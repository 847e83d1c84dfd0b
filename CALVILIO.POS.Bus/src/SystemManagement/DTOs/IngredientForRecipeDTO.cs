/*
 * Ingredient data shown when building a recipe: identity, family, barcodes, unit, per-warehouse
 * costs in CostPrices and two decimal averages. Barcodes and BarcodeSummary are plain properties
 * here, so setting one does not update the other. A new instance holds empty strings, empty arrays
 * and zero costs.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
public class IngredientForRecipeDTO{
    public IngredientForRecipeDTO()
    {
        Id = 0;
        Name = "";
        Family = "";
        Barcodes = new string[0];
        BarcodeSummary = "";
        PLU = "";
        BaseUnit = "";
        AvgCostPrice = decimal.Zero;
        CostPrices = new CostPriceByWarehouseDTO[0];
        WeightedAvgCostPrice = decimal.Zero;
        CategorySummary = "";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Family { get; set; }
    public string[] Barcodes { get; set; }
    public string BarcodeSummary { get; set; }
    public string PLU { get; set; }
    public string BaseUnit { get; set; }
    public CostPriceByWarehouseDTO[] CostPrices { get; set; }
    public decimal WeightedAvgCostPrice { get; set; }
    public decimal AvgCostPrice { get; set; }
    public string CategorySummary { get; set; }

}
}
