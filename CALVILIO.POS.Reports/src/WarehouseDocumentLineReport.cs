/*
 * Plain settable record that carries one warehouse document line's product text, purchase unit,
 * price, quantity, discounts, total and notes as values a report data source can bind to. It
 * contains no logic, so every value must be computed by the code that fills it.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Represents one line in a warehouse document for the report.
    /// </summary>
    public class WarehouseDocumentLineReport
    {
        public bool IsComment { get; set; }

        public string Product { get; set; }

        public string PurchaseUnit { get; set; }

        public decimal PricePerPurchaseUnit { get; set; }

        public decimal QuantityInPurchaseUnits { get; set; }

        public decimal CashDiscount { get; set; }

        public decimal DiscountPercentage { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal CashDiscountRate { get; set; }

        public string Notes { get; set; }
    }
}
