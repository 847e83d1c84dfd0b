/*
 * Adds print modes, scale sale items, price timestamps, reference cost prices, shelf information
 * and delivery note notes. It recalculates the cost prices of recipe products and replaces
 * Customer's unique key with a Cif trigger. Up's order matters: costs are recomputed before
 * ReferenceCostPrice copies them. Product.PrintMode, which is added first, marks the migration as
 * applied.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_21_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Product", "PrintMode");
		}

        protected override void Up(IDBContext db)
        {
            AddPrintMode(db);
            AddScaleSaleItemTable(db);
            AddUpdatedAtToPrices(db);
            UpdateCostPricesOfProductsWithRecipe(db);
            AddReferenceCostPricesToPriceLists(db);
            AddShelfInfoToProduct(db);
            AllowCustomerCifEmptyValues(db);
            AddNotesToIncominDeliveryNote(db);
        }

        private void AddNotesToIncominDeliveryNote(IDBContext db)
        {
            db.AddNotNullColumn("IncomingDeliveryNote", "Notes", "TEXT", "");
        }

        private void AllowCustomerCifEmptyValues(IDBContext db)
        {
            //Verificamos que solo exista una UNIQUE KEY
            string[] keys = db.GetUniqueKeys("Customer");
            // The migration stops unless Customer has exactly one unique key, so keys[0] is the
            // only key dropped.
            Check.Require(keys.Length == 1, "La tabla Customer tiene más de un UNIQUE KEY");

            //Eliminamos el UNIQUE KEY
            db.DropConstraint("Customer", keys[0]);

            db.AlterColumnType("Customer", "Cif", "nvarchar(100)");

            //Drop index and add trigger
            db.ExecuteNonQuery("drop index idx_customer_cif on Customer");
            // The trigger keeps Cif unique only among undeleted customers and only for non-null,
            // non-empty values, so many customers may share '' or NULL. A clash rolls back the
            // transaction and raises a severity 16 error.
            db.ExecuteNonQuery(
				@"
				create trigger trg_unique_cif on Customer for insert, update as

					set nocount on

					if exists (
						select 1
						from
							inserted i
							inner join Customer c on i.Cif = c.Cif
						where
							c.DeletionDate is null
							and i.DeletionDate is null
							and c.Id <> i.Id
							and i.Cif is not null 
							and i.Cif <> ''
					)
					begin
						rollback tran
						raiserror(N'Se ha intentado insertar o actualizar un cliente con Cif repetido', 16, 1)
					end");
        }

        private void AddShelfInfoToProduct(IDBContext db)
        {
            db.AddNullColumn("Product", "ShelfInfoReferenceQuantity", "decimal(12,3)");
            db.AddNullColumn("Product", "ShelfInfoActualQuantity", "decimal(12,3)");
            db.AddNotNullColumn("Product", "ShelfInfoReferenceUnits", "nvarchar(20)", "");
        }

        private void AddReferenceCostPricesToPriceLists(IDBContext db)
        {
            db.AddNotNullColumn("ProductPrice", "ReferenceCostPrice", "Decimal(12,3)", 0);
            // Because this runs after the recalculation, each price row gets the recomputed cost,
            // including -1 for any product that could not be resolved.
            db.ExecuteNonQuery(@"
update pp set pp.ReferenceCostPrice = p.CostPrice
from ProductPrice pp inner join Product p on pp.ProductId = p.Id				
			");
        }

        private void UpdateCostPricesOfProductsWithRecipe(IDBContext db)
        {
            //Establecemos a -1 el precio de coste de los escalados con receta
            db.ExecuteNonQuery("update Product set CostPrice = -1 where Origin = 2 and exists (select 1 from ProductRecipe r where r.ProductId = Product.Id)");

            //Recalculamos los precios de coste de productos escalados hasta que no se pueda actualizar ninguno.
            //Es lo más seguro para manejar cualquier jerarquía de escalados.
            while(db.ExecuteNonQuery(@"
update p
	set CostPrice = cp.CostPrice
from 
	Product p 
	-- Precios de coste que pueden ser actualizados
	inner join (select 
			p.Id, 
			sum(r.QuantityInSaleUnits * i.CostPrice) as CostPrice
		from Product p 
			inner join ProductRecipe r on p.Id = r.ProductId
			inner join Product i on r.IngredientId = i.Id
		where
			p.CostPrice = -1 
			-- No hay ingredientes con precios de coste sin calcular
			and not exists (
				select 1 
				from ProductRecipe r1 inner join Product i1 on r1.IngredientId = i1.Id
				where i1.CostPrice = -1 and r1.ProductId = p.Id)
		group by p.Id
	) cp on p.Id = cp.Id") > 0); 
        }

		private void AddUpdatedAtToPrices(IDBContext db)
        {
            db.AddNotNullColumn("ProductPrice", "UpdatedAt", "DATETIME", new DateTime(2000, 1, 1));
        }

        private static void AddPrintMode(IDBContext db)
        {
            db.AddNotNullColumn("Product", "PrintMode", "int", ProductPrintMode.IfHasPrice);
            db.AddNotNullColumn("TicketLine", "PrintMode", "int", ProductPrintMode.IfHasPrice);
        }

	    private void AddScaleSaleItemTable(IDBContext db)
	    {
	        db.ExecuteNonQuery(@"
 create table ScaleSaleItem (
       Id INT IDENTITY not null,
       CreationDate DATETIME not null,
       Ticket NVARCHAR(30) not null,
	   Scale NVARCHAR(30) not null,
	   [User] NVARCHAR(30) not null,
	   PLU NVARCHAR(30) NOT NULL,
       ProductName NVARCHAR(120) not null,
	   UnitPrice DECIMAL(12,3) not null,
	   Quantity DECIMAL(12,3) not null,
	   HasBeenRead BIT not null,
       primary key (Id))");
	    }
	}
}
