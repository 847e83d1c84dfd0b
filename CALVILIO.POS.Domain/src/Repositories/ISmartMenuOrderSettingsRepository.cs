/*
 * Adds a generic FindById that returns the settings as a requested SmartMenuOrderSettings subtype.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISmartMenuOrderSettingsRepository : IRepository<SmartMenuOrderSettings>
    {
        T FindById<T>(int id) where T : SmartMenuOrderSettings;
    }
}
