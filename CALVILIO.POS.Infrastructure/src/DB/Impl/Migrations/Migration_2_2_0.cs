/*
 * Adds nullable nvarchar(50) columns User.CardNumber and Product.Barcode; an existing CardNumber
 * column marks the migration applied.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

	public class Migration_2_2_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("User", "CardNumber");
		}

		protected override void Up(IDBContext db)
		{
			db.AddNullColumn("User", "CardNumber", "nvarchar(50)");
			db.AddNullColumn("Product", "Barcode", "nvarchar(50)");
		}
	}
