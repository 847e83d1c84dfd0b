/*
 * Reads, and adds to, a decimal balance kept per workplace and user.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Domain.Restaurant;

    public interface IDeliveryPersonBalanceDAO
    {
        decimal GetBalance(int workplaceId, int userId);
        void AddBalance(int workplaceId, int userId, decimal balance);
    }
}
