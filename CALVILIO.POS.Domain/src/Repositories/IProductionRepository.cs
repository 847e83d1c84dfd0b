using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Productions of the warehouse.
    /// </summary>
    public interface IProductionRepository : IRepository<Production>
    {
    }
}
