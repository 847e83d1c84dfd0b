/*
 * Changes AskForTableCompanions to int on SaleCenter and Ticket.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Licensing.Impl;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_482_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Reports the migration as never applied, so this check itself never skips Up.
            return false;
        }

        protected override void Up(IDBContext db)
        {
            ChangeAskForTableCompanionsType(db);
        }

        private void ChangeAskForTableCompanionsType(IDBContext db)
        {
            db.AlterColumnType("SaleCenter", "AskForTableCompanions", "int");
            db.AlterColumnType("Ticket", "AskForTableCompanions", "int");
        }
    }
}
