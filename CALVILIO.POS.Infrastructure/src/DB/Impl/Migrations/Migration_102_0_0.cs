/*
 * Deletes every WebAdmin row with Id above 1. HasBeenApplied always returns false, so the delete
 * runs on each check; once those rows are gone it changes nothing.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_102_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            FixWebAdmin(db);
        }

        private void FixWebAdmin(IDBContext db)
        {
            db.ExecuteNonQuery("delete from WebAdmin where Id > 1");
        }
    }
}
