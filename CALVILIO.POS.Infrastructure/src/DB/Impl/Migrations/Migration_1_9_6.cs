/*
 * Adds per-Pos actions to run after a ticket is closed or prepared, plus table-companion fields on
 * Ticket, SaleCenter and CustomTemplate. It also cuts the time of day off every stored BusinessDay
 * in Pos and Ticket. Applied state is judged only by Pos.AfterCloseTicketAction.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	class Migration_1_9_6 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Pos", "AfterCloseTicketAction");
		}


		protected override void Up(IDBContext db)
		{
			AddFlowActionColumnsToPosTable(db);
			AddTableCompanionsColumns(db);
			
			TruncBusinessDayValues(db);
		}

		private static void AddFlowActionColumnsToPosTable(IDBContext db)
		{
			// The FlowAction.DoNothing value is passed as the value for the new int columns.
			db.AddNotNullColumn("Pos", "AfterCloseTicketAction", "int", FlowAction.DoNothing);
			db.AddNotNullColumn("Pos", "AfterPrepareTicketAction", "int", FlowAction.DoNothing);
		}

		private static void AddTableCompanionsColumns(IDBContext db)
		{
			db.AddNullColumn("Ticket", "TableCompanions", "int");
			db.AddNotNullColumn("Ticket", "AskForTableCompanions", "bit", false);
			db.AddNotNullColumn("SaleCenter", "AskForTableCompanions", "bit", false);
			// ShowTableCompanions starts as true on existing templates; the other
			// AskForTableCompanions flags start as false.
			db.AddNotNullColumn("CustomTemplate", "ShowTableCompanions", "bit", true);
		}

		private static void TruncBusinessDayValues(IDBContext db)
		{
			// datediff counts whole days from day 0, and dateadd adds them back, which leaves
			// midnight. A value at 14:30 becomes 00:00 of the same day, while NULLs are skipped.
			db.ExecuteNonQuery("update Pos set BusinessDay = dateadd(dd, 0, datediff(dd, 0, BusinessDay)) where BusinessDay is not null");
			db.ExecuteNonQuery("update Ticket set BusinessDay = dateadd(dd, 0, datediff(dd, 0, BusinessDay)) where BusinessDay is not null");
		}
	}
}
