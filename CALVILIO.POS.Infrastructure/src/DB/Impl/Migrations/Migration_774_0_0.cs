/*
 * HasBeenApplied never reports this migration as done. It removes a Pos column named
 * ShowTicketPreviewBeforePrin if present, makes ShowTicketPreviewBeforePrint a NOT NULL bit, and
 * gives ProductRecipe a primary key only when it has none.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_774_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return false;
		}

		protected override void Up(IDBContext db)
		{
			FixShowTicketPreviewBeforePrintColumn(db);
			FixProductRecipePrimaryKey(db);
		}

		private void FixProductRecipePrimaryKey(IDBContext db)
		{
			if (string.IsNullOrEmpty(db.GetPrimaryKeyName("ProductRecipe")))
			{
				// The key spans all five columns, so existing rows must be unique on that
				// combination.
				db.ExecuteNonQuery("ALTER TABLE ProductRecipe ADD PRIMARY KEY (ProductId, IngredientId, QuantityInSaleUnits, TotalQuantityInSaleUnits, ShrinkRate)");
			}
		}

		private void FixShowTicketPreviewBeforePrintColumn(IDBContext db)
		{
			if (db.ExistsColumn("Pos", "ShowTicketPreviewBeforePrin"))
			{
				db.RemoveColumn("Pos", "ShowTicketPreviewBeforePrin");
			}

			// NULLs become 0 first, because the column cannot change to NOT NULL while any row
			// holds NULL.
			db.ExecuteNonQuery("update Pos set ShowTicketPreviewBeforePrint = 0 where ShowTicketPreviewBeforePrint is null");
			db.AlterColumnType("Pos", "ShowTicketPreviewBeforePrint", "BIT NOT NULL");
		}
	}
}
