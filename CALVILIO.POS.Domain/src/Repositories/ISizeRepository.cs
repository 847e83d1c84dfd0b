/*
 * Extends the generic size repository with FindByIds, which takes ids as params and returns an
 * array.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISizeRepository : IRepository<Size>
    {
        Size[] FindByIds(params int[] ids);
    }
}
