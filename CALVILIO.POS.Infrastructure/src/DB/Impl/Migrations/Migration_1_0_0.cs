/*
 * Drops the DeletionDate column from CashTransaction and reports the migration as applied as soon
 * as that column is gone.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	internal class Migration_1_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return !db.ExistsColumn("CashTransaction", "DeletionDate");
		}

		protected override void Up(IDBContext db)
		{
			db.RemoveColumn("CashTransaction", "DeletionDate");
		}
	}
}
