/*
 * Adds the ShowAllPrepayments flag to print templates, set to false on existing rows. Once that
 * column exists, the migration counts as applied.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_491_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("PrintTemplate", "ShowAllPrepayments");
        }

        protected override void Up(IDBContext db)
        {
            AddShowAllPrepaimentsInPrintTemplate(db);
        }

        private void AddShowAllPrepaimentsInPrintTemplate(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ShowAllPrepayments", "BIT", false);
        }
    }
}
