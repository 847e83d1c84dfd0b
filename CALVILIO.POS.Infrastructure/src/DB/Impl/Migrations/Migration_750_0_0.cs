/*
 * Turns KitchenDisplay.PrintOnComplete into a NOT NULL int column named PrintMode and adds a
 * nullable RefundSource to Invoice. The presence of PrintMode marks the migration as applied.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_750_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("KitchenDisplay", "PrintMode");
        }
        
        protected override void Up(IDBContext db)
        {
            AddPrintModeToKitchenDisplay(db);
            AddRefundSourceToInvoice(db);
        }
        
        private void AddPrintModeToKitchenDisplay(IDBContext db)
        {
            // The type changes while the old name still exists, and the rename follows. Each row
            // keeps its value under the new name.
            db.AlterColumnType("KitchenDisplay", "PrintOnComplete", "int not null");
            db.RenameColumn("KitchenDisplay", "PrintOnComplete", "PrintMode");
        }
        
        private void AddRefundSourceToInvoice(IDBContext db)
        {
            db.AddNullColumn("Invoice", "RefundSource", "int");
        }
    }
}
