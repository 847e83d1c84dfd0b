/*
 * Empty migration: HasBeenApplied always returns false and Up changes nothing.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations {
    public class Migration_513_0_0: Migration {
        protected override bool HasBeenApplied(IDBContext db) {
			return false;
        }

        protected override void Up(IDBContext db) {
		}
    }
}
