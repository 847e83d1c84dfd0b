/*
 * Moves every Offer start and end time onto one fixed base date, keeping only the time of day. It
 * also replaces the kitchen print template's ticket-moved flag with four print flags on each
 * kitchen printer, copying the template's value into the movements flag before the template column
 * is dropped.
 */
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_473_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("KitchenPrinter", "PrintOrders");
        }

        protected override void Up(IDBContext db)
        {
            // CONVERT style 108 yields hh:mi:ss. That text is prefixed with the base date and
            // parsed again with style 120, so 14:30:00 on any day becomes 14:30:00 on the base
            // date.
            db.ExecuteNonQuery("update Offer set StartTime = CONVERT(datetime, '1900-01-01 ' + CONVERT(VARCHAR(50), StartTime,108), 120), EndTime = CONVERT(datetime, '1900-01-01 ' + CONVERT(VARCHAR(50), EndTime,108), 120)");
            AddPrintOptionsToKitchenPrinters(db);
            DeleteNotifyOnTicketMovedFromKitchenPrinterTemplate(db);
        }

        private void AddPrintOptionsToKitchenPrinters(IDBContext db)
        {
            // All four flags start true. PrintMovements is then overwritten from the template
            // reached through Pos, PosGroup and Workplace, so a printer without that full chain
            // keeps true.
            db.AddNotNullColumn("KitchenPrinter", "PrintOrders", "bit", true);
            db.AddNotNullColumn("KitchenPrinter", "PrintCancellations", "bit", true);
            db.AddNotNullColumn("KitchenPrinter", "PrintMovements", "bit", true);
            db.AddNotNullColumn("KitchenPrinter", "PrintRequests", "bit", true);

            db.ExecuteNonQuery(@"
update kp set kp.PrintMovements = kpt.NotifyOnTicketMoved
from 
	KitchenPrinter kp 
	inner join Pos p on kp.PosId = p.Id 
	inner join PosGroup pg on p.GroupId = pg.Id
	inner join Workplace w on pg.WorkplaceId = w.Id
	inner join KitchenPrintTemplate kpt on w.KitchenPrintTemplateId = kpt.Id");
        }

        private void DeleteNotifyOnTicketMovedFromKitchenPrinterTemplate(IDBContext db)
        {
            // This must run after AddPrintOptionsToKitchenPrinters, which reads the column being
            // dropped.
            db.RemoveColumn("KitchenPrintTemplate","NotifyOnTicketMoved");
        }
    }
}
