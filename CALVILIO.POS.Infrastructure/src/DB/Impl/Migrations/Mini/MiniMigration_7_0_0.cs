/*
 * Reshapes scale counters from a single ScaleKeys count into a count of key tables plus rows and
 * columns per table. Adds a ScaleKey table that places a product at a table, row and column of a
 * counter, then drops and re-creates the counter's price list foreign key. HasBeenApplied checks
 * for ScaleCounter.KeyTables, added by the first step.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    /// <summary>
    /// <seealso cref="CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini.MiniMigration_7_0_0"/>
    /// </summary>
    public class MiniMigration_7_0_0 : MiniMigration
    {
        /// <summary>
        /// Determines wheter the migration has been applied
        /// </summary>
        /// <param name="db">Database in which to check</param>
        /// <returns>True if the migration has been applied</returns>
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("ScaleCounter", "KeyTables");
        }

        /// <summary>
        /// Applies the changes to the database.
        /// </summary>
        /// <param name="db">Database to which to apply the changes</param>
        protected override void Up(IDBContext db)
        {
            AddKeyTableColumnsToScaleCounterTable(db);
            AddScaleKeyTable(db);
            RecreateInvalidConstraintInScaleCounter(db);
        }

        /// <summary>
        /// Drops the price list foreign key and adds it back with the same name, table, column and
        /// target.
        /// </summary>
        private void RecreateInvalidConstraintInScaleCounter(IDBContext db)
        {
            db.DropConstraint("ScaleCounter", "FK_ScaleCounter_PriceListId_PriceList".ToFirebirdForeignKey());
            db.AddForeignKey("FK_ScaleCounter_PriceListId_PriceList".ToFirebirdForeignKey(), "ScaleCounter", "PriceListId", "PriceList");
        }

        private void AddKeyTableColumnsToScaleCounterTable(IDBContext db)
        {
            // ScaleKeys is dropped without its values being copied; existing counters get 5 key
            // tables of 7 rows by 7 columns, 245 cells in all.
            db.RemoveColumn("ScaleCounter", "ScaleKeys");
            db.AddNotNullColumn("ScaleCounter", "KeyTables", "INTEGER", 5);
            db.AddNotNullColumn("ScaleCounter", "KeyTableRows", "INTEGER", 7);
            db.AddNotNullColumn("ScaleCounter", "KeyTableColumns", "INTEGER", 7);
        }

        private void AddScaleKeyTable(IDBContext db)
        {
            // Table and Column are quoted because they are reserved words. The table has no
            // primary key, and only ScaleCounterId is required.
            db.ExecuteNonQuery(@"
      create table ScaleKey (
        ScaleCounterId INTEGER not null,
       ""Table"" INTEGER,
       Row INTEGER,
       ""Column"" INTEGER,
       ProductId INTEGER
    )
");
            db.AddForeignKey("FK_ScaleKey_ScaleCounterId_ScaleCounter".ToFirebirdForeignKey(), "ScaleKey", "ScaleCounterId", "ScaleCounter");
            db.AddForeignKey("FK_ScaleKey_ProductId_Product".ToFirebirdForeignKey(), "ScaleKey", "ProductId", "Product");
        }
    }
}
