/*
 * Adds sizes and colors: SizeGroup, Size, ColorGroup and Color tables with their sequences, and
 * optional size and color groups on Product. Each ProductBarcode row gets an optional size and
 * color, and ticket, delivery note, stock change, inventory and movement lines get size and color
 * columns. HasBeenApplied checks for SizeGroup, the first table Up creates. The four new tables
 * are created before the columns that reference them, and each group table before its member
 * table, since every foreign key needs its target to exist.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_9_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("SizeGroup") ;
        }

        protected override void Up(IDBContext db)
        {
            // Group tables come before Size and Color because those tables reference them.
            CreateSizeGroupTable(db);
            CreateSizeTable(db);
            CreateColorGroupTable(db);
            CreateColorTable(db);

            AddSizeAndColorColumnsToProductTable(db);
            AddSizeAndColorColumnsToTicketLineTable(db);
            UpdateProductBarcodeTable(db);
            AddSizeAndColorColumnsToIncomingDeliveryNoteLineTable(db);
            AddSizeAndColorColumnsToStockChangeLineTable(db);
            AddSizeAndColorColumnsToInventoryLineTable(db);
            AddSizeAndColorColumnsToMovementsTable(db);
        }

        /// <summary>
        /// Line and movement tables get required SizeId and ColorId columns that start at 0, plus
        /// name copies that start empty, with no foreign keys, so 0 can be stored without matching
        /// any Size or Color row.
        /// </summary>
        private void AddSizeAndColorColumnsToMovementsTable(IDBContext db)
        {
            db.AddNotNullColumn("Movement", "SizeId", "INTEGER", 0);
            db.AddNotNullColumn("Movement", "SizeName", "varchar(120)", "");

            db.AddNotNullColumn("Movement", "ColorId", "INTEGER", 0);
            db.AddNotNullColumn("Movement", "ColorName", "varchar(120)", "");
        }

        /// <summary>
        /// Barcode is renamed to the quoted Value because VALUE is reserved. SizeId and ColorId are
        /// nullable, so existing barcodes carry no size or color.
        /// </summary>
        private void UpdateProductBarcodeTable(IDBContext db)
        {
            db.RenameColumn("ProductBarcode", "Barcode", "\"Value\"");
            db.AddNullColumn("ProductBarcode", "SizeId", "INTEGER");
            db.AddNullColumn("ProductBarcode", "ColorId", "INTEGER");

            db.AddForeignKey("FK_ProductBarcode_SizeId_Size".ToFirebirdForeignKey(), "ProductBarcode", "SizeId", "Size");
            db.AddForeignKey("FK_ProductBarcode_ColorId_Size".ToFirebirdForeignKey(), "ProductBarcode", "ColorId", "Color");
        }

        private void AddSizeAndColorColumnsToIncomingDeliveryNoteLineTable(IDBContext db)
        {
            db.AddNotNullColumn("IncomingDeliveryNoteLine", "SizeId", "INTEGER", 0);
            db.AddNotNullColumn("IncomingDeliveryNoteLine", "SizeName", "varchar(120)", "");

            db.AddNotNullColumn("IncomingDeliveryNoteLine", "ColorId", "INTEGER", 0);
            db.AddNotNullColumn("IncomingDeliveryNoteLine", "ColorName", "varchar(120)", "");
        }

        private void AddSizeAndColorColumnsToStockChangeLineTable(IDBContext db)
        {
            db.AddNotNullColumn("StockChangeLine", "SizeId", "INTEGER", 0);
            db.AddNotNullColumn("StockChangeLine", "SizeName", "varchar(120)", "");

            db.AddNotNullColumn("StockChangeLine", "ColorId", "INTEGER", 0);
            db.AddNotNullColumn("StockChangeLine", "ColorName", "varchar(120)", "");
        }

        private void AddSizeAndColorColumnsToInventoryLineTable(IDBContext db)
        {
            db.AddNotNullColumn("InventoryLine", "SizeId", "INTEGER", 0);
            db.AddNotNullColumn("InventoryLine", "SizeName", "varchar(120)", "");

            db.AddNotNullColumn("InventoryLine", "ColorId", "INTEGER", 0);
            db.AddNotNullColumn("InventoryLine", "ColorName", "varchar(120)", "");
        }

        private void AddSizeAndColorColumnsToTicketLineTable(IDBContext db)
        {
            db.AddNotNullColumn("TicketLine", "SizeId", "INTEGER", 0);
            db.AddNotNullColumn("TicketLine", "SizeName", "varchar(120)", "");

            db.AddNotNullColumn("TicketLine", "ColorId", "INTEGER", 0);
            db.AddNotNullColumn("TicketLine", "ColorName", "varchar(120)", "");
        }

        private void AddSizeAndColorColumnsToProductTable(IDBContext db)
        {
            // Existing products start not sold by size and color, with no size group or color
            // group.
            db.AddNotNullColumn("Product", "IsSoldBySizeAndColor", "SMALLINT", false);
            
            db.AddNullColumn("Product", "SizeGroupId", "INTEGER");
            db.AddNullColumn("Product", "ColorGroupId", "INTEGER");

            db.AddForeignKey("FK_Product_SizeGroupId_SizeGroup".ToFirebirdForeignKey(), "Product", "SizeGroupId", "SizeGroup");
            db.AddForeignKey("FK_Product_ColorGroupId_ColorGroup".ToFirebirdForeignKey(), "Product", "ColorGroupId", "ColorGroup");
        }

        private void CreateColorGroupTable(IDBContext db)
        {
            // Only the pair of DeletionDate and Name is unique; Color rows point here through a
            // nullable ColorGroupId.
            db.ExecuteNonQuery(
                @"
 create table ColorGroup (
        Id INTEGER not null,
       DeletionDate TIMESTAMP,
       Name VARCHAR(120) not null,
       primary key (Id),
      unique (DeletionDate, Name)
    )");
            db.ExecuteNonQuery("create generator sqColorGroup");
        }

        private void CreateColorTable(IDBContext db)
        {
            // Value is quoted because it is a reserved word, and it is required; ColorGroupId and
            // ColorIndex are nullable.
            db.ExecuteNonQuery(
                @"
create table Color (
        Id INTEGER not null,
       DeletionDate TIMESTAMP,
       Name VARCHAR(120) not null,
       ""Value"" VARCHAR(10) not null,
       ColorGroupId INTEGER,
       ColorIndex INTEGER,
       primary key (Id)
    )");
            db.ExecuteNonQuery("create generator sqColor");

            db.AddForeignKey("FK_Color_ColorGroupId_ColorGroup".ToFirebirdForeignKey(), "Color", "ColorGroupId", "ColorGroup");
        }

        private void CreateSizeGroupTable(IDBContext db)
        {
            db.ExecuteNonQuery(
                @"
 create table SizeGroup (
        Id INTEGER not null,
       DeletionDate TIMESTAMP,
       Name VARCHAR(120) not null,
       primary key (Id),
      unique (DeletionDate, Name)
    )
");
            db.ExecuteNonQuery("create generator sqSizeGroup");
        }

        private void CreateSizeTable(IDBContext db)
        {
            // Size has the same shape as Color without a Value column, and it has no unique
            // constraint on its name.
            db.ExecuteNonQuery(
                @"
 create table Size (
        Id INTEGER not null,
       DeletionDate TIMESTAMP,
       Name VARCHAR(120) not null,
       SizeGroupId INTEGER,
       SizeIndex INTEGER,
       primary key (Id)
    )
");
            db.ExecuteNonQuery("create generator sqSize");

            db.AddForeignKey("FK_Size_SizeGroupId_SizeGroup".ToFirebirdForeignKey(), "Size", "SizeGroupId", "SizeGroup");
        }
    }
}
