/*
 * Drops the Cancellation-to-Ticket foreign key. HasBeenApplied reports true once that key is
 * absent, so Up is needed only while the key exists.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_81_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db)
	{
		return !db.ExistsForeignKey("Cancellation", "FK_Cancellation_TicketId_Ticket");
	}

	protected override void Up(IDBContext db)
	{
		RemoveInvalidForeignKeyFromCancellation(db);
	}

	private static void RemoveInvalidForeignKeyFromCancellation(IDBContext db)
	{
		db.DropConstraint("Cancellation", "FK_Cancellation_TicketId_Ticket");
	}
}
