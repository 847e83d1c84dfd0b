/*
 * Extends DigitalMenu with two optional extra price lists and a Token, and adds an
 * online-reservation payment flag to PaymentMethod. The first column added in Up also serves as
 * the applied check.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_507_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("DigitalMenu", "AdditionalPriceList1Id");
        }

        protected override void Up(IDBContext db)
        {
            AddAdditionalPriceListsToDigitalMenu(db);
            AddUseAsOnlineReservationPaymentColumn(db);
            AddDigitalMenuToken(db);
        }

        private void AddUseAsOnlineReservationPaymentColumn(IDBContext db)
        {
            // Existing payment methods get 0, the default value passed for the new NOT NULL bit.
            db.AddNotNullColumn("PaymentMethod", "UseAsOnlineReservationPayment", "bit", 0);
        }

        private void AddAdditionalPriceListsToDigitalMenu(IDBContext db)
        {
            db.AddNullColumn("DigitalMenu", "AdditionalPriceList1Id", "int");
            db.AddNullColumn("DigitalMenu", "AdditionalPriceList2Id", "int");

            db.AddForeignKey("FK_DigitalMenu_AdditionalPriceList1Id_PriceList", "DigitalMenu", "AdditionalPriceList1Id", "PriceList");
            db.AddForeignKey("FK_DigitalMenu_AdditionalPriceList2Id_PriceList", "DigitalMenu", "AdditionalPriceList2Id", "PriceList");
        }

        private void AddDigitalMenuToken(IDBContext db)
        {
            // The column is first added with an empty default because existing rows need a value.
            // Then every row's Token is copied from its GlobalId.
            db.AddNotNullColumn("DigitalMenu", "Token", "nvarchar(100)", "");
            db.ExecuteNonQuery("update DigitalMenu set Token = GlobalId");
        }          
    }
}
