/*
 * Reads and writes category data sheets, passing the basic operations to a repository that handles
 * logical deletion. The lookups by category query the current session directly and skip sheets
 * that have a DeletionDate. A single-category lookup wraps its id into an array and reuses the
 * many-category query, so both follow the same rules.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCategoryDataSheetRepository : ICategoryDataSheetRepository
    {
        private readonly NHLogicalDeletionRepository<CategoryDataSheet> innerRepository = new NHLogicalDeletionRepository<CategoryDataSheet>();

        #region IRepository Members

        public void Save(CategoryDataSheet entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(CategoryDataSheet entity)
        {
            innerRepository.Delete(entity);
        }

        public CategoryDataSheet FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<CategoryDataSheet> FindAll()
        {
            return innerRepository.FindAll();
        }

        public CategoryDataSheet FindByCategory(int id)
        {
            // SingleOrDefault returns null when the category has no live sheet and throws when it
            // has more than one.
            return FindByCategories(id.AsArray())
                .SingleOrDefault();
        }

        public CategoryDataSheet[] FindByCategories(int[] categoryIds)
        {
            // Partition(500) splits the ids into groups, and each group gets its own IN query.
            // SelectMany then joins the results into one array. Only sheets with a null
            // DeletionDate are returned, and DistinctRootEntity stops duplicates within a group.
            return categoryIds
                .Partition(500)
                .SelectMany(ids =>
                {
                    return UnitOfWork.CurrentSession.QueryOver<CategoryDataSheet>()
                                     .WhereRestrictionOn(x => x.Category.Id).IsIn(ids)
                                     .And(Restrictions.IsNull(Projections.Property<CategoryDataSheet>(x => x.DeletionDate)))
                                     .TransformUsing(Transformers.DistinctRootEntity)
                                     .List();
                })
                .ToArray();
        }

        #endregion
    }
}
