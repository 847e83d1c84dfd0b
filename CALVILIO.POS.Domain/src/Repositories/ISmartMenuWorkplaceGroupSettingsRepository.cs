using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Smart menu settings of the workplace groups.
    /// </summary>
    public interface ISmartMenuWorkplaceGroupSettingsRepository : IRepository<SmartMenuWorkplaceGroupSettings>
    {
    }
}
