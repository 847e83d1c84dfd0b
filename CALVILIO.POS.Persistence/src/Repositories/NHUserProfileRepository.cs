/*
 * Forwards every UserProfile save, delete and lookup to an
 * NHLogicalDeletionRepository<UserProfile>, so how profiles are deleted and whether deleted ones
 * are returned follow that helper's logical-deletion rules, not anything decided here.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using NHibernate;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories {
    public class NHUserProfileRepository : IUserProfileRepository {
        /// <summary>
        /// This helper is the class's only state and is created per instance rather than injected.
        /// </summary>
        private readonly NHLogicalDeletionRepository<UserProfile> innerRepository =
            new NHLogicalDeletionRepository<UserProfile>();

        #region IRepository<UserProfile> Members

        public void Save(UserProfile entity) {
            innerRepository.Save(entity);
        }

        public void Delete(UserProfile entity) {
            innerRepository.Delete(entity);
        }

        public UserProfile FindById(int id) {
            return innerRepository.FindById(id);
        }

        public IList<UserProfile> FindAll() {
            return innerRepository.FindAll();
        }

        #endregion
    }
}
