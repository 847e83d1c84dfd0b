/*
 * Adds a NotifyOnTicketMoved bit column to KitchenPrintTemplate with default 0. The migration
 * counts as applied once that column exists.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_50_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("KitchenPrintTemplate", "NotifyOnTicketMoved");
        }

        protected override void Up(IDBContext db)
        {
            db.AddNotNullColumn("KitchenPrintTemplate", "NotifyOnTicketMoved", "bit", 0);
        }
    }
}
