/*
 * Extends smart menu settings, take-out services, print templates, digital menus and customers. Up
 * first makes several Customer text columns non-null and rounds service hours to quarter hours,
 * then adds the remaining columns.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Delivery;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_550_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The marker column is AllowSplitPayments, which Up adds.
            return db.ExistsColumn("SmartMenuOrderSettings", "AllowSplitPayments");
        }

        protected override void Up(IDBContext db)
        {
            AddCustomerNotNullColumns(db);
            RoundTakeOutSettingsServicesHours(db);
            AddMultiplePaymentsToSmartMenuSettings(db);
            AddPrintTemplateScanAndPayQR(db);
            AddMaxOrdersToTakeOutSettingsService(db);
            AddSuggestedCategoryToDigitalMenu(db);
        }

        private void AddSuggestedCategoryToDigitalMenu(IDBContext db)
        {
            db.AddNotNullColumn("DigitalMenu", "SuggestedCategoryInfoText", "nvarchar(max)", "");
            db.AddNullColumn("DigitalMenu", "SuggestedCategoryId", "int");
            db.AddForeignKey("FK_DigitalMenu_SuggestedCategoryId_Category", "DigitalMenu", "SuggestedCategoryId", "Category");
        }

        private void AddMaxOrdersToTakeOutSettingsService(IDBContext db)
        {
            // Existing services get 9999 as their limit.
            db.AddNotNullColumn("TakeOutSettingsService", "MaxOrdersPerInterval", "int", 9999);
        }

        private void AddMultiplePaymentsToSmartMenuSettings(IDBContext db)
        {
            db.AddNullColumn("SmartMenuOrderSettings", "AllowSplitPayments", "bit");
            // Only Scan and Pay rows, stored with Type '0', allow split payments; rows of other
            // types keep null.
            db.ExecuteNonQuery("update SmartMenuOrderSettings set AllowSplitPayments = 1 where [Type] = '0'");
        }

        private void AddPrintTemplateScanAndPayQR(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ShowScanAndPayQR", "bit", false);
            db.AddNotNullColumn("PrintTemplate", "DigitalMenuGlobalId", "nvarchar(100)", string.Empty);
        }

        private void RoundTakeOutSettingsServicesHours(IDBContext db)
        {
            // Rounds each time to the nearest quarter hour, counted in whole minutes from
            // 1900-01-01. The date part adds whole days, and 1440 is a multiple of 15, so only the
            // time of day matters. For example, 10:07 gives (607+7)/15 = 40, times 15 is 600
            // minutes, which is 10:00. 10:08 gives 615/15 = 41, which is 615 minutes, or 10:15.
            db.ExecuteNonQuery(@"
update TakeOutSettingsService 
set Start = dateadd(n,((DATEDIFF(n, cast(0 as DateTime), Start) + 7)/ 15) * 15, cast(0 as DateTime)),
	[end] = dateadd(n,((DATEDIFF(n, cast(0 as DateTime), [end]) + 7)/ 15) * 15, cast(0 as DateTime))");
        }

        private void AddCustomerNotNullColumns(IDBContext db)
        {
            // Each column's nulls become empty strings before the alter, because changing a column
            // to not null fails while nulls remain. Any value longer than 100 characters would
            // also make the alter fail.
            new[] { "BusinessName", "Cif", "Telephone", "Email", "ContactPerson", "CardNumber" }.Each(column =>
            {
                db.ExecuteNonQuery("update Customer set [{0}] = coalesce([{0}], '')".F(column));
                db.AlterColumnType("Customer", column, "nvarchar(100) not null");
            });
        }
    }
}
