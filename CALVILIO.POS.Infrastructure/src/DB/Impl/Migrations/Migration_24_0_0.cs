/*
 * Sets each ticket line whose UserId is null or zero to its ticket's opener. HasBeenApplied always
 * returns false, so this migration is never reported as applied.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_24_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            db.ExecuteNonQuery("update TicketLine set UserId = (select OpenerUserId from Ticket where Id = TicketId) where UserId is null or UserId = 0");
        }
    }
}
