/*
 * Adds a non-null Version column to UploadMessage, with existing rows defaulted to an empty
 * string. The step counts as applied once that column exists.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_454_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("UploadMessage", "Version");
        }

        protected override void Up(IDBContext db)
        {
            AddVersionToUploadMessage(db);
        }

        private void AddVersionToUploadMessage(IDBContext db)
        {
            db.AddNotNullColumn("UploadMessage", "Version", "nvarchar(20)", string.Empty);
        }
    }
}
