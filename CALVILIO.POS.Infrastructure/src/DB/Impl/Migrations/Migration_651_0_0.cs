/*
 * Makes AskForPaymentMethodOnDelivery nullable and fixes the casing of the Pos businessDay column.
 * HasBeenApplied always returns false.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_651_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            AlterAskForPaymentMethodOnDeliveryColumnTypeOnTakeOutSettings(db); 
            FixCasingInBusinessDayOfPosTable(db);
        }

        private void FixCasingInBusinessDayOfPosTable(IDBContext db)
        {
            // Only the letter case of the name changes. The column keeps its type and data.
            db.RenameColumn("Pos", "businessDay", "BusinessDay");
        }

        private void AlterAskForPaymentMethodOnDeliveryColumnTypeOnTakeOutSettings(IDBContext db)
        {
            // Changing the column to bit null lets it hold null, while existing rows keep their
            // values.
            db.AlterColumnType("SmartMenuOrderSettings", "AskForPaymentMethodOnDelivery", "bit null");
        }
    }
}
