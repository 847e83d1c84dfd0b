/*
 * Adds a not-null int column ParkTicketAction to Pos with 0 as the supplied value; HasBeenApplied
 * takes that column's existence as proof the step ran.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_1_0_1 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Pos", "ParkTicketAction");
		}

		protected override void Up(IDBContext db)
		{
			AddParkTicketActionColumnToPos(db);
		}

		private static void AddParkTicketActionColumnToPos(IDBContext db)
		{
			db.AddNotNullColumn("Pos", "ParkTicketAction", "int", 0);
		}
	}
}
