using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Payment methods.
    /// </summary>
    public interface IPaymentMethodRepository : IRepository<PaymentMethod>
    {
    }
}
