/*
 * Generic base contract for entity storage, with save, delete, lookup by Int32 id and a full list.
 * Many repository interfaces here extend it.
 */
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IRepository<TEntity>
    {
        void Save(TEntity entity);
        void Delete(TEntity entity);
        TEntity FindById(Int32 id);
        IList<TEntity> FindAll();
    }
}
