/*
 * Migration that reports itself as already applied on every database, and whose Up makes no
 * change.
 */
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_15_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return true;
        }

        protected override void Up(IDBContext db)
        {
        }

        public MiniMigration_15_0_0() : base() {}
    }
}
