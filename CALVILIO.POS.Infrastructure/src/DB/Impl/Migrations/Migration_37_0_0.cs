/*
 * Adds the CanBeRequested bit column to PreparationOrder. HasBeenApplied looks for that same
 * column, so once the column exists the migration reports itself as done. The table and column
 * names come from nameof on schema types, so renaming those types changes what is checked.
 */
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;
using System.Xml.XPath;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_37_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn(nameof(PreparationOrder), nameof(PreparationOrder.CanBeRequested));

        protected override void Up(IDBContext db)
        {
            // Existing preparation orders default to CanBeRequested true.
            db.AddNotNullColumn(nameof(PreparationOrder), nameof(PreparationOrder.CanBeRequested), "bit", true);
        }
    }
}
