/*
 * Drops the BrokenAmount column from Pos and counts the migration as applied once that column no
 * longer exists.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_19_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return !db.ExistsColumn("Pos", "BrokenAmount");
		}

		protected override void Up(IDBContext db)
		{
			db.RemoveColumn("Pos", "BrokenAmount");
		}
	}
}
