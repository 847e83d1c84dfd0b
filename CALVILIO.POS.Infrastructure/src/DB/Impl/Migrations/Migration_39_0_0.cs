/*
 * Adds the DisplayOrder integer column to KitchenDisplay. HasBeenApplied tests for that same
 * column, so its presence alone marks the migration as done. The names come from nameof on the
 * schema type and follow it if it is renamed.
 */
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;
using System.Xml.XPath;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_39_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn(nameof(KitchenDisplay), nameof(KitchenDisplay.DisplayOrder));

        protected override void Up(IDBContext db)
        {
            // Existing displays all start at DisplayOrder 0.
            db.AddNotNullColumn(nameof(KitchenDisplay), nameof(KitchenDisplay.DisplayOrder), "INT", 0);
        }
    }
}
