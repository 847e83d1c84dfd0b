/*
 * Brings the database schema up to version 49 in one Up pass. It introduces warehouses and adds a
 * warehouse reference to sale centers, POS terminals, delivery notes, inventories, stock changes,
 * ticket lines and movements. It moves per-product stock limits into a per-warehouse table,
 * creates the purchase order tables, recomputes recipe cost prices and adds several POS and price
 * list settings. The steps depend on their order: Warehouse must exist and hold a row before
 * anything fills or references WarehouseId, and recipe cost prices are settled before reference
 * cost prices are derived from them.
 */
using System;
using CALVILIO.POS.Common.Localization;

using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Server;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_49_0_0 : Migration
	{

		/// <summary>
		/// A prior run is detected by the ReferenceCostPrice column on SaleFormatPrice, which
		/// AddReferenceCostPricesToPriceLists adds as the third step of Up; only that one column is
		/// checked.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("SaleFormatPrice", "ReferenceCostPrice");
		}

		protected override void Up(IDBContext db)
		{

			AddUpdatedAtToPrices(db);
			// Recipe cost prices are recomputed here, before the next step copies cost prices into
			// ReferenceCostPrice, so price lists receive the recomputed values.
			UpdateCostPricesOfProductsWithRecipe(db);
			AddReferenceCostPricesToPriceLists(db);
			AllowCustomerCifEmptyValues(db);
			AddNotesToIncominDeliveryNote(db);

			// Warehouse is created and seeded before the other warehouse steps, because they fill
			// WarehouseId with the smallest Warehouse id and add foreign keys to Warehouse.
			AddWarehouseTable(db);
			AddWarehouseToSaleCenter(db);
			AddWarehouseToPos(db);
			AddWarehouseToIncomingDeliveryNote(db);
			AddWarehouseToInventory(db);
			AddWarehouseToStockChange(db);
			AddWarehouseIdToTicketLine(db);
			AddWarehouseIdToMovement(db);

			// Storage options also take the seeded warehouse, and the purchase order tables
			// reference Warehouse, so both must come after AddWarehouseTable.
			AddStorageOptions(db);
			DeleteOrphanSaleMovements(db);

			CreatePurchaseOrderTables(db);

			// Needs PurchaseOrderLine, which the previous step creates, for its foreign key.
			AddPurchaseOrderLineIdToIncomingDeliveryNoteLine(db);
			AddNumberOfCopiesToPrintOptions(db);
			AddIncludeDiscrepancyAmountReportOptionsToPos(db);
			AddIncludeInvitationsByUserReportOptionsToPos(db);
			AddWarnOnLocationInUseByOtherUserToPos(db);
			AddIncludeIncludeSaleCenterSalesReportOptionsToPos(db);
			AddPriorityToPredefinedNote(db);
		}

		private void AddPriorityToPredefinedNote(IDBContext db)
		{
			db.AddNotNullColumn("PredefinedNote", "Priority", "int", 0);
		}

		private void AddWarnOnLocationInUseByOtherUserToPos(IDBContext db)
		{
			db.AddNotNullColumn("Pos", "WarnOnLocationInUseByOtherUser", "Bit", false);
		}

		private void AddIncludeIncludeSaleCenterSalesReportOptionsToPos(IDBContext db)
		{
			// The new report option columns are nullable: only Pos rows with type 0 get an
			// explicit 0, and all other rows keep null. The two methods that follow use the same
			// pattern.
			db.AddNullColumn("Pos", "IncludeSaleCenterSales", "bit");
			db.ExecuteNonQuery("update Pos set IncludeSaleCenterSales = 0 where type = 0");
		}

		private void AddIncludeInvitationsByUserReportOptionsToPos(IDBContext db)
		{
			db.AddNullColumn("Pos", "IncludeInvitationsByUser", "bit");
			db.ExecuteNonQuery("update Pos set IncludeInvitationsByUser = 0 where type = 0");
		}

		private void AddIncludeDiscrepancyAmountReportOptionsToPos(IDBContext db)
		{
			db.AddNullColumn("Pos", "IncludeDiscrepancyAmount", "bit");
			db.ExecuteNonQuery("update Pos set IncludeDiscrepancyAmount = 0 where type = 0");
		}

		private void AddNumberOfCopiesToPrintOptions(IDBContext db)
		{
			// Ticket and invoice copies default to 1 on every existing row, while the note setting
			// is nullable and set to 1 only for Pos rows of Type 0.
			db.AddNotNullColumn("Pos", "TicketSettingsNumberOfCopies", "int", 1);
			db.AddNotNullColumn("Pos", "InvoiceSettingsNumberOfCopies", "int", 1);
			db.AddNullColumn("Pos", "NoteSettingsNumberOfCopies", "int");
			db.ExecuteNonQuery("update Pos set NoteSettingsNumberOfCopies = 1 where Type = 0");
		}

		private void AddPurchaseOrderLineIdToIncomingDeliveryNoteLine(IDBContext db)
		{
			// Nullable, so existing delivery note lines stay unlinked from any purchase order
			// line.
			db.AddNullColumn("IncomingDeliveryNoteLine", "PurchaseOrderLineId", "int");
			db.AddForeignKey("FK_IncomingDeliveryNoteLine_PurchaseOrderLineId_PurchaseOrderLine", "IncomingDeliveryNoteLine", "PurchaseOrderLineId", "PurchaseOrderLine");
		}

		private void CreatePurchaseOrderTables(IDBContext db)
		{
			// PurchaseOrder copies the supplier data onto each order. Its tax breakdown is held in
			// ten fixed column groups, Tax1 to Tax10, each with net, gross, tax, VAT rate,
			// surcharge and surcharge rate. Amounts use three decimals and rates use four.
			db.ExecuteNonQuery(@"
	create table PurchaseOrder (
       Id INT IDENTITY NOT NULL,
       OrderDate DATETIME not null,
       DeliveryDate DATETIME null,
       Status INT not null,
       SupplierId INT not null,
       SupplierFiscalName NVARCHAR(100) not null,
       SupplierCif NVARCHAR(100) not null,
       ApplySurcharge BIT not null,
       SupplierStreet NVARCHAR(100) null,
       SupplierCity NVARCHAR(100) null,
       SupplierRegion NVARCHAR(100) null,
       SupplierZipCode NVARCHAR(100) null,
       WarehouseId INT not null,
       DocumentNumber NVARCHAR(100) not null,
       Notes TEXT null,
       CashDiscount DECIMAL(12, 3) not null,
       DiscountRate DECIMAL(12, 4) not null,
       Net DECIMAL(12, 3) not null,
       Gross DECIMAL(12, 3) not null,
       Tax DECIMAL(12, 3) not null,
       Surcharge DECIMAL(12, 3) not null,
       Tax1Net DECIMAL(12, 3) not null,
       Tax1Gross DECIMAL(12, 3) not null,
       Tax1Tax DECIMAL(12, 3) not null,
       Tax1VatRate DECIMAL(12, 4) not null,
       Tax1Surcharge DECIMAL(12, 3) not null,
       Tax1SurchargeRate DECIMAL(12, 4) not null,
       Tax2Net DECIMAL(12, 3) not null,
       Tax2Gross DECIMAL(12, 3) not null,
       Tax2Tax DECIMAL(12, 3) not null,
       Tax2VatRate DECIMAL(12, 4) not null,
       Tax2Surcharge DECIMAL(12, 3) not null,
       Tax2SurchargeRate DECIMAL(12, 4) not null,
       Tax3Net DECIMAL(12, 3) not null,
       Tax3Gross DECIMAL(12, 3) not null,
       Tax3Tax DECIMAL(12, 3) not null,
       Tax3VatRate DECIMAL(12, 4) not null,
       Tax3Surcharge DECIMAL(12, 3) not null,
       Tax3SurchargeRate DECIMAL(12, 4) not null,
       Tax4Net DECIMAL(12, 3) not null,
       Tax4Gross DECIMAL(12, 3) not null,
       Tax4Tax DECIMAL(12, 3) not null,
       Tax4VatRate DECIMAL(12, 4) not null,
       Tax4Surcharge DECIMAL(12, 3) not null,
       Tax4SurchargeRate DECIMAL(12, 4) not null,
       Tax5Net DECIMAL(12, 3) not null,
       Tax5Gross DECIMAL(12, 3) not null,
       Tax5Tax DECIMAL(12, 3) not null,
       Tax5VatRate DECIMAL(12, 4) not null,
       Tax5Surcharge DECIMAL(12, 3) not null,
       Tax5SurchargeRate DECIMAL(12, 4) not null,
       Tax6Net DECIMAL(12, 3) not null,
       Tax6Gross DECIMAL(12, 3) not null,
       Tax6Tax DECIMAL(12, 3) not null,
       Tax6VatRate DECIMAL(12, 4) not null,
       Tax6Surcharge DECIMAL(12, 3) not null,
       Tax6SurchargeRate DECIMAL(12, 4) not null,
       Tax7Net DECIMAL(12, 3) not null,
       Tax7Gross DECIMAL(12, 3) not null,
       Tax7Tax DECIMAL(12, 3) not null,
       Tax7VatRate DECIMAL(12, 4) not null,
       Tax7Surcharge DECIMAL(12, 3) not null,
       Tax7SurchargeRate DECIMAL(12, 4) not null,
       Tax8Net DECIMAL(12, 3) not null,
       Tax8Gross DECIMAL(12, 3) not null,
       Tax8Tax DECIMAL(12, 3) not null,
       Tax8VatRate DECIMAL(12, 4) not null,
       Tax8Surcharge DECIMAL(12, 3) not null,
       Tax8SurchargeRate DECIMAL(12, 4) not null,
       Tax9Net DECIMAL(12, 3) not null,
       Tax9Gross DECIMAL(12, 3) not null,
       Tax9Tax DECIMAL(12, 3) not null,
       Tax9VatRate DECIMAL(12, 4) not null,
       Tax9Surcharge DECIMAL(12, 3) not null,
       Tax9SurchargeRate DECIMAL(12, 4) not null,
       Tax10Net DECIMAL(12, 3) not null,
       Tax10Gross DECIMAL(12, 3) not null,
       Tax10Tax DECIMAL(12, 3) not null,
       Tax10VatRate DECIMAL(12, 4) not null,
       Tax10Surcharge DECIMAL(12, 3) not null,
       Tax10SurchargeRate DECIMAL(12, 4) not null,
       primary key (Id)
    )");
			// PurchaseOrderLine allows a null PurchaseOrderId and PurchaseOrderLineIndex, and its
			// foreign key to PurchaseOrder is added only after both tables exist.
			db.ExecuteNonQuery(@"
		create table PurchaseOrderLine (
       Id INT IDENTITY NOT NULL,
       ProductId INT not null,
       ProductName NVARCHAR(120) not null,
       VatId INT not null,
       VatRate DECIMAL(12, 4) not null,
       SurchargeRate DECIMAL(12, 4) not null,
       PurchaseToSaleUnitFactor DECIMAL(12, 3) not null,
       OrderedQuantity DECIMAL(12, 3) not null,
       DeliveredQuantity DECIMAL(12, 3) not null,
       PricePerPurchaseUnit DECIMAL(12, 3) not null,
       CashDiscount DECIMAL(12, 3) not null,
       DiscountRate DECIMAL(12, 4) not null,
       TotalAmount DECIMAL(12, 3) not null,
       PurchaseOrderId INT null,
       PurchaseOrderLineIndex INT null,
       primary key (Id)
    )");

			db.AddForeignKey("FK_PurchaseOrderLine_PurchaseOrderId_PurchaseOrder", "PurchaseOrderLine",
				"PurchaseOrderId", "PurchaseOrder");
			// Relies on the Warehouse table that Up creates earlier through AddWarehouseTable.
			db.AddForeignKey("FK_PurchaseOrder_WarehouseId_Warehouse", "PurchaseOrder",
				"WarehouseId", "Warehouse");
		}

		private void DeleteOrphanSaleMovements(IDBContext db)
		{
			// Deletes Type 1 movements whose SourceId matches no Ticket row; movements of any
			// other type are kept whatever their SourceId.
			db.ExecuteNonQuery("delete from Movement where Type = 1 and SourceId not in (select Id from Ticket)");
		}

		private void AddStorageOptions(IDBContext db)
		{
			// StorageOptions holds stock limits and a location per product and warehouse, tied to
			// Product and Warehouse by the two foreign keys below.
			db.ExecuteNonQuery(@"
create table StorageOptions (
	ProductId int not null,
	MinStock decimal(12,3) not null,
	MaxStock decimal(12,3) not null,
	Location nvarchar(100) not null,
	WarehouseId int not null
)");
			db.AddForeignKey("FK_StorageOptions_ProductId_Product", "StorageOptions", "ProductId", "Product");
			db.AddForeignKey("FK_StorageOptions_WarehouseId_Warehouse", "StorageOptions", "WarehouseId", "Warehouse");
			// Copies the old per-product limits into the new table, skipping products whose limits
			// are both 0. Each copied row gets an empty Location and the smallest Warehouse id, so
			// product 7 with MinStock 2 and MaxStock 10 becomes (7, 2, 10, '', first warehouse
			// id).
			db.ExecuteNonQuery(@"insert into StorageOptions(ProductId, MinStock, MaxStock, Location, WarehouseId)
select Id, MinStock, MaxStock, '', (select min(id) from Warehouse) from Product where MinStock <> 0 or MaxStock <> 0");
			// The columns are dropped only after their values have been copied above; running
			// these drops first would lose the limits.
			db.RemoveColumn("Product", "MinStock");
			db.RemoveColumn("Product", "MaxStock");
		}

		private void AddWarehouseIdToMovement(IDBContext db)
		{
			// The NOT NULL column is created with 0 so that existing rows are valid, and then
			// every row is pointed at the smallest Warehouse id. That subquery yields null when
			// Warehouse is empty, so this update depends on AddWarehouseTable having inserted a
			// row.
			db.AddNotNullColumn("Movement", "WarehouseId", "INT", 0);
			db.ExecuteNonQuery("update Movement set WarehouseId = (select min(id) from Warehouse)");
		}

		private void AddWarehouseIdToTicketLine(IDBContext db)
		{
			// Same fill as for Movement: every existing ticket line is assigned the smallest
			// Warehouse id.
			db.AddNotNullColumn("TicketLine", "WarehouseId", "INT", 0);
			db.ExecuteNonQuery("update TicketLine set WarehouseId = (select min(id) from Warehouse)");
		}

		private void AddWarehouseToStockChange(IDBContext db)
		{
			// Existing stock changes are typed as StockChangeType.Variation through the column
			// default.
			db.AddNotNullColumn("StockChange", "Type", "int", CALVILIO.POS.Common.Warehouse.StockChangeType.Variation);
			// FromWarehouseId stays null on existing rows; only ToWarehouseId is filled.
			db.AddNullColumn("StockChange", "FromWarehouseId", "INT");
			db.AddForeignKey("FK_StockChange_FromWarehouseId_Warehouse", "StockChange", "FromWarehouseId", "Warehouse");
			db.AddNotNullColumn("StockChange", "ToWarehouseId", "INT", 0);
			db.ExecuteNonQuery("update StockChange set ToWarehouseId = (select min(id) from Warehouse)");
			// The foreign key is added after the update because the temporary 0 matches no
			// Warehouse id, since the identity starts at 1.
			db.AddForeignKey("FK_StockChange_ToWarehouseId_Warehouse", "StockChange", "ToWarehouseId", "Warehouse");
		}

		private void AddWarehouseToInventory(IDBContext db)
		{
			// The same three steps as for the other WarehouseId columns: add the column with 0,
			// repoint it to the smallest Warehouse id, then add the foreign key once every value
			// matches a Warehouse row.
			db.AddNotNullColumn("Inventory", "WarehouseId", "INT", 0);
			db.ExecuteNonQuery("update Inventory set WarehouseId = (select min(id) from Warehouse)");
			db.AddForeignKey("FK_Inventory_WarehouseId_Warehouse", "Inventory", "WarehouseId", "Warehouse");
		}

		private void AddWarehouseToIncomingDeliveryNote(IDBContext db)
		{
			db.AddNotNullColumn("IncomingDeliveryNote", "WarehouseId", "INT", 0);
			db.ExecuteNonQuery("update IncomingDeliveryNote set WarehouseId = (select min(id) from Warehouse)");
			db.AddForeignKey("FK_IncomingDeliveryNote_WarehouseId_Warehouse", "IncomingDeliveryNote", "WarehouseId", "Warehouse");
		}

		private void AddWarehouseToPos(IDBContext db)
		{
			// Nullable and left unset, so existing terminals reference no warehouse.
			db.AddNullColumn("Pos", "WarehouseId", "int");
			db.AddForeignKey("FK_Pos_WarehouseId_Warehouse", "Pos", "WarehouseId", "Warehouse");
		}

		private void AddWarehouseToSaleCenter(IDBContext db)
		{
			db.AddNotNullColumn("SaleCenter", "WarehouseId", "int", 0);
			db.ExecuteNonQuery("update SaleCenter set WarehouseId = (select min(id) from Warehouse)");
			db.AddForeignKey("FK_SaleCenter_WarehouseId_Warehouse", "SaleCenter", "WarehouseId", "Warehouse");
		}

		private void AddWarehouseTable(IDBContext db)
		{
			// Name is unique together with DeletionDate. SQL Server treats nulls as equal in a
			// unique constraint, so two undeleted warehouses (both with a null DeletionDate)
			// cannot share a name, while deleted ones with different deletion dates can.
			db.ExecuteNonQuery(@"
 create table Warehouse (
       Id INT IDENTITY NOT NULL,
       Name NVARCHAR(100) not null,
       Street NVARCHAR(100) null,
       City NVARCHAR(100) null,
       Region NVARCHAR(100) null,
       ZipCode NVARCHAR(100) null,
       DeletionDate DATETIME null,
       primary key (Id),
      unique (Name, DeletionDate)
    )");
			// Seeds one warehouse per Company row, copying its address and naming it with the
			// localized default warehouse text. The name is passed as a parameter, which requires
			// the command cast to SqlCommand. If Company is empty, no warehouse is inserted.
			db.WithCommand(@"
insert into Warehouse (Name, Street, City, Region, ZipCode) 
select @name, Street, City, Region, ZipCode
from Company",
								(c) =>
								{
									(c as SqlCommand).Parameters.AddWithValue("@name", Localize.Text(Res.Const.DEFAULT_DATA_LOADER_WAREHOUSE));
									c.ExecuteNonQuery();
								});
		}

		private void AddNotesToIncominDeliveryNote(IDBContext db)
		{
			// Existing delivery notes get an empty string as Notes.
			db.AddNotNullColumn("IncomingDeliveryNote", "Notes", "TEXT", "");
		}

		private void AllowCustomerCifEmptyValues(IDBContext db)
		{
			// Check.Require demands exactly one unique key on Customer, and that key is then
			// dropped by the name looked up here.
			string[] uniqueKeys = db.GetUniqueKeys("Customer");
			CALVILIO.Common.DBC.Check.Require(uniqueKeys.Length == 1, "La tabla Customer tiene más de un UNIQUE KEY");
			db.DropConstraint("Customer", uniqueKeys[0]);
			// Cif is retyped and idx_customer_cif is dropped, so from here on the uniqueness of
			// Cif is enforced only by the trigger below.
			db.AlterColumnType("Customer", "Cif", "nvarchar(100)");
			db.ExecuteNonQuery("drop index idx_customer_cif on Customer");
			// The trigger rolls back and raises a severity 16 error when an undeleted row gets the
			// same Cif as another undeleted customer. Null and empty Cif values are exempt, so
			// many customers may have '', but two active customers with 'B123' cannot both exist;
			// deleted customers never conflict.
			db.ExecuteNonQuery(@"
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

		private void AddUpdatedAtToPrices(IDBContext db)
		{
			// Existing prices all get the same fixed early timestamp as UpdatedAt.
			db.AddNotNullColumn("SaleFormatPrice", "UpdatedAt", "DATETIME", new global::System.DateTime(2000, 1, 1));
		}

		private void AddReferenceCostPricesToPriceLists(IDBContext db)
		{
			db.AddNotNullColumn("SaleFormatPrice", "ReferenceCostPrice", "Decimal(12,3)", 0);
			// The reference cost is the sale format ratio times the product cost price, so Ratio 6
			// and CostPrice 0.50 give 3.000. Because of the inner joins, prices with no matching
			// SaleFormat or Product keep the default 0.
			db.ExecuteNonQuery(@"
update sp set sp.ReferenceCostPrice = s.Ratio * p.CostPrice
from SaleFormatPrice sp inner join SaleFormat s on sp.SaleFormatId = s.Id
						inner join Product p on p.Id = s.ProductId				
			");
		}

		private void UpdateCostPricesOfProductsWithRecipe(IDBContext db)
		{
			// Marks each product with Origin 2 that has recipe rows with CostPrice -1, meaning not
			// yet computed. All other products keep their stored cost and serve as fixed
			// ingredient prices.
			db.ExecuteNonQuery("update Product set CostPrice = -1 where Origin = 2 and exists (select 1 from ProductRecipe r where r.ProductId = Product.Id)");

			// Each pass prices the marked products whose ingredients are all priced, as the sum of
			// QuantityInSaleUnits times the ingredient cost, and the loop stops when a pass
			// updates no row. Example: A uses 2 of B, and B uses 0.5 of C at 4; pass one sets B to
			// 2, pass two sets A to 4, and pass three updates nothing. A product whose ingredients
			// never all get priced, such as one in a recipe that refers back to itself, keeps -1.
			while (db.ExecuteNonQuery(@"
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
	) cp on p.Id = cp.Id") > 0) { }
		}
	}
}
