/*
 * For owner lines, recomputes QuantityInProductionUnit as the sale quantity of a type 4 movement
 * from that line, or the stock quantity when no such movement exists, divided by the production
 * unit's base factor. Example: 6 with a factor of 2 gives 3. A line with no unit uses a factor of
 * 1.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_824_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db)
	{
		return false;
	}

	protected override void Up(IDBContext db)
	{
		FixProductionQuantities(db);
	}

	private static void FixProductionQuantities(IDBContext db)
	{
		db.AlterColumnType("ProductionLine", "QuantityInProductionUnit", "decimal(12,3)");
		db.ExecuteNonQuery(@"
				update pl set pl.QuantityInProductionUnit = isnull(m.QuantityInSaleUnit, pl.QuantityInStockUnit) / isnull(uom.UnitToBaseFactor, 1)
				from ProductionLine pl 
					left join Movement m on pl.Id = m.SourceLineId and m.Type = 4
					left join UnitOfMeasurement uom on pl.ProductionUnitId = uom.Id
				where OwnerId is null ");
	}
}
