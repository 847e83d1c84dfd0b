/*
 * Finds the category data sheet for one category id, or the sheets for several categories.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICategoryDataSheetRepository : IRepository<CategoryDataSheet>
    {
        CategoryDataSheet FindByCategory(int id);
        CategoryDataSheet[] FindByCategories(int[] categoryIds);
    }
}
