/*
 * Presenter for server configuration, returning the next action. Save takes the database settings,
 * server settings and default language together, while CheckConnection uses only the database
 * settings.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Server
{
    public interface IConfigureServerPresenter : IPresenter<Result<NextAction>>
    {
        void Save(HibernateSettings hibernateSettings, ServerSettings serverSettings, string defaultLanguage);

        void CheckConnection(HibernateSettings hibernateSettings);

        void Cancel();
    }
}
