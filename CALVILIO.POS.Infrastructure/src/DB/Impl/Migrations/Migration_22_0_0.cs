/*
 * Creates the TimeFrame table and seeds four named day periods. The table's existence marks the
 * migration as applied, so the seeding runs only together with the creation. Start and End are
 * datetime columns given only a time.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_22_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("TimeFrame");
		}

		protected override void Up(IDBContext db)
		{
		    CreateTimeFrameTable(db);
            InsertDefaultTimeFrames(db);
		}

        private static void CreateTimeFrameTable(IDBContext db)
        {
            db.ExecuteNonQuery(@"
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
            db.ExecuteNonQuery("insert into TimeFrame ([Name], [Start], [End]) values ('Mañana', '06:00', '12:59')");
            db.ExecuteNonQuery("insert into TimeFrame ([Name], [Start], [End]) values ('Mediodía', '13:00', '16:59')");
            db.ExecuteNonQuery("insert into TimeFrame ([Name], [Start], [End]) values ('Tarde', '17:00', '20:29')");
            // This period wraps past midnight, so its Start is later than its End.
            db.ExecuteNonQuery("insert into TimeFrame ([Name], [Start], [End]) values ('Noche', '20:30', '05:59')");
        }
	}
}
