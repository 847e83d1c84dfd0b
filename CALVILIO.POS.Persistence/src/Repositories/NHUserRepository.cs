/*
 * Manages users through an NHLogicalDeletionRepository<User> and adds lookups by name and by card
 * number that skip rows with a DeletionDate. CanDelete combines two SQL counts: another live admin
 * must remain, and no live internal supplier may point at the user.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Persistence.Repositories {
    public class NHUserRepository : IUserRepository {
        private readonly NHLogicalDeletionRepository<User> innerRepository = new NHLogicalDeletionRepository<User>();

        #region IRepository<User> Members

        public void Save(User entity) {
            innerRepository.Save(entity);
        }

        public void Delete(User entity) {
            innerRepository.Delete(entity);
        }

        public User FindById(int id) {
            return innerRepository.FindById(id);
        }

        public IList<User> FindAll() {
            return innerRepository.FindAll();
        }

        public User FindByName(string name) {
            // Several live users may match the name; only the first one returned is used, and no
            // match gives null.
            var criteria =
                DetachedCriteria.For<User>().Add(
                    Restrictions.And(Restrictions.Eq("Name", name), Restrictions.IsNull("DeletionDate")));
            var users = innerRepository.FindByCriteria(criteria);
            return users.Count <= 0 ? null : users[0];
        }

        public User FindByCardNumber(string cardNumber) {
            // A null or empty card number is rejected before any query runs.
            Check.Require(!string.IsNullOrEmpty(cardNumber), "El número de tarjeta no puede ser vacío");
            // A card matches when it equals either of the user's two card fields.
            var criteria =
                DetachedCriteria.For<User>().Add(
                    Restrictions.And(
                        Restrictions.Or(Restrictions.Eq("CardNumber", cardNumber),
                        Restrictions.Eq("CardNumber2", cardNumber)), Restrictions.IsNull("DeletionDate")));

            var users = innerRepository.FindByCriteria(criteria);
            return users.Count <= 0 ? null : users[0];
        }

        public bool CanDelete(int userId) {
            // Both checks must pass, and && skips the supplier query when no other admin would
            // remain.
            return ThereWouldBeAnyAdminAlive(userId) && !IsUsedInInternalSupplier(userId);
        }

        private bool IsUsedInInternalSupplier(int userId) {
            var count =
                UnitOfWork.CurrentSession.CreateSQLQuery(
                    "SELECT COUNT(Id) FROM [InternalSupplier] WHERE [UserId] = :userId AND [DeletionDate] IS NULL ")
                    .SetParameter("userId", userId).UniqueResult<int>();

            return count > 0;
        }

        private bool ThereWouldBeAnyAdminAlive(int userId) {
            // Counts live admins other than userId. With admins A and B, deleting A counts B and
            // returns true, and with A alone the count is 0 and the result false, which also
            // blocks deleting any non-admin user while no live admin exists.
            var count =
                UnitOfWork.CurrentSession.CreateSQLQuery(
                    "SELECT COUNT(u.Id) FROM [User] u INNER JOIN [UserProfile] p ON p.Id = u.ProfileId WHERE u.Id <> :userId AND p.Type = 'Admin' AND u.DeletionDate IS NULL ")
                    .SetParameter("userId", userId).UniqueResult<int>();

            return count > 0;
        }

        #endregion
    }
}
