/*
 * Adds product print modes, a ScaleSaleItem table, price timestamps and reference costs, shelf
 * info, notes on incoming delivery notes and a looser Customer Cif, and recomputes the cost of
 * recipe products. The order in Up matters: recipe costs are recomputed before ProductPrice copies
 * CostPrice into ReferenceCostPrice. Product.PrintMode is added by the first step and marks the
 * batch as applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini {
    public class MiniMigration_21_0_0 : MiniMigration {
        protected override bool HasBeenApplied(IDBContext db) {
            return db.ExistsColumn("Product", "PrintMode");
        }

        protected override void Up(IDBContext db) {
            AddPrintMode(db);
            AddScaleSaleItemTable(db);
            AddUpdatedAtToPrices(db);
            UpdateCostPricesOfProductsWithRecipe(db);
            AddReferenceCostPricesToPriceLists(db);
            AddShelfInfoToProduct(db);
            AllowCustomerCifEmptyValues(db);
            AddNotesToIncominDeliveryNote(db);
        }

        private void AddNotesToIncominDeliveryNote(IDBContext db) {
            db.AddNotNullColumn("IncomingDeliveryNote", "Notes", "BLOB SUB_TYPE 1", "");
        }

        private void AllowCustomerCifEmptyValues(IDBContext db) {
            var uniqueKeys = db.GetUniqueKeys("Customer");
            // Stops with an error unless Customer has exactly one unique key, because that single
            // key is the one dropped.
            CALVILIO.Common.DBC.Check.Require(uniqueKeys.Length == 1, "La tabla Customer tiene más de un UNIQUE KEY");
            db.DropConstraint("Customer", uniqueKeys[0]);

            List<string> indices = new List<string>();
            // Index names come back from the Firebird system table padded and in upper case, so
            // they are trimmed and lower-cased before being compared with idx_customer_cif.
            db.ExecuteReader("SELECT RDB$INDEX_NAME as index_name FROM RDB$INDICES WHERE RDB$RELATION_NAME='CUSTOMER'",
                reader => indices.Add(reader["index_name"].ToString().Trim().ToLower()));

            if (indices.Contains("idx_customer_cif")) {
                db.ExecuteNonQuery("drop index idx_customer_cif");
            }

            db.AlterColumnType("Customer", "Cif", "varchar(100)");
        }

        private void AddShelfInfoToProduct(IDBContext db) {
            db.AddNullColumn("Product", "ShelfInfoReferenceQuantity", "decimal(12,3)");
            db.AddNullColumn("Product", "ShelfInfoActualQuantity", "decimal(12,3)");
            db.AddNotNullColumn("Product", "ShelfInfoReferenceUnits", "varchar(20)", "");
        }

        private void AddReferenceCostPricesToPriceLists(IDBContext db) {
            db.AddNotNullColumn("ProductPrice", "ReferenceCostPrice", "Decimal(12,3)", 0);
            // Copies each product's current CostPrice, so this step has to run after the recipe
            // costs are recomputed.
            db.ExecuteNonQuery(@"
update ProductPrice pp 
set pp.ReferenceCostPrice = (select first 1 p.CostPrice from Product p where p.Id = pp.ProductId)");
        }

        private void UpdateCostPricesOfProductsWithRecipe(IDBContext db) {
            // Sets every product with Origin 2 to -1, which the loop below reads as not yet
            // priced.
            db.ExecuteNonQuery(@"update Product set CostPrice = -1 where Origin = 2");

            // Este proceso se realiza iterativamente, porque los productos que forman parte
            // de una receta, pueden a su vez estar producidos por recetas de otros productos.
            int affected;
            do {
                // Each pass prices only pending products whose ingredients are all settled. For
                // example, if A uses B and B uses C, pass 1 sets B, pass 2 sets A and pass 3
                // affects 0 rows, which ends the loop. A pending product with no recipe rows gets
                // 0 through coalesce. Products that depend on each other in a cycle never qualify
                // and keep -1.
                affected = db.ExecuteNonQuery(
@"
update Product p
set p.CostPrice = coalesce(
        (select sum(r.QuantityInSaleUnits * i.CostPrice)
        from ProductRecipe r inner join Product i on r.IngredientId = i.Id
        where r.ProductId = p.Id), 0)
where
     -- Productos pendientes de actualizar
     p.CostPrice = -1
     -- Que no tienen ingredientes pendientes de actualizar
     and not exists (
         select 1
         from ProductRecipe r inner join Product i on r.IngredientId = i.Id
         where i.CostPrice = -1 and r.ProductId = p.Id)");
            } while (affected > 0);
        }

        private void AddUpdatedAtToPrices(IDBContext db) {
            // Existing price rows get 2000-01-01 as their UpdatedAt.
            db.AddNotNullColumn("ProductPrice", "UpdatedAt", "TIMESTAMP", new DateTime(2000, 1, 1));
        }

        private static void AddPrintMode(IDBContext db) {
            // Existing products and ticket lines start in Printed mode.
            db.AddNotNullColumn("Product", "PrintMode", "INTEGER", ProductPrintMode.Printed);
            db.AddNotNullColumn("TicketLine", "PrintMode", "INTEGER", ProductPrintMode.Printed);
        }

        private void AddScaleSaleItemTable(IDBContext db) {
            db.ExecuteNonQuery(@"
  create table ScaleSaleItem (
        Id INTEGER not null,
       CreationDate TIMESTAMP not null,
       Ticket VARCHAR(30) not null,
	   Scale VARCHAR(30) not null,
	   ""User"" VARCHAR(30) not null,
	   PLU VARCHAR(30) not null,
       ProductName VARCHAR(120) not null,
	   UnitPrice DECIMAL(12,3) not null,
	   Quantity DECIMAL(12,3) not null,
	   HasBeenRead SMALLINT not null,
       primary key (Id))");
        }
    }
}
