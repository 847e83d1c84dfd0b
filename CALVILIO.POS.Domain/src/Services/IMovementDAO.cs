/*
 * Stores and queries warehouse movements. Movements are deleted and looked up by a source id plus
 * a MovementType, added in bulk, and read back as stock figures per warehouse and date or per
 * warehouse for a product.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Services
{
    public interface IMovementDAO
    {
        void DeleteFromSource(int sourceId, MovementType sourceMovementType);

        IEnumerable<Movement> GetMovements(int sourceId, MovementType movementType);

        void AddRange(IEnumerable<Movement> movements);

        /// <summary>
        /// The params array accepts any number of product ids; the decimal overload below narrows
        /// this to one product, with size and color ids that default to 0.
        /// </summary>
        IDictionary<int, Stock> GetStocksInSaleUnitFor(int warehouseId, DateTime date, params int[] productIds);

        IEnumerable<StockByWarehouse> GetStocksByWarehouses(int productId);

        decimal GetStocksInSaleUnitFor(int warehouseId, DateTime date, int productId, int sizeId = 0, int colorId = 0);

        /// <summary>
        /// ignoredInventoryId is optional and defaults to null.
        /// </summary>
        IEnumerable<InventoryProductMovement> GetNextInventoryProductMovements(DateTime date, int warehouseId, IEnumerable<MovementProduct> products, int? ignoredInventoryId = null);
    }
}
