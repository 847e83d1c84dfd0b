/*
 * Pairs a product's old and new cost price, with its name and a stock-product flag, as one row of
 * computed cost prices. UpdateCostPricesRequest sends an array of these together with a warehouse
 * id.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class CalculatedCostPriceDTO
    {
        public CalculatedCostPriceDTO()
        {
            ProductId = 0;
            ProductName = "";
            OldCostPrice = 0;
            NewCostPrice = 0;
            IsStockProduct = false;
        }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public decimal OldCostPrice { get; set; }
        public decimal NewCostPrice { get; set; }
        public bool IsStockProduct { get; set; }
    }
}
