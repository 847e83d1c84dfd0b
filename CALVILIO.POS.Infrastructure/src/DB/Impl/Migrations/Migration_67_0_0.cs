namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_67_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // This migration never reports itself as applied, so it runs on every pass.
            return false;
        }

        protected override void Up(IDBContext db)
        {
            // Only ticket cancellations take TicketId as ItemId; a sales order keeps its own id, so
            // a rerun changes nothing.
            db.ExecuteNonQuery("update Cancellation set ItemId = TicketId where ItemType = 'T'");
        }
    }
}
