/*
 * Workplace repository for a setup with at most one workplace. Every lookup is built on FindAll,
 * which asserts that no more than one row exists, and filters in memory. Delete is always refused,
 * while Save and FindById go to an NHLogicalDeletionRepository.
 */
using System.Collections.Generic;
using System.Linq;

using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;

using NH = NHibernate;

using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHWorkplaceRepository : IWorkplaceRepository
    {
        readonly NHLogicalDeletionRepository<Workplace> innerRepository =
            new NHLogicalDeletionRepository<Workplace>();

        public void Save(Workplace entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(Workplace entity)
        {
            // Always throws a localized DomainException, so the single workplace can't be removed
            // through this repository.
            throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_UNIQUE_WORKPLACE));
        }

        public Workplace FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<Workplace> FindAll()
        {
            IList<Workplace> workplaces = innerRepository.FindAll();
            // Fails the contract check when two or more workplaces exist, which also stops Get and
            // the other lookups.
            Check.Assert(workplaces.Count <= 1, "Sólo puede existir como mucho un Workplace");
            return workplaces;
        }

        public Workplace Get()
        {
            return (this.FindAll().SingleOrDefault());
        }

        public Workplace FindByGlobalId(string globalId)
        {
            // Filters in memory over the zero or one workplace that FindAll returned.
            return (this.FindAll().SingleOrDefault(x => x.GlobalId == globalId));
        }
        public Workplace FindByConnectionToken(string connectionToken)
        {
            var workplace = this.Get();
            // Returns null both when no workplace exists and when the token differs.
            if (workplace == null || workplace.ConnectionToken != connectionToken)
                return null;

            return workplace;
        }
    }
}
