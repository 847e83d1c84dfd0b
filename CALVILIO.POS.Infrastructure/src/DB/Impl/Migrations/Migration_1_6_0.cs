/*
 * Adds the preparation columns used for kitchen ordering. Product and TicketLine get integer
 * preparation fields defaulting to 0, and TicketLineAddIn gets a PreparationType. Pos gets five
 * nullable printer-name columns, one per preparation area. Only Product.PreparationType, the first
 * column added, is checked to decide whether the migration has run.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    internal class Migration_1_6_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Product", "PreparationType");
        }

        protected override void Up(IDBContext db)
        {
            AddProductPreparationTypeColumn(db);
            AddPosPreparationOptionsColumns(db);
            AddTicketLinePreparationColumns(db);
        }

        private static void AddProductPreparationTypeColumn(IDBContext db)
        {
            // AddNotNullColumn takes the column type and a value of 0 for the new NOT NULL int
            // column.
            db.AddNotNullColumn("Product", "PreparationType", "int", 0);
        }

        private static void AddPosPreparationOptionsColumns(IDBContext db)
        {
            // These printer columns stay nullable, so existing Pos rows need no value.
            db.AddNullColumn("Pos", "BarPrinterName", "nvarchar(120)");
            db.AddNullColumn("Pos", "KitchenPrinterName", "nvarchar(120)");
            db.AddNullColumn("Pos", "WarmPrinterName", "nvarchar(120)");
            db.AddNullColumn("Pos", "ColdPrinterName", "nvarchar(120)");
            db.AddNullColumn("Pos", "DessertPrinterName", "nvarchar(120)");
        }

        private static void AddTicketLinePreparationColumns(IDBContext db)
        {
            // Status, PreparationOrder and PreparationType on ticket lines are all NOT NULL ints,
            // each given 0.
            db.AddNotNullColumn("TicketLine", "Status", "int", 0);
            db.AddNotNullColumn("TicketLine", "PreparationOrder", "int", 0);
            db.AddNotNullColumn("TicketLine", "PreparationType", "int", 0);
            db.AddNotNullColumn("TicketLineAddIn", "PreparationType", "int", 0);
        }
    }
}
