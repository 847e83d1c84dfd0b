/*
 * Adds a TipIgnoreTicketDiscounts flag, false for existing rows, to both Ticket and Settings.
 * HasBeenApplied checks only the Ticket column.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_91_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Ticket", "TipIgnoreTicketDiscounts");
        }

        protected override void Up(IDBContext db)
        {
            AddIgnoreTicketDiscountsToTipSettings(db);
        }

        void AddIgnoreTicketDiscountsToTipSettings(IDBContext db)
        {
            db.AddNotNullColumn("Ticket", "TipIgnoreTicketDiscounts", "bit", false);

            db.AddNotNullColumn("Settings", "TipIgnoreTicketDiscounts", "bit", false);
        }
    }
}
