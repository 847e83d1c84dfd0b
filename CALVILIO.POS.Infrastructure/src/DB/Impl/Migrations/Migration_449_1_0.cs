/*
 * Never reports itself as applied, so it runs on every migration pass. It renames the
 * StockChangeDraft column Tyqpe to Type only while the old name exists, so later runs change
 * nothing.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_449_1_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            if (db.ExistsColumn("StockChangeDraft", "Tyqpe"))
            {
                db.RenameColumn("StockChangeDraft", "Tyqpe", "Type");
            }
        }
    }
}
