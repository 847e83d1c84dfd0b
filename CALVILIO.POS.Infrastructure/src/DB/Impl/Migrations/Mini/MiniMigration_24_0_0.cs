/*
 * Fills ticket lines whose UserId is null or 0 with the opener of their ticket; HasBeenApplied
 * always returns false, so that check never skips it.
 */
using System.Linq;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini {
    public class MiniMigration_24_0_0 : MiniMigration {
        protected override bool HasBeenApplied(IDBContext db) {
            return false;
        }

        protected override void Up(IDBContext db) {    
            db.ExecuteNonQuery(@"update TicketLine set UserId = (select OpenerUserId from Ticket where Id = TicketId) where UserId is null or UserId = 0");
        }
    }
}
