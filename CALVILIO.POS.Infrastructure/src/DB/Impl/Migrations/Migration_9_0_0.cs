/*
 * Adds LanguageCode to print templates, kitchen print templates and users. Existing templates get
 * Language.DEFAULT.Code, while the user column stays nullable.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_9_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("PrintTemplate", "LanguageCode");
        }

        protected override void Up(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "LanguageCode", "nvarchar(10)", Language.DEFAULT.Code);
            db.AddNotNullColumn("KitchenPrintTemplate", "LanguageCode", "nvarchar(10)", Language.DEFAULT.Code);
            db.AddNullColumn("User", "LanguageCode", "nvarchar(10)");
        }
    }
}
