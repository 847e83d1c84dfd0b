/*
 * Adds three not-null style columns to NamedDiscount, each with a default for existing rows. The
 * migration counts as applied once StyleText, the first column added, exists.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_61_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("NamedDiscount", "StyleText");
        }

        protected override void Up(IDBContext db)
        {
            AddStyleToNamedDiscountTable(db);
        }

        private void AddStyleToNamedDiscountTable(IDBContext db)
        {
            db.AddNotNullColumn("NamedDiscount", "StyleText", "nvarchar(100)", "");
            // The back colour is stored as a short hex-style string rather than a number, so its
            // default is the text shown.
            db.AddNotNullColumn("NamedDiscount", "StyleBackColor", "nvarchar(10)", "0xFFFFFFFF");
            db.AddNotNullColumn("NamedDiscount", "StyleImageId", "uniqueidentifier", Guid.Empty);
        }
    }
}
