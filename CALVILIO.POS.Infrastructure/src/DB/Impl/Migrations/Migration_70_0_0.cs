/*
 * Adds a required Ticket.FriendlyName column, defaulting to '', which HasBeenApplied checks, and
 * grants permission 353 to every custom profile.
 */
using System;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_70_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Ticket", "FriendlyName");
		}

		protected override void Up(IDBContext db)
		{
			AddFriendlyNameToTicket(db);
			AddOpenOtherUserPermissionToAllProfiles(db);
		}

		/// <summary>
		/// The insert lists no target columns, so values map to ProfilePermission's columns by
		/// position.
		/// </summary>
		private void AddOpenOtherUserPermissionToAllProfiles(IDBContext db)
		{
			db.ExecuteNonQuery(@"
insert into ProfilePermission
select Id, 353 -- Ticket_OpenCreatedByOtherUser
from UserProfile
where Type='Custom'");
		}

		private static void AddFriendlyNameToTicket(IDBContext db)
		{
			db.AddNotNullColumn("Ticket", "FriendlyName", "nvarchar(120)", "");
		}
	}
}
