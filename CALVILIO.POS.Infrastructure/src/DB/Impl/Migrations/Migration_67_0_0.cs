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
            // This overwrites every ItemId with TicketId.
            db.ExecuteNonQuery("update Cancellation set ItemId = TicketId");
        }
    }
}
