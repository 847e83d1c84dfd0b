/*
 * Recomputes production costs from the ingredient lines upward. First, each owner line's unit cost
 * and total cost are derived from the summed cost of its ingredients. Then each production's total
 * is rolled up from its owner lines, so the second statement depends on the first having rewritten
 * the owner totals. HasBeenApplied always reports false.
 */
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_815_0_0 : Migration
{

    protected override bool HasBeenApplied(IDBContext db)
    {
        return false;
    }

    protected override void Up(IDBContext db)
    {
        FixProductionCosts(db);
    }

    private void FixProductionCosts(IDBContext db)
    {
        // Example: ingredients totalling 10 with a quantity of 3 give a unit price of 3.33333 and
        // a total of 9.99999. The inner join skips owners that have no ingredient lines, and a
        // zero quantity sets both costs to 0.
        db.ExecuteNonQuery(@"
			with TotalCostBasedOnIngredients as (
				select ingredient.OwnerId, round(sum(ingredient.TotalCostPrice), 5) as Total
				from ProductionLine ingredient
				where ingredient.OwnerId is not null
				group by ingredient.OwnerId
			)	
			update l set 
				-- Calculo el precio unitario basándome el total de la suma de ingredientes
				l.ProductCostPrice = case when l.QuantityInStockUnit <> 0 then round(tc.Total / l.QuantityInStockUnit, 5) else 0 end,
				-- Como se ha podido redondear, calculo el nuevo total, redondeando dos veces, la que se redondeó al
				-- calcular el precio unitario, y otra por si la cantidad fabricada también tiene decimales.
				l.TotalCostPrice = case when l.QuantityInStockUnit <> 0 then round(round(tc.Total / l.QuantityInStockUnit, 5) * l.QuantityInStockUnit, 5) else 0 end
			from ProductionLine l inner join TotalCostBasedOnIngredients tc on l.Id = tc.OwnerId");
        // This sums only the owner lines of a production, whose totals already include the cost
        // of their ingredients.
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
