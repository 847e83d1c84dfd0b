/*
 * Applies calculated cost price DTOs to one warehouse on behalf of a sender.
 */
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    public interface ICalculatedCostPricesUpdaterService
    {
        void Update(int warehouseId, CalculatedCostPriceDTO[] costPrices, SenderDTO sender);
    }
}
