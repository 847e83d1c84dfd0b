/*
 * Loads the stock lines of one stored warehouse close-out as flat report rows. A native SQL query
 * joins each line to its product, family, major group, size and color, and the result is mapped by
 * column alias onto WarehouseCloseOutLineDetailsDTO objects. The query runs on the session of the
 * current UnitOfWork.
 */
using NHibernate.Transform;
using System.Collections.Generic;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHWarehouseCloseOutDAO : IWarehouseCloseOutDAO
    {
        public IEnumerable<WarehouseCloseOutLineDetailsDTO> FindLineDetails(int warehouseCloseOutId)
        {
            // Products are grouped under their parent family's name when one exists, else their
            // own family's; '---' fills a missing group or family and an empty string a missing
            // size or color. Rows sort by major group, then family, then product name.
            const string sql = @"
select 
	coalesce(mg.Name, '---') as [MajorGroupName],
	coalesce(pf.Name, f.Name, '---') as [FamilyName],
	p.Id as [ProductId],
	p.Name as [ProductName],
	l.CostPrice as [CostPrice],
	l.QuantityInSaleUnit as [QuantityInSaleUnit],
	l.TotalCostPrice as [TotalCostPrice],
	coalesce(s.Name, '') [SizeName],
	coalesce(c.Name, '') [ColorName]
from
	WarehouseCloseOutLine l 
	inner join Product p on l.ProductId = p.Id
	left outer join Family f on p.FamilyId = f.Id
	left outer join Family pf on pf.Id = f.ParentFamilyId
	-- Ágora garantiza que las familias padres e hijas tienen mismo grupo mayor
	left outer join MajorGroup mg on mg.Id = f.MajorGroupId
	left outer join Size s on l.SizeId = s.Id
	left outer join Color c on l.ColorId = c.Id
where 
	l.WarehouseCloseOutId = :warehouseCloseOutId
	
order by
	coalesce(mg.Name, '---'),
	coalesce(pf.Name, f.Name, '---'),
	p.Name

";
            // AliasToBean fills DTO properties whose names match the bracketed column aliases. An
            // id with no lines yields an empty list.
            return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                .SetParameter("warehouseCloseOutId", warehouseCloseOutId)
                .SetResultTransformer(Transformers.AliasToBean<WarehouseCloseOutLineDetailsDTO>())
                .List<WarehouseCloseOutLineDetailsDTO>()
                ;
        }
    }
}
