/*
 * Builds a new warehouse close-out from stock movements instead of copying stored lines. One
 * native SQL query sums quantities per product, size and color up to the close-out date, and each
 * row becomes a WarehouseCloseOutLine through that class's constructor. The lines are then added
 * to a new WarehouseCloseOut for the same date and warehouse.
 */
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;
using System;
using System.Linq;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHWarehouseCloseOutFactory : IWarehouseCloseOutFactory
    {
        public WarehouseCloseOut Create(DateTime date, Warehouse warehouse)
        {
            // Takes the constructor with the most parameters. AliasToBeanConstructor passes each
            // row's values in select order, so that constructor must accept productId, sizeId,
            // colorId, costPrice and quantityInSaleUnit in that order.
            var constructor = typeof(WarehouseCloseOutLine)
                .GetConstructors()
                .OrderBy(x => x.GetParameters().Length)
                .Last();

            // HQL doesn't support sql "with", therefore use that here
            const string sqlQuery = @"
SELECT
	p.Id as productId,
    m.SizeId as sizeId,
	m.ColorId as colorId,
	isnull(cpw.CostPrice, 0) AS costPrice,
	SUM(m.QuantityInSaleUnit) AS quantityInSaleUnit
FROM
	Product p
	INNER JOIN Movement m ON p.Id = m.ProductId
	LEFT JOIN CostPriceByWarehouse cpw ON cpw.ProductId = p.Id AND cpw.WarehouseId = m.WarehouseId
WHERE 
	(p.DeletionDate IS NULL OR p.DeletionDate > :closeOutDate)
	AND m.Date <= :closeOutDate
	AND m.WarehouseId = :warehouseId
GROUP BY
	p.Id, p.Name, m.SizeId, m.ColorId, isnull(cpw.CostPrice, 0)
HAVING SUM(m.QuantityInSaleUnit) <> 0
";
            // Movements dated on or before the close-out date count. Products deleted after that
            // date are still included. A missing warehouse cost price becomes 0, and combinations
            // whose net quantity sums to zero are left out.
            var lines = UnitOfWork.CurrentSession.CreateSQLQuery(sqlQuery)
                .SetParameter("closeOutDate", date)
                .SetParameter("warehouseId", warehouse.Id)
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .List<WarehouseCloseOutLine>()
                ;
            
            var result = new WarehouseCloseOut(date, warehouse);
            result.Add(lines);

            return result;
        }
    }
}
