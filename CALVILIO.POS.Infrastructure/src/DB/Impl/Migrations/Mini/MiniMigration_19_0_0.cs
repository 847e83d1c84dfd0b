/*
 * Drops the BrokenAmount column from Pos, and counts as applied whenever that column is absent.
 */
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_19_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return !db.ExistsColumn("Pos", "BrokenAmount");
        }

        protected override void Up(IDBContext db)
        {
            db.RemoveColumn("Pos", "BrokenAmount");
        }
    }
}
