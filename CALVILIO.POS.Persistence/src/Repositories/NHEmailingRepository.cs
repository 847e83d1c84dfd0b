/*
 * Stores and loads Emailing entities through the NHibernate session exposed by
 * UnitOfWork.CurrentSession, so every method joins whatever session and transaction the caller's
 * unit of work has open. Lookups go by id, state or email account, and the list queries run at
 * once into lists.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Common.Mailing;
using CALVILIO.POS.Domain.Repositories;
using NHibernate.Criterion;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHEmailingRepository : IEmailingRepository
	{
        public void Save(Emailing entity)
        {
            // SaveOrUpdate lets the same call insert a new mailing or update a loaded one.
            UnitOfWork.CurrentSession.SaveOrUpdate(entity);
        }

        public void Delete(Emailing entity)
        {
            // NHibernate only schedules the row removal here; the SQL runs when the session is
            // flushed.
            UnitOfWork.CurrentSession.Delete(entity);
        }

        public Emailing FindById(int id)
        {
            // Get returns null when no mailing has this id, so callers must handle a missing
            // result.
            return UnitOfWork.CurrentSession.Get<Emailing>(id);
        }

        public IList<Emailing> FindAll()
        {
            return UnitOfWork.CurrentSession.Query<Emailing>()
                                            .ToList();
        }

        /// <summary>
        /// Mailings still in progress, either sending or being cancelled, for the process that
        /// drives them.
        /// </summary>
        public IEnumerable<Emailing> FindSendingOrCancelling()
        {
            // ToList runs the query now, so the result stays usable after the session closes.
            return UnitOfWork.CurrentSession.Query<Emailing>()
                                            .Where(x=> x.State == EmailingState.Sending || x.State == EmailingState.Cancelling)
                                            .ToList();
        }

        public IEnumerable<Emailing> FindByEmailAccount(EmailAccount account)
        {
            // The property is named by string, so renaming EmailAccount on Emailing fails only at
            // runtime.
            return UnitOfWork.CurrentSession.QueryOver<Emailing>()
                                            .And(Restrictions.Eq("EmailAccount", account))
                                            .List();

        }
	}
}
