/*
 * Report row for one inventory line: product text, actual and expected stock, and total cost.
 */
namespace CALVILIO.POS.Reports
{
    public class InventoryDocumentLineReport
    {
        public string Product { get; set; }
        public decimal ActualStockInSaleUnit { get; set; }
        public decimal ExpectedStockInSaleUnit { get; set; }
        public decimal TotalCostPrice { get; set; }
    }
}
