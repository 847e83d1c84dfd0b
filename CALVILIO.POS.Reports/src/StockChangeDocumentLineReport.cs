/*
 * Report row for one stock change line: product, quantity in sale units, unit of measurement, and
 * unit and total cost.
 */
namespace CALVILIO.POS.Reports
{
    public class StockChangeDocumentLineReport
    {
        public string Product { get; set; }
        public decimal QuantityInSaleUnits { get; set; }
        public decimal CostPrice { get; set; }
        public decimal TotalCostPrice { get; set; }

        public string UnitOfMeasurement { get; set; }
    }
}
