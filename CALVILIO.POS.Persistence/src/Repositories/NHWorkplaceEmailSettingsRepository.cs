/*
 * Reads and stores the email settings of a workplace through the current NHibernate session, with
 * at most one settings row expected per workplace.
 */
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHWorkplaceEmailSettingsRepository : IWorkplaceEmailSettingsRepository
    {
        /// <summary>
        /// Returns null when no row exists. SingleOrDefault throws if more than one row matches.
        /// </summary>
        public WorkplaceEmailSettings FindByWorkplace(Workplace workplace)
        {
            return UnitOfWork.CurrentSession.QueryOver<WorkplaceEmailSettings>()
                .Where(x => x.Workplace == workplace)
                .SingleOrDefault();
        }

        /// <summary>
        /// SaveOrUpdate means Add also accepts an instance that is already persistent.
        /// </summary>
        public void Add(WorkplaceEmailSettings workplaceEmailSettings)
        {
            UnitOfWork.CurrentSession.SaveOrUpdate(workplaceEmailSettings);
        }
    }
}
