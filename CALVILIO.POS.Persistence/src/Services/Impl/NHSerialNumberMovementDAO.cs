/*
 * Manages serial-number stock movements through the current unit-of-work NHibernate session, as
 * one part of a partial class. Movements are saved one by one, removed in bulk by their source,
 * and summed per serial number to tell which serials are in a warehouse up to a given day.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Common.Extensions;
using System;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public partial class NHSerialNumberMovementDAO : ISerialNumberMovementDAO
    {
        public void DeleteSerialNumberMovementsFrom(int sourceId, MovementType movementType)
        {
            // This HQL bulk delete runs as a single statement against the database instead of
            // loading and deleting each movement entity.
            UnitOfWork.CurrentSession.CreateQuery(
                @"delete SerialNumberMovement m where m.Source.Id = :sourceId and m.Source.Type = :movementType")
                    .SetParameter("sourceId", sourceId)
                        .SetParameter("movementType", movementType)
                            .ExecuteUpdate();
        }

        public void AddRange(IEnumerable<SerialNumberMovement> movements)
        {
            // Each movement is only saved to the current session. Committing is left to the
            // surrounding unit of work.
            movements.Each(x => UnitOfWork.CurrentSession.Save(x));
        }

        public string[] GetSerialNumbersInStockProduct(int warehouseId, int productId, DateTime upTo)
        {
            // Serials with a net quantity of zero or less are dropped by the HAVING clause. Each
            // remaining serial is repeated once per unit, so a sum of 3 gives three copies of the
            // string.
            return UnitOfWork.CurrentSession.CreateQuery(@"
select 
	m.SerialNumber, sum(m.QuantityInSaleUnit) 
from 
	SerialNumberMovement m
where 
	m.Product.Id = :productId and m.Date <= :upTo and m.WarehouseId = :warehouseId
group by m.SerialNumber
having sum(m.QuantityInSaleUnit) > 0")
                    .SetParameter("productId", productId)
                        .SetParameter("warehouseId", warehouseId)
                            .SetParameter("upTo", upTo.Date.AddDays(1).AddSeconds(-1))
                                .List<object[]>()
                                    .SelectMany(x => Enumerable.Range(0, Convert.ToInt32(x[1])).Select(_ => (string)x[0]))
                                        .ToArray();
        }
    }
}
