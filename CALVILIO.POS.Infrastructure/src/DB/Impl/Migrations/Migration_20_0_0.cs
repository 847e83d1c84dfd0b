/*
 * Adds an extra-information flag on payment methods, a text column for that information on
 * document payments, and a ShowReference print flag. The first column marks the migration as
 * applied.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_20_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("PaymentMethod", "AllowExtraInformation");
		}

		protected override void Up(IDBContext db)
		{
			db.AddNotNullColumn("PaymentMethod", "AllowExtraInformation", "bit", false);
			db.AddNotNullColumn("DocumentPayment", "ExtraInformation", "TEXT", "");
			db.AddNotNullColumn("PrintTemplate", "ShowReference", "bit", false);
		}
	}
}
