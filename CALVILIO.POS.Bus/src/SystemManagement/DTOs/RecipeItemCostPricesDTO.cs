/*
 * Holds an ingredient's cost figures: a plain average, a weighted average and an array of
 * CostPriceByWarehouseDTO entries. All start at zero or empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RecipeItemCostPricesDTO
    {
        public RecipeItemCostPricesDTO()
        {
            IngredientId = 0;
            AvgCostPrice = 0;
            WeightedAvgCostPrice = 0;
            CostPrices = new CostPriceByWarehouseDTO[] { };
        }

        public int IngredientId { get; set; }
        public decimal AvgCostPrice { get; set; }
        public decimal WeightedAvgCostPrice { get; set; }
        public CostPriceByWarehouseDTO[] CostPrices { get; set; }
    }
}
