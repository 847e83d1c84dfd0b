/*
 * Reports itself as already applied and has an empty Up, so it makes no schema or data change when
 * migrations run.
 */
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_32_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db) => true;

        protected override void Up(IDBContext db)
        {
        }
    }
}
