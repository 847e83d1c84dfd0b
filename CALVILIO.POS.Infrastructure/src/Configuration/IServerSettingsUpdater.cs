/*
 * Lets server settings be flagged as pending and then reloaded from the database.
 */
namespace CALVILIO.POS.Infrastructure.Configuration
{
    public interface IServerSettingsUpdater
    {
        void MarkAsPendingToUpdate();

        void UpdateFromDB();
    }
}
