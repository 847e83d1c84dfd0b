/*
 * Introduces warehouses and moves existing stock data under one default warehouse, then adds
 * purchase orders and several POS, printing and offer options. Up must create the Warehouse table
 * first: it seeds one row per Company row, and later steps fill their new WarehouseId columns with
 * select min(id) from Warehouse, which is that seeded row. A recurring pattern adds a nullable
 * column, fills it, adds the foreign key and then sets RDB$NULL_FLAG in the Firebird system table
 * to make the column NOT NULL, once every row has a value. The existence of the Warehouse table
 * marks the migration as applied.
 */
using System;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Infrastructure.NHUtils;


namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini {
    public class MiniMigration_25_0_0 : MiniMigration {
        protected override bool HasBeenApplied(IDBContext db) {
            return db.ExistsTable("Warehouse");
        }

        protected override void Up(IDBContext db) {
			// Must stay first, because the steps from AddWarehouseToPos onward either copy min(id)
			// from Warehouse or add a foreign key to it.
			AddWarehouseTable(db);
			AddWarehouseToPos(db);
			AddWarehouseToInventory(db);
			AddStorageOptions(db);
			AddWarehouseIdToTicketLine(db);
			AddWarehouseIdToMovement(db);
			AddWarehouseIdToSerialNumberMovement(db);
			AddWarehouseToIncomingDeliveryNote(db);
			AddWarehouseToLotMovement(db);
			AddWarehouseToStockChange(db);
			DeleteOrphanSaleMovements(db);
			// Runs before AddPurchaseOrderLineIdToIncomingDeliveryNoteLine, whose foreign key
			// points at the PurchaseOrderLine table created here.
			CreatePurchaseOrderTables(db);
			AddPurchaseOrderLineIdToIncomingDeliveryNoteLine(db);

            AddNumberOfCopiesToPrintOptions(db);
            AddIncludeDiscrepancyAmountReportOptionsToPos(db);
            AddIncludeInvitationsByUserReportOptionsToPos(db);
            AddAdvancedScheduleToOffers(db);
        }

        /// <summary>
        /// The column is added nullable and set to 0 on every existing POS row; no NOT NULL flag
        /// follows.
        /// </summary>
        private void AddIncludeInvitationsByUserReportOptionsToPos(IDBContext db) {
            db.AddNullColumn("Pos", "IncludeInvitationsByUser", "SMALLINT");
            db.ExecuteNonQuery("update Pos set IncludeInvitationsByUser = 0");
        }

        /// <summary>
        /// Same pattern as the invitations option: nullable, then 0 for existing rows.
        /// </summary>
        private void AddIncludeDiscrepancyAmountReportOptionsToPos(IDBContext db) {
            db.AddNullColumn("Pos", "IncludeDiscrepancyAmount", "SMALLINT");
            db.ExecuteNonQuery("update Pos set IncludeDiscrepancyAmount = 0");
        }

		private void AddNumberOfCopiesToPrintOptions(IDBContext db) {
			// Existing POS rows start with one copy each for tickets, invoices and notes.
			db.AddNotNullColumn("Pos", "TicketSettingsNumberOfCopies", "integer", 1);
			db.AddNotNullColumn("Pos", "InvoiceSettingsNumberOfCopies", "integer", 1);
			db.AddNotNullColumn("Pos", "NoteSettingsNumberOfCopies", "integer", 1);
		}

		private void AddAdvancedScheduleToOffers(IDBContext db) {
			// From and To are double-quoted because they are SQL reserved words; the new names
			// FromDate and ToDate need no quoting.
			db.RenameColumn("Offer", "\"From\"", "FromDate");
			db.RenameColumn("Offer", "\"To\"", "ToDate");
			// Each weekday defaults to 1, so every existing offer stays valid on all seven days.
			db.AddNotNullColumn("Offer", "Monday", "smallint", 1);
			db.AddNotNullColumn("Offer", "Tuesday", "smallint", 1);
			db.AddNotNullColumn("Offer", "Wednesday", "smallint", 1);
			db.AddNotNullColumn("Offer", "Thursday", "smallint", 1);
			db.AddNotNullColumn("Offer", "Friday", "smallint", 1);
			db.AddNotNullColumn("Offer", "Saturday", "smallint", 1);
			db.AddNotNullColumn("Offer", "Sunday", "smallint", 1);
			// Only the time of day matters, on the fixed date 1900-01-01; 00:00:00 to 23:59:59
			// keeps existing offers active all day.
			db.AddNotNullColumn("Offer", "StartTime", "TIMESTAMP", new DateTime(1900,1,1,0,0,0));
			db.AddNotNullColumn("Offer", "EndTime", "TIMESTAMP", new DateTime(1900,1,1, 23, 59, 59));
		}

		/// <summary>
		/// PurchaseOrderLineId stays nullable, so delivery note lines without an order, including
		/// all existing ones, keep null.
		/// </summary>
		private void AddPurchaseOrderLineIdToIncomingDeliveryNoteLine(IDBContext db) {
			db.AddNullColumn("IncomingDeliveryNoteLine", "PurchaseOrderLineId", "INTEGER");
			db.AddForeignKey("FK_IncomingDeliveryNoteLine_PurchaseOrderLineId_PurchaseOrderLine".ToFirebirdForeignKey(), "IncomingDeliveryNoteLine",
				"PurchaseOrderLineId", "PurchaseOrderLine");
		}

		/// <summary>
		/// PurchaseOrder stores a copy of the supplier's fiscal name, Cif and address, plus ten
		/// fixed groups of net, gross, tax and surcharge totals by rate; each table gets its own
		/// generator.
		/// </summary>
		private void CreatePurchaseOrderTables(IDBContext db) {
			db.ExecuteNonQuery(@"
	create table PurchaseOrder (
       Id INTEGER not null,
       OrderDate TIMESTAMP not null,
       DeliveryDate TIMESTAMP,
       Status INTEGER not null,
       SupplierId INTEGER not null,
       SupplierFiscalName VARCHAR(100) not null,
       SupplierCif VARCHAR(100) not null,
       ApplySurcharge SMALLINT not null,
       SupplierStreet VARCHAR(100),
       SupplierCity VARCHAR(100),
       SupplierRegion VARCHAR(100),
       SupplierZipCode VARCHAR(100),
       WarehouseId INTEGER not null,
       DocumentNumber VARCHAR(100) not null,
       Notes BLOB SUB_TYPE 1,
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
       primary key (Id))");

			db.ExecuteNonQuery(@"
	create table PurchaseOrderLine (
       Id INTEGER not null,
       ProductId INTEGER not null,
       ProductName VARCHAR(120) not null,
       VatId INTEGER not null,
       VatRate DECIMAL(12, 4) not null,
       SurchargeRate DECIMAL(12, 4) not null,
       PurchaseToSaleUnitFactor DECIMAL(12, 3) not null,
	   SizeId INTEGER not null,
	   SizeName VARCHAR(120) not null,
       ColorId INTEGER not null,
	   ColorName VARCHAR(120) not null,
       OrderedQuantity DECIMAL(12, 3) not null,
       DeliveredQuantity DECIMAL(12, 3) not null,
       PricePerPurchaseUnit DECIMAL(12, 3) not null,
       CashDiscount DECIMAL(12, 3) not null,
       DiscountRate DECIMAL(12, 4) not null,
       TotalAmount DECIMAL(12, 3) not null,
       PurchaseOrderId INTEGER,
       PurchaseOrderLineIndex INTEGER,
       primary key (Id))");

			db.ExecuteNonQuery("create generator sqPurchaseOrder");
			db.ExecuteNonQuery("create generator sqPurchaseOrderLine");

			// The Warehouse foreign key relies on AddWarehouseTable having run earlier in Up.
			db.AddForeignKey("FK_PurchaseOrderLine_PurchaseOrderId_PurchaseOrder".ToFirebirdForeignKey(), "PurchaseOrderLine", "PurchaseOrderId", "PurchaseOrder");
			db.AddForeignKey("FK_PurchaseOrder_WarehouseId_Warehouse".ToFirebirdForeignKey(), "PurchaseOrder", "WarehouseId", "Warehouse");			
		}

		private void DeleteOrphanSaleMovements(IDBContext db) {
			// Removes type 1 movements whose SourceId matches no Ticket Id.
			db.ExecuteNonQuery("delete from Movement where Type = 1 and SourceId not in (select Id from Ticket)");
		}

		private void AddWarehouseToStockChange(IDBContext db) {
			// Every existing stock change becomes an Adjustment and goes into the default
			// warehouse through ToWarehouseId, while FromWarehouseId stays null. The ToWarehouseId
			// foreign key is added only after the fill, so every existing row already references a
			// warehouse.
			db.AddNotNullColumn("StockChange", "Type", "int", StockChangeType.Adjustment);
			db.AddNullColumn("StockChange", "FromWarehouseId", "INT");
			db.AddForeignKey("FK_StockChange_FromWarehouseId_Warehouse".ToFirebirdForeignKey(), "StockChange", "FromWarehouseId", "Warehouse");
			db.AddNullColumn("StockChange", "ToWarehouseId", "INT");
			db.ExecuteNonQuery("update StockChange set ToWarehouseId = (select min(id) from Warehouse)");
			db.AddForeignKey("FK_StockChange_ToWarehouseId_Warehouse".ToFirebirdForeignKey(), "StockChange", "ToWarehouseId", "Warehouse");
			// Marks ToWarehouseId NOT NULL directly in RDB$RELATION_FIELDS, so it has to follow
			// the update that filled every row; lower() on both sides makes the match independent
			// of the case stored in the system table.
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('ToWarehouseId') AND lower(RDB$RELATION_NAME) = lower('StockChange')");
		}

		private void AddWarehouseToLotMovement(IDBContext db) {
			// The 0 is replaced by the default warehouse's id in the update right below.
			db.AddNotNullColumn("LotMovement", "WarehouseId", "INTEGER", 0);
			db.ExecuteNonQuery("update LotMovement set WarehouseId = (select min(id) from Warehouse)");
		}

		private void AddWarehouseIdToSerialNumberMovement(IDBContext db) {
			// Filled first and then flagged NOT NULL; this table gets no foreign key to Warehouse.
			db.AddNullColumn("SerialNumberMovement", "WarehouseId", "INTEGER");
			db.ExecuteNonQuery("update SerialNumberMovement set WarehouseId = (select min(id) from Warehouse)");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('WarehouseId') AND lower(RDB$RELATION_NAME) = lower('SerialNumberMovement')");
		}

		private void AddWarehouseToIncomingDeliveryNote(IDBContext db) {
			db.AddNullColumn("IncomingDeliveryNote", "WarehouseId", "INTEGER");
			// Existing delivery notes go into the default warehouse before the foreign key and the
			// NOT NULL flag are applied.
			db.ExecuteNonQuery("update IncomingDeliveryNote set WarehouseId = (select min(id) from Warehouse)");
			db.AddForeignKey("FK_IncomingDeliveryNote_WarehouseId_Warehouse".ToFirebirdForeignKey(), "IncomingDeliveryNote", "WarehouseId", "Warehouse");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('WarehouseId') AND lower(RDB$RELATION_NAME) = lower('IncomingDeliveryNote')");
		}

        private void AddWarehouseIdToMovement(IDBContext db) {
			// As with LotMovement, the 0 is replaced at once by the default warehouse's id.
			db.AddNotNullColumn("Movement", "WarehouseId", "INTEGER", 0);
            db.ExecuteNonQuery("update Movement set WarehouseId = (select min(id) from Warehouse)");
        }

        private void AddWarehouseIdToTicketLine(IDBContext db) {
			db.AddNotNullColumn("TicketLine", "WarehouseId", "INTEGER", 0);
            db.ExecuteNonQuery("update TicketLine set WarehouseId = (select min(id) from Warehouse)");
        }

        private void AddWarehouseToInventory(IDBContext db) {
			db.AddNullColumn("Inventory", "WarehouseId", "INTEGER");
			db.ExecuteNonQuery("update Inventory set WarehouseId = (select min(id) from Warehouse)");			
			db.AddForeignKey("FK_Inventory_WarehouseId_Warehouse".ToFirebirdForeignKey(), "Inventory", "WarehouseId", "Warehouse");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('WarehouseId') AND lower(RDB$RELATION_NAME) = lower('Inventory')");
		}

		/// <summary>
		/// Moves stock limits and shelf locations from StockRange and Product into StorageOptions
		/// under warehouse 1, the id the newly created sqWarehouse generator gave the first seeded
		/// warehouse.
		/// </summary>
		private void AddStorageOptions(IDBContext db) {
			db.ExecuteNonQuery(@"
create table StorageOptions (
	ProductId INTEGER not null,
	SizeId INTEGER,
	ColorId INTEGER,
	MinStock NUMERIC(12,3) not null,
	MaxStock NUMERIC(12,3) not null,
	Location VARCHAR(100) not null,
	WarehouseId INTEGER not null
)");
			// Copies a StockRange row only if it has a nonzero limit or its product has a nonblank
			// location. For example, a row with MinStock 0, MaxStock 0 and an empty Location is
			// dropped, and a null Location becomes ''.
			db.ExecuteNonQuery(@"
insert into StorageOptions (ProductId, SizeId, ColorId, MinStock, MaxStock, Location, WarehouseId)
select sr.ProductId, sr.SizeId, sr.ColorId, sr.MinStock, sr.MaxStock, coalesce(p.Location, ''), 1
from StockRange sr
	inner join Product p on p.Id = sr.ProductId
where 
	sr.MinStock <> 0 or sr.MaxStock <> 0 or (p.Location is not null and p.Location <> '')
");
			// Products with a location but no StockRange row keep their location with zero limits.
			db.ExecuteNonQuery(@"
insert into StorageOptions (ProductId, SizeId, ColorId, MinStock, MaxStock, Location, WarehouseId)
select p.Id, null, null, 0, 0, p.Location, 1
from Product p
where 
	p.Location is not null and p.Location <> ''
	and not exists (select 1 from StockRange sr where sr.ProductId = p.Id)
");
			// StockRange and the Product columns are dropped only after both inserts have read
			// them, and the foreign keys are added once StorageOptions is filled.
			db.DeleteTable("StockRange");
			db.AddForeignKey("FK_StorageOptions_ProductId_Product".ToFirebirdForeignKey(), "StorageOptions", "ProductId", "Product");
			db.AddForeignKey("FK_StorageOptions_WarehouseId_Warehouse".ToFirebirdForeignKey(), "StorageOptions", "WarehouseId", "Warehouse");
			db.AddForeignKey("FK_StorageOptions_SizeId_Size".ToFirebirdForeignKey(), "StorageOptions", "SizeId", "Size");
			db.AddForeignKey("FK_StorageOptions_ColorId_Color".ToFirebirdForeignKey(), "StorageOptions", "ColorId", "Color");
			db.RemoveColumn("Product", "MinStock");
			db.RemoveColumn("Product", "MaxStock");
			db.RemoveColumn("Product", "Location");
		}

		/// <summary>
		/// Because DeletionDate is part of the unique pair, a deleted warehouse with a DeletionDate
		/// does not block a new warehouse of the same name.
		/// </summary>
		private void AddWarehouseTable(IDBContext db) {
			db.ExecuteNonQuery(@"
 create table Warehouse (
       Id INTEGER not null,
       Name VARCHAR(100) not null,
       Street VARCHAR(100),
       City VARCHAR(100),
       Region VARCHAR(100),
       ZipCode VARCHAR(100),
       DeletionDate TIMESTAMP,
       primary key (Id),
      unique (Name, DeletionDate)
    )
");
			db.ExecuteNonQuery("create generator sqWarehouse");
			// Inserts one warehouse per Company row, copying its address and taking the Id from
			// sqWarehouse. The localized default name is passed as the @name parameter, which is
			// why this goes through WithCommand with an FbCommand instead of ExecuteNonQuery. With
			// no Company row nothing is inserted, and every later min(id) is null.
			db.WithCommand(@"
insert into Warehouse (Id, Name, Street, City, Region, ZipCode) 
select next value for SQWAREHOUSE, @name, Street, City, Region, ZipCode
from Company", (IDbCommand cmd) => {
 ((FbCommand) cmd).Parameters.AddWithValue("@name", Localize.Text(Res.Const.DEFAULT_DATA_LOADER_WAREHOUSE));
				cmd.ExecuteNonQuery();
			});
		}

		private void AddWarehouseToPos(IDBContext db) {
			db.AddNullColumn("Pos", "WarehouseId", "INTEGER");
			// Every existing POS is assigned the default warehouse before the foreign key and the
			// NOT NULL flag are applied.
			db.ExecuteNonQuery("update Pos set WarehouseId = (select min(id) from Warehouse)");
			db.AddForeignKey("FK_Pos_WarehouseId_Warehouse".ToFirebirdForeignKey(), "Pos", "WarehouseId", "Warehouse");
			db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('WarehouseId') AND lower(RDB$RELATION_NAME) = lower('Pos')");
		}
    }
}
