using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Groups of product colors.
    /// </summary>
    public interface IColorGroupRepository : IRepository<ColorGroup>
    {
    }
}
