/*
 * Migration that fills in missing ticket line users and gives offers per-weekday flags and a daily
 * time window. HasBeenApplied treats it as done once Offer has a Monday column.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations {
    public class Migration_51_0_0: Migration {
        protected override bool HasBeenApplied(IDBContext db) {
            return db.ExistsColumn("Offer", "Monday");
        }

        protected override void Up(IDBContext db) {
            FixUserIdInTicketLines(db);
            AddAdvancedScheduleToOffers(db);
        }

        private void FixUserIdInTicketLines(IDBContext db) {
            // Lines with a NULL or zero UserId take the OpenerUserId of their ticket.
            db.ExecuteNonQuery("update TicketLine set UserId = (select OpenerUserId from Ticket where Id = TicketId) where UserId is null or UserId = 0");
        }

        private void AddAdvancedScheduleToOffers(IDBContext db) {
            // From and To are SQL keywords, so the old names are bracketed.
            db.RenameColumn("Offer", "[From]", "FromDate");
            db.RenameColumn("Offer", "[To]", "ToDate");

            // Every weekday defaults to 1 and the window to 00:00:00 through 23:59:59, so existing
            // offers keep applying all day, every day.
            db.AddNotNullColumn("Offer", "Monday", "bit", 1);
            db.AddNotNullColumn("Offer", "Tuesday", "bit", 1);
            db.AddNotNullColumn("Offer", "Wednesday", "bit", 1);
            db.AddNotNullColumn("Offer", "Thursday", "bit", 1);
            db.AddNotNullColumn("Offer", "Friday", "bit", 1);
            db.AddNotNullColumn("Offer", "Saturday", "bit", 1);
            db.AddNotNullColumn("Offer", "Sunday", "bit", 1);
            // Both time defaults share the date 1900-01-01 and differ only in time of day.
            db.AddNotNullColumn("Offer", "StartTime", "datetime", new DateTime(1900, 1, 1, 0, 0, 0));
            db.AddNotNullColumn("Offer", "EndTime", "datetime", new DateTime(1900, 1, 1, 23, 59, 59));
        }
    }
}
