/*
 * Loads the single PreparationCounter row, kept under id 1, with an upgrade lock so competing
 * transactions queue on it.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHPreparationCounterRepository : IPreparationCounterRepository
    {
        public PreparationCounter Get()
        {
            return UnitOfWork.CurrentSession.Get<PreparationCounter>(1, LockMode.Upgrade);
        }
    }
}
