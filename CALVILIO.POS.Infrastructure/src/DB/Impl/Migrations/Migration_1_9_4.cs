/*
 * Adds a Profile column to Ticket and redefines both serial-number uniqueness triggers so
 * duplicates are judged per profile. The column must exist before the triggers are altered,
 * because their join reads i.Profile. Both statements use ALTER TRIGGER, so the triggers must
 * already be present.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    internal class Migration_1_9_4 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Ticket", "Profile");
        }

        protected override void Up(IDBContext db)
        {
            db.AddNotNullColumn("Ticket", "Profile", "int", 0);

            // The trigger joins inserted rows to Ticket on series, number and profile, and rolls
            // back when any group counts more than one row. For example, two tickets with the same
            // series and number pass if their profiles are 0 and 1, but the same profile gives a
            // count of 2 and raises the error.
            db.ExecuteNonQuery(@"
				ALTER TRIGGER trg_Unique_Ticket_TicketSerialNumber ON Ticket FOR INSERT, UPDATE AS
					SET NOCOUNT ON
					IF EXISTS (
						SELECT 1
						FROM INSERTED AS i INNER JOIN Ticket AS t
							ON i.TicketSerie = t.TicketSerie AND i.TicketNumber = t.TicketNumber AND i.Profile = t.Profile
						GROUP BY t.TicketSerie, t.TicketNumber, t.Profile
						HAVING COUNT(t.Id) > 1
					)
					BEGIN
						ROLLBACK TRAN
						RAISERROR(N'Número de Ticket duplicado', 16, 1)
					END");
            
            // This is the same check applied to invoice series and number. The duplicate-number
            // error is raised with severity 16.
            db.ExecuteNonQuery(@"
				ALTER TRIGGER trg_Unique_Ticket_InvoiceSerialNumber ON Ticket FOR INSERT, UPDATE AS
					SET NOCOUNT ON
					IF EXISTS (
						SELECT 1
						FROM INSERTED AS i INNER JOIN Ticket AS t
							ON i.InvoiceSerie = t.InvoiceSerie AND i.InvoiceNumber = t.InvoiceNumber AND i.Profile = t.Profile
						GROUP BY t.InvoiceSerie, t.InvoiceNumber, t.Profile
						HAVING COUNT(t.Id) > 1
					)
					BEGIN
						ROLLBACK TRAN
						RAISERROR(N'Número de Factura duplicado', 16, 1)
					END");
        }
    }
}
