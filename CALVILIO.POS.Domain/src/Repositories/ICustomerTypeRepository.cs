using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Types of customer.
    /// </summary>
    public interface ICustomerTypeRepository : IRepository<CustomerType>
    {
    }
}
