/*
 * Adds a not-null ShowInPos bit to Category defaulting to true, and counts as applied once that
 * column exists.
 */
using System.ComponentModel;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_11_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Category", "ShowInPos");
        }

        protected override void Up(IDBContext db)
        {
            AddShowInPosToCategoryTable(db);
        }

        private static void AddShowInPosToCategoryTable(IDBContext db)
        {
            db.AddNotNullColumn("Category", "ShowInPos", "bit", true);
        }
    }
}
