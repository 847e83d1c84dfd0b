/*
 * Renames the CoverManagerReservation table to OnlineReservation together with its ticket foreign
 * key, and counts as applied once the new table name exists.
 */
using CALVILIO.POS.Common.Localization;


namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_501_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("OnlineReservation");
		}

		protected override void Up(IDBContext db)
		{
			RenameCoverManagerReservations(db);
		}

		private void RenameCoverManagerReservations(IDBContext db)
		{
			db.RenameTable("CoverManagerReservation", "OnlineReservation");
			db.RenameConstraint("FK_CoverManagerReservation_TicketId_Ticket", "FK_OnlineReservation_TicketId_Ticket");
		}
	}
}
