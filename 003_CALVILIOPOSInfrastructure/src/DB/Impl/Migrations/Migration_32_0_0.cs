using CALVILIO.POS.Bus.Events.KitchenDisplay;
using CALVILIO.POS.Commands;
using CALVILIO.POS.Commands.HubComms;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl.Helpers;
using CALVILIO.POS.Infrastructure.DB.Impl.Queries;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.FilterExtensions;
using CALVILIO.POS.Infrastructure.Registry;
using CALVILIO.POS.Printing;
using CALVILIO.POS.Queries;
using CALVILIO.POS.Queries.KitchenDisplay;
using CALVILIO.POS.Queries.Memory;
using CALVILIO.POS.Queries.Registry;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    /// <summary>
    /// Reports itself as always applied, so Up never runs and this version adds no schema changes.
    /// </summary>
    public class Migration_32_0_0 : Migration
    {
        /// <summary>
        /// Returning true means the empty Up below is never called.
        /// </summary>
        protected override bool HasBeenApplied(IDBContext db) => true;

        protected override void Up(IDBContext db)
        {
        }
    }
}
