/*
 * Adds clocking visibility, user-name printing and priority columns, and grants one more
 * permission to every custom profile. The User column ShowInClockings marks the migration as
 * applied.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Common.Extensions;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_492_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("User", "ShowInClockings");
        }

        protected override void Up(IDBContext db)
        {
            AddShowInClockingsToUser(db);
            AddLoginPermissionWithoutClockInToAllProfiles(db);
            AddShowUserNameToPrintTemplates(db);
            AddPriorityToPaymentMethod(db);
            AddPriorityToUser(db);
        }

        private void AddPriorityToPaymentMethod(IDBContext db)
        {
            // Existing payment methods and users all start at priority 0.
            db.AddNotNullColumn("PaymentMethod", "Priority", "int", 0);
        }

        private void AddPriorityToUser(IDBContext db)
        {
            db.AddNotNullColumn("User", "Priority", "int", 0);
        }

        private void AddShowUserNameToPrintTemplates(IDBContext db)
        {
            // Existing templates start with ShowUserName true, as existing users do with
            // ShowInClockings.
            db.AddNotNullColumn("PrintTemplate", "ShowUserName", "bit", true);
        }

        private void AddLoginPermissionWithoutClockInToAllProfiles(IDBContext db)
        {
            // One ProfilePermission row with permission id 408 is added for each Custom profile.
            // The insert names no columns, so it relies on the table's columns being in the order
            // profile id, then permission id.
            db.ExecuteNonQuery("insert into ProfilePermission select Id, {0} from UserProfile where Type = 'Custom'".F(408));
        }

        private void AddShowInClockingsToUser(IDBContext db)
        {
            db.AddNotNullColumn("User", "ShowInClockings", "bit", true);
        }
    }
}
