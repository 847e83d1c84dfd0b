/*
 * Adds a TicketBAI certificate flag and Adyen payment columns to Workplace, moves the UPay key and
 * merchant out of the older SmartMenuPayment columns, and renames a digital menu text column. The
 * marker column comes from the first step.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_570_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Workplace", "TicketBAISkipCertVerification");
        }

        protected override void Up(IDBContext db)
        {
            AddSkipTicketBAICertValidation(db);
            AddSmartmenuPaymentAdyenPlatformColumns(db);
            RenameDigitalMenuUPayPaymentConfirmationText(db);
        }

        private void RenameDigitalMenuUPayPaymentConfirmationText(IDBContext db)
        {
            db.RenameColumn("DigitalMenu", "UPayPaymentConfirmationText", "PaymentConfirmationText");
        }

        private void AddSmartmenuPaymentAdyenPlatformColumns(IDBContext db)
        {
            db.AddNullColumn("Workplace", "AdyenMerchantAccount", "nvarchar(100)");
            db.AddNullColumn("Workplace", "AdyenApiKey", "nvarchar(250)");
            db.AddNullColumn("Workplace", "AdyenClientKey", "nvarchar(250)");
            db.AddNullColumn("Workplace", "AdyenGoogleMerchantId", "nvarchar(250)");
            db.AddNullColumn("Workplace", "PaymentPlatformType", "int");

            db.AddNullColumn("Workplace", "UPayKey", "nvarchar(250)");
            db.AddNullColumn("Workplace", "UPayMerchant", "nvarchar(100)");

            // The values are copied before the old columns are removed. Only workplaces with a
            // non-empty merchant get PaymentPlatformType 0; rows whose merchant is empty or null
            // keep null in the new columns.
            db.ExecuteNonQuery("update Workplace set UPayKey = SmartMenuPaymentKey, UPayMerchant = SmartMenuPaymentMerchant, PaymentPlatformType = 0 where SmartMenuPaymentMerchant <> ''");
            db.RemoveColumn("Workplace", "SmartMenuPaymentKey");
            db.RemoveColumn("Workplace", "SmartMenuPaymentMerchant");
        }

        private void AddSkipTicketBAICertValidation(IDBContext db)
        {
            // Existing workplaces default to false.
            db.AddNotNullColumn("Workplace", "TicketBAISkipCertVerification", "bit", false);
        }
    }
}
