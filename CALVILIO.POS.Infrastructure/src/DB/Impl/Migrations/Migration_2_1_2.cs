/*
 * Adds purchasing and stock tables: suppliers, incoming delivery notes with their lines,
 * inventories with their lines, and stock movements. It then adds new columns to Product,
 * CustomTemplate and Ticket. Supplier is created first, because HasBeenApplied checks for it and
 * the delivery note foreign key references it. Foreign keys go through AddForeignKey. Its
 * arguments are the constraint name, the referencing table and column, and the referenced table.
 * Each key is added only after both of its tables exist.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

	public class Migration_2_1_2 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("Supplier");
		}

		protected override void Up(IDBContext db)
		{
			CreateSupplierTable(db);
			CreateIncomingDeliveryNoteTables(db);
			CreateInventoryTables(db);
			CreateMovementTable(db);

			UpdateProductTable(db);
			UpdateCustomTemplateTable(db);
			UpdateTicketTable(db);
		}

		private static void CreateSupplierTable(IDBContext db)
		{
			// FiscalName and Cif are the only required text columns. The unique key pairs
			// FiscalName with DeletionDate.
			db.ExecuteNonQuery(@"
				create table [Supplier] (
					[Id] [int] IDENTITY(1,1) NOT NULL,
					[BusinessName] [nvarchar](100) NULL,
					[FiscalName] [nvarchar](100) NOT NULL,
					[Cif] [nvarchar](100) NOT NULL,
					[Telephone] [nvarchar](100) NULL,
					[Email] [nvarchar](100) NULL,
					[Web] [nvarchar](100) NULL,
					[ContactPerson] [nvarchar](100) NULL,
					[Street] [nvarchar](100) NULL,
					[City] [nvarchar](100) NULL,
					[Region] [nvarchar](100) NULL,
					[ZipCode] [nvarchar](100) NULL,
					[DeletionDate] [datetime] NULL,
					primary key ([Id]),
					unique ([DeletionDate], [FiscalName]))");
		}

		private static void CreateIncomingDeliveryNoteTables(IDBContext db)
		{
			// Besides its totals, the note keeps ten fixed groups of net, gross and tax amounts,
			// Tax1 to Tax10. Every amount is DECIMAL(12, 3): nine digits before the point and
			// three after, so the largest value is 999999999.999. SupplierId is nullable.
			db.ExecuteNonQuery(@"
				create table IncomingDeliveryNote (
				   Id INT IDENTITY NOT NULL,
				   Date DATETIME not null,
				   SupplierId INT null,
				   DocumentNumber NVARCHAR(100) not null,
				   CashDiscount DECIMAL(12, 3) not null,
				   DiscountRate DECIMAL(12, 3) not null,
				   Net DECIMAL(12, 3) not null,
				   Gross DECIMAL(12, 3) not null,
				   Tax DECIMAL(12, 3) not null,
				   Tax1Net DECIMAL(12, 3) not null,
				   Tax1Gross DECIMAL(12, 3) not null,
				   Tax1Tax DECIMAL(12, 3) not null,
				   Tax2Net DECIMAL(12, 3) not null,
				   Tax2Gross DECIMAL(12, 3) not null,
				   Tax2Tax DECIMAL(12, 3) not null,
				   Tax3Net DECIMAL(12, 3) not null,
				   Tax3Gross DECIMAL(12, 3) not null,
				   Tax3Tax DECIMAL(12, 3) not null,
				   Tax4Net DECIMAL(12, 3) not null,
				   Tax4Gross DECIMAL(12, 3) not null,
				   Tax4Tax DECIMAL(12, 3) not null,
				   Tax5Net DECIMAL(12, 3) not null,
				   Tax5Gross DECIMAL(12, 3) not null,
				   Tax5Tax DECIMAL(12, 3) not null,
				   Tax6Net DECIMAL(12, 3) not null,
				   Tax6Gross DECIMAL(12, 3) not null,
				   Tax6Tax DECIMAL(12, 3) not null,
				   Tax7Net DECIMAL(12, 3) not null,
				   Tax7Gross DECIMAL(12, 3) not null,
				   Tax7Tax DECIMAL(12, 3) not null,
				   Tax8Net DECIMAL(12, 3) not null,
				   Tax8Gross DECIMAL(12, 3) not null,
				   Tax8Tax DECIMAL(12, 3) not null,
				   Tax9Net DECIMAL(12, 3) not null,
				   Tax9Gross DECIMAL(12, 3) not null,
				   Tax9Tax DECIMAL(12, 3) not null,
				   Tax10Net DECIMAL(12, 3) not null,
				   Tax10Gross DECIMAL(12, 3) not null,
				   Tax10Tax DECIMAL(12, 3) not null,
				   primary key (Id))");

			// ProductName and VatRate are stored on the line itself alongside ProductId and VatId.
			// IncomingDeliveryNoteLineIndex is nullable, like the parent id.
			db.ExecuteNonQuery(@"
				create table IncomingDeliveryNoteLine (
				  Id INT IDENTITY NOT NULL,
				   ProductId INT not null,
				   ProductName NVARCHAR(120) not null,
				   VatId INT not null,
				   VatRate DECIMAL(12, 3) not null,
				   QuantityInPurchaseUnit DECIMAL(12, 3) not null,
				   PricePerPurchaseUnit DECIMAL(12, 3) not null,
				   PurchaseToSaleUnitFactor DECIMAL(12, 3) not null,
				   CashDiscount DECIMAL(12, 3) not null,
				   DiscountRate DECIMAL(12, 3) not null,
				   TotalAmount DECIMAL(12, 3) not null,
				   IncomingDeliveryNoteId INT null,
				   IncomingDeliveryNoteLineIndex INT null,
				   primary key (Id))");

			db.AddForeignKey("FK_IncomingDeliveryNoteLine_IncomingDeliveryNoteId_IncomingDeliveryNote", "IncomingDeliveryNoteLine", "IncomingDeliveryNoteId", "IncomingDeliveryNote");
			db.AddForeignKey("FK_IncomingDeliveryNote_SupplierId_Supplier", "IncomingDeliveryNote", "SupplierId", "Supplier");
		}

		private static void CreateInventoryTables(IDBContext db)
		{
			db.ExecuteNonQuery(@"
				create table Inventory (
				   Id INT IDENTITY NOT NULL,
				   Date DATETIME not null,
				   Reason NVARCHAR(120) not null,
				   primary key (Id))");

			// Each inventory line holds both the expected and the actual stock for one product, in
			// sale units.
			db.ExecuteNonQuery(@"
				create table InventoryLine (
				  Id INT IDENTITY NOT NULL,
				   ProductId INT not null,
				   ProductName NVARCHAR(120) not null,
				   ExpectedStockInSaleUnit DECIMAL(12, 3) not null,
				   ActualStockInSaleUnit DECIMAL(12, 3) not null,
				   InventoryId INT null,
				   InventoryLineIndex INT null,
				   primary key (Id))");

			db.AddForeignKey("FK_InventoryLine_InventoryId_Inventory", "InventoryLine", "InventoryId", "Inventory");
		}

		private static void CreateMovementTable(IDBContext db)
		{
			// No foreign keys are created for Movement, so the database does not check SourceId,
			// SourceLineId or ProductId against any table.
			db.ExecuteNonQuery(@"
				create table Movement (
				  Id INT IDENTITY NOT NULL,
				   Date DATETIME not null,
				   Type INT not null,
				   SourceId INT not null,
				   SourceLineId INT not null,
				   ProductId INT not null,
				   ProductName NVARCHAR(120) not null,
				   QuantityInSaleUnit DECIMAL(12, 3) not null,
				   primary key (Id)
				)");
		}

		/// <summary>
		/// PurchaseVatId is nullable, so existing products need no value. The three not-null
		/// columns are passed 1, false and 1.000 for AddNotNullColumn to use. The Vat foreign key
		/// follows once the column exists.
		/// </summary>
		private static void UpdateProductTable(IDBContext db)
		{
			db.AddNullColumn("Product", "PurchaseVatId", "int");
			db.AddNotNullColumn("Product", "MaxAddins", "int", 1);
			db.AddNotNullColumn("Product", "HasStockControl", "bit", false);
			db.AddNotNullColumn("Product", "PurchaseToSaleUnitFactor", "decimal(12,3)", 1.000m);
			db.AddForeignKey("FK_Product_PurchaseVatId_Vat", "Product", "PurchaseVatId", "Vat");
		}

		private static void UpdateCustomTemplateTable(IDBContext db)
		{
			db.AddNotNullColumn("CustomTemplate", "ShowFreeLines", "bit", false);
		}

		private static void UpdateTicketTable(IDBContext db)
		{
			// The two new not-null columns are passed 0 and false, matching the int and bit types.
			db.AddNotNullColumn("Ticket", "PrintCount", "int", 0);
			db.AddNotNullColumn("Ticket", "HasBeenPrintedAfterClose", "bit", false);
		}
	}
