/*
 * Extends the generic warehouse repository with a lookup by POS id and sale center id, a delete
 * check by warehouse id, and a lookup of many warehouses by id array.
 */
using CALVILIO.POS.Domain.Warehouse;
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// The type is written Warehouse.Warehouse because Warehouse is also a namespace under Domain.
    /// </summary>
    public interface IWarehouseRepository : IRepository<Warehouse.Warehouse>
    {
        Warehouse.Warehouse FindByPosAndSaleCenter(Int32 posId, Int32 saleCenterId);
        Boolean CanDelete(Int32 warehouseId);
        IEnumerable<Warehouse.Warehouse> FindByIds(Int32[] ids);
    }
}
