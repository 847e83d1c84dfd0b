/*
 * Request carrying a warehouse id and an array of computed cost price rows. The array starts
 * empty, so a fresh request carries no rows.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class UpdateCostPricesRequest: AbstractMessage
    {
        public UpdateCostPricesRequest()
        {
            WarehouseId = 0;
            CostPrices = new CalculatedCostPriceDTO[0]; ;
        }
        
        public CalculatedCostPriceDTO[] CostPrices { get; set; }
        public int WarehouseId { get; set; }
    }
}
