/*
 * Adds a nullable UseDeliveryNoteData flag to Pos, which marks the migration as applied. It also
 * splits the user password into separate smartphone and web admin copies.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_496_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Pos", "UseDeliveryNoteData");
        }

        protected override void Up(IDBContext db)
        {
            AddPosUseDeliveryNoteDataColumn(db);
            AddUserPasswords(db);
        }

        private void AddUserPasswords(IDBContext db)
        {
            // The smartphone password holds at most 12 characters, so longer existing passwords
            // are cut to that length in the copy.
            db.AddNotNullColumn("User", "SmartphonePassword", "nvarchar(12)", string.Empty);
            db.AddNotNullColumn("User", "WebAdminPassword", "nvarchar(30)", string.Empty);
            // A null Password becomes an empty string in both copies. A 15-character password
            // keeps 12 characters in SmartphonePassword and all 15 in WebAdminPassword.
            db.ExecuteNonQuery("update [User] set SmartphonePassword = left(isnull([Password], ''), 12), WebAdminPassword = isnull([Password], '')");
        }

        private void AddPosUseDeliveryNoteDataColumn(IDBContext db)
        {
            db.AddNullColumn("Pos", "UseDeliveryNoteData", "bit");
        }
    }
}
