using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Sale centers.
    /// </summary>
    public interface ISaleCenterRepository : IRepository<SaleCenter>
    {
    }
}
