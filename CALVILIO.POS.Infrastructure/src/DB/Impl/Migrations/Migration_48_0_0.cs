/*
 * Adds a nullable IncludeTableCompanionsSummary flag to Pos, so existing rows hold null. Finding
 * that column marks the migration as applied.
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
    public class Migration_48_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Pos", "IncludeTableCompanionsSummary");
        }

        protected override void Up(IDBContext db)
        {
            db.AddNullColumn("Pos", "IncludeTableCompanionsSummary", "bit");
        }
    }
}
