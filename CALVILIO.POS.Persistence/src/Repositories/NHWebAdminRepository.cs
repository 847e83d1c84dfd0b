/*
 * Loads the WebAdmin record with identifier 1 through the current session, the only record this
 * repository reads.
 */
namespace CALVILIO.POS.Persistence.Repositories {
    using Domain;
    using Domain.Repositories;
    using Domain.Restaurant;
    using NHibernate.Criterion;
    using Stack.Persistence;

    public class NHWebAdminRepository : IWebAdminRepository {
        public WebAdmin Get() {
            return UnitOfWork.CurrentSession.Get<WebAdmin>(1);
        }
    }
}
