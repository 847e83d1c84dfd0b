/*
 * Wraps ProductPurchasesAndSalesDTO rows with a business name, Cif, fiscal name and date range,
 * plus gross and net purchase and sale totals and gross and net balances. Every field starts
 * empty, at zero or at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class ProductPurchasesAndSalesReportDTO
    {
        public ProductPurchasesAndSalesReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            BusinessName = "";
            Cif = "";
            FiscalName = "";
            PurchasesAndSales = new ProductPurchasesAndSalesDTO[0];
            TotalGrossPurchases = decimal.Zero;
            TotalNetPurchases = decimal.Zero;
            TotalGrossSales = decimal.Zero;
            TotalNetSales = decimal.Zero;
            // The balances are plain settable values; nothing in this class computes them from the
            // totals, so whoever fills the report must set them.
            NetAmountBalance = decimal.Zero;
            GrossAmountBalance = decimal.Zero;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public string BusinessName { get; set; }
        public string Cif { get; set; }
        public string FiscalName { get; set; }
        public ProductPurchasesAndSalesDTO[] PurchasesAndSales { get; set; }
        public decimal TotalGrossPurchases { get; set; }
        public decimal TotalNetPurchases { get; set; }
        public decimal TotalGrossSales { get; set; }
        public decimal TotalNetSales { get; set; }
        public decimal GrossAmountBalance { get; set; }
        public decimal NetAmountBalance { get; set; }
    }
}
