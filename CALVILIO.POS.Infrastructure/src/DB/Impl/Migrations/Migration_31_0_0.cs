/*
 * Adds a non-null bit column ShowInMenuConfiguration to the Family and Category tables, then drops
 * the printer name columns and the include-in-master flags from the Pos table. Up adds the new
 * columns first and removes the old ones second. HasBeenApplied looks only at the Family column,
 * so that one column decides whether the whole migration runs.
 */
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_31_0_0 : Migration
    {
        /// <summary>
        /// Only the Family column is checked, so the Category column and the Pos removals are not
        /// verified on their own.
        /// </summary>
        protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn(nameof(Family), nameof(Family.ShowInMenuConfiguration));

        protected override void Up(IDBContext db)
        {
            ShowFamiliesAndCategoriesInMenuConfiguration(db);
            RemoveKitchenPrintersFromPosTable(db);
        }

        private void RemoveKitchenPrintersFromPosTable(IDBContext db)
        {
            // The seventeen columns are named as string literals rather than through nameof on the
            // Pos schema type.
            db.RemoveColumn(nameof(Pos), "BarPrinterName");
            db.RemoveColumn(nameof(Pos), "KitchenPrinterName");
            db.RemoveColumn(nameof(Pos), "WarmPrinterName");
            db.RemoveColumn(nameof(Pos), "ColdPrinterName");
            db.RemoveColumn(nameof(Pos), "DessertPrinterName");
            db.RemoveColumn(nameof(Pos), "MasterPrinterName");
            db.RemoveColumn(nameof(Pos), "IncludeBarInMaster");
            db.RemoveColumn(nameof(Pos), "IncludeKitchenInMaster");
            db.RemoveColumn(nameof(Pos), "IncludeWarmInMaster");
            db.RemoveColumn(nameof(Pos), "IncludeColdInMaster");
            db.RemoveColumn(nameof(Pos), "IncludeDessertInMaster");
            db.RemoveColumn(nameof(Pos), "MasterPrinter2Name");
            db.RemoveColumn(nameof(Pos), "IncludeBarInMaster2");
            db.RemoveColumn(nameof(Pos), "IncludeKitchenInMaster2");
            db.RemoveColumn(nameof(Pos), "IncludeWarmInMaster2");
            db.RemoveColumn(nameof(Pos), "IncludeColdInMaster2");
            db.RemoveColumn(nameof(Pos), "IncludeDessertInMaster2");
        }

        private void ShowFamiliesAndCategoriesInMenuConfiguration(IDBContext db)
        {
            // The last argument, true, is the value existing rows get, so families and categories
            // that already exist stay shown in menu configuration after the upgrade.
            db.AddNotNullColumn(nameof(Family), nameof(Family.ShowInMenuConfiguration), "bit", true);
            db.AddNotNullColumn(nameof(Category), nameof(Category.ShowInMenuConfiguration), "bit", true);
        }
    }
}
