/*
 * Schema migration that adds a Location text column and a CostPrice to Product, and unit and total
 * cost columns to TicketLine.
 */
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_13_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Product", "Location");
        }

        protected override void Up(IDBContext db)
        {
            AddLocationToProductTable(db);
            AddCostPrice(db);
        }

        private void AddCostPrice(IDBContext db)
        {
            db.AddNotNullColumn("Product", "CostPrice", "DECIMAL(12,3)", 0);
            // The new cost columns are nullable so rows can be filled selectively.
            db.AddNullColumn("TicketLine", "UnitCostPrice", "DECIMAL(12,3)");
            db.AddNullColumn("TicketLine", "TotalCostPrice", "DECIMAL(12,3)");
            // Only lines of closed tickets, where ClosingDate is set, get zero costs. Lines of
            // open tickets stay null.
            db.ExecuteNonQuery("update TicketLine set UnitCostPrice = 0, TotalCostPrice = 0 where TicketId in (select Id from Ticket where ClosingDate is not null)");
        }

        private void AddLocationToProductTable(IDBContext db)
        {
            db.AddNullColumn("Product", "Location", "VARCHAR(100)");
        }
    }
}
