/*
 * Searches lots. The product, warehouse and number filters are optional Maybe values, alongside an
 * exactMatch flag.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Services
{
    public interface ILotSearchService
    {
        IEnumerable<LotInListDTO> Search(Maybe<int> productId, Maybe<int> warehouseId, Maybe<string> number, bool exactMatch);
    }
}
