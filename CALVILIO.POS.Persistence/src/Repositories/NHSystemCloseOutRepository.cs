/*
 * Reads and stores SystemCloseOut records through the current unit-of-work session. A close-out
 * with no CloseDate is treated as the open one for its workplace. Closed close-outs are listed by
 * business-day range for the workplaces of the chosen POS groups. The latest close-out is the one
 * with the highest Number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHSystemCloseOutRepository : ISystemCloseOutRepository
    {
        public void Add(SystemCloseOut systemCloseOut)
        {
            UnitOfWork.CurrentSession.Save(systemCloseOut);
        }

        public SystemCloseOut GetCurrentBy(Workplace workplace)
        {
            // SingleOrDefault throws when a workplace has more than one close-out without
            // CloseDate, so at most one may be open per workplace.
            return DetachedCriteria.For<SystemCloseOut>()
                .Add(Restrictions.IsNull("CloseDate"))
                .Add(Restrictions.Eq("Workplace", workplace))
                .SetResultTransformer(new DistinctRootEntityResultTransformer())
                .GetExecutableCriteria(UnitOfWork.CurrentSession)
                .List<SystemCloseOut>()
                .SingleOrDefault();
        }

        public SystemCloseOut FindById(int id)
        {
            return UnitOfWork.CurrentSession.Get<SystemCloseOut>(id);
        }

        public IEnumerable<SystemCloseOut> GetBetween(DateTime from, DateTime to, int[] posGroupIds)
        {
            // An empty group list returns at once, so the IN restriction below never gets an empty
            // value list.
            if (!posGroupIds.Any())
                return Enumerable.Empty<SystemCloseOut>();

            // Group ids are turned into their distinct workplaces, because close-outs are filtered
            // by workplace rather than by group.
            var workplaces = UnitOfWork.CurrentSession.QueryOver<PosGroup>()
                .Where(Restrictions.In("Id", posGroupIds))
                .List().Select(x => x.Workplace)
                .Distinct()
                .ToArray();

            // Both bounds are cut to their date part and Between is inclusive, so from 3 May 18:00
            // to 5 May 09:00 covers business days 3, 4 and 5 May; close-outs that are still open
            // are left out.
            return DetachedCriteria.For<SystemCloseOut>()
                .Add(Restrictions.Between("BusinessDay", from.Date, to.Date))
                .Add(Restrictions.IsNotNull("CloseDate"))
                .Add(Restrictions.In("Workplace", workplaces))
                .AddOrder(Order.Asc("Number"))
                .AddOrder(Order.Asc("Workplace"))
                .GetExecutableCriteria(UnitOfWork.CurrentSession)
                .List<SystemCloseOut>();
        }

        public SystemCloseOut GetLast()
        {
            // Returns the row with the largest Number, or null when there is none.
            return UnitOfWork.CurrentSession.QueryOver<SystemCloseOut>()
                .OrderBy(x => x.Number).Desc
                .Take(1)
                .SingleOrDefault();
        }
    }
}
