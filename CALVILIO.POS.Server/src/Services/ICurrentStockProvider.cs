/*
 * Returns current stock for one product, with the warehouse passed as a Maybe. It also lists lots
 * filtered by Maybe product, warehouse and number pattern, with an exactMatch flag for the number.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Warehouse.DTOs;
    using CALVILIO.POS.Common;
    using System.Collections.Generic;

    public interface ICurrentStockProvider
    {
        IEnumerable<CurrentStockDTO> GetStock(int productId, Maybe<int> warehouseId);
        IEnumerable<LotInListDTO> GetLots(Maybe<int> productId, Maybe<int> warehouseId, Maybe<string> numberPattern, bool exactMatch);
    }
}
