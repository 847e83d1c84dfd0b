/*
 * Stores sizes through an inner NHRepository and adds lookup by several ids and a delete that
 * first clears dependent rows.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHSizeRepository : ISizeRepository {
    private readonly NHRepository<Size> innerRepository = new();

    public void Save(Size entity) => innerRepository.Save(entity);

    public void Delete(Size entity) {
	    // Removes rows in StorageOptions, ProductBarcode and ProductSize that reference the size,
	    // by direct SQL and in that order, before deleting the size itself, so the size row goes
	    // last.
	    new[] {"delete from StorageOptions where SizeId = :sizeId", "delete from ProductBarcode where SizeId = :sizeId", "delete from ProductSize where SizeId = :sizeId"}
            .Each(query => {
                UnitOfWork.CurrentSession.CreateSQLQuery(query)
                          .SetParameter("sizeId", entity.Id)
                          .ExecuteUpdate();
			});

        innerRepository.Delete(entity);
    }

    public Size FindById(int id) => innerRepository.Get(id);

    public IList<Size> FindAll() => innerRepository.FindAll();
    
    /// <summary>
    /// Returns every size whose Id is in the list; ids with no matching size are simply absent from
    /// the result.
    /// </summary>
    public Size[] FindByIds(params int[] ids) {
        return UnitOfWork.CurrentSession.CreateCriteria<Size>()
                         .Add(Restrictions.In("Id", ids))
                         .List<Size>()
                         .ToArray();
    }
}
