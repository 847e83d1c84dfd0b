/*
 * Changes WorkplaceEmailSettings.Footer to the Text type.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Infrastructure.Licensing.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_489_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Always returns false, so this check never marks the migration as applied.
            return false;
        }

        protected override void Up(IDBContext db)
        {
            ChangeEmailFooterType(db);
        }

        private void ChangeEmailFooterType(IDBContext db)
        {
            db.AlterColumnType("WorkplaceEmailSettings", "Footer", "Text");
        }
    }
}
