/*
 * Queries categories visible for a POS and sale centre, the parent categories, the children or
 * only the visible children of a category, and several categories by id.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
	public interface ICategoryRepository : IRepository<Category>
	{
		IList<Category> FindVisibleInPos(int posId, int saleCenterId);
		IList<Category> FindParents();
		IList<Category> FindChildren(int categoryId);
        IList<Category> FindVisibleChildren(int categoryId);
        IList<Category> FindByIds(int[] categoryIds);
    }
}
