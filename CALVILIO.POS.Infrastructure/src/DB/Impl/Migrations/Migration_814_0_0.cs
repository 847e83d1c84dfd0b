/*
 * Widens PurchaseCondition.DiscountRate to decimal(17,8), which gives nine integer and eight
 * fractional digits, and keeps it not null. HasBeenApplied always reports false, so no schema
 * check guards the change.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_814_0_0 : Migration
{
    protected override bool HasBeenApplied(IDBContext db)
    {
        return false;
    }

    protected override void Up(IDBContext db)
    {
        UpdatePurchaseConditionDiscountRatePrecission(db);
    }

    private void UpdatePurchaseConditionDiscountRatePrecission(IDBContext db)
    {
        db.AlterColumnType("PurchaseCondition", "DiscountRate", "decimal(17,8) not null");
    }
}
