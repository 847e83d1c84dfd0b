/*
 * Creates a TimeFrame table holding four default named periods of the day. It also adds a
 * PrintMode column, valued ProductPrintMode.IfHasPrice, to Product, TicketLine and
 * TicketLineAddin. HasBeenApplied checks for the TimeFrame table.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_2_2_8 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("TimeFrame");
        }

        protected override void Up(IDBContext db)
        {
            CreateTimeFrameTable(db);
            InsertDefaultTimeFrames(db);
            AddPrintModeColumnToRequiredTables(db);
        }

        private static void AddPrintModeColumnToRequiredTables(IDBContext db)
        {
            db.AddNotNullColumn("Product", "PrintMode", "int", ProductPrintMode.IfHasPrice);
            db.AddNotNullColumn("TicketLine", "PrintMode", "int", ProductPrintMode.IfHasPrice);
            db.AddNotNullColumn("TicketLineAddin", "PrintMode", "int", ProductPrintMode.IfHasPrice);
        }

        private static void CreateTimeFrameTable(IDBContext db)
        {
            // Name is unique, so inserting the default frames a second time would fail.
            db.ExecuteNonQuery(
@"
CREATE TABLE [dbo].[TimeFrame] (
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[Start] [datetime] NOT NULL,
	[End] [datetime] NOT NULL,
	PRIMARY KEY ([Id]),
	UNIQUE ([Name]))");
        }

        private static void InsertDefaultTimeFrames(IDBContext db)
        {
            db.ExecuteNonQuery(
@"insert into TimeFrame ([Name], [Start], [End]) values ('Mañana', '06:00', '12:59')");

            db.ExecuteNonQuery(
@"insert into TimeFrame ([Name], [Start], [End]) values ('Mediodía', '13:00', '16:59')");

            db.ExecuteNonQuery(
@"insert into TimeFrame ([Name], [Start], [End]) values ('Tarde', '17:00', '20:29')");

            // This frame runs past midnight, so its Start of 20:30 is later than its End of 05:59.
            // The times go into datetime columns, to which SQL Server adds a default date part.
            db.ExecuteNonQuery(
@"insert into TimeFrame ([Name], [Start], [End]) values ('Noche', '20:30', '05:59')");
        }
    }
}
