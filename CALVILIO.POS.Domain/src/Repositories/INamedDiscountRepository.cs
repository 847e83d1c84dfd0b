using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Named discounts that users may apply.
    /// </summary>
    public interface INamedDiscountRepository : IRepository<NamedDiscount>
    {
    }
}
