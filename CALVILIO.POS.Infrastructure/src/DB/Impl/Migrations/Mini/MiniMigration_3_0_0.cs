/*
 * Reports itself as applied unconditionally, and its Up makes no change.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public class MiniMigration_3_0_0 : MiniMigration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return true;
		}

		protected override void Up(IDBContext db)
		{
		}

	}
}
