/*
 * Repairs refund data and adds new settings. Refund totals whose sign disagrees with Net are
 * corrected. Negative-Net tickets that no invoice item, cancellation or delivery note refers to
 * are deleted along with their lines and add-ins. Settings gains an AutoCloseTime, and
 * SaleFormatPrice gains a MenuItem price. Only Settings.AutoCloseTime is checked to decide whether
 * the migration already ran.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_26_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Settings", "AutoCloseTime");
        }

        protected override void Up(IDBContext db)
        {
            CorrectInvalidAmountsInMigratedRefunds(db);
            DeletePhantomRefunds(db);
            AddAutoCloseToSystemSettings(db);
            AddMenuItemPrice(db);
        }
        
        private void AddAutoCloseToSystemSettings(IDBContext db)
        {
            db.AddNullColumn("Settings", "AutoCloseTime", "datetime");
        }

        private void CorrectInvalidAmountsInMigratedRefunds(IDBContext db)
        {
            // Only rows with negative Net but positive Gross are changed, and Gross, Tax and
            // Surcharge are negated together. For example, Net -10 with Gross 12.1 and Tax 2.1
            // becomes Gross -12.1 and Tax -2.1. Net itself is not touched, so running this again
            // matches no rows.
            db.ExecuteNonQuery(@"
				update Ticket 
				set Gross = -Gross, Tax = -Tax, Surcharge = -Surcharge 
				where Net < 0 and Gross > 0");

            db.ExecuteNonQuery(@"
				update Invoice 
				set Gross = -Gross, Tax = -Tax, Surcharge = -Surcharge 
				where Net < 0 and Gross > 0");
        }

        private void DeletePhantomRefunds(IDBContext db)
        {
            // Deletion goes from the innermost rows outward: add-ins, then lines, then tickets.
            // Add-ins are found through their lines, so deleting lines first would leave them
            // unmatched.
            db.ExecuteNonQuery(@"
				delete a 
				from 
					TicketLineAddin a 
					inner join TicketLine l on a.TicketLineId = l.Id 
					inner join Ticket t on l.TicketId = t.Id
				where 
					t.Net < 0 and not exists (select 1 from InvoiceItem ii where ii.TicketId = t.Id)
					and not exists (select 1 from Cancellation where TicketId = t.Id)
					and not exists (select 1 from DeliveryNote where TicketId = t.Id)");

            db.ExecuteNonQuery(@"
				delete l 
				from TicketLine l inner join Ticket t on l.TicketId = t.Id
				where 
					t.Net < 0 and not exists (select 1 from InvoiceItem ii where ii.TicketId = t.Id)					
					and not exists (select 1 from Cancellation where TicketId = t.Id)
					and not exists (select 1 from DeliveryNote where TicketId = t.Id)");

            // All three deletes use the same condition, so they select the same set of tickets.
            db.ExecuteNonQuery(@"
				delete t 
				from Ticket t
				where 
					t.Net < 0 and not exists (select 1 from InvoiceItem ii where ii.TicketId = t.Id)
					and not exists (select 1 from Cancellation where TicketId = t.Id)
					and not exists (select 1 from DeliveryNote where TicketId = t.Id)");
        }

        private void AddMenuItemPrice(IDBContext db)
        {
            // The column is added nullable and every existing row is set to 0. Decimal(12,3) keeps
            // three decimal places and at most nine digits before the point.
            db.AddNullColumn("SaleFormatPrice", "MenuItem", "Decimal(12,3)");
            
            db.ExecuteNonQuery(@"
				Update 
				SaleFormatPrice 
				set MenuItem = 0");
        }
    }
}
