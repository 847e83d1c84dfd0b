/*
 * Declares storage for system close outs: find by id, add, get the current one for a Workplace,
 * get the last one, and list those between two dates for given POS group ids.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISystemCloseOutRepository
    {
        SystemCloseOut FindById(Int32 id);
        void Add(SystemCloseOut systemCloseOut);
        SystemCloseOut GetCurrentBy(Workplace workplace);

        /// <summary>
        /// Filters by POS group ids, not by the workplace ids used in the POS close out query.
        /// </summary>
        IEnumerable<SystemCloseOut> GetBetween(DateTime from, DateTime to, Int32[] posGroupIds);
        SystemCloseOut GetLast();
    }
}   
