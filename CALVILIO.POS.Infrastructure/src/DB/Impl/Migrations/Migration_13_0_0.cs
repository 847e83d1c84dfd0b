/*
 * Creates four indexes on Ticket and TicketLine to speed lookups by status, by ticket id and by
 * ticket or invoice numbering. Applied state checks only the first index.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_13_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsIndex("idx_ticket_status");
        }

        protected override void Up(IDBContext db)
        {
            AddIndexedToTicketAndTicketLine(db);
        }

        private void AddIndexedToTicketAndTicketLine(IDBContext db)
        {
            db.CreateIndex("idx_ticket_status", "Ticket", "Status");
            db.CreateIndex("idx_ticket_line_ticket_id", "TicketLine", "TicketId");
            // Column order matters: these composite indexes serve searches that filter on the
            // series first, then the number and profile.
            db.CreateIndex(
                "idx_ticket_ticket_number",
                "Ticket",
                new[]
                {
                    "TicketSerie",
                    "TicketNumber",
                    "Profile"
                });
            db.CreateIndex(
                "idx_ticket_invoice_number",
                "Ticket",
                new[]
                {
                    "InvoiceSerie",
                    "InvoiceNumber",
                    "Profile"
                });
        }
    }
}
