/*
 * Saves, loads, lists and deletes EPL labels straight through the unit of work's current
 * NHibernate session, with no deletion flag or filtering.
 */
using System.Collections.Generic;
using CALVILIO.POS.Account;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Printing.Labels;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHEplLabelRepository : IEplLabelRepository
    {
        public void Save(EplLabel entity)
        {
            UnitOfWork.CurrentSession.Save(entity);
        }

        public EplLabel FindById(int id)
        {
            // Get returns null when no label has this id.
            return UnitOfWork.CurrentSession.Get<EplLabel>(id);
        }

        public IList<EplLabel> FindAll()
        {
            // The criteria has no restriction, so every stored label is returned.
            return UnitOfWork.CurrentSession.CreateCriteria(typeof(EplLabel)).List<EplLabel>();
        }

        public void Delete(EplLabel entity)
        {
            UnitOfWork.CurrentSession.Delete(entity);
        }
    }
}
