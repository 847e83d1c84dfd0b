/*
 * Adds an optional preferred payment method to sales order drafts, guarded by the presence of that
 * column.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_781_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn("SalesOrderDraft", "PreferredPaymentMethodId");

	protected override void Up(IDBContext db)
	{
		// Nullable, so existing drafts keep null and the foreign key accepts them.
		db.AddNullColumn("SalesOrderDraft", "PreferredPaymentMethodId", "int");
		db.AddForeignKey("FK_SalesOrderDraft_PreferredPaymentMethodId_PaymentMethod", "SalesOrderDraft", "PreferredPaymentMethodId", "PaymentMethod");
	}
}
