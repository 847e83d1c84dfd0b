/*
 * Rolls each production's TotalCostPrice up from the summed totals of its lines that have no
 * OwnerId. Because of the inner join, productions with no such line keep their current value.
 * HasBeenApplied always reports false.
 */
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_816_0_0 : Migration
{

    protected override bool HasBeenApplied(IDBContext db)
    {
        return false;
    }

    protected override void Up(IDBContext db)
    {
        FixTotalProductionCosts(db);
    }

    private void FixTotalProductionCosts(IDBContext db)
    {
        db.ExecuteNonQuery(@"
			with TotalCost as (
				select ProductionId, sum(TotalCostPrice) Total
				from ProductionLine 
				where OwnerId is null
				group by ProductionId
			)
			update p set p.TotalCostPrice = tc.Total
			from Production p inner join TotalCost tc on p.Id = tc.ProductionId");
    }
}
