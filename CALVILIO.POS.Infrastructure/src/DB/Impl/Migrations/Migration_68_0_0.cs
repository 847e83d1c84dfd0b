/*
 * Adds indexes on the ticket and invoice id columns of AuditEvent and DocumentPayment.
 * HasBeenApplied checks only the first index, so its presence is taken to mean all three exist.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_68_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsIndex("idx_auditevent_ticketid");
        }

        protected override void Up(IDBContext db)
        {
            CreateIndexForTrainingSessions(db);
        }

        private void CreateIndexForTrainingSessions(IDBContext db)
        {
            db.CreateIndex("idx_auditevent_ticketid", "AuditEvent", "TicketId");
            db.CreateIndex("idx_documentpayment_ticketid", "DocumentPayment", "TicketId");
            db.CreateIndex("idx_documentpayment_invoiceid", "DocumentPayment", "InvoiceId");
        }
    }
}
