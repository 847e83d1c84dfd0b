/*
 * One editable inventory line, setting expected stock against actual stock, both in sale units,
 * with their matching cost prices.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class InventoryLineForEditionDTO
    {
        public InventoryLineForEditionDTO()
        {
            Id = 0;
            Product = new StockedProductDTO();
            ExpectedStockInSaleUnit = 0;
            ActualStockInSaleUnit = 0;
            ActualCostPrice= 0;
            ExpectedCostPrice = 0;
        }

        public int Id { get; set; }
        public StockedProductDTO Product { get; set; }
        public decimal ExpectedStockInSaleUnit { get; set; }
        public decimal ActualStockInSaleUnit { get; set; }
        /// <summary>
        /// TotalCostPrice is the only property the constructor leaves unassigned, so it relies on
        /// the decimal default of zero.
        /// </summary>
        public decimal TotalCostPrice { get; set; }
        public decimal ActualCostPrice { get; set; }
        public decimal ExpectedCostPrice { get; set; }
    }
}
