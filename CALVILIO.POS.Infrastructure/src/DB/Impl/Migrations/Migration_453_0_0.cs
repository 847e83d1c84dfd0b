/*
 * Defines a migration step whose Up does nothing and whose HasBeenApplied always returns false.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_453_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
        }
    }
}
