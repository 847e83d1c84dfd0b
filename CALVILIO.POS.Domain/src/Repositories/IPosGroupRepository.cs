using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Groups of points of sale.
    /// </summary>
    public interface IPosGroupRepository : IRepository<PosGroup>
    {
    }
}
