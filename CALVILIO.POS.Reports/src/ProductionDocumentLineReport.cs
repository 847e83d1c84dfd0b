/*
 * Report row for one production document line: quantity in production units, unit and total cost,
 * shrink percentage and a recipe-item flag.
 */
namespace CALVILIO.POS.Reports
{
    public class ProductionDocumentLineReport
    {
        public string Product { get; set; }
        public string ProductionUnit { get; set; }
        public decimal QuantityInProductionUnits { get; set; }
        public decimal CostPrice { get; set; }
        public decimal TotalCostPrice { get; set; }
        public bool IsRecipeItem { get; set; }
        public decimal ShrinkPercentage { get; set; }
    }
}
