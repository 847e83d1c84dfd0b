/*
 * Adds print template, POS screen saver, warehouse, supplier and kitchen printer columns, two link
 * tables, a Movement index and a permission grant, and removes a version table. HasBeenApplied
 * looks for ShowGlobalIdQR, which Up adds in its first step. Two steps check for existing objects
 * before acting; the others act without checks.
 */
using System;
using CALVILIO.Common.Extensions;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;


public class Migration_830_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db)
	{
		return db.ExistsColumn("PrintTemplate", "ShowGlobalIdQR");
	}

	protected override void Up(IDBContext db)
	{
		AddGlobalIdToPrintTemplate(db);
		AddScreenSaverConfigurationToPos(db);
		AddWarehouseNotes(db);
		AddSupplierNotesByWarehouse(db);
		AddHidePricesToSupplier(db);
		AddKitchenPrintTemplateIdToKitchenPrinter(db);
		RemoveLastApplicationVersionTable(db);
		AddKitchenDisplayCounterFilterStatus(db);
		FixTicketBAIColumnSize(db);
		AddMovementWarehouseProductIndexIfNeeded(db);
		AddSearchInOtherPosPermissionToProfiles(db);
	}

	private void AddMovementWarehouseProductIndexIfNeeded(IDBContext db)
	{
		// The index is looked up by name in sys.indexes across all tables, so an index with that
		// name on any table skips creation. QuantityInSaleUnit is included so that queries summing
		// it by warehouse and product can be answered from the index alone.
		db.ExecuteNonQuery(@"
			IF NOT EXISTS (
				SELECT 1 FROM sys.indexes WHERE name = 'idx_movement_warehouseId_productId'
			)
			BEGIN
				create nonclustered index idx_movement_warehouseId_productId on Movement (Warehouseid,Productid) include (QuantityInSaleUnit)
			END");
	}

	private void AddSearchInOtherPosPermissionToProfiles(IDBContext db)
	{
		// Grants permission 416 to every profile whose Type is not Admin. The insert lists no
		// columns, so it relies on ProfilePermission's column order being profile id, then
		// permission.
		db.ExecuteNonQuery(@"
insert into ProfilePermission
select Id, 416 from UserProfile where [Type] <> 'Admin'");
	}

	private void FixTicketBAIColumnSize(IDBContext db)
	{
		// Resizes the TicketBAI workplace columns and makes them not null; the change is rejected
		// if any existing row holds null in one of them.
		db.AlterColumnType("Workplace", "TicketBAICif", "nvarchar(20) not null");
		db.AlterColumnType("Workplace", "TicketBAIFiscalName", "nvarchar(120) not null");
		db.AlterColumnType("Workplace", "TicketBAICertFileName", "nvarchar(512) not null");
		db.AlterColumnType("Workplace", "TicketBAICertPassword", "nvarchar(50) not null");
		db.AlterColumnType("Workplace", "TicketBAICertFileContent", "varbinary(max) not null");
	}

	private void RemoveLastApplicationVersionTable(IDBContext db)
	{
		// The existence check makes this step do nothing when the table is already gone.
		if(db.ExistsTable("LastApplicationVersion"))
		{
			db.DeleteTable("LastApplicationVersion");
		}
	}

	private static void AddGlobalIdToPrintTemplate(IDBContext db)
	{
		db.AddNotNullColumn("PrintTemplate", "ShowGlobalIdQR", "bit", false);
	}

	private void AddScreenSaverConfigurationToPos(IDBContext db)
	{
		// All screen saver settings are nullable, so existing POS rows need no defaults.
		db.AddNullColumn("Pos", "DisplayScreenSaverEnabled", "bit");
		db.AddNullColumn("Pos", "DisplayScreenSaverTimeToShowInSeconds", "int");
		db.AddNullColumn("Pos", "DisplayScreenSaverImageId", "uniqueidentifier");
		db.AddNullColumn("Pos", "DisplayScreenSaverType", "int");
		db.AddNullColumn("Pos", "DisplayScreenSaverUrl", "nvarchar(2048)");
	}

	private void AddWarehouseNotes(IDBContext db)
	{
		// Existing warehouses get an empty string in the new not-null notes column.
		db.AddNotNullColumn("Warehouse", "Notes", "nvarchar(1024)", string.Empty);
	}

	private void AddSupplierNotesByWarehouse(IDBContext db)
	{
		// Keyed by warehouse and supplier, so each pair holds one notes entry; Notes itself may be
		// null.
		db.ExecuteNonQuery(@"
CREATE TABLE [SupplierWarehouseNotes](
	[WarehouseId] [int] NOT NULL,
	[Notes] [nvarchar](1024) NULL,
	[SupplierId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[WarehouseId] ASC,
	[SupplierId] ASC
)
)");
		db.AddForeignKey("FK_SupplierWarehouseNotes_WarehouseId_Warehouse", "SupplierWarehouseNotes", "WarehouseId", "Warehouse");
		db.AddForeignKey("FK_SupplierWarehouseNotes_SupplierId_Supplier", "SupplierWarehouseNotes", "SupplierId", "Supplier");
	}

	private void AddHidePricesToSupplier(IDBContext db)
	{
		// Existing suppliers default to false, so their prices are not hidden.
		db.AddNotNullColumn("Supplier", "HidePrices", "bit", false);
	}

	private void AddKitchenPrintTemplateIdToKitchenPrinter(IDBContext db)
	{
		db.AddNullColumn("KitchenPrinter", "KitchenPrintTemplateId", "int");
		db.AddForeignKey("FK_KitchenPrinter_KitchenPrintTemplateId_KitchenPrintTemplate", "KitchenPrinter", "KitchenPrintTemplateId", "KitchenPrintTemplate");
	}

	private void AddKitchenDisplayCounterFilterStatus(IDBContext db)
	{
		// The composite key lets a display list each status only once in its counter filter.
		db.ExecuteNonQuery(@"
			CREATE TABLE [KitchenDisplayCounterFilterStatus](
				[KitchenDisplayId] [int] NOT NULL,
				[Status] [int] NOT NULL,
			PRIMARY KEY CLUSTERED
			(
				[KitchenDisplayId] ASC,
				[Status] ASC
			))");
		db.AddForeignKey("FK_KitchenDisplayCounterFilterStatus_KitchenDisplayId_KitchenDisplay", "KitchenDisplayCounterFilterStatus", "KitchenDisplayId", "KitchenDisplay");
	}
}
