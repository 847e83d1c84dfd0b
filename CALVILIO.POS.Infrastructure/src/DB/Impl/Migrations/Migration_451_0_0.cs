/*
 * Remaps two stored profile permission codes to new values and adds customer, notes and time
 * details to CoverManagerReservation. HasBeenApplied always returns false, so this check never
 * marks the step as already done.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_451_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            UpdateModifiedPermissions(db);
            AddDetailsToCoverManagerReservation(db);
        }

        private void AddDetailsToCoverManagerReservation(IDBContext db)
        {
            // Existing reservations get empty Customer and Notes values. StartTime and EndTime
            // stay null for them.
            db.AddNotNullColumn("CoverManagerReservation", "Customer", "nvarchar(50)", string.Empty);
            db.AddNotNullColumn("CoverManagerReservation", "Notes", "nvarchar(500)", string.Empty);
            db.AddNullColumn("CoverManagerReservation", "StartTime", "datetime");
            db.AddNullColumn("CoverManagerReservation", "EndTime", "datetime");
        }

        private void UpdateModifiedPermissions(IDBContext db)
        {
            // Neither new code equals the other statement's old code, so the two updates cannot
            // chain into each other.
            var sql =
                "\r\nupdate ProfilePermission set Permission = 1404 where Permission = 1304;\r\n" +
                "update ProfilePermission set Permission = 10708 where Permission = 1002";
            db.ExecuteNonQuery(sql);
        }
    }
}
