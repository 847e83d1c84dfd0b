/*
 * Schema migration that adds an AllowCashTransactions flag to Pos and a ShowTicketId flag to
 * PrintTemplate, and drops the License table when one exists.
 */
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_14_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Pos", "AllowCashtransactions");
        }

        protected override void Up(IDBContext db)
        {
            AddAllowCashTransactionsToPos(db);
            RemoveLicenseInformationFromDB(db);
            AddOptionToShowOrHideTicketIdInTemplates(db);
        }

        private void AddAllowCashTransactionsToPos(IDBContext db)
        {
            // Existing POS rows receive the value true.
            db.AddNotNullColumn("Pos", "AllowCashTransactions", "SMALLINT", true);
        }

        private void RemoveLicenseInformationFromDB(IDBContext db)
        {
            // The existence check lets the migration run on databases that never had this table.
            if (db.ExistsTable("License"))
            {
                db.DeleteTable("License");
            }
        }

        private void AddOptionToShowOrHideTicketIdInTemplates(IDBContext db)
        {
            // Existing templates receive the value true.
            db.AddNotNullColumn("PrintTemplate", "ShowTicketId", "SMALLINT", true);
        }
    }
}
