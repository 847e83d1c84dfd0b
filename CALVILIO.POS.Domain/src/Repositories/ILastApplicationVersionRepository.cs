/*
 * Contract for storing and retrieving the last application version as a string.
 */
namespace CALVILIO.POS.Domain.Repositories
{
    public interface ILastApplicationVersionRepository
    {
        void SaveLastVersion(string lastVersion);
        string GetLastVersion();
    }
}
