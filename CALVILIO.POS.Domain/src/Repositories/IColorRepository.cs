/*
 * Stores colours and fetches any number of them by id.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IColorRepository : IRepository<Color>
	{
        Color[] FindByIds(params int[] ids);
    }
}
