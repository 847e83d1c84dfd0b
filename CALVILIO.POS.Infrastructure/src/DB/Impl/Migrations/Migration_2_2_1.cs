/*
 * Upgrades the database schema for product recipes, customers and customer data on tickets,
 * through a fixed sequence of private steps called from Up. HasBeenApplied looks for the
 * ProductRecipe table, which Up itself creates. The steps alter columns on Product, SaleCenter,
 * Ticket, TicketLine and Pos, create the ProductRecipe and Customer tables, and seed one customer
 * row. Order matters where a step writes to something an earlier step made: the Customer table
 * must exist before the generic customer is inserted.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_2_2_1 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("ProductRecipe");
        }

        protected override void Up(IDBContext db)
        {
            AddOriginAndMinAddinsToProductTable(db);
            AddDefaultProductGroupToSaleCenterTable(db);
            CreateProductRecipeTable(db);
            CreateCustomerTable(db);
            AddGenericCustomerToCustomerTable(db);
            AlterDiscountPrecisionOnTicketTable(db);
            AddParkReasonToTicketTable(db);
            AddCustomerDetailsToTicketTable(db);
            AddSoldProductTranslationPolicyToPosTable(db);
            AddHasBeenPrintedToTicketLineTable(db);
        }

        private static void AddHasBeenPrintedToTicketLineTable(IDBContext db)
        {
            db.AddNotNullColumn("TicketLine", "HasBeenPrinted", "bit", false);
        }

        private static void AddDefaultProductGroupToSaleCenterTable(IDBContext db)
        {
            // Both columns are nullable, so existing sale centers have no default group until one
            // is set.
            db.AddNullColumn("SaleCenter", "DefaultProductGroupType", "nvarchar(255)");
            db.AddNullColumn("SaleCenter", "DefaultProductGroupId", "int");
        }

        private static void AddCustomerDetailsToTicketTable(IDBContext db)
        {
            // The six renames drop the Invoice prefix from the ticket's customer fields, so any
            // query that still uses the old names stops working after this step.
            db.RenameColumn("Ticket", "InvoiceCustomerCif", "CustomerCif");
            db.RenameColumn("Ticket", "InvoiceCustomerName", "CustomerFiscalName");
            db.RenameColumn("Ticket", "InvoiceCustomerStreet", "CustomerStreet");
            db.RenameColumn("Ticket", "InvoiceCustomerCity", "CustomerCity");
            db.RenameColumn("Ticket", "InvoiceCustomerZipCode", "CustomerZipCode");
            db.RenameColumn("Ticket", "InvoiceCustomerRegion", "CustomerRegion");

            db.AddNullColumn("Ticket", "CustomerDiscountRate", "decimal(12,6)");
            db.AddNullColumn("Ticket", "CustomerBusinessName", "nvarchar(120)");
            db.AddNullColumn("Ticket", "CustomerId", "int");

            // Only tickets with Status 3 get CustomerId 0 and a zero discount rate. Tickets in any
            // other status keep NULL in both new columns, and CustomerBusinessName stays NULL on
            // every row.
            db.ExecuteNonQuery(
@"update Ticket set CustomerId = 0, CustomerDiscountRate = 0 where Status = 3");
        }

        private static void AlterDiscountPrecisionOnTicketTable(IDBContext db)
        {
			// On SQL Server, ALTER COLUMN to NOT NULL fails if any row still holds NULL in that
			// column. It also fails if a stored value needs more than the six digits before the
			// point that decimal(12,6) allows.
			db.ExecuteNonQuery(
@"ALTER TABLE Ticket ALTER COLUMN CashDiscount decimal(12,6) NOT NULL");
            db.ExecuteNonQuery(
@"ALTER TABLE Ticket ALTER COLUMN DiscountRate decimal(12,6) NOT NULL");
        }

        private static void AddParkReasonToTicketTable(IDBContext db)
        {
            db.AddNullColumn("Ticket", "ParkReason", "nvarchar(255)");
        }

        private static void AddOriginAndMinAddinsToProductTable(IDBContext db)
        {
            // Every existing product starts with ProductOrigin.Inventory, and the update below
            // then sets Origin to 1 for products that have a PurchaseVatId. The column must
            // therefore be added before that update runs.
            db.AddNotNullColumn("Product", "Origin", "int", ProductOrigin.Inventory);
            db.ExecuteNonQuery(
				@"update Product set Origin = 1 where PurchaseVatId is not null");
            db.AddNotNullColumn("Product", "MinAddins", "int", 0);
        }

        private static void AddSoldProductTranslationPolicyToPosTable(IDBContext db)
        {
            db.AddNotNullColumn("Pos", "SoldProductTranslationPolicy", "int", SoldProductTranslationPolicy.UpdatePrice);
        }

        private static void CreateProductRecipeTable(IDBContext db)
        {
            // The primary key includes QuantityInSaleUnits, so the same product and ingredient
            // pair can appear more than once with different quantities. Quantities keep three
            // decimals, e.g. 0.125.
            db.ExecuteNonQuery(
@"
			create table ProductRecipe(
				[ProductId] [int] NOT NULL,
				[IngredientId] [int] NOT NULL,
				[QuantityInSaleUnits] [decimal](12, 3) NOT NULL, 
				PRIMARY KEY(ProductId, IngredientId, QuantityInSaleUnits))
			");
            // Both foreign keys point at Product, so every ingredient is itself a product. These
            // constraints can only be added once the table above has been created.
            db.ExecuteNonQuery(
@"ALTER table ProductRecipe ADD CONSTRAINT FK_ProductRecipe_ProductId_Product FOREIGN KEY ([ProductId]) REFERENCES [Product]([Id])");
            db.ExecuteNonQuery(
@"ALTER table ProductRecipe ADD CONSTRAINT FK_ProductRecipe_RecipeItemId_Product FOREIGN KEY ([IngredientId]) REFERENCES [Product]([Id])");
        }

        private static void CreateCustomerTable(IDBContext db)
        {
            // In SQL Server a UNIQUE constraint treats NULLs as equal. Only one customer with a
            // NULL DeletionDate may hold a given FiscalName, while deleted customers with
            // different deletion dates may repeat it.
            db.ExecuteNonQuery(
@"
			CREATE TABLE [Customer](
				[Id] [int] IDENTITY(1,1) NOT NULL,
				[DeletionDate] [datetime] NULL,
				[FiscalName] [nvarchar](100) NOT NULL,
				[Cif] [nvarchar](100) NOT NULL,
				[BusinessName] [nvarchar](100) NULL,
				[Telephone] [nvarchar](100) NULL,
				[Email] [nvarchar](100) NULL,
				[ContactPerson] [nvarchar](100) NULL,
				[CardNumber] [nvarchar](50) NULL,
				[DiscountRate] [decimal](12, 6) NOT NULL,
				[Street] [nvarchar](100) NULL,
				[City] [nvarchar](100) NULL,
				[Region] [nvarchar](100) NULL,
				[ZipCode] [nvarchar](100) NULL,
			PRIMARY KEY ([Id] ASC),
			UNIQUE NONCLUSTERED ([DeletionDate] ASC,[FiscalName] ASC))
			");
        }

        private static void AddGenericCustomerToCustomerTable(IDBContext db)
        {
            // Runs after CreateCustomerTable. It supplies exactly the three NOT NULL columns that
            // have no identity, and the Id comes from the identity column.
            db.ExecuteNonQuery(
@"
				insert into Customer(FiscalName, Cif, DiscountRate) 
				values ('CLIENTE GENÉRICO', '00000000', 0)");
        }
    }
}
