/*
 * Stores cash transactions through the current NHibernate session and reads them back by id, all
 * at once, or by a business-day range. Save, Delete and FindById call the session themselves,
 * while FindAll goes through a generic inner repository. The range query can also be limited to a
 * set of workplaces by joining each transaction through its Pos and that Pos's Group.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCashTransactionRepository : ICashTransactionRepository
    {
        private readonly NHRepository<CashTransaction> innerRepository = new NHRepository<CashTransaction>();

        #region IRepository Members

        public void Save(CashTransaction entity)
        {
            // SaveOrUpdate lets the same call insert a new transaction or update one that is
            // already persisted.
            UnitOfWork.CurrentSession.SaveOrUpdate(entity);
        }

        public void Delete(CashTransaction entity)
        {
            UnitOfWork.CurrentSession.Delete(entity);
        }

        public CashTransaction FindById(int id)
        {
            return UnitOfWork.CurrentSession.Get<CashTransaction>(id);
        }

        public IList<CashTransaction> FindAll()
        {
            return innerRepository.FindAll();
        }

        public IEnumerable<CashTransaction> FindBetweenBusinessDay(DateTime fromBusinessDay,
                                                                                 DateTime toBusinessDay,
                                                                                 int[] workplaceIds = null)
        {
            // Both ends of the range are inclusive, so passing the same day twice returns that
            // single business day. DistinctRootEntity returns each transaction once even if joins
            // yield several rows for it.
            var c = DetachedCriteria.For<CashTransaction>()
                                   .Add(Restrictions.Ge("BusinessDay", fromBusinessDay))
                                   .Add(Restrictions.Le("BusinessDay", toBusinessDay))
                                   .SetResultTransformer(Transformers.DistinctRootEntity);

            // A null workplaceIds applies no workplace filter at all. A non-null array adds inner
            // joins through Pos, Group and Workplace, so any transaction without that chain is
            // left out.
            if(workplaceIds != null)
            {
                c.CreateCriteria("Pos")
                 .CreateCriteria("Group")
                 .CreateCriteria("Workplace")
                 .Add(Restrictions.In("Id", workplaceIds));
            }
            return c.GetExecutableCriteria(UnitOfWork.CurrentSession).List<CashTransaction>();
        }

        #endregion
    }
}
