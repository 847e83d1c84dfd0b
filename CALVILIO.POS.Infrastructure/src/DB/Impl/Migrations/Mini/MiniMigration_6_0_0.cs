/*
 * Adds language codes, regular suppliers per product, ShowInPos flags on families and categories,
 * date ranges on price list schedules, a close-day balance print flag on Pos, multiple barcodes
 * per product and a ScaleCounter table. HasBeenApplied checks for PrintTemplate.LanguageCode,
 * which the first step of Up adds. AddMultipleBarcodesToProduct is the only step that moves data:
 * it copies the single Product.Barcode value into the new ProductBarcode table before dropping
 * that column.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    /// <summary>
    /// <seealso cref="CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini.MiniMigration_6_0_0"/>
    /// </summary>
    public class MiniMigration_6_0_0 : MiniMigration
    {
        /// <summary>
        /// Determines wheter the migration has been applied
        /// </summary>
        /// <param name="db">Database in which to check</param>
        /// <returns>True if the migration has been applied</returns>
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Added by AddLanguageColumns, the first step of Up.
            return db.ExistsColumn("PrintTemplate", "LanguageCode");
        }

        /// <summary>
        /// Applies the changes to the database.
        /// </summary>
        /// <param name="db">Database to which to apply the changes</param>
        protected override void Up(IDBContext db)
        {
            AddLanguageColumns(db);
            AddRegularSuppliersTable(db);
            AddShowInPosToFamilyTable(db);
            AddDateRangeToPriceListSchedules(db);
            AddPrintTotalBalanceOnCloseDayToPosTable(db);
            AddMultipleBarcodesToProduct(db);
            AddScaleCounterTable(db);
            AddShowInPosToCategoryTable(db);
        }

        private static void AddShowInPosToCategoryTable(IDBContext db)
        {
            // Existing categories start with ShowInPos true.
            db.AddNotNullColumn("Category", "ShowInPos", "SMALLINT", true);
        }

        private void AddScaleCounterTable(IDBContext db)
        {
            // A scale counter requires both a category and a price list, and both get foreign keys
            // below.
            db.ExecuteNonQuery(@"
create table ScaleCounter(
	Id INTEGER not null,
	DeletionDate TIMESTAMP,
	Name VARCHAR(120) not null,
	Number INTEGER not null,
	ScaleKeys INTEGER not null,
	ScaleCount INTEGER not null,
	CategoryId INTEGER not null,
	PriceListId INTEGER not null,
	primary key(Id),
	unique(DeletionDate, Name)
)");
            db.AddForeignKey("FK_ScaleCounter_CategoryId_Category".ToFirebirdForeignKey(), "ScaleCounter", "CategoryId", "Category");
            db.AddForeignKey("FK_ScaleCounter_PriceListId_PriceList".ToFirebirdForeignKey(), "ScaleCounter", "PriceListId", "PriceList");
        }

        /// <summary>
        /// Moves barcodes from Product into ProductBarcode; the copy must run before RemoveColumn,
        /// or the values are lost.
        /// </summary>
        private static void AddMultipleBarcodesToProduct(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table ProductBarcode(
	ProductId INTEGER not null,
	Barcode VARCHAR(50) not null,
	BarcodeIndex INTEGER not null,
	primary key (ProductId, BarcodeIndex)
)");
            db.AddForeignKey("FK_ProductBarcode_ProductId_Product".ToFirebirdForeignKey(), "ProductBarcode", "ProductId", "Product");
            // Each non-null, non-empty barcode becomes its product's row with BarcodeIndex 0;
            // products without a barcode get no row.
            db.ExecuteNonQuery(@"
	insert into ProductBarcode(ProductId, Barcode, BarcodeIndex) 
	select Id, Barcode, 0 
	from Product
	where Barcode is not null AND Barcode <> ''
");
            db.RemoveColumn("Product", "Barcode");
        }

        private static void AddShowInPosToFamilyTable(IDBContext db)
        {
            // Existing families start with ShowInPos true.
            db.AddNotNullColumn("Family", "ShowInPos", "SMALLINT", true);
        }

        private static void AddPrintTotalBalanceOnCloseDayToPosTable(IDBContext db)
        {
            db.AddNotNullColumn("Pos", "PrintTotalBalanceOnCloseDay", "SMALLINT", false);
        }

        private void AddLanguageColumns(IDBContext db)
        {
            // Existing templates get the default language's code, while the user language column
            // is nullable and starts empty for every user.
            db.AddNotNullColumn("PrintTemplate", "LanguageCode", "VARCHAR(10)", CALVILIO.POS.Common.Localization.Language.DEFAULT.Code);
            db.AddNullColumn("\"User\"", "LanguageCode", "VARCHAR(10)");
        }

        private void AddRegularSuppliersTable(IDBContext db)
        {
            // Pairs a product with a supplier; the composite key keeps each pair once.
            db.ExecuteNonQuery(@"
create table ProductRegularSupplier (
	ProductId INTEGER not null,
	SupplierId INTEGER not null,
	primary key (ProductId, SupplierId)
)");
            db.AddForeignKey("FK_ProductRegularSupplier_SupplierId_Supplier".ToFirebirdForeignKey(), "ProductRegularSupplier", "SupplierId", "Supplier");
            db.AddForeignKey("FK_ProductRegularSupplier_ProductId_Product".ToFirebirdForeignKey(), "ProductRegularSupplier", "ProductId", "Product");
        }

        private static void AddDateRangeToPriceListSchedules(IDBContext db)
        {
            // Existing schedules get DateKind All, a FromDate of 1 January 2000 and a ToDate of 31
            // December 2000.
            db.AddNotNullColumn("PriceListSchedule", "DateKind", "INTEGER", (int)PriceListScheduleDateKind.All);
            db.AddNotNullColumn("PriceListSchedule", "FromDate", "TIMESTAMP", new DateTime(2000, 1, 1));
            db.AddNotNullColumn("PriceListSchedule", "ToDate", "TIMESTAMP", new DateTime(2000, 12, 31));
        }
    }
}
