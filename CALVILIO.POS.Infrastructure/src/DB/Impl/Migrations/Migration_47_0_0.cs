/*
 * Adds a non-null CustomerFullName column to ZapperPayment, with existing rows set to an empty
 * string. Finding that column marks the migration as applied.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Licensing.Impl;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_47_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("ZapperPayment", "CustomerFullName");
        }

        protected override void Up(IDBContext db)
        {
            AddCustomerFullNameToZapperPayment(db);
        }

        private void AddCustomerFullNameToZapperPayment(IDBContext db)
        {
            // nvarchar(120) caps the stored full name at 120 characters.
            db.AddNotNullColumn("ZapperPayment", "CustomerFullName", "NVARCHAR(120)", "");
        }
    }
}
