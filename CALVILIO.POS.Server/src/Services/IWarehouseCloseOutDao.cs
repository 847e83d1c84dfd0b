/*
 * Loads the line details of one warehouse close-out, selected by its id.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Services;

public interface IWarehouseCloseOutDAO
{
    IEnumerable<WarehouseCloseOutLineDetailsDTO> FindLineDetails(int warehouseCloseOutId);
}
