/*
 * Reads and writes stock movement rows through UnitOfWork.CurrentSession, using LINQ queries for
 * simple reads and raw SQL for deletes and aggregates. Stock is computed by summing
 * QuantityInSaleUnit of movements dated up to a cutoff, per product variant or per warehouse. Long
 * product id lists are split into batches of 500, with one query per batch and the rows merged in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHMovementDAO : IMovementDAO
    {

        /// <summary>
        /// Runs as a SQL statement, so rows are deleted in the database directly and only those
        /// matching both SourceId and the TYPE column are removed.
        /// </summary>
        public void DeleteFromSource(int sourceId, MovementType sourceMovementType)
        {
            UnitOfWork.CurrentSession
                        .CreateSQLQuery("delete from Movement where SourceId = :sourceId and \"TYPE\" = :sourceMovementType")
                        .SetParameter<int>("sourceId", sourceId)
                        .SetParameter<MovementType>("sourceMovementType", sourceMovementType)
                        .ExecuteUpdate();
        }

        /// <summary>
        /// Filters on both the source id and the source type, then materializes the list so the
        /// query runs before returning.
        /// </summary>
        public IEnumerable<Movement> GetMovements(int sourceId, MovementType movementType) 
        {
            var movements = UnitOfWork
                .CurrentSession
                .Query<Movement>()
                .Where(x => x.Source.Id == sourceId)
                .Where(x => x.Source.Type == movementType)
                .ToList();

            return movements;
        }

        public void AddRange(IEnumerable<Movement> movements)
        {
            // Calls Save on the current session for each movement, in enumeration order.
            movements.Each(x => UnitOfWork.CurrentSession.Save(x));
        }


        /// <summary>
        /// Returns one Stock per requested id, keyed by that id; duplicate ids make the final
        /// ToDictionary throw.
        /// </summary>
        public IDictionary<int, Stock> GetStocksInSaleUnitFor(int warehouseId, DateTime date, params int[] productIds)
        {
            Check.Require(productIds != null, "Los productos no pueden ser nulos.");
            // An empty array returns before any query. Otherwise each batch is sent to
            // stringToInts as a comma-joined string, null SizeId and ColorId become 0, and rows
            // are grouped by ProductId into one Stock holding a (size, color, quantity) tuple per
            // variant.
            if (productIds.Length == 0)
                return new Dictionary<int, Stock>();

            /*
             * NH fails to load the results when the IN clause holds a large number of IDs.
             * 
             * Using Partition the problem is fixed!
            */

            var stocks = productIds.Partition(500).SelectMany(batch =>
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
select ProductId as ProductId, isnull(SizeId, 0) as SizeId, isnull(ColorId, 0) as ColorId, sum(QuantityInSaleUnit) as QuantityInSaleUnit from Movement
where 
ProductId in (select * from stringToInts(:productIds))
AND [Date] <= :date
AND WarehouseId = :warehouseId
group by ProductId, isnull(SizeId, 0), isnull(ColorId, 0)
")
                    .SetParameter("date", date)
                    .SetParameter("warehouseId", warehouseId)
                    .SetParameter("productIds", string.Join(", ", batch))
                    .List<object[]>()
                .Select(x => new { ProductId = Convert.ToInt32(x[0]), SizeId = Convert.ToInt32(x[1]), ColorId = Convert.ToInt32(x[2]), QuantityInSaleUnit = Convert.ToDecimal(x[3]) })
            )
            .GroupBy(x => x.ProductId)
            .Select(x => new { ProductId = x.Key, Stock = new Stock(x.Select(v => (SizeId: v.SizeId, ColorId: v.ColorId, QuantityInSaleUnit: v.QuantityInSaleUnit)).ToArray()) })
            .ToDictionary(x => x.ProductId, x => x.Stock)
            ;

            // Ids with no movements up to the date still get a key with an empty Stock; for ids
            // {5, 7} with rows only for 5, key 7 maps to an empty Stock.
            return productIds.ToDictionary(id => id, id => stocks.ContainsKey(id) ? stocks[id] : new Stock(new (int, int, decimal)[0]));
        }

        public IEnumerable<StockByWarehouse> GetStocksByWarehouses(int productId)
        {
            // Takes the constructor with the most parameters; the transformer passes it the
            // query's WarehouseId and Stock columns.
            var constructor = typeof(StockByWarehouse).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
            // Movements dated after the current time, truncated to seconds, are excluded from the
            // sums.
            DateTime now = SystemTime.NowTruncToSeconds();

            var StockByWarehouses = UnitOfWork.CurrentSession
                  .CreateSQLQuery(@"
	select
		m.WarehouseId WarehouseId,
		sum(m.QuantityInSaleUnit) Stock
	from 
		Movement m
	where 
		m.Date <= :date and m.ProductId = :productId
	group by
		m.ProductId,
		m.WarehouseId")
                  .SetParameter("date", now)
                  .SetParameter("productId", productId)
                  .SetResultTransformer(new NHibernate.Transform.AliasToBeanConstructorResultTransformer(constructor))
                  .List<StockByWarehouse>();

            return StockByWarehouses;
        }

        /// <summary>
        /// The indexer always finds productId because the batch method adds every requested id;
        /// default 0 size and color match rows whose nulls were mapped to 0.
        /// </summary>
        public decimal GetStocksInSaleUnitFor(int warehouseId, DateTime date, int productId, int sizeId = 0, int colorId = 0)
            => GetStocksInSaleUnitFor(warehouseId, date, new[] { productId })[productId].Get(sizeId, colorId);

        public IEnumerable<InventoryProductMovement> GetNextInventoryProductMovements(DateTime date, int warehouseId, IEnumerable<MovementProduct> products, int? ignoredInventoryId = null)
        {
            // The chosen constructor receives movementId, inventoryId, productId, sizeId and
            // colorId.
            var constructor = typeof(InventoryProductMovement).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
            // -1 makes the SQL condition skip the SourceId exclusion, so a null argument filters
            // no inventory.
            ignoredInventoryId = ignoredInventoryId ?? -1;

            // For each batch, ROW_NUMBER ranks a variant's Type 2 movements in the warehouse from
            // the date onward by Date, then SourceId, and only the first row per product, size and
            // color is kept.
            var query = products
                .Select(x => x.Id)
                .ToArray()
                .Partition(500)
                .SelectMany(ids =>
                    UnitOfWork
                        .CurrentSession
                        .CreateSQLQuery(@"
select
	x.movementId,
	x.inventoryId,
	x.productId,
    x.sizeId,
    x.colorId
from (
	select 
		m.Id movementId,
		m.SourceId inventoryId,
		m.ProductId productId,
        coalesce(m.SizeId, 0) sizeId,
        coalesce(m.ColorId, 0) colorId,
		ROW_NUMBER() OVER(PARTITION BY m.ProductId, coalesce(m.SizeId, 0), coalesce(m.ColorId, 0) ORDER BY m.Date, m.SourceId ASC) AS position
	from 
		Movement m
	where 
		m.[Type] = 2 and
		m.WarehouseId = :warehouseId and
		m.Date >= :date and
		m.ProductId in (:productIds) and 
		(:ignoredInventoryId = -1 or m.SourceId <> :ignoredInventoryId)
) x
where x.position = 1
	")
                        .SetParameter("date", date)
                        .SetParameter("ignoredInventoryId", ignoredInventoryId)
                        .SetParameter("warehouseId", warehouseId)
                        .SetParameterList("productIds", ids)
                        .SetResultTransformer(new NHibernate.Transform.AliasToBeanConstructorResultTransformer(constructor))
                        .List<InventoryProductMovement>()
                )
                ;

            // ToArray runs every deferred batch query now, before the method returns.
            return query.ToArray();
        }

    }
}
