using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Settings files.
    /// </summary>
    public interface ISettingsFileRepository : IRepository<SettingsFile>
    {
    }
}
