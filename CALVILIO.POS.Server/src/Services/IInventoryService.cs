/*
 * Builds inventory count lines for a warehouse from the lines read out of an inventory CSV file.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{
    public interface IInventoryService
    {
        InventoryCountLineDTO[] GetInventoryCountFor(int warehouseId, IEnumerable<InventoryCountLineInFileDTO> inventoryCsvLines);
    }
}
