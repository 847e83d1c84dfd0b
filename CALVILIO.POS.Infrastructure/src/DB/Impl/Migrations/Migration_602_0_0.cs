/*
 * Renames TrainingPayment.IsIncludedInBalance to IsCash; HasBeenApplied looks for the new name, so
 * the rename runs only while IsCash is absent.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_602_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("TrainingPayment", "IsCash");
		}

		protected override void Up(IDBContext db)
		{
			RenameDocumentPaymentEntryIsIncludeInBalance(db);
		}

		private void RenameDocumentPaymentEntryIsIncludeInBalance(IDBContext db)
		{
			db.RenameColumn("TrainingPayment", "IsIncludedInBalance", "IsCash");
		}
	}
}
