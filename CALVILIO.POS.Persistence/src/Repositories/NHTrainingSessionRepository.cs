/*
 * Stores and loads training sessions, finds the ones closed within a day range for given POS
 * groups, and bulk-deletes sessions together with their training documents and payments. Add and
 * FindById go through an NHRepository<TrainingSession>, while the range query and the deletes use
 * the current session directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories {
    public class NHTrainingSessionRepository : ITrainingSessionRepository {
        private readonly NHRepository<TrainingSession> innerRepository = new NHRepository<TrainingSession>();

        #region ITrainingSessionRepository Members

        public void Add(TrainingSession session) {
            innerRepository.Save(session);
        }

        public TrainingSession FindById(int id) {
            return innerRepository.Get(id);
        }

        //Inclusive
        public IEnumerable<TrainingSession> GetBetweenCloseDates(DateTime fromDate, DateTime toDate, int[] posGroupIds) {
            // An empty group list returns no sessions without querying, so no empty IN list is
            // built.
            if(!posGroupIds.Any())
                return Enumerable.Empty<TrainingSession>();

            // A toDate at any hour of day D becomes D 23:59:59, so that whole day is included, and
            // fromDate is cut to midnight.
            var toDatePlusOne = toDate.Date.AddDays(1).AddSeconds(-1);
            return UnitOfWork.CurrentSession.CreateCriteria<TrainingSession>()
                .Add(Restrictions.Between("CloseDate", fromDate.Date, toDatePlusOne))
                .CreateCriteria("Pos", "pos")
                .CreateCriteria("Group", "group")
                .Add(Restrictions.In("Id", posGroupIds))
                .SetResultTransformer(Transformers.DistinctRootEntity)
                .List<TrainingSession>();
        }

        public void DeleteAll(IEnumerable<int> ids) {
            if(!ids.Any())
                return;

            // Child rows go before the sessions they reference, and these plain SQL deletes bypass
            // the session, so TrainingSession objects already loaded stay in it.
            UnitOfWork.CurrentSession
                .CreateSQLQuery("delete from TrainingDocument where TrainingSessionId in (:ids)")
                .SetParameterList("ids", ids)
                .ExecuteUpdate();

            UnitOfWork.CurrentSession
                .CreateSQLQuery("delete from TrainingPayment where TrainingSessionId in (:ids)")
                .SetParameterList("ids", ids)
                .ExecuteUpdate();

            UnitOfWork.CurrentSession
                .CreateSQLQuery("delete from TrainingSession where Id in (:ids)")
                .SetParameterList("ids", ids)
                .ExecuteUpdate();
        }

        #endregion
    }
}
