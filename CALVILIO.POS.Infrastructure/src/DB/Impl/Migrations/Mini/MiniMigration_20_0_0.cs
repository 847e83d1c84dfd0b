/*
 * Adds a flag to payment methods, an extra-information text to document payments and a
 * show-reference flag to print templates; the first new column marks the migration as applied.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini {
    public class MiniMigration_20_0_0 : MiniMigration {
        protected override bool HasBeenApplied(IDBContext db) {
            return db.ExistsColumn("PaymentMethod", "AllowExtraInformation");
        }

        protected override void Up(IDBContext db) {
            db.AddNotNullColumn("PaymentMethod", "AllowExtraInformation", "SMALLINT", false);

            db.AddNotNullColumn("DocumentPayment", "ExtraInformation", "BLOB SUB_TYPE 1", "");
            db.AddNotNullColumn("PrintTemplate", "ShowReference", "SMALLINT", false);
        }
    }
}
