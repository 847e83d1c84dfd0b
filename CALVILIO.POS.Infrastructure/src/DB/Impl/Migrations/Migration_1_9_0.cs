/*
 * Adds a Type column and an AllowCashTransactions flag to Pos. The presence of the flag counts as
 * proof the migration ran.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	internal class Migration_1_9_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Pos", "AllowCashTransactions");
		}

		protected override void Up(IDBContext db)
		{
			AddPosColumns(db);
		}

		private static void AddPosColumns(IDBContext db)
		{
			// Type is an nvarchar column, so it is given the text "0"; the bit column below gets
			// 1.
			db.AddNotNullColumn("Pos", "Type", "nvarchar(255)", "0");
			db.AddNotNullColumn("Pos", "AllowCashTransactions", "bit", 1);
		}
	}
}
