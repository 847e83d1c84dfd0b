/*
 * Persists and reads TimeFrameGroup entities straight through the current unit of work's
 * NHibernate session, with no inner repository in between, and each method is a single session
 * call.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using NHibernate;
using NHibernate.Criterion;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories {
    public class NHTimeFrameGroupRepository : ITimeFrameGroupRepository {

		#region IRepository<TimeFrameGroup> Members

        public void Save(TimeFrameGroup entity) {
            UnitOfWork.CurrentSession.Save(entity);
        }

        public void Delete(TimeFrameGroup entity) {
            UnitOfWork.CurrentSession.Delete(entity);
        }

        public TimeFrameGroup FindById(int id) {
            // Session.Get returns null, not an exception, when no row has this id.
            return UnitOfWork.CurrentSession.Get<TimeFrameGroup>(id);
        }

        public IList<TimeFrameGroup> FindAll() {
            // Ordering by Id keeps the list order the same from one call to the next.
            return UnitOfWork.CurrentSession.Query<TimeFrameGroup>()
                .OrderBy(x => x.Id)
                .ToList();
        }
		#endregion


    }
}
