/*
 * Adds a nullable bit column, AutomaticLotNeverExpire, to Product; HasBeenApplied treats the
 * existence of that column as the sign the migration has run.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_871_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Product", "AutomaticLotNeverExpire");
        }

        protected override void Up(IDBContext db)
        {
            AddAutomaticLotNeverExpire(db);
        }

        private void AddAutomaticLotNeverExpire(IDBContext db)
        {
            db.AddNullColumn("Product", "AutomaticLotNeverExpire", "bit");
        }
    }
}
