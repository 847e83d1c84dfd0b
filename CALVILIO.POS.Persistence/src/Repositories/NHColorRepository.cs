/*
 * Manages colors through a generic inner repository, with a Delete that first removes rows in
 * other tables that refer to the color. Those rows are removed by raw SQL statements on the
 * current session, bound to the color's Id. The entity itself is then deleted. Lookups by several
 * ids use a criteria query on the session.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHColorRepository : IColorRepository
    {
        private readonly NHRepository<Color> innerRepository = new NHRepository<Color>();

        #region IRepository Members

        public void Save(Color entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(Color entity)
        {
            // The three statements run in array order. All run before the entity delete, so none
            // of these tables still names the color's id when the Color row is removed.
            var sqlQueries = new[]
                                 {
                                     @"delete from StorageOptions where ColorId = :colorId",
                                     @"delete from ProductBarcode where ColorId = :colorId",
                                     @"delete from ProductColor where ColorId = :colorId"
                                 };

            sqlQueries.Each(query =>
                            UnitOfWork.CurrentSession
                                    .CreateSQLQuery(query)
                                    .SetInt32("colorId", entity.Id)
                                    .ExecuteUpdate());

            innerRepository.Delete(entity);
        }

        public Color FindById(int id)
        {
            return innerRepository.Get(id);
        }

        public IList<Color> FindAll()
        {
            return innerRepository.FindAll();
        }

        public Color[] FindByIds(params int[] ids)
        {
            // Unlike the logically deleted repositories, this query has no DeletionDate filter.
            // Ids with no color are left out of the returned array.
            return UnitOfWork.CurrentSession.CreateCriteria<Color>()
                          .Add(Restrictions.In("Id", ids))
                          .List<Color>()
                          .ToArray();
        }

        #endregion

    }
}
