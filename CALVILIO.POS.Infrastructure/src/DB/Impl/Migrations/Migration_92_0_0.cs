/*
 * Adds a non-null CreationDate to ticket lines and fills it in from the ticket each line belongs
 * to.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_92_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("TicketLine", "CreationDate");
        }

        protected override void Up(IDBContext db)
        {
            AddCreationDateToTicketLine(db);
        }

        void AddCreationDateToTicketLine(IDBContext db)
        {
            // DateTime.Now, the run time, stays only on lines with no matching ticket. Every other
            // line gets its ticket's FrozenDate, or the ticket's CreationDate when FrozenDate is
            // null.
            db.AddNotNullColumn("TicketLine", "CreationDate", "DateTime", DateTime.Now);
            db.ExecuteNonQuery(@"
				update l
				set CreationDate = coalesce(t.FrozenDate, t.CreationDate)
				from TicketLine l inner join Ticket t on l.TicketId = t.Id");
        }
    }
}
