/*
 * A product data sheet repository. Save, delete and plain lookups go to a logical-deletion
 * repository, while the per-product lookups run their own QueryOver on the current session and
 * leave out rows that have a deletion date.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories
{
    /// <summary>
    /// Product data sheets, one live sheet per product; removed ones keep a deletion date.
    /// </summary>
    public class NHProductDataSheetRepository : IProductDataSheetRepository
    {
        private readonly NHLogicalDeletionRepository<ProductDataSheet> innerRepository = new NHLogicalDeletionRepository<ProductDataSheet>();

        public void Save(ProductDataSheet entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(ProductDataSheet entity)
        {
            innerRepository.Delete(entity);
        }

        public ProductDataSheet FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<ProductDataSheet> FindAll()
        {
            return innerRepository.FindAll();
        }

        public ProductDataSheet FindByProduct(int id)
        {
            // SingleOrDefault throws if a product has more than one sheet without a deletion date.
            return FindByProducts(id.AsArray()).SingleOrDefault();
        }

        /// <summary>Ids are queried in chunks of 500 to keep each IN list bounded.</summary>
        public ProductDataSheet[] FindByProducts(int[] ids)
        {
            // For example, 1200 ids run three queries of 500, 500 and 200. Results come in chunk
            // order, not id order, and products without a live sheet are simply absent.
            return ids
                .Partition(500)
                .SelectMany(part => UnitOfWork.CurrentSession.QueryOver<ProductDataSheet>()
                                              .WhereRestrictionOn(x => x.Product.Id).IsIn(part.ToArray())
                                              .And(Restrictions.IsNull(Projections.Property<ProductDataSheet>(x => x.DeletionDate)))
                                              .List())
                .ToArray();
        }
    }
}
