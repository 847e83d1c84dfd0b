/*
 * Changes CardTransaction.XmlDetails to non-null nvarchar(max) and TicketLine.ConsumedCouponCode
 * to non-null NVARCHAR(50). HasBeenApplied always reports false, and both statements set fixed
 * types, so repeating them leaves the same schema.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_580_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            AlterCardTransactionXmlDetailsType(db);
            ResizeConsumedCouponCodeColumn(db);
        }

        private void AlterCardTransactionXmlDetailsType(IDBContext db)
        {
            // Any null XmlDetails would make this alter fail.
            db.AlterColumnType("CardTransaction", "XmlDetails", "nvarchar(max) not null");
        }

        private void ResizeConsumedCouponCodeColumn(IDBContext db)
        {
            db.ExecuteNonQuery(
                "ALTER TABLE TicketLine ALTER COLUMN ConsumedCouponCode NVARCHAR (50) NOT NULL");
        }
    }
}
