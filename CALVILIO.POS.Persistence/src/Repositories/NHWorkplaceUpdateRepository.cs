/*
 * Reads and stores the update record of a workplace through the current NHibernate session,
 * expecting at most one record per workplace.
 */
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHWorkplaceUpdateRepository : IWorkplaceUpdateRepository
    {
        /// <summary>
        /// Returns null when the workplace has no record. SingleOrDefault throws if it has more
        /// than one.
        /// </summary>
        public WorkplaceUpdate FindByWorkplace(Workplace workplace)
        {
            var workplaceUpdate = UnitOfWork.CurrentSession.QueryOver<WorkplaceUpdate>()
                .Where(x => x.Workplace == workplace)
                .SingleOrDefault();
            return workplaceUpdate;
        }

        /// <summary>
        /// Save inserts a new record, unlike the SaveOrUpdate used for email settings.
        /// </summary>
        public void Add(WorkplaceUpdate workplaceUpdate)
        {
            UnitOfWork.CurrentSession.Save(workplaceUpdate);
        }
    }
}
