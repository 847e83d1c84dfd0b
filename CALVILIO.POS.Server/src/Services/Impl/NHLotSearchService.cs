/*
 * Searches lots by optional product, warehouse and number, returning each lot with its product,
 * dates, stock and last Type 0 movement date, mapped onto LotInListDTO by alias.
 */
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NHLotSearchService : ILotSearchService
    {
        public IEnumerable<LotInListDTO> Search(Maybe<int> productId, Maybe<int> warehouseId, Maybe<string> number, bool exactMatch)
        {
            // exactMatch chooses equality or a contains match, e.g. A1 also finds XA12.
            var numberCompare =
                exactMatch ?
                    "l.Number = :number" : 
                    "l.number like '%' + :number +'%'";

            // Stock sums the lot's movements, restricted to the warehouse when one is given, and
            // is null for lots with no movements. A product id also matches lots stored under its
            // StockProductId, and an empty number turns the number filter off.
            return UnitOfWork.CurrentSession.CreateSQLQuery((@"
with LotStock as (
	select
		m.LotId,
		sum(m.QuantityInSaleUnit) Stock,
		max(case m.Type when 0 then m.Date else null end) LastPurchaseDate
	from 
		LotMovement m
	where
		m.WarehouseId = :warehouseId or :warehouseId is null
	group by
		m.LotId
)
select
	l.Id Id,
	l.Number Number,
	p.Id ProductId,
	p.Name ProductName,
	l.PackingDate PackingDate,
	l.ExpirationDate ExpirationDate,
	ls.Stock,
	ls.LastPurchaseDate
from 
	Lot l 
	inner join Product p
		on (l.ProductId = p.Id or l.ProductId = p.StockProductId and p.Id = :productId)
	left outer join LotStock ls 
		on l.Id = ls.LotId
where
	(:number = '' or {0}) 
	and (:productId is null or :productId = l.ProductId or p.StockProductId = l.ProductId)
").F(numberCompare))
               .SetParameter("number", number.GetValueOr(""))
               .SetParameter("warehouseId", warehouseId.Convert(x => (int?)x).GetValueOr())
               .SetParameter("productId", productId.Convert(x => (int?)x).GetValueOr())
               .SetResultTransformer(Transformers.AliasToBean<LotInListDTO>())
               .List<LotInListDTO>();
        }
    }
}
