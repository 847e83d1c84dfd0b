using System.Collections.Generic;
using NHibernate.Criterion;

namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// Stores and reads entities of one type through the session of the current unit of work.
    /// </summary>
    public class NHRepository<T> where T : class
    {
        public void Save(T entity)
        {
            UnitOfWork.CurrentSession.SaveOrUpdate(entity);
        }

        public void Delete(T entity)
        {
            UnitOfWork.CurrentSession.Delete(entity);
        }

        /// <summary>
        /// Null when no entity has that id.
        /// </summary>
        public T Get(int id)
        {
            return UnitOfWork.CurrentSession.Get<T>(id);
        }

        /// <summary>
        /// Null when no entity has that id.
        /// </summary>
        public T FindById(int id)
        {
            return Get(id);
        }

        public IList<T> FindAll()
        {
            return UnitOfWork.CurrentSession.CreateCriteria<T>().List<T>();
        }

        public IList<T> FindByCriteria(DetachedCriteria criteria)
        {
            return criteria.GetExecutableCriteria(UnitOfWork.CurrentSession).List<T>();
        }
    }
}
