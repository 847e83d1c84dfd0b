/*
 * Returns occupancy stats for each live sale center linked to the requested workplaces, optionally
 * narrowed to one sale center. A raw SQL query first collects the distinct eligible sale center
 * ids. Stored OccupancyStats rows for those ids are then loaded. The two lists are joined so that
 * every id yields one entry.
 */
using System.Linq;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class HubOccupancyQuery : IOccupancyQuery
    {
        public System.Collections.Generic.IEnumerable<OccupancyStats> Execute(int[] workplaceIds = null, int? saleCenterId = null)
        {
            // A null filter becomes the sentinel -1, which makes the SQL clause "-1 in
            // (:workplaceIds)" true, so centers pass regardless of workplace.
            if (workplaceIds == null)
                workplaceIds = new[] { -1 };

            var validSaleCenterIds = UnitOfWork.CurrentSession
                .CreateSQLQuery(
                    @"
select distinct sc.Id
from
	SaleCenter sc
	left join SaleCenterPosGroups scpg
		on scpg.SaleCenterId = sc.Id
	left join PosGroup pg
		on scpg.PosGroupId = pg.Id or sc.ValidForAllPosGroups = 1
where
	sc.DeletionDate is null and
	(pg.WorkplaceId in (:workplaceIds) or -1 in (:workplaceIds)) and
	(sc.Id = :saleCenterId or :saleCenterId is null)
")
                .SetParameterList("workplaceIds", workplaceIds)
                .SetParameter("saleCenterId", saleCenterId)
                .List<int>()
                .ToArray();

            var result = UnitOfWork.CurrentSession.QueryOver<OccupancyStats>()
                .WhereRestrictionOn(x => x.SaleCenterId)
                .IsIn(validSaleCenterIds)
                .List();

            // Ids without stored stats get a new OccupancyStats carrying only SaleCenterId. For
            // example, ids {3, 7} with stats stored only for 3 yield the loaded row for 3 and a
            // new row for 7.
            return validSaleCenterIds
                .LeftOuterJoin(result,
                    scId => scId,
                    x => x.SaleCenterId,
                    (scId, st) =>
                    {
                        var r = st;
                        if (r == null)
                        {
                            r = new OccupancyStats();
                            r.SaleCenterId = scId;
                        }
                        return r;
                    })
                .ToArray();
        }
    }
}
