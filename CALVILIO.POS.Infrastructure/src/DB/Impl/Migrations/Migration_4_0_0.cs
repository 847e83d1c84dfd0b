/*
 * Adds a Map table, master printer settings and cash keeper settings to the schema. HasBeenApplied
 * treats the migration as done once Map exists, and Up creates that table first.
 */
using CALVILIO.POS.Common.Localization;



namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_4_0_0 : Migration
	{

		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("Map");
		}

		protected override void Up(IDBContext db)
		{
			CreateMapTable(db);
			AddMasterPrinterColumnsToPosTable(db);
			AddCashKeeperColumnsToPosTable(db);
		}

		private void AddCashKeeperColumnsToPosTable(IDBContext db)
		{
			db.AddNullColumn("Pos", "UseCashKeeper", "bit");
			// Existing terminals get a BrokenAmount of 0, while UseCashKeeper stays null.
			db.AddNotNullColumn("Pos", "BrokenAmount", "decimal(12,3)", 0m);
		}

		private void CreateMapTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [Map](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[XmlSerialization] [text] NULL,
PRIMARY KEY ([Id] ASC)
)");
		}

		private void AddMasterPrinterColumnsToPosTable(IDBContext db)
		{
			db.AddNullColumn("Pos", "MasterPrinterName", "nvarchar(120)");
			db.AddNullColumn("Pos", "IncludeBarInMaster", "bit");
			db.AddNullColumn("Pos", "IncludeKitchenInMaster", "bit");
			db.AddNullColumn("Pos", "IncludeWarmInMaster", "bit");
			db.AddNullColumn("Pos", "IncludeColdInMaster", "bit");
			db.AddNullColumn("Pos", "IncludeDessertInMaster", "bit");
			// Every existing Pos row leaves the bar out of the master printout and includes
			// kitchen, warm, cold and dessert.
			db.ExecuteNonQuery(@"
				update Pos set 
					IncludeBarInMaster = 0, 
					IncludeKitchenInMaster = 1,
					IncludeWarmInMaster = 1,
					IncludeColdInMaster = 1,
					IncludeDessertInMaster = 1");
		}
	}
}
