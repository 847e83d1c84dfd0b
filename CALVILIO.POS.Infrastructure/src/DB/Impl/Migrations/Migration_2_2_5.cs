/*
 * Adds nullable SerialNumber and ResourcesChecksum columns to Pos, and a non-null
 * IncludeCompanyDataInInvoices bit set to true on CustomTemplate. HasBeenApplied treats the
 * migration as done once Pos.SerialNumber exists, which is added by the first step of Up.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_2_2_5 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Pos", "SerialNumber");
        }

        protected override void Up(IDBContext db)
        {
            AddOrdermanColumnsToPosTable(db);
            AddTemplateParametersToCustomTemplateTable(db);
        }

        private static void AddTemplateParametersToCustomTemplateTable(IDBContext db)
        {
            db.AddNotNullColumn("CustomTemplate", "IncludeCompanyDataInInvoices", "bit", true);
        }

        private static void AddOrdermanColumnsToPosTable(IDBContext db)
        {
            db.AddNullColumn("Pos", "SerialNumber", "nvarchar(120)");
            db.AddNullColumn("Pos", "ResourcesChecksum", "int");
        }
    }
}
