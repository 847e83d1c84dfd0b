/*
 * Adds cost-price columns to stock changes, inventories, productions and their draft lines, and
 * backfills them from each product's current CostPrice. It also makes smaller schema changes:
 * recipe and supplier notes, a finer shrink rate, a tips option on Pos, and wider tax totals on
 * purchase documents. Up runs each step in a fixed sequence. Inside each cost-price step, line
 * values are filled before header totals, because every header total is the sum of its line
 * totals.
 */
using System.Linq;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_471_0_0 : Migration
    {
        /// <summary>
        /// Only StockChangeLine.ProductCostPrice is probed, and that column is created by the
        /// second step of Up.
        /// </summary>
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("StockChangeLine", "ProductCostPrice");
        }

        protected override void Up(IDBContext db)
        {
            AddRecipeNotesToProduct(db);
            AddStockChangeCostPrice(db);
            AddStockChangeDraftCostPrice(db);
            AddInventoryCostPrice(db);
            AddInventoryDraftCostPrice(db);
            AddProductionCostPrice(db);
            AddTextToSupplier(db);
            AddMorePrecisionToRecipeItemShrinkRate(db);
            AddIncludeTipsInPosReportOptions(db);
            IncreaseDecimalPlacesInPurchaseDocumentsTotals(db);
        }

        /// <summary>
        /// Loops over three purchase document tables and ten tax slots, widening four columns per
        /// slot, which makes 3 × 10 × 4 = 120 AlterColumnType calls. Names are built with F, so i =
        /// 3 gives Tax3Net, Tax3Gross, Tax3Tax and Tax3Surcharge.
        /// </summary>
        private void IncreaseDecimalPlacesInPurchaseDocumentsTotals(IDBContext db)
        {
            foreach(var table in new [] { "PurchaseOrder", "IncomingDeliveryNote", "PurchaseInvoice" })
            {
                for(int i = 1; i <= 10; i++)
                {
                    db.AlterColumnType(table, "Tax{0}Net".F(i), "decimal(17,8)");
                    db.AlterColumnType(table, "Tax{0}Gross".F(i), "decimal(17,8)");
                    db.AlterColumnType(table, "Tax{0}Tax".F(i), "decimal(17,8)");
                    db.AlterColumnType(table, "Tax{0}Surcharge".F(i), "decimal(17,8)");
                }
            }
        }

        private void AddIncludeTipsInPosReportOptions(IDBContext db)
        {
            // The column is nullable, so existing Pos rows get no value.
            db.AddNullColumn("Pos", "IncludePaymentTips", "bit");
        }

        private void AddMorePrecisionToRecipeItemShrinkRate(IDBContext db)
        {
            // Four fractional digits are kept, so a rate such as 0.1250 is stored without rounding
            // to fewer places.
            db.AlterColumnType("ProductRecipe", "ShrinkRate", "decimal(12,4)");
        }

        private void AddTextToSupplier(IDBContext db)
        {
            // The column is NOT NULL, so existing suppliers get the empty string as their initial
            // value.
            db.AddNotNullColumn("Supplier", "Notes", "TEXT", string.Empty);
        }

        private void AddRecipeNotesToProduct(IDBContext db)
        {
            db.AddNotNullColumn("Product", "RecipeNotes", "text", "");
        }

        private void AddProductionCostPrice(IDBContext db)
        {
            // Each column starts at 0 so existing rows satisfy NOT NULL; the updates below then
            // write the real figures.
            db.AddNotNullColumn("ProductionLine", "ProductCostPrice", "decimal(17,8)", 0);
            db.AddNotNullColumn("ProductionLine", "TotalCostPrice", "decimal(17,8)", 0);
            db.AddNotNullColumn("ProductionLine", "TotalQuantityInSaleUnits", "decimal(12,3)", 0);
            db.AddNotNullColumn("Production", "TotalCostPrice", "decimal(17,8)", 0);

            // Converts the production quantity into sale units with the unit's UnitToBaseFactor,
            // so 2 production units at factor 0.5 give 1.
            db.ExecuteNonQuery("update ProductionLine set TotalQuantityInSaleUnits = QuantityInProductionUnit * (select UnitToBaseFactor from UnitOfMeasurement where Id = ProductionUnitId)");
            // Adds the shrink on top of the converted quantity, so 1 with ShrinkRate 0.1 becomes
            // 1.1. This reads the previous update's result, so the two statements cannot be
            // swapped.
            db.ExecuteNonQuery("update ProductionLine set TotalQuantityInSaleUnits = TotalQuantityInSaleUnits + (TotalQuantityInSaleUnits * ShrinkRate)");
            db.ExecuteNonQuery("update ProductionLine set ProductCostPrice = (select CostPrice from Product where Id = ProductId)");
            // abs keeps the line cost non-negative even when the quantity or the price is
            // negative; 1.1 at cost 3 gives 3.3.
            db.ExecuteNonQuery("update ProductionLine set TotalCostPrice = abs(TotalQuantityInSaleUnits*ProductCostPrice)");

            // Each production header gets the sum of its line costs rounded to 5 decimals.
            // coalesce turns a production with no lines into 0 instead of null.
            db.ExecuteNonQuery(@"
update p set p.TotalCostPrice = coalesce((select round(sum(TotalCostPrice), 5) from ProductionLine where p.Id = ProductionId), 0)
from Production p");
        }

        private void AddStockChangeCostPrice(IDBContext db)
        {
            db.AddNotNullColumn("StockChangeLine", "ProductCostPrice", "decimal(17,8)", 0);
            db.AddNotNullColumn("StockChangeLine", "TotalCostPrice", "decimal(17,8)", 0);
            db.AddNotNullColumn("StockChange", "TotalCostPrice", "decimal(17,8)", 0);

            // coalesce gives lines whose product row is missing a cost of 0 rather than null.
            db.ExecuteNonQuery("update l set l.ProductCostPrice = coalesce((select p.CostPrice from Product p where p.Id = l.ProductId), 0) from StockChangeLine l");

            // 999999999.99999999 is the largest value decimal(17,8) can hold (9 integer and 8
            // fractional digits). Products beyond it are stored as 0 instead of being written into
            // a column that cannot hold them.
            db.ExecuteNonQuery(@"
update StockChangeLine set TotalCostPrice = case 
	when abs(ProductCostPrice * QuantityInSaleUnit) > 999999999.99999999 then 0 
	else abs(ProductCostPrice * QuantityInSaleUnit) 
end");

            // The header sum is rounded to 5 decimals, capped the same way as the lines and set to
            // 0 when the stock change has no lines. The subquery is written twice because the CASE
            // needs it once to test and once to assign.
            db.ExecuteNonQuery(@"
update s set s.TotalCostPrice = case 
	when coalesce((select round(sum(l.TotalCostPrice), 5) from StockChangeLine l where s.Id = l.StockChangeId), 0) > 999999999.99999999 then 0 
	else coalesce((select round(sum(l.TotalCostPrice), 5) from StockChangeLine l where s.Id = l.StockChangeId), 0) 
end 
from StockChange s");
        }

        private void AddInventoryCostPrice(IDBContext db)
        {
            db.AddNotNullColumn("InventoryLine", "ProductCostPrice", "decimal(17,8)", 0);
            db.AddNotNullColumn("InventoryLine", "TotalCostPrice", "decimal(17,8)", 0);
            db.AddNotNullColumn("Inventory", "TotalCostPrice", "decimal(17,8)", 0);

            // Copies the product's current cost price onto every inventory line before the line
            // totals are derived from it.
            db.ExecuteNonQuery("update l set l.ProductCostPrice = (select p.CostPrice from Product p where p.Id = l.ProductId) from InventoryLine l");

            // The cost is charged on the absolute gap between counted and expected stock. At cost
            // 2.5, with expected 10 and actual 7, the total is 2.5 × 3 = 7.5. Results above the
            // decimal(17,8) limit become 0.
            db.ExecuteNonQuery(@"
update InventoryLine set TotalCostPrice = case 
	when (ProductCostPrice * abs(ActualStockInSaleUnit - ExpectedStockInSaleUnit)) > 999999999.99999999 then 0 
	else (ProductCostPrice * abs(ActualStockInSaleUnit - ExpectedStockInSaleUnit)) 
end");

            // The inventory header total is the rounded sum of its line totals. It uses the same
            // upper cap and the same fallback to 0 for inventories without lines.
            db.ExecuteNonQuery(@"
update i set i.TotalCostPrice = case 
	when coalesce((select round(sum(l.TotalCostPrice), 5) from InventoryLine l where i.Id = l.InventoryId), 0) >  999999999.99999999 then 0 
	else coalesce((select round(sum(l.TotalCostPrice), 5) from InventoryLine l where i.Id = l.InventoryId), 0) 
end 
from Inventory i");
        }
        
        /// <summary>
        /// Draft lines get only the unit cost price, with no line or header totals.
        /// </summary>
        private void AddStockChangeDraftCostPrice(IDBContext db)
        {
            db.AddNotNullColumn("StockChangeDraftLine", "ProductCostPrice", "decimal(17,8)", 0);
            db.ExecuteNonQuery("update StockChangeDraftLine set ProductCostPrice = (select CostPrice from Product where Id = ProductId)");
        }

        /// <summary>
        /// Same as the stock change draft step: only the unit cost is copied from Product.
        /// </summary>
        private void AddInventoryDraftCostPrice(IDBContext db)
        {
            db.AddNotNullColumn("InventoryDraftLine", "ProductCostPrice", "decimal(17,8)", 0);
            db.ExecuteNonQuery("update InventoryDraftLine set ProductCostPrice = (select CostPrice from Product where Id = ProductId)");
        }
    }
}
